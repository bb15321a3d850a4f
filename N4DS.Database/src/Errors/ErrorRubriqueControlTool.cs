/*
 * Ties a rubric to an anomaly reported by a control tool. The severity is taken from the anomaly's
 * Severity at construction, and Message is read from the anomaly on each access.
 */
namespace N4DS.Database.Errors
{
    public class ErrorRubriqueControlTool : ErrorRubrique
    {
        #region Members
        private ControlToolError _Anomalie;

        private Norme.ControlToolDescription _Tool;
        #endregion

        #region Constructors

        public ErrorRubriqueControlTool(N4DS.Norme.ControlToolDescription tool, Rubrique rub, ControlToolError anomalie)
            : base(anomalie.Severity, rub)
        {
            this._Anomalie = anomalie;
            this._Tool = tool;
        }
        #endregion Constructors
        #region Properties
        public ControlToolError Anomalie
        {
            get { return _Anomalie; }
        }

        /// <summary>
        /// This text is what BindingListErrors.ErrorFilter matches, case-insensitively, against its
        /// Tools list.
        /// </summary>
        public override string Tool
        {
            get { return _Tool.Description; }
        }

        public override string Message
        {
            get { return Anomalie.Message; }
        }
        #endregion
    }
}
