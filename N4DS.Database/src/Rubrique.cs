using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;
using N4DS.Norme;
using Tools;
using N4DS.Database.Errors;
using System.Globalization;
using NEODeS.CRM;

namespace N4DS.Database
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://tempuri.org/N4DSDatabase.xsd")]
    public class Rubrique : IComparable<Rubrique>, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }
        
        private string valueField;
        
        private System.Collections.Generic.List<Message> messagesField;
        
        private string codeField;

        private N4DS.Norme.Rubrique _structure;

        private SousGroupe _parent;

        /// <remarks/>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public System.Collections.Generic.List<Message> Messages
        {
            get
            {
                return this.messagesField;
            }
            set
            {
                this.messagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        private OptimizedLock OptimizedLock
        {
            get
            {
                if (Parent == null)
                    return _optimizedLock;

                return Fichier.OptimizedLock;
            }
        }

        //--- Les erreurs de données dans le TreeStruct avec le contexte associé
        private List<ErrorRubriqueData> _errorsDataTS = new List<ErrorRubriqueData>();

        //--- Les erreurs CT dans le TreeStruct avec le contexte associé
        private List<ErrorRubriqueControlTool> _errorsControlToolTS = new List<ErrorRubriqueControlTool>();

        /// <summary>Si Parent est défini, le get renvoi un Lock du fichier. </summary>
        private OptimizedLock _optimizedLock = new OptimizedLock();

        private Rubrique()
        {
            Code = string.Empty;
            Value = string.Empty;
        }

        //--- Création d'une rubrique à partir de sa définition dans la norme
        public static Rubrique Create(SousGroupe parent, N4DS.Norme.Rubrique rubConf)
        {
            var rub = new Rubrique();

            rub.Code            = rubConf.Code;
            rub.Parent          = parent;
            rub.Structure       = rubConf;
            rub.Value           = rub.DefaultValue;

            rub.PropertyChanged += parent.OnChildPropertyChanged;

            return rub;
        }

        //--- Lms clone n'est possible que dans un sens : la norme doit contenir ce qui a été trouvé dans le fichier (sinon anomalie)
        internal Rubrique CloneTo(SousGroupe parent, ErrorCollection errors, bool keepMessages)
        {
            N4DS.Norme.Rubrique rubConf = parent.Fichier.Structure.GetRubrique(Code);
            if (rubConf == null)
            {
                var error = new Error();
                error.Type        = Error.ErrorType.Application;
                error.Title       = string.Format(Properties.Resources.ShowRubrique, Code);
                error.Message     = string.Format(Properties.Resources.RubricNotExistentInStandard, Code, parent.Fichier.Norme);
                errors.Add(error);
                return null;
            }

            var rub         = new Rubrique();
            rub.Structure   = rubConf;
            rub.Parent      = parent;
            rub.Code        = Code;
            rub.Value       = SafeValue;

            rub.PropertyChanged += parent.OnChildPropertyChanged;

            using (OptimizedLock.AcquireReaderLock())
            {
                if (keepMessages && Messages != null && Messages.Count > 0)
                    rub.Messages        = new System.Collections.Generic.List<Message>(Messages);
            }
                
            return rub;
        }

        //--- Utilisé pour le stockage
        [XmlIgnore]
        public Fichier Fichier
        {
            get { return Parent.Fichier; }
        }

        [XmlIgnore]
        public SousGroupe Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        [XmlIgnore()]
        public SousGroupe Root
        {
            get { return Parent.Root; }
        }

        [XmlIgnore()]
        public Location Location
        {
            get { return Parent.Location; }
        }

        [XmlIgnore()]
        public SousGroupe Entreprise
        {
            get { return Parent.Entreprise; }
        }

        [XmlIgnore()]
        public SousGroupe Employe
        {
            get { return Parent.Employe; }
        }

        [XmlIgnore()]
        public string NIR
        {
            get { return Parent.NIR; }
        }

        [XmlIgnore()]
        public string Matricule
        {
            get { return Parent.Matricule; }
        }

        //--- Les infos statiques de la norme (valeur par défaut, enumeration possible, espèce, longueur min/max, ...)
        [XmlIgnore()]
        public N4DS.Norme.Rubrique Structure
        {
            get { return _structure; }
            set { _structure = value; }
        }

        [XmlIgnore()]
        public string NEODeSCRMID
        {
            get { return Structure.NEODeSCRMID; }
        }

        [XmlIgnore()]
        public bool HasValuesList
        {
            get { return Structure.HasValuesList; }
        }

        [XmlIgnore()]
        public N4DS.Norme.Enumeration EveryValues
        {
            get
            {
                return Fichier.Structure.GetEnumeration(Structure.GetValuesList(Context));
            }
        }

        //--- Retourne la liste définie par l'énumération pour la code échange actuelle
        [XmlIgnore()]
        public N4DS.Norme.ListValue ListValue
        {
            get
            {
                var enumeration = EveryValues;
                if (enumeration != null && enumeration.ExistValue(SafeValue))
                    return enumeration.ListValue(SafeValue);

                return null;
            }
            set
            {
                if (value != null)
                {
                    var enumeration = EveryValues;
                    foreach (var val in enumeration.Values)
                        if (val.Equals(value))
                        {
                            SafeValue = val.Value;
                            return;
                        }
                }
                else
                    SafeValue = string.Empty;
            }
        }

        //--- Retourne la liste opposée directement <!!!~~~!!!> attention doublons (ex. C/D) idem à ListValue <!!!~~~!!!>
        [XmlIgnore()]
        public N4DS.Norme.ListValue OppositeListValue
        {
            get
            {
                N4DS.Norme.Enumeration enumerationList = EveryValues;
                if (enumerationList.ExistValue(ListValue.OppositeSign))
                    return enumerationList.ListValue(ListValue.OppositeSign);

                return null;
            }
        }

        //--- Retourne si la valeur correspond au signe négativ
        [XmlIgnore()]
        public bool IsNegativeSignRef
        {
            get { return ListValue != null && ListValue.SignSpecified && ListValue.Sign == SignCode.Negative; }
        }

        //--- Retourne la liste des valeurs pour un contexte donné
        [XmlIgnore()]
        public IEnumerable<N4DS.Norme.ListValue> SelectableValues
        {
            get
            {
                var enumerationList = EveryValues;

                if (enumerationList != null)
                {
                    var enumerationWithoutNull = new List<N4DS.Norme.ListValue>(enumerationList.ActiveValuesList);
                    if (IsNeeded == false && Structure.Nature.Value != NatureType.FixedCodeList)
                    {
                        N4DS.Norme.ListValue val = new N4DS.Norme.ListValue();
                        enumerationWithoutNull.Add(val);
                    }
                    return enumerationWithoutNull;
                }

                return null;
            }
        }

        //--- Retourne la valeur par défaut ou string.Empty
        [XmlIgnore()]
        public string DefaultValue
        {
            get
            {
                var value = Structure.GetValue(Context);
                if (value != null && value.IsCalculated == false)
                    return value.DefaultValue;

                return string.Empty;
            }
        }

        [XmlIgnore()]
        public N4DS.Norme.Length Length
        {
            get { return Structure.GetLength(Context); }
        }

        [XmlIgnore()]
        public N4DS.Norme.Existence Existence
        {
            get { return Structure.GetExistence(Context); }
        }

        [XmlIgnore()]
        public N4DS.Norme.Constraint Constraint
        {
            get { return Structure.GetConstraint(Context); }
        }

        [XmlIgnore()]
        public IEnumerable<N4DS.Norme.Rule> Rules
        {
            get { return Structure.Rules; }
        }

        [XmlIgnore()]
        public bool HasCutRule
        {
            get
            {
                if (Rules != null)
                    foreach (Rule rule in Rules)
                    {
                        switch (rule.RuleType)
                        {
                            case RuleType.CUTRIGHT:
                            case RuleType.CUTLEFT:
                                return true;
                        }
                    }
                return false;
            }
        }

        [XmlIgnore()]
        public bool IsReadOnly
        {
            get { return Structure.ReadOnly || Code == Fichier.Structure.References.RubriqueNorme; }
        }

        [XmlIgnore()]
        public bool IsNeeded
        {
            get { return Structure.IsNeeded(Context); }
        }

        [XmlIgnore()]
        public bool IsDeleted
        {
            get { return Structure.IsDeleted(Context); }
        }

        [XmlIgnore()]
        public bool IsUnused
        {
            get { return Structure.IsUnused(Context); }
        }

        //--- A trou volontairement (outil de contrôle CT292 ECH_285_292_29)
        [XmlIgnore()]
        public bool IsHidden
        {
            get { return Structure.Hidden; }
        }

        [XmlIgnore()]
        public bool IsGhost
        {
            get { return Structure.IsGhost; }
        }

        //--- Calcul automatique (CT,...) au niveau étude/entreprise/salarié/arrêt
        [XmlIgnore()]
        public bool IsCalculated
        {
            get
            {
                var value = Structure.GetValue(Context);
                return value != null && value.IsCalculated;
            }
        }

        [XmlIgnore()]
        public bool IsUpperCase
        {
            get
            {
                if (Rules != null)
                    foreach (Rule rule in Rules)
                        if (rule.RuleType == RuleType.UPPER)
                            return true;
                return false;
            }
        }

        //--- Retourne si cette rubrique est de type Pourcentage (valeur pré-multipliée par 100)
        [XmlIgnore()]
        public bool IsPercentage
        {
            get
            {
                if (Rules != null)
                    foreach (Rule rule in Rules)
                        if (rule.RuleType == RuleType.PERCENT)
                            return true;
                return false;
            }
        }

        //--- Retourne si cette rubrique est de type Pour Dix Milles (valeur pré-multipliée par 10 000)
        [XmlIgnore()]
        public bool IsTenThousand
        {
            get
            {
                if (Rules != null)
                    foreach (Rule rule in Rules)
                        if (rule.RuleType == RuleType.TENTHOUSAND)
                            return true;
                return false;
            }
        }

        //--- Récupère la valeur stockée uniquement (en text)
        [XmlIgnore()]
        public string SafeValue
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                    return Value;
            }
            set
            {
                bool notifyPropertyChanged = false;
                using (OptimizedLock.AcquireWriterLock())
                {
                    if (Value != value)
                    {
                        Value = value;
                        notifyPropertyChanged = true;
                    }
                }
                if (notifyPropertyChanged)
                    NotifyPropertyChanged("SafeValue");
            }
        }

        //--- La valeur stockée dans une structre selon le type (string, decimal, int, ...)
        [XmlIgnore()]
        public object TypedValue
        {
            get
            {
                string val = SafeValue;
                switch (Structure.Nature.Value)
                {
                    case NatureType.Alphanumerique:
                        return val;
                    case NatureType.FixedCodeList:
                        // ugly but fast : val.Length % fixedlength == 0
                        var res = new string[val.Length / Structure.Nature.FixedCodeLength];
                        for (int i=0; i < res.Length; i++)
                            res[i] = val.Substring(i * Structure.Nature.FixedCodeLength, Structure.Nature.FixedCodeLength);
                        return res;
                    case NatureType.Time:
                        Time time;
                        if (Time.TryParse(val, out time))
                            return time;
                        return val;
                    case NatureType.Date:
                        //--- Sémantiquement, la date DOIT être du format YYYY-MM-DD
                        DateTime date;
                        if (DateTime.TryParse(val, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out date))
                            return date;
                        return val;
                    case NatureType.Decimal:
                        decimal realVal;
                        string decimalString = val.Replace(" ", string.Empty).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        if (string.IsNullOrEmpty(decimalString))
                            return null;
                        if (decimal.TryParse(decimalString, out realVal))
                        {
                            Rubrique signRubrique = Parent.GetRubriqueDirect(Structure.Nature.SignRef);
                            if (signRubrique != null)
                            {
                                string signValue =  signRubrique.SafeValue;
                                if (string.IsNullOrEmpty(signValue) == false)
                                {
                                    if (signRubrique.IsNegativeSignRef && realVal > 0)
                                        realVal = -realVal;
                                }
                            }
                            
                            return realVal;
                        }
                        else
                            return val;
                    case NatureType.Integer:
                        int intVal;
                        string intString = val.Replace(" ", string.Empty);
                        if (string.IsNullOrEmpty(intString))
                            return null;
                        if (int.TryParse(intString, out intVal))
                        {
                            Rubrique signRubrique = Parent.GetRubriqueDirect(Structure.Nature.SignRef);
                            if (signRubrique != null)
                            {
                                string signValue =  signRubrique.SafeValue;
                                if (string.IsNullOrEmpty(signValue) == false)
                                {
                                    if (signRubrique.IsNegativeSignRef && intVal > 0)
                                        intVal = -intVal;
                                }
                            }
                            return intVal;
                        }
                        else
                            return val;
                     default:
                        return val;
                }
            }
            set
            {
                if (value == null || string.IsNullOrEmpty(value.ToString()))
                {
                    SafeValue = string.Empty;
                    return;
                }

                switch (Structure.Nature.Value)
                {
                    case NatureType.Alphanumerique:
                        SafeValue = value.ToString();
                        break;
                    case NatureType.FixedCodeList:
                        if (value is string)
                        {
                            string[] splitValues = ((string)value).Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            SafeValue = string.Concat(splitValues);
                        }
                        else
                            SafeValue = string.Concat((string[])value);
                        break;
                    case NatureType.Time:
                        {
                            //--- Si la source est un time
                            if (value is Time)
                                SafeValue = ((Time)value).ToString();
                            else
                            {
                                //--- Si le helper a été sollicité : SheetSalaryInfo
                                if (value is string)
                                {
                                    Time time;
                                    if (Time.TryParse((string)value, out time))
                                        SafeValue = time.ToString();
                                    else
                                        SafeValue = (string)value;
                                }
                                else
                                    SafeValue = value.ToString();
                            }
                        }
                        break;
                    case NatureType.Date:
                        {
                            //--- Si la source est un DateTime
                            if (value is DateTime)
                                SafeValue = ((DateTime)value).ToString("o");
                            else
                            {
                                //--- Si le helper a été sollicité : CollectiveCatalog
                                if (value is string)
                                {
                                    DateTime date;
                                    if (DateTime.TryParse((string)value, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out date))
                                        SafeValue = date.ToString("o");
                                    else
                                        SafeValue = value.ToString();
                                }
                                else
                                    SafeValue = value.ToString();
                            }
                        }
                        break;
                    case NatureType.Decimal:
                        if (value is decimal || value is string)
                        {
                            bool isDecimal;
                            decimal decimalValue = 0;
                            if (value is decimal) // le helper peut appeler cette méthode sans passer par le typedconverter
                            {
                                decimalValue = (decimal)value;
                                isDecimal = true;
                            }
                            else
                            {
                                isDecimal = decimal.TryParse(((string)value).Replace(" ", string.Empty).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out decimalValue);
                            }
                            if (isDecimal)
                            {
                                if (string.IsNullOrEmpty(Structure.Nature.SignRef) == false)
                                {
                                    //--- Pour votre information :
                                    //--- Pour le calcul de cette rubrique, il n'y a pas dans la norme de relation.
                                    //--- On peut faire le lien par le seul contexte (avec le contexte généré)
                                    //--- => il contient le contexte logique, donc ca a déjà été mis à jour
                                    Rubrique sign = Parent.GetRubriqueDirect(Structure.Nature.SignRef);
                                    if (sign != null)
                                    {
                                        sign.SetNegativeSign(decimalValue < 0);
                                        decimalValue = Math.Abs(decimalValue);
                                    }
                                }
                                SafeValue = decimalValue.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                                SafeValue = value.ToString();
                        }
                        else
                            SafeValue = value.ToString();
                        break;
                    case NatureType.Integer:
                        if (value is int || value is string)
                        {
                            bool  isInt;
                            int intValue = 0;
                            if (value is int)
                            {
                                intValue = (int)value;
                                isInt = true;
                            }
                            else
                            {
                                isInt = int.TryParse(((string)value).Replace(" ", string.Empty), out intValue);
                            }
                                
                            if (isInt)
                            {
                                if (string.IsNullOrEmpty(Structure.Nature.SignRef) == false)
                                {
                                    //--- Pour votre information :
                                    //--- Pour le calcul de cette rubrique, il n'y a pas dans la norme de relation.
                                    //--- On peut faire le lien par le seul contexte (avec le contexte généré)
                                    //--- => il contient le contexte logique, donc ca a déjà été mis à jour
                                    Rubrique sign = Parent.GetRubriqueDirect(Structure.Nature.SignRef);
                                    if (sign != null)
                                    {
                                        //--- Note un bug de cataloguage des relations dans la norme faisait qu'une rubrique A_ (Non assujetti) possédait une relation de signe, 
                                        //--- il faut donc interdire l'usage de la relation si la rubrique ciblée ne possède pas de signe
                                        sign.SetNegativeSign(intValue < 0);
                                        intValue = Math.Abs(intValue);
                                    }
                                }
                                SafeValue = intValue.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                                SafeValue = value.ToString();
                        }
                        else
                            SafeValue = value.ToString();
                        break;
                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        [XmlIgnore()]
        public string DisplayValue
        {
            get
            {
                string val = SafeValue;

                switch (Structure.Nature.Value)
                {
                    case NatureType.Alphanumerique:
                        if (HasValuesList)
                        {
                            var listValue = ListValue;
                            if (listValue != null)
                                return listValue.DisplayName;
                            else
                                return val;
                        }
                        return val;
                    case NatureType.FixedCodeList:
                        if (HasValuesList)
                        {
                            var test = EveryValues;
                            System.Text.StringBuilder builder = new System.Text.StringBuilder();
                            foreach (string tempVal in (string[])TypedValue)
                            {
                                if (builder.Length > 0)
                                    builder.Append(", ");
                                if (test.ExistValue(tempVal))
                                    builder.Append(test.ListValue(tempVal).DisplayName);
                                else
                                    builder.Append(tempVal); // peut casser le code
                            }
                            return builder.ToString();
                        }
                        return val;
                    case NatureType.Date:
                        DateTime date;
                        if (DateTime.TryParse(val, out date))
                            return date.ToShortDateString();
                        else
                            return val;
                    case NatureType.Time:
                        Time time;
                        if (Time.TryParse(val, out time))
                            return time.ToString();
                        else
                            return val;
                    case NatureType.Decimal:
                        decimal decimalVal;
                        if (decimal.TryParse(val.Replace(" ", string.Empty).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out decimalVal))
                            return decimalVal.ToString();
                        else
                            return val;
                    case NatureType.Integer:
                        int intVal;
                        if (int.TryParse(val.Replace(" ", string.Empty), out intVal))
                            return intVal.ToString();
                        else
                            return val;
                    default:
                        return val;
                }
            }
        }

        //--- Uniquement pour le slleeper (qui doit déduire le type depuis le titre de la colonne => N4DS, ENTETE, ...)
        //--- et NON la norme, on ne peût pas déterminer si la donnée contient une liste...
        [XmlIgnore()]
        public object RuledValue
        {
            get
            {
                var val = TypedValue;
                if (Rules != null)
                {
                    switch (Structure.Nature.Value)
                    {
                        case NatureType.Alphanumerique:
                            if( val != null && val is string )
                            {
                                string valString = (string)val;
                                foreach (Rule rule in Rules)
                                {
                                    switch (rule.RuleType)
                                    {
                                        case RuleType.UPPER:
                                            valString = valString.ToUpper();
                                            break;
                                        case RuleType.CUTLEFT:
                                            int maxFrom0 = Length.Max;
                                            if (valString.Length > maxFrom0)
                                                valString = valString.Substring(0, maxFrom0);
                                            break;
                                        case RuleType.CUTRIGHT:
                                            int maxToEnd = Length.Max;
                                            if (valString.Length > maxToEnd)
                                                valString = valString.Substring(valString.Length - maxToEnd);
                                            break;
                                    }
                                }
                                return valString;
                            }
                            return string.Empty;
                        case NatureType.Decimal:
                            if (val != null && val is decimal)
                            {
                                decimal tempVal = (decimal)val;

                                foreach (Rule rule in Rules)
                                {
                                    switch (rule.RuleType)
                                    {
                                        case RuleType.NODEC:
                                            tempVal = decimal.Truncate(tempVal);
                                            break;
                                        case RuleType.ROUND:
                                            tempVal = decimal.Round(tempVal);
                                            break;
                                        case RuleType.PERCENT:
                                            tempVal *= 100;
                                            break;
                                        case RuleType.TENTHOUSAND:
                                            tempVal *= 10000;
                                            break;
                                    }
                                }
                                return tempVal;
                            }
                            return (decimal)0;
                        case NatureType.Integer:
                            if (val != null && val is int)
                            {
                                int tempVal = (int)val;

                                foreach (Rule rule in Rules)
                                {
                                    switch (rule.RuleType)
                                    {
                                        case RuleType.PERCENT:
                                            tempVal *= 100;
                                            break;
                                        case RuleType.TENTHOUSAND:
                                            tempVal *= 10000;
                                            break;
                                    }
                                }
                                return tempVal;
                            }
                            return 0;
                        //--- Rien de particulier, pas de rule pour ce type à part la longueur (mais le slleeper s'en occupe)
                        case NatureType.FixedCodeList:
                        case NatureType.Date:
                        case NatureType.Time:
                        default:
                            return val;
                    }
                }
                else
                    return val;
            }
            set
            {
                switch (Structure.Nature.Value)
                {
                    case NatureType.Alphanumerique:
                    case NatureType.FixedCodeList:
                        if (value != null)
                            TypedValue = value.ToString();
                        else
                            SafeValue = string.Empty;
                        break;
                    case NatureType.Decimal:
                        decimal decimalValue;
                        if (value != null)
                        {
                            if (value is decimal)
                                decimalValue = (decimal)value;
                            else if (value is int)
                                decimalValue = (decimal)(int)value;
                            else if (value is string)
                            {
                                if( decimal.TryParse(((string)value).Replace(" ", string.Empty).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out decimalValue) == false )
                                    decimalValue = 0;
                            }
                            else
                                throw new NotImplementedException();

                            if (Rules != null)
                            {
                                foreach (Rule rule in Rules)
                                {
                                    //--- opération inverse des règles RUB_PARM_122...
                                    switch (rule.RuleType)
                                    {
                                        case RuleType.PERCENT:
                                            decimalValue /= 100;
                                            break;
                                        case RuleType.TENTHOUSAND:
                                            decimalValue /= 10000;
                                            break;
                                    }
                                }
                            }

                            TypedValue = decimalValue;
                        }
                        else
                            SafeValue = string.Empty;
                        break;
                    case NatureType.Integer:
                        int intValue;
                        if (value != null)
                        {
                            if (value is int)
                                intValue = (int)value;
                            else if (value is decimal)
                                intValue = (int)decimal.Truncate((decimal)value); // à priori il ne drait jamais cast qqch de décimal en int
                            else if (value is string)
                            {
                                if (int.TryParse(((string)value).Replace(" ", string.Empty), out intValue) == false)
                                    intValue = 0;
                            }
                            else
                                throw new NotImplementedException();

                            if (Rules != null)
                            {
                                foreach (Rule rule in Rules)
                                {
                                    //--- opération inverse des règles RUB_PARM_122...
                                    switch (rule.RuleType)
                                    {
                                        case RuleType.PERCENT:
                                            intValue /= 100;
                                            break;
                                        case RuleType.TENTHOUSAND:
                                            intValue /= 10000;
                                            break;
                                    }
                                }
                            }

                            TypedValue = intValue;
                        }
                        else
                            SafeValue = string.Empty;
                        break;
                    case NatureType.Date:                     //--- DateTime
                        DateTime dateValue;
                        if (value != null)
                        {
                            if (value is DateTime)
                                TypedValue = (DateTime)value;
                            else if (value is string)
                            {
                                if (DateTime.TryParse(((string)value).Replace(" ", string.Empty), out dateValue))
                                    TypedValue = dateValue;
                                else
                                    SafeValue = string.Empty;
                            }
                            else
                                throw new NotImplementedException();
                        }
                        break;
                    case NatureType.Time:                     //--- TimeSpan / Time / Xml.XmlTimeSpan
                        Time timeValue;
                        if (value != null)
                        {
                            if (value is Time)
                                TypedValue = (Time)value;
                            else if (value is string)
                            {
                                if (Time.TryParse(((string)value).Replace(" ", string.Empty), out timeValue))
                                    TypedValue = timeValue;
                                else
                                    SafeValue = string.Empty;
                            }
                            else
                                throw new NotImplementedException();
                        }
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        [XmlIgnore()]
        public bool IsReferenceNum
        {
            get
            {
                return Code == Fichier.Structure.References.RubriqueNumDeclaration ||
                       Code == Fichier.Structure.References.RubriqueReference;
            }
        }

        [XmlIgnore]
        public bool IsDeclared
        {
            get { return (Structure.IsGhost == false && IsSQL && IsUnused == false); }
        }

        //--- Permet de savoir si une valeur serait insérée en sql ou non
        //--- CONTIENT les rubriques NUM_DECLARATION et REFERENCE
        [XmlIgnore()]
        public bool IsSQL
        {
            get
            {
                if (Existence == null || Existence.Usage == RubriqueUsage.PROPRIETARY)
                    return true;

                switch (Structure.Nature.Value)
                {
                    case NatureType.Alphanumerique:
                    case NatureType.FixedCodeList:
                        return string.IsNullOrEmpty(SafeValue) == false || IsReferenceNum;
                    case NatureType.Decimal:
                        return TypedValue != null && TypedValue is decimal && ((decimal)TypedValue != 0 || (Constraint != null && Constraint.ZeroAccepted));
                    case NatureType.Integer:
                        return TypedValue != null && TypedValue is int && ((int)TypedValue != 0 || (Constraint != null && Constraint.ZeroAccepted));
                    case NatureType.Date:
                    case NatureType.Time:
                        return TypedValue != null && (TypedValue is DateTime || TypedValue is Time);
                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        [XmlIgnore()]
        public IEnumerable<ErrorBase> RulesInformations
        {
            get
            {
                var infos = new System.Collections.Generic.List<ErrorBase>();

                if (IsGhost)
                    infos.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorGhost, null, null, MessageType.Information));
                else
                {
                    if (IsUpperCase)
                    {
                        string value = SafeValue;
                        if (value != value.ToUpper())
                            infos.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorRuleUpperCase, null, null, MessageType.Information));
                    }

                    if (IsPercentage)
                        infos.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorRulePercentage, null, null, MessageType.Information));
                    else if( IsTenThousand)
                        infos.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorRuleTenThousands, null, null, MessageType.Information));
                }

                if (infos.Count > 0)
                    return infos;
                return null;
            }
        }
        [XmlIgnore()]
        public List<ErrorBase> Errors
        {
            get
            {
                var errors = new System.Collections.Generic.List<ErrorBase>();

                using (OptimizedLock.AcquireReaderLock())
                { 
                    //--- Contrôle de la valeur en fonction de la norme ...
                    foreach (ErrorRubriqueData data in _errorsDataTS)
                        errors.Add(data);

                    //--- Contrôle des valeurs avec le CT ...
                    foreach (ErrorRubriqueControlTool data in _errorsControlToolTS)
                        errors.Add(data);

                    //--- Certaines messages ont pu être créé directement par le générateur (erreur de parsing des dates)
                    if (Messages != null)
                        foreach (var message in Messages)
                            if (message.Source == MessageSource.Generator)
                                errors.Add(new ErrorRubriqueGenerator(this, message));

                    if (CRMErrors != null)
                        errors.AddRange(CRMErrors);
                }

                if (errors.Count > 0)
                    return errors;
                return null;
            }
        }

        [XmlIgnore]
        public List<ErrorRubriqueCRM> CRMErrors
        {
            get;
            set;
        }

        //--- Retourne si la valeur donnée en entrée est différente de la valeur actuelle
        public bool IsValueDifferent(object value)
        {
            object typedValue = TypedValue;

            switch (Structure.Nature.Value)
            {
                case NatureType.Date:
                case NatureType.Time:
                    if (value == null)
                        return string.IsNullOrEmpty(SafeValue) == false;
                    return string.Equals(SafeValue, value.ToString()) == false;
                case NatureType.FixedCodeList:
                    if (value is string)
                    {
                        string[] splitValues = ((string)value).Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        return string.Equals(SafeValue, string.Concat(splitValues)) == false;
                    }
                    return string.Equals(SafeValue, string.Concat((string[])value)) == false;
                case NatureType.Alphanumerique:
                    //--- test de String.Equals pas nécessaire car case déjà traité plus haut dans le set de typedValue.
                    return string.Equals(SafeValue, (string)value) == false;
                case NatureType.Decimal:
                    if (typedValue == null)
                    {
                        if (value == null)
                            return false;
                        if (value is string)
                            return string.IsNullOrEmpty((string)value) == false;
                        return true;
                    }
                    else if (typedValue is decimal)
                    {
                        if (value == null)
                            return true;
                        if (value is decimal)
                            return (decimal)value != (decimal)typedValue;
                        else if (value is string)
                        {
                            if (string.IsNullOrEmpty((string)value))
                                return true;
                            decimal decimalValue;
                            return !decimal.TryParse(((string)value).Replace(" ", string.Empty).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out decimalValue) || decimalValue != (decimal)typedValue;
                        }
                    }
                    return string.Equals(SafeValue, value == null ? string.Empty : value.ToString()) == false;
                case NatureType.Integer:
                    if (typedValue is int)
                    {
                        if (value is int)
                            return (int)value != (int)typedValue;
                        else if (value is string)
                        {
                            var stringValue = ((string)value).Replace(" ", string.Empty);
                            var intValue = (int)typedValue;

                            if (string.IsNullOrEmpty(stringValue))
                                return intValue != 0;
                            int parsed;
                            return !int.TryParse(stringValue, out parsed) || parsed != intValue;
                        }
                    }
                    return string.Equals(SafeValue, value == null ? string.Empty : value.ToString()) == false;
                default:
                    throw new System.NotImplementedException();
            }
        }


        public void FixGeneratorErrors()
        {
            using (OptimizedLock.AcquireWriterLock())
            { 
                Messages=null;
            }
            Fichier.RefreshErrors(this);
        }

        public void Calculate()
        {
            Calculate(0);
        }

        public bool HasText(string text)
        {
            string textUp = text.ToUpper();
            return Code.ToUpper().Contains(textUp) || 
                SafeValue.ToUpper().Contains(textUp) ||
                Structure.Description.ToUpper().Contains(textUp);
        }

        //--- Cette méthode calcule les valeurs, elle n'applique pas les règle ordonnées via le CT
        public void PrepareReplaceRules(int stage, ReplaceRuleToApply rule, Dictionary<Rubrique, string> mapValues)
        {
            if (Structure.WhenReplaces != null)
            {
                ReplaceContext context;
                switch (rule)
                {
                    case ReplaceRuleToApply.Cancel:
                        context = N4DS.Norme.ReplaceContext.Cancel;
                        break;
                    case ReplaceRuleToApply.ReplaceCancel:
                        context = N4DS.Norme.ReplaceContext.Replace;
                        break;
                    default:
                        throw new NotImplementedException();
                }

                foreach (WhenReplace instr in Structure.WhenReplaces)
                {
                    if (instr != null)
                    {
                        //- Pas grave de ne conserver que les lignes adaptées à l'action
                        if (instr.ContextSpecified == false || instr.Context == context)
                        {
                            if (instr.Stage == stage)
                            {
                                switch (instr.Action)
                                {
                                    case ReplaceAction.SetValue:
                                        mapValues.Add(this, instr.Data);
                                        break;
                                    case ReplaceAction.CopyFrom:
                                        mapValues.Add(this, EvaluateItem(instr.Data));
                                        break;
                                    case ReplaceAction.Evaluate:
                                        mapValues.Add(this, Evaluate(instr.Data));
                                        break;
                                    default:
                                        throw new NotImplementedException();
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetNegativeSign(bool negative)
        {
            if (ListValue == null)
            {
                var list = EveryValues;
                if (list == null || list.Count == 0)
                    return;

                ListValue = list.Values[0];
            }


            if (IsNegativeSignRef != negative)
                ListValue = OppositeListValue;
        }

        public string GetSortValue(bool withCode)
        {
            switch (Structure.Nature.Value)
            { 
                case NatureType.Alphanumerique:
                case NatureType.FixedCodeList:
                    //--- si la valeur vient de DEVELOPER, les espaces de fin comptent pour rien, on les supprime
                    if (withCode)
                        return this.Value.Trim(' ', '\t', '\r', '\n');
                    else
                        return this.DisplayValue.Trim(' ', '\t', '\r', '\n'); // là on ne passe pas par typedvalue/safevalue, mais c'est une sécurité
                case NatureType.Date:
                    object s = TypedValue;
                    if (s is DateTime)
                        return ((DateTime)s).ToString("yyyyMMdd");
                    else
                        return DisplayValue.Trim(' ', '\t', '\r', '\n');
                case NatureType.Time:
                    object t = TypedValue;
                    if (t is Time)
                        return ((Time)t).ToString();
                    else
                        return DisplayValue.Trim(' ', '\t', '\r', '\n');
                default:
                    return DisplayValue.Trim(' ', '\t', '\r', '\n');
            }
        }

        public void AddAnomalie(string name, description_anomalie_type description)
        {
            if (description != null)
            {
                if (CRMErrors == null)
                    CRMErrors = new List<ErrorRubriqueCRM>();

                CRMErrors.Add(new ErrorRubriqueCRM(this, name, description));
            }
        }

        public bool IsMatchingCRMValue(string valeur)
        {
            if (valeur != null)
            {
                if (string.IsNullOrEmpty(this.Value) && string.IsNullOrEmpty(valeur))
                    return true;
                else
                    return !string.IsNullOrEmpty(this.Value) && valeur == this.Value;
            }

            return true;
        }

        internal bool SetValue(object value)
        {
            if (IsReadOnly == false)
            {
                if (IsValueDifferent(value))
                {
                    TypedValue = value;
                    using (OptimizedLock.AcquireWriterLock())
                    {
                        Messages = null; //--- Une modif enleve tous les messages du générateur : anomalie onglet ANO
                        _errorsControlToolTS.Clear(); //--- Une nouvelle valeur invalide les CT
                    }
                    Fichier.RefreshErrors(this);

                    return !Structure.DisableModifyTrigger;
                }
            }
            return false;
        }

        internal int CompareValue(Rubrique other)
        {
            return string.Compare(this.SafeValue, other.SafeValue);
        }

        internal string UpgradeNorme(ErrorCollection errors)
        {
            N4DS.Norme.Rubrique rubConf = Fichier.Structure.GetRubrique(Code);
            if (rubConf == null)
            {
                Error error = new Error();
                error.Type        = Error.ErrorType.Application;
                error.Title       = string.Format(Properties.Resources.ShowRubrique, Code);
                error.Message     = string.Format(Properties.Resources.ErrorUnknownRubrique, Code);
                errors.Add(error);
                return Code; // code rubrique
            }

            return null;
        }


        //--- Calcul la valeur de la rubrique : DEVRAIT être bouger dans le slleeper
        //--- Le set est fait depuis les sousgroupes contenant + du contexte, ca permet de manipuler setValue en bulk
        public void Calculate(int generation)
        {
            var val = Structure.GetValue(Context);
            if (val != null && val.IsCalculated)
            {
                ObjectForScript me = new ObjectForScript(this);
                var processor = Structure.GetCalcProcessor(Context, this.Fichier.Scripts, me);
                if (processor != null)
                {
                    if (generation != 0)
                        if (Fichier.Generation != generation)
                            return;

                    processor.Apply();
                }
            }
        }


        //--- Contrôle la longueur et la valeur d'une rubrique
        internal void FillConstraintErrors()
        {
            string val = this.SafeValue;

            var constraint = Constraint;
            var length = Length;

            //--- NUM_DECLARATION & REFERENCE => aucune erreur !?
            if (IsReferenceNum)
                return;

            _errorsDataTS = new List<ErrorRubriqueData>();

            //--- La valeur peut être vide si on travaille en typed
            if (string.IsNullOrEmpty(val))
            {
                if (IsNeeded)
                    _errorsDataTS.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorRequired, constraint, length, MessageType.Error));
            }

            //--- On doit utiliser le bloc ci dessous pour protéger les attributs modifiés qui sont de la norme (et seront restore par la méthode de fin suivante)
            using (new FixContext(this))
            using (OptimizedLock.AcquireWriterLock())
            {
                //--- Comparer la valeur avec la liste d'enumération des valeurs possible
                if (string.IsNullOrEmpty(val) == false && _structure.HasValuesList)
                {
                    var enumerationList = EveryValues;
                    if (enumerationList != null)
                    {
                        string[] values;

                        switch (_structure.Nature.Value)
                        {
                            case NatureType.FixedCodeList:
                                values = (string[])TypedValue;
                                break;
                            case NatureType.Alphanumerique:
                            case NatureType.Decimal: // ~ SET Sign 
                            case NatureType.Integer: // ~ QLGC Dependant d'un signe
                                values = new string[] { val };
                                break;
                            case NatureType.Date:
                            case NatureType.Time:
                            default:
                                throw new NotImplementedException();
                        }

                        foreach (string testVal in values)
                        {
                            if (enumerationList.ExistValue(testVal) == false)
                            {
                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.BadValue, constraint, length, MessageType.Error));
                                break;
                            }
                            if (enumerationList.IsDeleted(testVal))
                            {
                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.DeletedValue, constraint, length, MessageType.Error));
                                break;
                            }
                        }
                    }
                }

                //--- Valeur non acceptée par la norme
                if (constraint != null && string.IsNullOrEmpty(val) == false)
                {
                    if (constraint.BadValues != null && constraint.BadValues.Length > 0)
                        if (Array.Exists(constraint.BadValues, delegate(string toCompare) { return toCompare.CompareTo(val) == 0; }))
                            _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.BadValue, constraint, length, MessageType.Error));
                }

                if (constraint != null)
                {
                    //--- Calculer toutes les contraintes en dehors du schéma xml
                    var obj = new ObjectForScript(this);
                    var processors = Structure.GetConstraintProcessors(Context, this.Fichier.Scripts, obj);
                    foreach (var processor in processors)
                    {
                        var errorDesc = processor.Apply();
                        if (string.IsNullOrEmpty(errorDesc) == false)
                            _errorsDataTS.Add(new ErrorRubriqueData(this, errorDesc, null, null, MessageType.Error));
                    }
                }

                if (string.IsNullOrEmpty(val) == false)
                {
                    switch (Structure.Nature.Value)
                    {
                        case NatureType.Alphanumerique:
                            if (val.Length > length.Max && HasCutRule == false)//--- On applique pas le premier contrôle s'il y a des règles CUTLEFT/CUTRIGHT.
                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MaxLength, constraint, length, MessageType.Error));  

                            if (string.IsNullOrEmpty(val) == false && val.Length < length.Min)
                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MinLength, constraint, length, MessageType.Error));

                            if (constraint != null)
                            {
                                string possibleChars = constraint.Characters;
                                foreach (char c in val)
                                    if (possibleChars.IndexOf(c) < 0)
                                    {
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.Characters, constraint, length, MessageType.Error));
                                        break;
                                    }

                                if (constraint.IsIdentityInfo || constraint.IsDoubleNameInfo)
                                {
                                    if (val.Length > 0)
                                    {
                                        if (val[0] == '-')
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DataErrorFirstCharacter, val[0]), constraint, length, MessageType.Error));

                                        if (val[0] == ' ')
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DataErrorFirstCharacter, Properties.Resources.SpaceCharName), constraint, length, MessageType.Error));
                                    }

                                    int lastIndex = val.Length - 1;

                                    if (lastIndex != -1)
                                    {
                                        if (val[lastIndex] == '\'' || val[lastIndex] == '-')
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DataErrorLastCharacter, val[lastIndex]), constraint, length, MessageType.Error));

                                        if (val[lastIndex] == ' ')
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DataErrorLastCharacter, Properties.Resources.SpaceCharName), constraint, length, MessageType.Error));
                                    }

                                    if (IsSpecialCharsIsolated(val, ' ') == false)
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DataErrorIsolatedSpecialChar, Properties.Resources.SpaceCharName), constraint, length, MessageType.Error));

                                    if (IsSpecialCharsIsolated(val, '\'') == false)
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DataErrorIsolatedSpecialChar, "'"), constraint, length, MessageType.Error));

                                    if (constraint.IsDoubleNameInfo && val.IndexOf("--") != -1)
                                    {
                                        if ((val.Replace("--", string.Empty)).Length != val.Length && (val.Replace("--", string.Empty)).Length != val.Length - 2)
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorSeparatorManyTimes, constraint, length, MessageType.Error));  																						
                                        if (string.IsNullOrEmpty(val.Substring(0, val.IndexOf("--")).Trim()) || string.IsNullOrEmpty(val.Substring(val.IndexOf("--") + 2).Trim()))
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorSeparatorManyTimes, constraint, length, MessageType.Error));
                                        
                                        int dashDashIndex = val.IndexOf("--");
                                        if (dashDashIndex > 0 && dashDashIndex + 3 < val.Length && (val[dashDashIndex - 1] == '-' || val[dashDashIndex - 1] == ' ' || val[dashDashIndex + 3] == '-' || val[dashDashIndex + 3] == ' '))
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorSeparatorManyTimes, constraint, length, MessageType.Error));
                                    }
                                    else if (IsSpecialCharsIsolated(val, '-') == false)
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DataErrorIsolatedSpecialChar, "-"), constraint, length, MessageType.Error));
                                }

                                if (constraint.IsEmail && string.IsNullOrEmpty(val) == false)
                                {
                                    int index = val.Replace("@", string.Empty).Length;
                                    if ((val.Length - index) < 1)
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorMailFormatNeeded, constraint, length, MessageType.Error));
                                    else if ((val.Length - index) > 1)
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorMailFormatBad, constraint, length, MessageType.Error));

                                    if (val.Substring(val.IndexOf('@') + 1).IndexOf('.') == -1)
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, Properties.Resources.DataErrorMailFormatBad, constraint, length, MessageType.Error));
                                }
                            }
                            break;
                        case NatureType.FixedCodeList:
                            if (val.Length > length.Max)
                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MaxLength, constraint, length, MessageType.Error));

                            //--- pour le moment aucun prb rencont avec le sql (bit vs byte vs varchar ...)
                            if (string.IsNullOrEmpty(val) == false && val.Length < length.Min)
                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MinLength, constraint, length, MessageType.Error));
                            break;
                        case NatureType.Time:
                            break;
                        case NatureType.Date:
                            //--- DateTimeFormatInfo.InvariantInfo --> lang independant
                            if (string.IsNullOrEmpty(val) == false)
                            {
                                object typedVal = TypedValue;
                                if (typedVal is DateTime)
                                {
                                    if (constraint != null)
                                    {
                                        DateTime valDate = (DateTime)typedVal;

                                        DateTime minRange, maxRange;
                                        if ((DateTime.TryParse(constraint.MaxValue, out maxRange) && valDate > maxRange) || (DateTime.TryParse(constraint.MinValue, out minRange) && valDate < minRange))
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, string.Format(Properties.Resources.DateRangeViolation, constraint.MinValue, constraint.MaxValue), constraint, length, MessageType.Error));
                                    }
                                }
                                else
                                    _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.FormatDate, constraint, length, MessageType.Error));
                            }
                            break;
                        case NatureType.Decimal:
                            if (string.IsNullOrEmpty(val) == false)
                            {
                                object typedVal = TypedValue;
                                if (typedVal is decimal)
                                {
                                    decimal value = (decimal)typedVal;

                                    if (constraint != null)
                                    {
                                        decimal minValue, maxValue;
                                        if (decimal.TryParse(constraint.MinValue, NumberStyles.Number, CultureInfo.InvariantCulture, out minValue) && value < minValue)
                                        {
                                            if (minValue == 0 && constraint.ZeroAccepted)
                                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MinValueOrEqual, constraint, length, MessageType.Error));
                                            else
                                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MinValue, constraint, length, MessageType.Error));
                                        }

                                        if (decimal.TryParse(constraint.MaxValue, NumberStyles.Number, CultureInfo.InvariantCulture, out maxValue) && value > maxValue)
                                        {
                                            if (maxValue == 0 && constraint.ZeroAccepted)
                                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MaxValueOrEqual, constraint, length, MessageType.Error));
                                            else
                                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MaxValue, constraint, length, MessageType.Error));
                                        }

                                        if (constraint.IsSigned == false && value < 0)
                                            _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.IsSigned, constraint, length, MessageType.Error));
                                    }
                                }
                                else
                                    _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.BadValue, constraint, length, MessageType.Error));
                            }
                            break;
                        case NatureType.Integer:
                            //--- contrôle de type FB_34 (valeur nulle interdite...)
                            if (string.IsNullOrEmpty(val) == false)
                            {
                                string valueString = SafeValue;
                                if (string.IsNullOrEmpty(valueString))
                                    _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.ZeroRefused, constraint, length, MessageType.Error));
                                else
                                {
                                    if (valueString.Length > length.Max)
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MaxLength, constraint, length, MessageType.Error));

                                    object typedVal = TypedValue;
                                    if (typedVal is int)
                                    {
                                        int value = (int)typedVal;
                                        if (constraint != null)
                                        {
                                            int minValue, maxValue;
                                            if (int.TryParse(constraint.MinValue, NumberStyles.Number, CultureInfo.InvariantCulture, out minValue) && value < minValue)
                                            {
                                                if (minValue == 0 && constraint.ZeroAccepted)
                                                    _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MinValueOrEqual, constraint, length, MessageType.Error));
                                                else
                                                    _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MinValue, constraint, length, MessageType.Error));
                                            }
                                            if (int.TryParse(constraint.MaxValue, NumberStyles.Number, CultureInfo.InvariantCulture, out maxValue) && value > maxValue)
                                            {
                                                if (maxValue == 0 && constraint.ZeroAccepted)
                                                    _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MaxValueOrEqual, constraint, length, MessageType.Error));
                                                else
                                                    _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.MaxValue, constraint, length, MessageType.Error));
                                            }

                                            if (valueString.IndexOfAny(new char[] { '.', ',' }) >= 0)
                                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.IsInteger, constraint, length, MessageType.Error));

                                            if (constraint.IsSigned == false && value < 0)
                                                _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.IsSigned, constraint, length, MessageType.Error));
                                        }
                                    }
                                    else
                                        _errorsDataTS.Add(new ErrorRubriqueData(this, ErrorRubriqueData.ErrorCause.BadValue, constraint, length, MessageType.Error));
                                }
                            }
                            break;
                        default:
                            throw new System.NotImplementedException();
                    }
                }
            }

            Fichier.RefreshErrors(this);
        }

        internal void KeepControlToolErrors(ControlToolsErrors errors)
        {
            using (OptimizedLock.AcquireWriterLock())
            {
                _errorsControlToolTS.Clear();

                if (errors != null)
                {
                    IEnumerable<ErrorRubriqueControlTool> rubErrors = errors.GetErrors(this);
                    if (rubErrors != null)
                        foreach (ErrorRubriqueControlTool e in rubErrors)
                            _errorsControlToolTS.Add(e);
                }
            }
            Fichier.RefreshErrors(this);
        }

        internal void RemoveControlToolErrors() 
        {
            using (OptimizedLock.AcquireWriterLock())
            {
                _errorsControlToolTS.Clear();
            }
            Fichier.RefreshErrors(this);
        }

        internal void ResetSealedContexts()
        {
        }

        private string Evaluate(string formula)
        {
            var items = formula.Split(new char[] { '+', ';' });
            var values = new string[items.Length];
            for (int i = 0; i < items.Length; ++i)
                values[i] = EvaluateItem(items[i]);
            return string.Concat(values);
        }

        private string EvaluateItem(string formula)
        {
            formula = formula.Trim();
            if (string.IsNullOrEmpty(formula))
                return string.Empty;

            if (formula[0] == '"')
                return formula.Trim('"');

            //--- fonction
            var match = System.Text.RegularExpressions.Regex.Match(formula, @"(\w+)\s*\(\s*([^\)]*)\s*\)");
            if (match.Success)
            {
                string function = match.Groups[1].Value;
                string argsStr = match.Groups[2].Value;

                string[] args = argsStr.Split(new char[] { ',' });

                var cargs = new string[args.Length];
                for (int i = 0; i < cargs.Length; ++i)
                    cargs[i] = EvaluateItem(args[i]);

                switch (function.ToUpperInvariant())
                {
                    case "SUBSTRING":
                        if (cargs.Length == 3)
                        {
                            string value = cargs[0];
                            int pos = int.Parse(cargs[1]);
                            int len = int.Parse(cargs[2]);
                            if (pos >= 0 && pos < value.Length && len >= 0 && pos + len <= value.Length)
                                return value.Substring(pos, len);
                        }
                        return string.Empty;
                    case "SUBSTRING_FIRST":
                        if (cargs.Length >= 3)
                        {
                            int pos = int.Parse(cargs[cargs.Length - 2]);
                            int len = int.Parse(cargs[cargs.Length - 1]);
                            string value = string.Empty;
                            for (int i = 0; string.IsNullOrEmpty(value) && i < cargs.Length - 2; ++i)
                                value = cargs[i];
                            if (pos >= 0 && pos < value.Length && len >= 0 && pos + len <= value.Length)
                                return value.Substring(pos, len);
                        }
                        return string.Empty;
                    case "TODAY":
                        if (cargs.Length == 1 && string.IsNullOrEmpty(cargs[0]))
                            return DateTime.Today.ToString("o");
                        else
                            return string.Empty;
                    case "RANDOM":
                        if (cargs.Length == 1 && string.IsNullOrEmpty(cargs[0]))
                            return string.Format("{0:G}", (int)(DateTime.Now - new DateTime(2008, 1, 1)).TotalSeconds);
                        else
                            return string.Empty;
                    default:
                        return string.Empty;
                }
            }

            //--- valeur numérique
            int num;
            if (int.TryParse(formula, out num))
                return formula;

            //--- globale puis récursive (longue) // <!!!~~~!!!> maj pour etatcp <!!!~~~!!!>

            // GetNearestRubrique :
            //  CT et DR sont au même niveaux dans la norme... l'ordre des règles dépend du niveau, le changement d'ordre (entrant|sortant) peut être du aux règles...
            Rubrique r = Parent.GetNearestRubrique(formula);
            if (r == null)
                r = Parent.GetRubriqueRecursive(formula);
            if (r != null)
                return r.SafeValue;

            return string.Empty;
        }

        private static bool IsSpecialCharsIsolated(string str, char c)
        {
            string temp = str;

            int index = temp.IndexOf(c);

            while (index != -1)
            {
                if (index != temp.Length - 1 && temp[index + 1] == c)
                    return false;

                temp = temp.Substring(index + 1);
                index = temp.IndexOf(c);
            }
            return true;
        }

        public int CompareTo(Rubrique other)
        {
            int result = Parent.CompareTo(other.Parent);
            if (result == 0)
            {
                result = string.Compare(Code, other.Code);
                if (result == 0)
                    return CompareValue(other);
            }
            return result;
        }

        public override string ToString()
        {
            return Structure.ToString();
        }

        public N4DS.Norme.Context Context
        {
            get
            {
                if (_fixedContext != null)
                    return _fixedContext;

                return Parent.GetContext(Parent.Structure.FilterInsideStrategy);
            }
        }

        //--- Pour éviter toute erreur dans le code, on utilise la protection précédente dans un using() et on perd "this" le fixed en fin de scope.
        //--- Utilisé par FillConstraintErrors
        internal class FixContext : IDisposable
        {
            Rubrique _rub;
            Norme.Context _oldContext;

            public FixContext(Rubrique rub)
            {
                _rub        = rub;
                _oldContext = rub._fixedContext;
                if (_oldContext == null)
                    _rub._fixedContext = rub.Context;
            }

            #region IDisposable Members

            public void Dispose()
            {
                _rub._fixedContext = _oldContext;
            }

            #endregion
        }

        protected Norme.Context _fixedContext;      // bloque son contexte le temps du context fix
    }
}
