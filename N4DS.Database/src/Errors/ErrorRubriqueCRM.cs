using System;

namespace N4DS.Database.Errors
{
    /// <summary>
    /// Encapsulates a ErrorRubrique and a message from the controller
    /// </summary>
    public sealed class ErrorRubriqueCRM : ErrorRubrique
    {
        #region Members

        /// <summary>
        /// The CRM filename
        /// </summary>
        private string _crm;

        /// <summary>
        /// The message
        /// </summary>
        private Message _error;
        #endregion

        #region Constructors

        /// <summary>
        /// Sets member data
        /// </summary>
        /// <param name="rub">The rubric</param>
        /// <param name="CRM">The CRM filename</param>
        /// <param name="error">The message</param>
        public ErrorRubriqueCRM(Rubrique rub, string CRM, Message error) 
            : base(error.Type, rub)
        {
            _crm = CRM;
            _error = error;
        }

        /// <summary>
        /// Sets member data, and creates a message from a raw message body
        /// </summary>
        /// <param name="rub">The rubric</param>
        /// <param name="CRM">The CRM filename</param>
        /// <param name="description">A ligne from the CRM report</param>
        public ErrorRubriqueCRM(Rubrique rub, string CRM, NEODeS.CRM.description_anomalie_type description)
            : base(N4DS.Database.Message.MessageType(description), rub)
        {
            _crm = CRM;
            _error = new Message(description);
        }
        #endregion Constructors

        #region Properties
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
