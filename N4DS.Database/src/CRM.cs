/*
 * Plain data classes that XmlSerializer fills from the report XML, with no logic of their own. The
 * root rapport takes all its members from rapport_comp_type: an optional "envoi" header and any
 * number of "declaration" elements. Each declaration has an identification block and a list of
 * anomalies. Each anomaly holds a description (a message and an e/w category), the triggering
 * field and its associated fields, and an environment naming the employees, the contract or other
 * individuals involved.
 */
namespace NEODeS.CRM {
    using System.Xml.Serialization;

    // The declaration's "compte rendu métier" (CRM) report returned by the filing service, read with
    // XmlSerializer from the files of a declaration's ".CRM" folder.

    [System.SerializableAttribute()]
    [XmlRoot("rapport", IsNullable = false)]
    public class rapport : rapport_comp_type {
    }

    /// <summary>
    /// XmlInclude lets the serializer accept the derived rapport wherever this base type is
    /// expected.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlInclude(typeof(rapport))]
    public class rapport_comp_type {
        private object itemField;
        private declaration_type[] declarationField;

        /// <summary>
        /// The property is typed object, but only the "envoi" element maps to it, as envoi_type, so
        /// readers cast it to envoi_type; it stays null when the report has no envoi element.
        /// </summary>
        [XmlElement("envoi", typeof(envoi_type))]
        public object Item {
            get { return this.itemField; }
            set { this.itemField = value; }
        }

        /// <summary>
        /// With XmlElement on an array, the declaration elements sit directly under the root with
        /// no wrapper element, one array entry per element.
        /// </summary>
        [XmlElement("declaration")]
        public declaration_type[] declaration {
            get { return this.declarationField; }
            set { this.declarationField = value; }
        }
    }

    [System.SerializableAttribute()]
    public class envoi_type {
        private envoi_identification_type envoi_identificationField;

        public envoi_identification_type envoi_identification {
            get { return this.envoi_identificationField; }
            set { this.envoi_identificationField = value; }
        }
    }

    [System.SerializableAttribute()]
    public class envoi_identification_type {
        /// <summary>
        /// Every header value is kept as the raw string from the XML, so no number or date parsing
        /// happens while reading.
        /// </summary>
        public string version_norme { get; set; }
        public string point_de_depot { get; set; }
        public string type_envoi { get; set; }
        public string essai_reel { get; set; }
        public string nom_logiciel { get; set; }
        public string editeur_logiciel { get; set; }
        public string version_logiciel { get; set; }
        public string emetteur_siret { get; set; }
    }

    [System.SerializableAttribute()]
    public class declaration_type {
        private declaration_identification_type declaration_identificationField;
        private declaration_anomalie_type[] declaration_anomalieField;

        public declaration_identification_type declaration_identification {
            get { return this.declaration_identificationField; }
            set { this.declaration_identificationField = value; }
        }

        [XmlElement("declaration_anomalie")]
        public declaration_anomalie_type[] declaration_anomalie {
            get { return this.declaration_anomalieField; }
            set { this.declaration_anomalieField = value; }
        }
    }

    [System.SerializableAttribute()]
    public class declaration_identification_type {
        private decimal ordreField;
        /// <summary>
        /// This flag and ordre follow the XmlSerializer "Specified" pattern, which is why it
        /// carries XmlIgnore.
        /// </summary>
        private bool ordreFieldSpecified;

        public string nature { get; set; }
        public string type { get; set; }
        public string fraction { get; set; }

        public decimal ordre {
            get { return this.ordreField; }
            set { this.ordreField = value; }
        }

        /// <summary>
        /// When the ordre element is present, the serializer sets this to true. When it is absent,
        /// ordre stays 0 and this stays false, so a 0 only counts as a real value if this is true.
        /// When writing, ordre is emitted only while this is true.
        /// </summary>
        [XmlIgnore()]
        public bool ordreSpecified {
            get { return this.ordreFieldSpecified; }
            set { this.ordreFieldSpecified = value; }
        }

        public string mois { get; set; }
        public string identifiant_metier { get; set; }
        public string SIREN { get; set; }
        public string nic_siege { get; set; }
        public string nic_affectation { get; set; }
    }

    /// <summary>
    /// XmlInclude lets the serializer handle declaration_anomalie_type, which adds the environment
    /// element, through this base type.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlInclude(typeof(declaration_anomalie_type))]
    public class base_anomalie_type {
        public description_anomalie_type description { get; set; }
        public valeurs_anomalie_type valeurs { get; set; }
    }

    [System.SerializableAttribute()]
    public class declaration_anomalie_type : base_anomalie_type {
        public environnement_anomalie_type environnement { get; set; }
    }

    [System.SerializableAttribute()]
    public class description_anomalie_type {
        public string message { get; set; }
        public categorie_anomalie_type categorie { get; set; }
    }

    /// <summary>
    /// The enum names must match the category text exactly; any other text makes deserialization
    /// throw an InvalidOperationException.
    /// </summary>
    [System.SerializableAttribute()]
    public enum categorie_anomalie_type { e, w }

    [System.SerializableAttribute()]
    public class valeurs_anomalie_type {
        public rubrique_type rubrique_declenchante { get; set; }

        /// <summary>
        /// Each repeated rubrique_associee element under valeurs becomes one entry of this array,
        /// with no wrapper element.
        /// </summary>
        [XmlElement("rubrique_associee")]
        public rubrique_type[] rubrique_associee { get; set; }
    }

    [System.SerializableAttribute()]
    public class rubrique_type {
        public string identifiant { get; set; }
        public string valeur { get; set; }
    }

    [System.SerializableAttribute()]
    public class environnement_anomalie_type {
        [XmlElement("salarie")]
        public salarie_identification_diff_type[] salarie { get; set; }

        public contrat_identification_type contrat { get; set; }

        [XmlElement("individu_non_salarie")]
        public individu_non_salarie_identification_diff_type[] individu_non_salarie { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlInclude(typeof(salarie_identification_diff_type))]
    public class salarie_identification_type {
        /// <summary>
        /// Each NIR or NTT element adds its text to Items. The name used goes at the same index of
        /// ItemsElementName, so &lt;NTT&gt;x&lt;/NTT&gt; gives Items[0] = "x" and
        /// ItemsElementName[0] = NTT. When writing, both arrays must have the same length and match
        /// pair by pair.
        /// </summary>
        [XmlElement("NIR", typeof(string))]
        [XmlElement("NTT", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public string[] Items { get; set; }

        /// <summary>
        /// XmlIgnore keeps this array from being an element itself; the serializer fills it only
        /// through the XmlChoiceIdentifier on Items.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore()]
        public ItemsChoiceType[] ItemsElementName { get; set; }

        public string nom_famille { get; set; }
        public string nom_usage { get; set; }
        public string prenoms { get; set; }
        public string sexe { get; set; }
        public string date_naissance { get; set; }
        public string lieu_naissance { get; set; }
        public string code_pays { get; set; }
        public string matricule { get; set; }
    }

    /// <summary>An employee as named in an anomaly's environment.</summary>
    [System.SerializableAttribute()]
    public class salarie_identification_diff_type : salarie_identification_type {
    }

    /// <summary>
    /// IncludeInSchema = false keeps this enum out of the schema, because it only marks which
    /// choice element was read.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType { NIR, NTT }

    [System.SerializableAttribute()]
    public class individu_non_salarie_identification_diff_type {
        [XmlElement("NIR", typeof(string))]
        [XmlElement("NTT", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public string[] Items { get; set; }

        [XmlElement("ItemsElementName")]
        [XmlIgnore()]
        public ItemsChoiceType1[] ItemsElementName { get; set; }

        public string nom_famille { get; set; }
        public string nom_usage { get; set; }
        public string prenoms { get; set; }
        public string sexe { get; set; }
        public string date_naissance { get; set; }
        public string lieu_naissance { get; set; }
        public string code_pays { get; set; }
        public string matricule { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType1 { NIR, NTT }

    [System.SerializableAttribute()]
    public class contrat_identification_type {
        /// <summary>
        /// The contract's start date is kept as the raw string from the XML, not parsed into a
        /// DateTime.
        /// </summary>
        public string date_debut_contrat { get; set; }
        public string num_contrat { get; set; }
    }
}
