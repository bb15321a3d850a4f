/*
 * Reports a child subgroup that is missing, or that occurs too few or too many times, under a
 * parent. Severity is always Error, and Tool is the editor's resource string. Message is built at
 * read time from Cause, the child description's display name and Occurences.
 */
namespace N4DS.Database.Errors
{
    using System;

    public sealed class ErrorSousGroupeStructure : ErrorSousGroupe
    {
        #region Enums
        public enum ErrorCause
        {
            Missing,
            TooManyOccurences,
            NotEnoughOccurences,
        }
        #endregion

        #region Members

        private Norme.SousGroupe childDesc;

        private int occurences;

        private ErrorCause cause;
        #endregion

        #region Constructors
        public ErrorSousGroupeStructure()
            : base(MessageType.Error)
        {

        }

        /// <summary>
        /// Occurences is not a constructor argument. It stays 0 until set, which decides which text
        /// TooManyOccurences produces.
        /// </summary>
        public ErrorSousGroupeStructure(ErrorCause cause, SousGroupe parent, Norme.SousGroupe child)
            : base(MessageType.Error, parent)
        {
            Cause = cause;
            childDesc = child;

        }
        #endregion
        #region Properties

        public Norme.SousGroupe Child
        {
            get
            {
                return childDesc;
            }
        }

        public int Occurences
        {
            get
            {
                return occurences;
            }
            set
            {
                occurences = value;
            }
        }

        public ErrorCause Cause
        {
            get
            {
                return cause;
            }
            set
            {
                cause = value;
            }
        }
        public override string Tool
        {
            get { return Properties.Resources.ErrorEditor; }
        }

        public override string Message
        {
            get
            {
                switch (cause)
                {
                    case ErrorCause.Missing:
                        return String.Format(Properties.Resources.StructureErrorMissing, childDesc.DisplayNameWhenEmpty);
                    case ErrorCause.NotEnoughOccurences:
                        return String.Format(Properties.Resources.StructureErrorNotEnough, childDesc.DisplayNameWhenEmpty, Occurences);
                    case ErrorCause.TooManyOccurences:
                        // A positive count gives the too-many text with that count, so 3 formats
                        // StructureErrorTooMany with 3. Zero or less falls through to
                        // StructureErrorMustRemove, which uses only the name.
                        if(Occurences>0)
                            return String.Format(Properties.Resources.StructureErrorTooMany, childDesc.DisplayNameWhenEmpty, Occurences);
                        return String.Format(Properties.Resources.StructureErrorMustRemove, childDesc.DisplayNameWhenEmpty);
                    default:
                        // A cause value that is not listed gives an empty message.
                        return String.Empty;
                }

            }
        }
        #endregion
    }
}
