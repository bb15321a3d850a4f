using N4DS.Norme;

namespace N4DS.Database.Errors {
    /// <summary>
    /// Represent an error raised from a <see cref="ControlTool">ControlTool</see>
    /// </summary>
    public class ErrorSousGroupeControlTool : ErrorSousGroupe {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tool">ControlTool which raised the error</param>
        /// <param name="parent">SousGroupe with which the Tool raised the error</param>
        /// <param name="anomalie">Content of the error</param>
        public ErrorSousGroupeControlTool(ControlToolDescription tool, SousGroupe parent, ControlToolError anomalie)
            : base(anomalie.Severity, parent) {
            _Anomalie = anomalie;
            _Tool = tool;
        }


        /// <summary>
        /// Content of the error
        /// </summary>
        public ControlToolError Anomalie {
            get { return _Anomalie; }
        }

        /// <summary>
        /// Name of the Tool
        /// </summary>
        public override string Tool {
            get { return _Tool.Description; }
        }

        /// <summary>
        /// Complementary information
        /// </summary>
        public override string Message {
            get {
                return Anomalie.Message;
            }
        }

        private ControlToolError _Anomalie;
        private ControlToolDescription _Tool;
    }
}
