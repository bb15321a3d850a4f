/*
 * Log entry recording that a health-contribution base rectification was not added for a payslip.
 * It is shown on screen but never requires a commit on its own.
 */
using FixDSN_Maladie_doublee.Entities;

namespace FixDSN_Maladie_doublee.Engine
{
    public class FixLogActionNotSetCotisation : FixLogAction
    {

        public override bool NeedCommit
        {
            get
            {
                // A skipped rectification leaves the declaration unchanged, so this entry alone
                // cannot make FixLog.NeedCommit true.
                return false;
            }
        }

        public override bool OnScreen
        {
            get
            {
                return true;
            }
        }

        public decimal NewValue { get; set; }

        public bool IsError { get; set; }
        
        public override string Description
        {
            get
            {
                // IsError selects the reason: true means the employee has no payslip in the
                // current month, and false means a rectification for the same dates already
                // exists.
                return string.Format("ATTENTION: la rectification de l'assiette de cotisation maladie de {0} n'a pas été ajoutée.", NewValue) + 
                    (IsError ? " Il n'y a pas de bulletin dans le mois courant pour le salarié." :
                    " Il y a déjà une rectification pour les mêmes dates.");
            }
        }


        public FixLogActionNotSetCotisation(Bulletin sourceBulletin, decimal newValue, bool error = false) : base(sourceBulletin)
        {
            NewValue = newValue;
            IsError = error;
        }
    }
}
