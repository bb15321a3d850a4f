/*
 * Adapts a Rubrique to the scripting IObject interface. Reads and writes look for headings
 * starting from the current heading's parent group through GetNearestRubrique, while counts go to
 * the owning Fichier. Groups wraps each matching child subgroup in a new adapter placed on its
 * first heading, which lets scripts walk down the tree. CurrentHeading can be set, so one instance
 * can be moved to another heading.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Tools.Scripts;

namespace N4DS.Database
{
    public class ObjectForScript : IObject
    {
        public ObjectForScript(Rubrique rub)
        {
            currentHeading=rub;
        }

        private Rubrique currentHeading;

        /// <summary>
        /// Comes from the current heading, so it throws if CurrentHeading is null.
        /// </summary>
        public Fichier Fichier
        {
            get { return CurrentHeading.Fichier; }
        }

        public Rubrique CurrentHeading 
        { 
            get
            {
                return currentHeading;
            }
            set
            {
                currentHeading=value;
            }
        }

        #region IObject Members

        public string GetHeadingValue(string headingCode)
        {
            // The search starts at the parent group, not the heading. A heading with no parent, or
            // a code that isn't found, gives an empty string.
            SousGroupe currentGrp =this.currentHeading.Parent ;
            if (currentGrp == null)
                return String.Empty;
            Rubrique rubFind = currentGrp.GetNearestRubrique(headingCode);

            if (rubFind == null)
                return String.Empty;

            return rubFind.SafeValue;
        }

        public decimal GetHeadingAmount(string headingCode)
        {
            SousGroupe currentGrp = this.currentHeading.Parent;
            if (currentGrp == null)
                return 0.0M;
            Rubrique rubFind = currentGrp.GetNearestRubrique(headingCode);

            // Gives 0 when the heading is missing or its typed value isn't a decimal, for example
            // a text value.
            if (rubFind==null ||(rubFind.TypedValue is decimal)==false)
                return 0.0M;
            return (decimal ) rubFind.TypedValue;
        }

        public void SetHeadingValue(string headingCode, string value)
        {
            SousGroupe currentGrp = this.currentHeading.Parent;
            if (currentGrp == null)
                return;
            Rubrique rubFind = currentGrp.GetNearestRubrique(headingCode);
            if (rubFind == null)
                return;
            // The write goes through the found heading's own Fichier. A missing parent or heading
            // is ignored without an error.
            rubFind.Fichier.SetRubriqueValue(rubFind, value);
        }

        public int GetHeadingCount(Regex regex, bool countEmptyValue, bool countDelayed)
        {
            // Counts cover the whole file, not just the current group.
            return Fichier.GetRubriquesOccurencesCount(regex, countEmptyValue, countDelayed);
        }

        public int GetGroupCount(Regex regex)
        {
            return Fichier.GetGroupesOccurencesCount(regex);
        }

        public IEnumerable<IObject> Groups(string headingCode)
        {
            IList<IObject> ret = new List<IObject>();
            SousGroupe currentGrp = this.currentHeading.Parent;
            if (currentGrp!=null && currentGrp.SousGroupes != null)
            {
                // The code match ignores case. Subgroups with no headings are skipped because each
                // adapter needs a Rubrique to sit on.
                foreach (SousGroupe c in currentGrp.SousGroupes)
                    if (c.Code.Equals(headingCode,StringComparison.InvariantCultureIgnoreCase) && c.Rubriques.Count > 0)
                        ret.Add(new ObjectForScript(c.Rubriques[0]));
            }
            return ret;
        }

        #endregion
    }
}
