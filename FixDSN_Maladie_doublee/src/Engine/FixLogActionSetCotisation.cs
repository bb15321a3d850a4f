/*
 * Log entry recording that a health-contribution base rectification was declared with a new value.
 * The entry is shown on screen.
 */
using FixDSN_Maladie_doublee.Entities;

namespace FixDSN_Maladie_doublee.Engine
{
    /// <summary>
    /// Action représentant la création d'un AutreElement avec les données d'une cotisation et d'un bulletin.
    /// </summary>
    public class FixLogActionSetCotisation : FixLogAction
    {
        public override bool OnScreen
        {
            get
            {
                return true;
            }
        }
        
        public decimal NewValue { get; set; }

        public override string Description
        {
            get
            {
                // String.Format without a provider formats NewValue with the current culture's
                // decimal separator.
                return string.Format("Déclaration d'une rectification d'assiette de cotisation maladie de {0}", NewValue);
            }
        }
        

        public FixLogActionSetCotisation(Bulletin sourceBulletin, Cotisation targetCotisation, decimal newValue) : base(sourceBulletin)
        {
            NewValue = newValue;
        }
    }
}
