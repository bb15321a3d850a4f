/*
 * Ties an error to one rubrique: the sous-groupe, source code and description all come from the
 * stored rubrique, so subclasses supply only the tool and the message.
 */
using N4DS.Database.Properties;
using Tools;

namespace N4DS.Database.Errors {
    public abstract class ErrorRubrique : ErrorBase {
        public ErrorRubrique(MessageType type, Rubrique rub)
            : base(type) {
            rubriqueFichier = rub;
        }

        public override SousGroupe SousGroupe {
            get { return Rubrique.Parent; }
        }

        public Rubrique Rubrique {
            get { return rubriqueFichier; }
            set { rubriqueFichier = value; }
        }

        public override string SourceCode {
            get { return Rubrique.Code; }
        }

        public override string SourceDescription {
            get {
                if (rubriqueFichier != null) {
                    // Unlike SousGroupe and SourceCode, this getter accepts a null rubrique and
                    // then yields an empty string.
                    return rubriqueFichier.Structure.Description;
                }
                return string.Empty;
            }
        }

        private Rubrique rubriqueFichier;
    }
}
