/*
 * Log entry recording that a subject base component of a given type was declared with a new value.
 * It is kept in the log but not shown on screen.
 */
using FixDSN_Maladie_doublee.Entities;

namespace FixDSN_Maladie_doublee.Engine
{
    public class FixLogActionSetComposant : FixLogAction
    {

        public override bool OnScreen
        {
            get
            {
                return false;
            }
        }

        public Composant TargetComposant { get; private set; }

        /// <summary>
        /// Read through the component on every access, so Description reports the component's type
        /// at the time it is formatted.
        /// </summary>
        public string Type { get { return TargetComposant.Type; } }
        public decimal NewValue { get; set; }
        

        public override string Description
        {
            get
            {
                return string.Format("Déclaration d'un composant de base assujettie {0} d'une valeur de {1}", 
                    Type,
                    NewValue);
            }
        }


        public FixLogActionSetComposant(Bulletin sourceBulletin, Composant targetComposant, decimal newValue) : base(sourceBulletin)
        {
            NewValue = newValue;
            TargetComposant = targetComposant;
        }
    }
}
