/*
 * Attaches a CRM report message to a subgroup. One constructor takes a ready Message and uses its
 * Type; the other builds a Message from a CRM anomaly description and derives the type with
 * Message.MessageType.
 */
using System;

namespace N4DS.Database.Errors
{
    public sealed class ErrorSousGroupeCRM : ErrorSousGroupe
    {
        #region Members

        private string _crm;

        private Message _error;
        #endregion

        #region Constructors
        public ErrorSousGroupeCRM(SousGroupe ssgrp, string CRM, Message error)
            : base(error.Type, ssgrp)
        {
            _crm = CRM;
            _error = error;
        }

        public ErrorSousGroupeCRM(SousGroupe ssgrp, string CRM, NEODeS.CRM.description_anomalie_type description)
            : base(N4DS.Database.Message.MessageType(description), ssgrp)
        {
            _crm = CRM;
            _error = new Message(description);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the CRM file name, so error filters select these errors by that name.
        /// </summary>
        public override string Tool
        {
            get { return _crm; }
        }

        public override string Message
        {
            get { return _error.Text; }
        }
        #endregion
    }
}
