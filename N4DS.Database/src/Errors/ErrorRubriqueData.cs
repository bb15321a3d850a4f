using System;
using N4DS.Database.Properties;
using N4DS.Norme;
using Tools;

namespace N4DS.Database.Errors {
    /// <summary>
    /// Represent an error involving data (rubrique) constraints violation
    /// </summary>
    public sealed class ErrorRubriqueData : ErrorRubrique {
        public ErrorRubriqueData(Rubrique rub, ErrorCause cause, Constraint cons, Length len, MessageType type)
            : base(type, rub) {
            Cause = cause;
            Constraint = cons;
            Length = len;
        }

        public ErrorRubriqueData(Rubrique rub, string msg, Constraint cons, Length len, MessageType type)
            : base(type, rub) {
            Cause = ErrorCause.Other;
            Constraint = cons;
            Length = len;
            MessageEx = msg;
        }

        public override string Tool {
            get { return Resources.ErrorEditor; }
        }

        public override string Message {
            get {
                switch (Cause) {
                    case ErrorCause.BadValue:
                        string strValue = Rubrique.SafeValue;
                        if (string.IsNullOrEmpty(strValue)) {
                            return Resources.DataErrorEmpty;
                        }
                        return String.Format(Resources.DataErrorBadValues, strValue);
                    case ErrorCause.DeletedValue:
                        return String.Format(Resources.DataErrorDeletedValue, Rubrique.SafeValue);
                    case ErrorCause.Characters:
                        return String.Format(Resources.DataErrorCharacters, Rubrique.SafeValue);
                    case ErrorCause.FormatDate:
                        return String.Format(Resources.DataErrorFormatDate, Rubrique.SafeValue);
                    case ErrorCause.IsInteger:
                        return Resources.DataErrorIsInteger;
                    case ErrorCause.IsSigned:
                        return Resources.DataErrorIsSigned;
                    case ErrorCause.MaxLength:
                        return string.Format(Resources.DataErrorMaxLength, lengthInstance.Max);
                    case ErrorCause.MaxValue:
                        return String.Format(Resources.DataErrorMaxValue, constraintInstance.MaxValue);
                    case ErrorCause.MinLength:
                        return string.Format(Resources.DataErrorMinLength, lengthInstance.Min);
                    case ErrorCause.MinValue:
                        return string.Format(Resources.DataErrorMinValue, constraintInstance.MinValue);
                    case ErrorCause.ZeroRefused:
                        return Resources.DataErrorZeroRefused;
                    case ErrorCause.MaxValueOrEqual:
                        return string.Format(Resources.DataErrorMaxValueOrEqual, constraintInstance.MaxValue);
                    case ErrorCause.MinValueOrEqual:
                        return string.Format(Resources.DataErrorMinValueOrEqual, constraintInstance.MinValue);
                    case ErrorCause.Other:
                        return MessageEx;
                    default:
                        return string.Empty;
                }
            }
        }

        public string MessageEx { get { return messageEx; } set { messageEx = value; } }
        public Length Length { get { return lengthInstance; } set { lengthInstance = value; } }
        public Constraint Constraint { get { return constraintInstance; } set { constraintInstance = value; } }
        public ErrorCause Cause { get { return cause; } set { cause = value; } }

        private ErrorCause cause;
        private string messageEx;
        private Constraint constraintInstance;
        private Length lengthInstance;

        public enum ErrorCause {
            /// <summary>
            /// La valeur ne respect pas la longueur maximum
            /// </summary>
            MaxLength,

            /// <summary>
            /// La valeur ne respect pas la longueur minimum
            /// </summary>
            MinLength,

            /// <summary>
            /// La valeur est plus grande que la borne spécifiée
            /// </summary>
            MaxValue,

            /// <summary>
            /// La valeur est plus petite que la borne spécifiée
            /// </summary>
            MinValue,

            /// <summary>
            /// La valeur n'est pas sous forme d'une date
            /// </summary>
            FormatDate,

            /// <summary>
            /// La valeur n'est pas sous forme d'un entier
            /// </summary>
            IsInteger,

            /// <summary>
            /// La valeur n'est pas un entier signé
            /// </summary>
            IsSigned,

            /// <summary>
            /// La valeur ne respect pas les caractères autorisées
            /// </summary>
            Characters,

            /// <summary>
            /// La valeur n'est pas dans la liste des valeurs proposées de la rubrique
            /// </summary>
            BadValue,

            /// <summary>
            /// La valeur est entachée d'erreur
            /// </summary>
            DeletedValue,

            /// <summary>
            /// La valeur est nulle alors que ce n'est pas acceptable
            /// </summary>
            ZeroRefused,

            /// <summary>
            /// La valeur est plus petite que la borne spécifiée + que la valeur est égale à la borne 
            /// </summary>
            MinValueOrEqual,

            /// <summary>
            /// La valeur est plus grande que la borne spécifiée + que la valeur est égale à la borne
            /// </summary>
            MaxValueOrEqual,

            /// <summary>
            /// Autre cause non répertoriée
            /// </summary>
            Other,
        }
    }
}
