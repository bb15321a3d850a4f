using Tools;
using N4DS.Database.Properties;

namespace N4DS.Database.Errors {
    /// <summary>
    /// Represent an error that occured in a sousGroupe
    /// </summary>
    public abstract class ErrorSousGroupe : ErrorBase {
        public ErrorSousGroupe(MessageType type)
            : base(type) {
        }

        public ErrorSousGroupe(MessageType type, SousGroupe parent)
            : base(type) {
            parentSousGroupe = parent;
        }

        /// <summary>
        /// SousGroupe containing all elements of this error
        /// </summary>
        public override SousGroupe SousGroupe {
            get { return parentSousGroupe; }
        }

        /// <summary>
        /// Identification of the tool that raised the error (code of the sous-groupe)
        /// </summary>
        public override string SourceCode {
            get { return parentSousGroupe?.Code; }
        }

        /// <summary>
        /// Identification of the tool that raised the error (description of the sous-groupe)
        /// </summary>
        public override string SourceDescription {
            get {
                if (parentSousGroupe == null) {
                    return Resources.RootSubgroup;
                }
                return parentSousGroupe.DisplayString;
            }
        }

        private SousGroupe parentSousGroupe;
    }
}
