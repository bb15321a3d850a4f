/*
 * Wraps a Rubrique so a DevExpress editor can bind to it. Most properties forward to the wrapped
 * rubric or to its Structure, and every write to Value goes through the owning Fichier's
 * SetRubriqueValue rather than to the rubric itself. ValueDisplay and EnumerationCode are two
 * views of Value for rubrics that have a values list. Grid errors come from GetPropertyError,
 * which picks the strongest of the rubric's errors, or of its rule informations when Errors is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tools;

using DevExpress.XtraEditors.DXErrorProvider;

namespace N4DS.Database
{
    public class BindableRubrique : IDXDataErrorInfo, IEquatable<BindableRubrique>
    {
        #region Constructeurs

        public BindableRubrique(Rubrique rub)
        {
            rubrique = rub;
        }
        #endregion Constructeurs

        #region Propriétés
        public bool IsNeeded { get { return rubrique.IsNeeded; } }

        public Location Location { get { return rubrique.Location; } }

        public SousGroupe Parent { get { return rubrique.Parent; } }

        // Utiliser la propriété Structure.Code dans l'éditeur à la place, pour afficher le code d'origine en cas de renommage.
        public string Code { get { return rubrique.Code; } }

        // Voir commentaire concernant la propriété Code.
        public string Description { get { return rubrique.Structure.Description; } }

        public object Value
        {
            get
            {
                return Rubrique.TypedValue;
            }
            set
            {
                // The write goes to the file that owns the rubric, with the rubric passed along,
                // instead of being assigned on the rubric.
                rubrique.Fichier.SetRubriqueValue(rubrique, value);
            }
        }

        public object ValueDisplay
        {
            get
            {
                // When there is a values list, only alphanumeric and fixed code list natures show
                // DisplayValue. Any other nature throws NotImplementedException, so a new nature
                // with a values list needs a case here.
                if (HasValuesList)
                    switch (Nature)
                    {
                        case N4DS.Norme.NatureType.Alphanumerique:
                        case N4DS.Norme.NatureType.FixedCodeList:
                            return Rubrique.DisplayValue;
                        default:
                            throw new NotImplementedException();
                    }
                return Value;
            }
            set
            {
                // For fixed code lists the editor may hand back either a string or a string array.
                // For example, "01, 02;03" is split on spaces, commas and semicolons into "01",
                // "02" and "03", then stored as "010203".
                if (Nature == N4DS.Norme.NatureType.FixedCodeList && HasValuesList)
                {
                    if (value is string)
                    {
                        string[] parts = ((string)value).Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        Value = string.Concat(parts);
                    }
                    else
                        Value = string.Concat((string[])value);
                }
                else
                    Value = value;
            }
        }
        public string EnumerationCode
        {
            get
            {
                // Null when the rubric has no values list, so the bound column shows nothing.
                return HasValuesList ? Rubrique.SafeValue : null;
            }
            set
            {
                // Setting a code on a rubric without a values list throws
                // InvalidOperationException.
                if (!HasValuesList)
                    throw new InvalidOperationException();
                Value = value;
            }
        }

        public bool HasValuesList { get { return Rubrique.HasValuesList; } }


        public bool IsUpperCase { get { return rubrique.IsUpperCase; } }

        public IEnumerable<N4DS.Norme.ListValue> ListeChoix
        {
            get
            {
                return Rubrique.SelectableValues;
            }

        }

        public N4DS.Norme.NatureType Nature { get { return Rubrique.Structure.Nature.Value; } }

        public N4DS.Norme.Constraint Constraint { get { return rubrique.Constraint; } }

        public N4DS.Norme.Length Length { get { return rubrique.Length; } }

        public bool ReadOnly
        {
            get
            {
                return rubrique.IsReadOnly;
            }
        }

        #endregion Propriétés

        #region Methodes de l'interface IDXDataErrorInfo

        /// <summary>
        /// No row-level error is reported. Only the ValueDisplay property carries error
        /// information.
        /// </summary>
        public void GetError(ErrorInfo info)
        {
            return;
        }

        public void GetPropertyError(string propertyName, ErrorInfo info)
        {
            // Errors takes precedence over RulesInformations. When both are null, info is left as
            // the grid passed it.
            if (propertyName == "ValueDisplay")
            {
                var rub = this.rubrique;
                IEnumerable<N4DS.Database.Errors.ErrorBase> errs = rub.Errors ?? rub.RulesInformations;
                if (errs != null)
                    N4DS.Database.Errors.ErrorBase.StrongestError
                    (
                        errs
                    )
                    .SetErrorInfo(info);
            }
        }
        #endregion Methodes de l'interface IDXDataErrorInfo

        /// <summary>
        /// Two wrappers are equal when their wrapped rubrics compare equal with Rubrique's ==
        /// operator.
        /// </summary>
        public bool Equals(BindableRubrique other)
        {
            return Rubrique == other.Rubrique;
        }

        private Rubrique rubrique;

        public Rubrique Rubrique { get { return rubrique; } }
    }
}
