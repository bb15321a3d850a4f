using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.DXErrorProvider;
using Tools;

namespace N4DS.Database.Errors {
    /// <summary>
    /// Base class for all representation of an error
    /// </summary>
    public abstract class ErrorBase : IDXDataErrorInfo, IEquatable<ErrorBase>, IComparable<ErrorBase> {

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="type">Type of error</param>
        public ErrorBase(MessageType type) {
            ErrorType = type;
        }

        /// <summary>
        /// Name of the tool that generated the error
        /// </summary>
        public abstract string Tool { get; }

        /// <summary>
        /// First identifier of the target of the error
        /// </summary>
        /// <remarks>E.g. code of the rubrique, description of the tool...</remarks>
        public abstract string SourceCode { get; }

        /// <summary>
        /// Second identifier of the target of the error
        /// </summary>
        /// <remarks>E.g. description of the rubrique, filename...</remarks>
        public abstract string SourceDescription { get; }

        /// <summary>
        /// Message complementing the error
        /// </summary>
        public abstract string Message { get; }

        /// <summary>
        /// Indicate the gravity of the error
        /// </summary>
        private MessageType errorType = MessageType.Error;
        public MessageType ErrorType {
            get { return errorType; }
            set { errorType = value; }
        }

        /// <summary>
        /// Adress where the error occured
        /// </summary>
        public Location Location {
            get { return SousGroupe.Location; }
        }

        /// <summary>
        /// Name of the company where the error occured
        /// </summary>
        public string Company {
            get { return SousGroupe.NomEntreprise; }
        }

        /// <summary>
        /// Name of the employee where the error occured
        /// </summary>
        public string Employee {
            get { return SousGroupe.NomEmploye; }
        }

        /// <summary>
        /// Periode where the error occured
        /// </summary>
        public DateRange Periode {
            get {
                DateRange date = null;

                Rubrique debut = SousGroupe.PeriodeSalarieDebut;
                Rubrique fin = SousGroupe.PeriodeSalarieFin;

                if (debut != null && fin != null && !string.IsNullOrEmpty(debut.SafeValue) && !string.IsNullOrEmpty(fin.SafeValue)) {
                    date = new DateRange();
                    date.Start = (DateTime)debut.TypedValue;
                    date.End = (DateTime)fin.TypedValue;
                }

                return date;
            }
        }


        /// <summary>
        /// SousGroupe containing all elements of this error
        /// </summary>
        public abstract SousGroupe SousGroupe { get; }



        /// <summary>
        /// Set the contents of the specified error provider with the error
        /// </summary>
        public void SetErrorInfo(ErrorInfo info) {

            switch (ErrorType) {
                case MessageType.None:
                    break;
                case MessageType.Error:
                    SetErrorInfo(info, Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    break;
                case MessageType.Information:
                    SetErrorInfo(info, Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Information);
                    break;
                case MessageType.Warning:
                    SetErrorInfo(info, Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
                    break;
                case MessageType.ErrorFPOC:
                    SetErrorInfo(info, Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.User1);
                    break;
                case MessageType.InformationFPOC:
                    SetErrorInfo(info, Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.User2);
                    break;
                case MessageType.WarningFPOC:
                    SetErrorInfo(info, Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.User3);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Compare the two error types
        /// </summary>
        /// <returns>The one with the more important error type</returns>
        public static MessageType StrongestError(MessageType error1, MessageType error2) {
            if (error1 >= error2) {
                return error1;
            }
            return error2;
        }


        /// <summary>
        /// Compare the two errors error types
        /// </summary>
        /// <returns>The one with the more important error type</returns>
        public static ErrorBase StrongestError(ErrorBase error1, ErrorBase error2) {
            if (error1 == null) {
                return error2;
            } else if (error2 == null) {
                return error1;
            } else if (error1.ErrorType == error2.ErrorType) {
                return error1;
            }

            MessageType strongest = ErrorBase.StrongestError(error1.ErrorType, error2.ErrorType);

            if (error1.ErrorType == strongest) {
                return error1;
            }

            return error2;
        }


        /// <summary>
        /// Calculate the strongest error in a list
        /// </summary>
        public static ErrorBase StrongestError(IEnumerable<ErrorBase> errors) {
            ErrorBase strongest = null;
            foreach (ErrorBase anomalie in errors) {
                strongest = ErrorBase.StrongestError(strongest, anomalie);
            }
            return strongest;
        }


        /// <summary>
        /// Count the number of errors in a list
        /// </summary>
        public static int ErrorCount(IEnumerable<ErrorBase> errors) {
            int count = 0;
            foreach (ErrorBase error in errors) {
                switch (error.ErrorType) {
                    case MessageType.ErrorFPOC:
                    case MessageType.Error:
                        ++count;
                        break;
                }
            }

            return count;
        }

        /// <summary>
        /// Count the number of warning in a list
        /// </summary>
        public static int WarningCount(IEnumerable<ErrorBase> errors) {
            int count = 0;
            foreach (ErrorBase error in errors) {
                switch (error.ErrorType) {
                    case MessageType.WarningFPOC:
                    case MessageType.Warning:
                        ++count;
                        break;
                }
            }

            return count;
        }

        /// <summary>
        /// Count the number of information in a list
        /// </summary>
        public static int InformationCount(IEnumerable<ErrorBase> errors) {
            int count = 0;
            foreach (ErrorBase error in errors) {
                switch (error.ErrorType) {
                    case MessageType.InformationFPOC:
                    case MessageType.Information:
                        ++count;
                        break;
                }
            }

            return count;
        }

        #region IDXDataErrorInfo Membres

        /// <summary>
        /// Set the contents of the specified error provider with the error
        /// </summary>
        private static void SetErrorInfo(ErrorInfo info, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType) {
            info.ErrorText = errorText;
            info.ErrorType = errorType;
        }

        /// <summary>
        /// Set the contents of the specified error provider with the error
        /// </summary>
        public void GetError(ErrorInfo info) {
        }

        /// <summary>
        /// Set the contents of the specified error provider with the error
        /// </summary>
        public void GetPropertyError(string propertyName, ErrorInfo info) {
            if (propertyName == "Message") {
                this.SetErrorInfo(info);
            }
        }

        #endregion

        #region IEquatable<ErrorBase> Membres

        /// <summary>
        /// <c>ToString</c> equivalence
        /// </summary>
        public bool Equals(ErrorBase other) {
            return this.GetType() == other.GetType()
                && this.SousGroupe == other.SousGroupe
                && this.Tool == other.Tool
                && string.Equals(this.SourceCode, other.SourceCode)
                && string.Equals(this.Message, other.Message);
        }

        #endregion

        #region IComparable<ErrorBase> Membres

        public int CompareTo(ErrorBase other) {
            int comparison = this.SousGroupe.CompareTo(other.SousGroupe);

            if (comparison == 0) {
                comparison = string.Compare(this.SourceCode, other.SourceCode);

                if (comparison == 0) {
                    comparison = this.Tool.CompareTo(other.Tool);

                    if (comparison == 0) {
                        comparison = string.Compare(this.Message, other.Message, true);
                    }
                }
            }

            return comparison;
        }

        #endregion
    }
}
