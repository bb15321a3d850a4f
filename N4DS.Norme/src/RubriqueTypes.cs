/*
 * Data classes that System.Xml.Serialization maps to and from the N4DSNorme XML namespace,
 * describing a rubrique: its value lists, length bounds, constraints, N4DS and DUCS placement,
 * replacement rules, extensions and queries. Each class holds private fields behind plain
 * properties, and the serialization attributes decide whether a property becomes an XML attribute,
 * a child element, element text or a wrapped array. Optional value-type attributes are paired with
 * an XxxSpecified flag: the serializer writes the attribute only when the flag is true and sets
 * the flag when it reads the attribute. Base classes name their Filter subclasses with XmlInclude,
 * so a subclass instance can sit where the base type is declared and round-trips through xsi:type.
 * ListValue adds comparison and display helpers, and two collection types at the end hold control
 * tool descriptions.
 */
namespace N4DS.Norme {
    using System.Xml.Serialization;

    /// <summary>The value list (enumeration) a rubrique takes its values from.</summary>
    [System.SerializableAttribute()]
    [XmlInclude(typeof(FilterList))]
    [XmlType(Namespace = "N4DSNorme")]
    public class List {
        /// <summary>
        /// Serialized as the ID attribute; when it is null the serializer leaves the attribute out
        /// rather than writing an empty one.
        /// </summary>
        private string idField;

        [XmlAttribute()]
        public string ID {
            get { return this.idField; }
            set { this.idField = value; }
        }
    }

    /// <summary>
    /// A List that also carries a Filter attribute. Because List names it in XmlInclude, it can
    /// appear wherever a List is declared, and the serializer marks it with xsi:type.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class FilterList : List, IContextPattern {
        private string filterField;

        [XmlAttribute()]
        public string Filter {
            get { return this.filterField; }
            set { this.filterField = value; }
        }
    }

    /// <summary>Bounds of a value's length.</summary>
    [System.SerializableAttribute()]
    [XmlInclude(typeof(FilterLength))]
    [XmlType(Namespace = "N4DSNorme")]
    public class Length {
        /// <summary>
        /// Min has a Specified partner but Max does not. Max is therefore always written, as 0 when
        /// never set, while Min is written only when MinSpecified is true.
        /// </summary>
        private int minField;
        private bool minFieldSpecified;
        private int maxField;

        [XmlAttribute()]
        public int Min {
            get { return this.minField; }
            // Assigning Min in code also raises MinSpecified, so any assigned Min, even 0, gets
            // serialized. Clearing MinSpecified afterwards suppresses it again.
            set { this.minField = value; this.minFieldSpecified = true; }
        }

        [XmlIgnore()]
        public bool MinSpecified {
            get { return this.minFieldSpecified; }
            set { this.minFieldSpecified = value; }
        }

        [XmlAttribute()]
        public int Max {
            get { return this.maxField; }
            set { this.maxField = value; }
        }
    }

    /// <summary>
    /// A Length that also carries a Filter attribute. Through XmlInclude on Length it round-trips
    /// wherever a Length is declared.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class FilterLength : Length, IContextPattern {
        private string filterField;

        [XmlAttribute()]
        public string Filter {
            get { return this.filterField; }
            set { this.filterField = value; }
        }
    }

    /// <summary>What a value must satisfy: sign, bounds, characters, forbidden values, identity, e-mail and scripts.</summary>
    [System.SerializableAttribute()]
    [XmlInclude(typeof(FilterConstraint))]
    [XmlInclude(typeof(DefaultConstraint))]
    [XmlType(Namespace = "N4DSNorme")]
    public class Constraint {
        /// <summary>
        /// Every bool attribute except ZeroAccepted has a Specified flag. ZeroAccepted is always
        /// written, as false when it was never set.
        /// </summary>
        private bool isSignedField;
        private bool isSignedFieldSpecified;
        private string minValueField;
        private string maxValueField;
        private string charactersField;
        private string[] badValuesField;
        private bool isIdentityInfoField;
        private bool isIdentityInfoFieldSpecified;
        private bool isDoubleNameInfoField;
        private bool isDoubleNameInfoFieldSpecified;
        private bool isEmailField;
        private bool isEmailFieldSpecified;
        private bool zeroAcceptedField;
        private Script[] scriptsField;

        public Constraint() {
        }

        /// <summary>
        /// Copies every field, including the Specified flags, so the copy serializes the same
        /// attributes. The BadValues and Scripts arrays are shared by reference: changing an entry
        /// through one object shows in the other, while assigning a new array to one does not. A
        /// null other throws NullReferenceException.
        /// </summary>
        public Constraint(Constraint other) {
            this.isSignedField = other.isSignedField;
            this.isSignedFieldSpecified = other.isSignedFieldSpecified;
            this.minValueField = other.minValueField;
            this.maxValueField = other.maxValueField;
            this.charactersField = other.charactersField;
            this.badValuesField = other.badValuesField;
            this.isIdentityInfoField = other.isIdentityInfoField;
            this.isIdentityInfoFieldSpecified = other.isIdentityInfoFieldSpecified;
            this.isDoubleNameInfoField = other.isDoubleNameInfoField;
            this.isDoubleNameInfoFieldSpecified = other.isDoubleNameInfoFieldSpecified;
            this.isEmailField = other.isEmailField;
            this.isEmailFieldSpecified = other.isEmailFieldSpecified;
            this.zeroAcceptedField = other.zeroAcceptedField;
            this.scriptsField = other.scriptsField;
        }

        [XmlAttribute()]
        public bool IsSigned {
            get { return this.isSignedField; }
            // Unlike Length.Min, this setter leaves IsSignedSpecified untouched. Code that sets
            // IsSigned must also set IsSignedSpecified to true, or the attribute is not written.
            // The same holds for IsIdentityInfo, IsDoubleNameInfo and IsEmail.
            set { this.isSignedField = value; }
        }

        [XmlIgnore()]
        public bool IsSignedSpecified {
            get { return this.isSignedFieldSpecified; }
            set { this.isSignedFieldSpecified = value; }
        }

        /// <summary>
        /// MinValue, MaxValue and Characters have no XmlAttribute, so each is written as a child
        /// element and kept as raw text. Nothing here parses or checks them against each other.
        /// </summary>
        public string MinValue {
            get { return this.minValueField; }
            set { this.minValueField = value; }
        }

        public string MaxValue {
            get { return this.maxValueField; }
            set { this.maxValueField = value; }
        }

        public string Characters {
            get { return this.charactersField; }
            set { this.charactersField = value; }
        }

        /// <summary>
        /// Written as a BadValues wrapper element holding one BadValue element per entry. With
        /// IsNullable=false, a null entry is not written with xsi:nil. A null array leaves out the
        /// wrapper altogether.
        /// </summary>
        [XmlArrayItem("BadValue", IsNullable = false)]
        public string[] BadValues {
            get { return this.badValuesField; }
            set { this.badValuesField = value; }
        }

        [XmlAttribute()]
        public bool IsIdentityInfo {
            get { return this.isIdentityInfoField; }
            set { this.isIdentityInfoField = value; }
        }

        [XmlIgnore()]
        public bool IsIdentityInfoSpecified {
            get { return this.isIdentityInfoFieldSpecified; }
            set { this.isIdentityInfoFieldSpecified = value; }
        }

        [XmlAttribute()]
        public bool IsDoubleNameInfo {
            get { return this.isDoubleNameInfoField; }
            set { this.isDoubleNameInfoField = value; }
        }

        [XmlIgnore()]
        public bool IsDoubleNameInfoSpecified {
            get { return this.isDoubleNameInfoFieldSpecified; }
            set { this.isDoubleNameInfoFieldSpecified = value; }
        }

        [XmlAttribute()]
        public bool IsEmail {
            get { return this.isEmailField; }
            set { this.isEmailField = value; }
        }

        [XmlIgnore()]
        public bool IsEmailSpecified {
            get { return this.isEmailFieldSpecified; }
            set { this.isEmailFieldSpecified = value; }
        }

        [XmlAttribute()]
        public bool ZeroAccepted {
            get { return this.zeroAcceptedField; }
            set { this.zeroAcceptedField = value; }
        }

        /// <summary>
        /// Wrapped the same way as BadValues: a Scripts element with one Script child per entry.
        /// </summary>
        [XmlArrayItem("Script", IsNullable = false)]
        public Script[] Scripts {
            get { return this.scriptsField; }
            set { this.scriptsField = value; }
        }
    }

    /// <summary>
    /// A Constraint that also carries a Filter attribute. It is one of the two subclasses
    /// Constraint lists in XmlInclude.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class FilterConstraint : Constraint, IContextPattern {
        private string filterField;

        [XmlAttribute()]
        public string Filter {
            get { return this.filterField; }
            set { this.filterField = value; }
        }
    }

    /// <summary>
    /// Adds a Filter attribute to Value, alongside the other Filter subclasses, and implements
    /// IContextPattern like them.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class FilterValue : Value, IContextPattern {
        private string filterField;

        [XmlAttribute()]
        public string Filter {
            get { return this.filterField; }
            set { this.filterField = value; }
        }
    }

    /// <summary>One code of a value list with its descriptions.</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class ListValue {
        /// <summary>
        /// All string fields are attributes that are left out when null. Deleted has no Specified
        /// flag, so it is always written, while Sign is written only when SignSpecified is true.
        /// </summary>
        private string valueField;
        private string displayNameField;
        private string shortNameField;
        private string trigrammeField;
        private string oppositeSignField;
        private string dUCS_FormatField;
        private string genCodeField;
        private bool deletedField;
        private SignCode signField;
        private bool signFieldSpecified;

        [XmlAttribute()]
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; }
        }

        [XmlAttribute()]
        public string DisplayName {
            get { return this.displayNameField; }
            set { this.displayNameField = value; }
        }

        [XmlAttribute()]
        public string ShortName {
            get { return this.shortNameField; }
            set { this.shortNameField = value; }
        }

        [XmlAttribute()]
        public string Trigramme {
            get { return this.trigrammeField; }
            set { this.trigrammeField = value; }
        }

        [XmlAttribute()]
        public string OppositeSign {
            get { return this.oppositeSignField; }
            set { this.oppositeSignField = value; }
        }

        [XmlAttribute()]
        public string DUCS_Format {
            get { return this.dUCS_FormatField; }
            set { this.dUCS_FormatField = value; }
        }

        [XmlAttribute()]
        public string GenCode {
            get { return this.genCodeField; }
            set { this.genCodeField = value; }
        }

        [XmlAttribute()]
        public bool Deleted {
            get { return this.deletedField; }
            set { this.deletedField = value; }
        }

        [XmlAttribute()]
        public SignCode Sign {
            get { return this.signField; }
            set { this.signField = value; }
        }

        [XmlIgnore()]
        public bool SignSpecified {
            get { return this.signFieldSpecified; }
            set { this.signFieldSpecified = value; }
        }

        /// <summary>True when both name the same code with the same texts and flags.</summary>
        public bool IsSame(ListValue other) {
            // Every field is compared with ==, so strings match by content and two nulls count as
            // equal. Sign is compared even when SignSpecified is false on both sides, so two
            // values that differ only in an unwritten Sign are not the same. A null other gives
            // false.
            return other != null && Value == other.Value && DisplayName == other.DisplayName && ShortName == other.ShortName
                && Trigramme == other.Trigramme && OppositeSign == other.OppositeSign && DUCS_Format == other.DUCS_Format
                && GenCode == other.GenCode && Deleted == other.Deleted && SignSpecified == other.SignSpecified && Sign == other.Sign;
        }

        /// <summary><paramref name="value"/> itself; with <paramref name="codeInDescription"/> a copy whose description starts with its code.</summary>
        public static ListValue ListValueWithCodeInDescription(ListValue value, bool codeInDescription) {
            // Without the flag the very same instance is returned, not a copy, so a caller that
            // edits the result edits the original.
            if (!codeInDescription)
                return value;
            // MemberwiseClone makes a shallow copy. Every field is a string, bool or enum, so
            // replacing DisplayName on the copy leaves the original untouched. Example: Value "01"
            // and DisplayName "Cadre" give "01 - Cadre". A null DisplayName gives "01 - ", and a
            // null value throws here.
            var copy = (ListValue)value.MemberwiseClone();
            copy.DisplayName = string.Format("{0} - {1}", value.Value, value.DisplayName);
            return copy;
        }

        /// <summary>
        /// Returns the description only, without the code, unless the instance came from
        /// ListValueWithCodeInDescription. The result is null when DisplayName was never set.
        /// </summary>
        public override string ToString() {
            return DisplayName;
        }
    }

    /// <summary>How a delayed group is summed up (no member is read yet).</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class DelaySummary {
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class Rule {
        /// <summary>
        /// An enum attribute with no Specified flag, so it is always written, using the enum's
        /// first member when unset.
        /// </summary>
        private RuleType ruleTypeField;

        [XmlAttribute()]
        public RuleType RuleType {
            get { return this.ruleTypeField; }
            set { this.ruleTypeField = value; }
        }
    }

    /// <summary>How the rubrique is written in N4DS text.</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class RubriqueN4DS {
        /// <summary>
        /// Written as the Format attribute of the element and left out when null.
        /// </summary>
        private string formatField;

        [XmlAttribute()]
        public string Format {
            get { return this.formatField; }
            set { this.formatField = value; }
        }
    }

    /// <summary>Where the rubrique goes in the DUCS records.</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class RubriqueDUCS {
        /// <summary>
        /// Coplat has no XmlAttribute, so it is a child element, left out when null. GenQualif and
        /// OnlyIfRubValid are attributes on the RubriqueDUCS element itself.
        /// </summary>
        private RubriqueDUCSCoplat coplatField;
        private string genQualifField;
        private string onlyIfRubValidField;

        public RubriqueDUCSCoplat Coplat {
            get { return this.coplatField; }
            set { this.coplatField = value; }
        }

        [XmlAttribute()]
        public string GenQualif {
            get { return this.genQualifField; }
            set { this.genQualifField = value; }
        }

        [XmlAttribute()]
        public string OnlyIfRubValid {
            get { return this.onlyIfRubValidField; }
            set { this.onlyIfRubValidField = value; }
        }
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class RubriqueDUCSCoplat {
        private string recordField;
        /// <summary>
        /// Offset is unsigned and always written, as 0 when unset. Record is omitted when null, and
        /// Trigger is written only when TriggerSpecified is true.
        /// </summary>
        private uint offsetField;
        private CoplatTrigger triggerField;
        private bool triggerFieldSpecified;

        [XmlAttribute()]
        public string Record {
            get { return this.recordField; }
            set { this.recordField = value; }
        }

        [XmlAttribute()]
        public uint Offset {
            get { return this.offsetField; }
            set { this.offsetField = value; }
        }

        [XmlAttribute()]
        public CoplatTrigger Trigger {
            get { return this.triggerField; }
            set { this.triggerField = value; }
        }

        [XmlIgnore()]
        public bool TriggerSpecified {
            get { return this.triggerFieldSpecified; }
            set { this.triggerFieldSpecified = value; }
        }
    }

    /// <summary>Where the rubrique comes from in the payroll program.</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class RubriqueWinPaye {
        /// <summary>
        /// Written as a Node child element and left out when null.
        /// </summary>
        private WinPayeRubriqueNode nodeField;

        public WinPayeRubriqueNode Node {
            get { return this.nodeField; }
            set { this.nodeField = value; }
        }
    }

    /// <summary>A rule applied when a declaration cancels or replaces another.</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class WhenReplace {
        /// <summary>
        /// Context is written only when ContextSpecified is true. Stage and Action have no such
        /// flag, so they are always written, with Stage 0 when unset.
        /// </summary>
        private ReplaceContext contextField;
        private bool contextFieldSpecified;
        private int stageField;
        private ReplaceAction actionField;
        private string dataField;

        [XmlAttribute()]
        public ReplaceContext Context {
            get { return this.contextField; }
            set { this.contextField = value; }
        }

        [XmlIgnore()]
        public bool ContextSpecified {
            get { return this.contextFieldSpecified; }
            set { this.contextFieldSpecified = value; }
        }

        [XmlAttribute()]
        public int Stage {
            get { return this.stageField; }
            set { this.stageField = value; }
        }

        [XmlAttribute()]
        public ReplaceAction Action {
            get { return this.actionField; }
            set { this.actionField = value; }
        }

        /// <summary>
        /// XmlText makes Data the text content of the WhenReplace element itself, not a child
        /// element or attribute.
        /// </summary>
        [XmlText()]
        public string Data {
            get { return this.dataField; }
            set { this.dataField = value; }
        }
    }

    /// <summary>A named extension of a group, with its queries.</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class Extension {
        private string idField;
        private Query[] queriesField;

        [XmlAttribute()]
        public string ID {
            get { return this.idField; }
            set { this.idField = value; }
        }

        /// <summary>
        /// No element name is given, so each entry inside the Queries wrapper is written as a Query
        /// element named after its type.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public Query[] Queries {
            get { return this.queriesField; }
            set { this.queriesField = value; }
        }
    }

    /// <summary>Rubriques (SELECT, space separated codes) read from a group (FROM) joined on WHERE.</summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace = "N4DSNorme")]
    public class Query {
        /// <summary>
        /// These properties are written as child elements named SELECT, FROM and WHERE, exactly as
        /// cased here. A null property leaves out its element.
        /// </summary>
        private string sELECTField;
        private string fROMField;
        private WhereClause wHEREField;

        public string SELECT {
            get { return this.sELECTField; }
            set { this.sELECTField = value; }
        }

        public string FROM {
            get { return this.fROMField; }
            set { this.fROMField = value; }
        }

        public WhereClause WHERE {
            get { return this.wHEREField; }
            set { this.wHEREField = value; }
        }
    }

    /// <summary>The control tools chosen for a message, one per level.</summary>
    public class ControlToolDescriptionsSelected : System.Collections.ObjectModel.ReadOnlyCollection<ControlToolDescription> {
        /// <summary>
        /// ReadOnlyCollection wraps the given list without copying it. Later changes made through
        /// that list show through this collection, though nothing can be added through it. A null
        /// list throws ArgumentNullException.
        /// </summary>
        public ControlToolDescriptionsSelected(System.Collections.Generic.List<ControlToolDescription> tools) : base(tools) {
        }
    }
}

namespace N4DS.Norme.ControlTools {
    /// <summary>
    /// A writable collection with no overrides: Add, Insert and Remove behave as in Collection,
    /// accepting null entries and duplicates.
    /// </summary>
    public class ControlToolsCollection : System.Collections.ObjectModel.Collection<ControlToolDescription> {
    }
}
