/*
 * Enumerations of the norme's settings, all mapped into the "N4DSNorme" XML namespace.
 * XmlSerializer writes and reads them by member name, so renaming a member changes which XML is
 * accepted. Rubrique uses NatureType to pick a column type (Decimal is REAL, Integer is INTEGER,
 * the others TEXT) and to default the N4DS format of Date and Decimal, and it tests RubriqueUsage
 * for Obligatoire, Supprimee and NonUtilisee.
 */
namespace N4DS.Norme {
    using System.Xml.Serialization;

    /// <summary>Nature of a rubrique's value.</summary>
    [XmlType(Namespace = "N4DSNorme")]
    public enum NatureType { Alphanumerique, FixedCodeList, Date, Time, Decimal, Integer }

    /// <summary>Whether a rubrique is to be declared.</summary>
    [XmlType(Namespace = "N4DSNorme")]
    public enum RubriqueUsage { Obligatoire, Facultative, Supprimee, NonUtilisee, PROPRIETARY }

    /// <summary>
    /// Used by Rubrique.MergeAction, which is written only when MergeActionSpecified is set.
    /// </summary>
    [XmlType(Namespace = "N4DSNorme")]
    public enum MergeAction { Add, Unique }

    [XmlType(Namespace = "N4DSNorme")]
    public enum FilterInsideStrategy { DontFilter, LookInside }

    /// <summary>
    /// SortBy's parameterless constructor starts at ASC.
    /// </summary>
    [XmlType(Namespace = "N4DSNorme")]
    public enum SortOrder { ASC, DESC }

    [XmlType(Namespace = "N4DSNorme")]
    public enum GeneratorFormat { N4DST, DUCS_Coplat }

    [XmlType(Namespace = "N4DSNorme")]
    public enum ControlToolType { AED, DADSU, DSN, DSNVAL, DSNCloud, DSNFPOC, DSNFPOCCloud }

    /// <summary>Kind of declaration; its first value (0) also stands for "not set".</summary>
    [XmlType(Namespace = "N4DSNorme")]
    public enum eTypeDeclaration { DADSU, DSN }

    [XmlType(Namespace = "N4DSNorme")]
    public enum ImportFormat { CSV, CSVTrigramme, CSVParams, EBPCTP }

    /// <summary>
    /// IncludeInSchema = false keeps this type out of an exported XML schema.
    /// </summary>
    [XmlType(Namespace = "N4DSNorme", IncludeInSchema = false)]
    public enum ItemChoiceType { Script, DefaultValue }

    [XmlType(Namespace = "N4DSNorme")]
    public enum ReplaceContext { Cancel, Replace }

    [XmlType(Namespace = "N4DSNorme")]
    public enum ReplaceAction { SetValue, CopyFrom, Evaluate }

    [XmlType(Namespace = "N4DSNorme")]
    public enum SignCode { Positive, Negative }

    [XmlType(Namespace = "N4DSNorme")]
    public enum CoplatTrigger { ExcludeIfEmpty }

    /// <summary>How a value is reworked: upper case, cut, without decimals, rounded, in hundredths or ten-thousandths.</summary>
    [XmlType(Namespace = "N4DSNorme")]
    public enum RuleType { UPPER, CUTLEFT, CUTRIGHT, NODEC, ROUND, PERCENT, TENTHOUSAND }

    [XmlType(Namespace = "N4DSNorme")]
    public enum UpdateImportAction { None, Replace }

    [XmlType(Namespace = "N4DSNorme")]
    public enum CSVSourceAction { None, Import }

    [XmlType(Namespace = "N4DSNorme")]
    public enum WinPayeCumulDossier { Courant, Precedent }

    [XmlType(Namespace = "N4DSNorme")]
    public enum NewFileWizardPageID { None }
}

namespace N4DS.Norme.ModeleStimul {
    /// <summary>
    /// Declared in the report-model namespace for ModeleStimulPropOnlyFor.Product; All is the zero
    /// value, held when the attribute is absent.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "N4DSNorme")]
    public enum OnlyForProduct { All, OL }
}
