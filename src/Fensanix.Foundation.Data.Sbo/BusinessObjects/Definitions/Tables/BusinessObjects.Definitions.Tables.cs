/*
 * Declares table schemas as compile-time constants. Each Tordenia table class carries four things:
 * a TableDefXml string with its columns, foreign keys and indexes; NAME and DESCR literals copied
 * from that XML; an InheritedType naming its base template; and a nested Columns class whose
 * per-column classes expose NAME, DESCR and sometimes LENGTH and DEFAULT_VALUE. Each table's
 * Columns derives from its base's Columns, so inherited columns are reachable through the derived
 * path, and redefined columns hide base constants with new. The localization tables form a chain
 * of key rows, property rows pointing to keys, and value rows pointing to properties. The Sbo
 * classes at the end define only table and column names, plus lengths for one table, with no XML.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Localization keys get their InternalKey and shared columns from TordeniaDataInternalKeyColumnsV1.
    /// The attribute points the documentation generator at those inherited column descriptions.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaLocalizationKeyTable
    {
        /// <summary>
        /// The unique index covers LocKey and AppTypeCode together. The same LocKey may therefore
        /// appear once per application type, but never twice for the same one. AppTypeCode is also
        /// a foreign key to TORDENIA_LOAT.Code, so it must hold an existing code of at most 8
        /// characters.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_LOKY\" objectName=\"TordeniaLocalizationKey\" descr=\"Contains all the localization keys\"><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=\"LocKey\" type=\"NVARCHAR\" length=\"254\" propertyName=\"LocKey\" descr=\"Internal localization key\" /><columnDef name=\"AppTypeCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"AppTypeCode\" descr=\"Application type code. Reference to TORDENIA_LOAT.Code. By using an application type code the applications does not has to get all the locations but only the locations needed for his application.\" /><foreignKey referencedTable=\"TORDENIA_LOAT\"><column from=\"AppTypeCode\" to=\"Code\" /></foreignKey><index unique=\"true\"><column name=\"LocKey\" /><column name=\"AppTypeCode\" /></index></TableDefXml>";
        /// <summary>
        /// NAME and DESCR repeat the name and descr attributes of TableDefXml as separate literals,
        /// so editing one does not change the other; both must be edited together.
        /// </summary>
        public const string NAME = "TORDENIA_LOKY";
        public const string DESCR = "Contains all the localization keys";

        /// <summary>
        /// Names the same base class as the inherits element in TableDefXml and as the outer type
        /// of the attribute argument above. Changing the base means updating all three places.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        /// <summary>
        /// Nested classes are inherited members in C#, so every column class of the base Columns
        /// can also be reached through TordeniaLocalizationKeyTable.Columns, next to LocKey and
        /// AppTypeCode declared here.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>
            /// The XML gives LocKey NVARCHAR(254) and makes it required, since there is no nullable
            /// attribute. This class has no LENGTH constant, so callers that need the limit must
            /// read it from TableDefXml.
            /// </summary>
            public class LocKey
            {
                public const string NAME = "LocKey";
                public const string DESCR = "Internal localization key";
            }

            /// <summary>
            /// The 8-character limit here equals the limit in TableDefXml. A value must be an
            /// existing TORDENIA_LOAT code, because of the foreign key declared in the XML.
            /// </summary>
            public class AppTypeCode
            {
                public const string NAME = "AppTypeCode";
                public const string DESCR = "Application type code. Reference to TORDENIA_LOAT.Code. By using an application type code the applications does not has to get all the locations but only the locations needed for his application.";
            }
        }
    }

    /// <summary>
    /// Property rows hang under a localization key through the ParentKey column inherited from
    /// TordeniaDataInternalKeyLine.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyLineTable.Columns))]
    public class TordeniaLocalizationPropertyTable
    {
        /// <summary>
        /// The columnRedef changes only the description of the inherited ParentKey; its type stays
        /// as the base line table defines it. Property is nullable, ExtensionCode is not. Both
        /// ParentKey and ExtensionCode are declared as foreign keys, to TORDENIA_LOKY.InternalKey and
        /// TORDENIA_EXTE.Code.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_LOPR\" objectName=\"TordeniaLocalizationProperty\" descr=\"The properties of a location key\"><inherits>TordeniaDataInternalKeyLine</inherits><columnRedef name=\"ParentKey\" descr=\"Localization key. Reference to TORDENIA_LOKY.InternalKey\" /><columnDef name=\"Property\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"Property\" descr=\"Name of the property this record links to\" /><columnDef name=\"ExtensionCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ExtensionCode\" descr=\"All values are saved as string. Therefore we need to know the type to convert to string back to the type of the value. Reference to TORDENIA_EXTE.Code. Only extensions of the type CONVERT are allowed.\" /><foreignKey referencedTable=\"TORDENIA_LOKY\"><column from=\"ParentKey\" to=\"InternalKey\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_EXTE\"><column from=\"ExtensionCode\" to=\"Code\" /></foreignKey></TableDefXml>";
        /// <summary>
        /// Must stay equal to the name attribute in TableDefXml and to the table named in the LOVL
        /// foreign key, which points here.
        /// </summary>
        public const string NAME = "TORDENIA_LOPR";
        public const string DESCR = "The properties of a location key";

        /// <summary>
        /// Line tables inherit TordeniaDataInternalKeyLine, while the key table above inherits
        /// TordeniaDataInternalKeyColumnsV1; the attribute on the class names the matching Columns
        /// type.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyLineTable);

        public class Columns : TordeniaDataInternalKeyLineTable.Columns
        {
            /// <summary>
            /// Deriving from the base ParentKey class keeps its inherited NAME. Only DESCR is
            /// replaced here, matching the columnRedef in TableDefXml that changes only the
            /// description.
            /// </summary>
            public class ParentKey : TordeniaDataInternalKeyLineTable.Columns.ParentKey
            {
                /// <summary>
                /// Because constants are bound at compile time, code that reads
                /// TordeniaDataInternalKeyLineTable.Columns.ParentKey.DESCR still gets the base
                /// text. Only access through this class yields the localization wording.
                /// </summary>
                public new const string DESCR = "Localization key. Reference to TORDENIA_LOKY.InternalKey";
            }

            /// <summary>
            /// Property is NVARCHAR(254) and nullable in the XML, so a property row may exist
            /// without a property name.
            /// </summary>
            public class Property
            {
                public const string NAME = "Property";
                public const string DESCR = "Name of the property this record links to";
            }

            /// <summary>
            /// ExtensionCode is required and limited to 8 characters in the XML. The description
            /// restricts it to CONVERT extensions, but the XML only declares the foreign key to
            /// TORDENIA_EXTE.Code.
            /// </summary>
            public class ExtensionCode
            {
                public const string NAME = "ExtensionCode";
                public const string DESCR = "All values are saved as string. Therefore we need to know the type to convert to string back to the type of the value. Reference to TORDENIA_EXTE.Code. Only extensions of the type CONVERT are allowed.";
            }
        }
    }

    /// <summary>
    /// Third and lowest level of the localization chain: each value row hangs under a TORDENIA_LOPR
    /// property row through ParentKey.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyLineTable.Columns))]
    public class TordeniaLocalizationValueTable
    {
        /// <summary>
        /// Value may hold up to 4000 characters and may be null. LangCode is a required INTEGER.
        /// Only ParentKey is declared as a foreign key here; the link from LangCode to OLNG appears
        /// solely in its description text.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_LOVL\" objectName=\"TordeniaLocalizationValue\" descr=\"The localized value of a localization property\"><inherits>TordeniaDataInternalKeyLine</inherits><columnRedef name=\"ParentKey\" descr=\"Localization property key. Reference to TORDENIA_LOPR.InternalKey\" /><columnDef name=\"Value\" type=\"NVARCHAR\" length=\"4000\" nullable=\"true\" propertyName=\"Value\" descr=\"Localized value for the property this record links to\" /><columnDef name=\"LangCode\" type=\"INTEGER\" propertyName=\"LangCode\" descr=\"Language key. Reference to OLNG.CODE\" /><foreignKey referencedTable=\"TORDENIA_LOPR\"><column from=\"ParentKey\" to=\"InternalKey\" /></foreignKey></TableDefXml>";
        public const string NAME = "TORDENIA_LOVL";
        public const string DESCR = "The localized value of a localization property";

        /// <summary>
        /// Same base as TordeniaLocalizationPropertyTable, so both line tables share the inherited
        /// InternalKey and ParentKey column set.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyLineTable);

        public class Columns : TordeniaDataInternalKeyLineTable.Columns
        {
            /// <summary>
            /// As in the property table, NAME comes from the base ParentKey and only DESCR is
            /// hidden, to match the columnRedef.
            /// </summary>
            public class ParentKey : TordeniaDataInternalKeyLineTable.Columns.ParentKey
            {
                public new const string DESCR = "Localization property key. Reference to TORDENIA_LOPR.InternalKey";
            }

            /// <summary>
            /// No LENGTH constant is given; the 4000 limit lives only in TableDefXml.
            /// </summary>
            public class Value
            {
                public const string NAME = "Value";
                public const string DESCR = "Localized value for the property this record links to";
            }

            /// <summary>
            /// Unlike the string codes elsewhere in this document, the language key is an integer
            /// column. A caller writing it must pass a number, not a code text.
            /// </summary>
            public class LangCode
            {
                public const string NAME = "LangCode";
                public const string DESCR = "Language key. Reference to OLNG.CODE";
            }
        }
    }

    /// <summary>
    /// Queue entries use the V2 internal-key base, unlike the localization key table, which uses
    /// V1.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaNotificationQueueTable
    {
        /// <summary>
        /// The XML declares no foreign keys and no indexes. Key and Column are free text, so a
        /// changed object can be named by one or more key values and columns without any reference
        /// being checked.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_NOTQ\" objectName=\"TordeniaNotificationQueue\" descr=\"List of extensions\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"SenderType\" type=\"NVARCHAR\" length=\"255\" nullable=\"true\" propertyName=\"SenderType\" descr=\"The type of the sender (e.g. SboToTordenia)\" /><columnDef name=\"Action\" type=\"CHAR\" length=\"1\" propertyName=\"Action\" descr=\"Action applied onto object (A=Added,U=Updated,D=Deleted,C=Canceled,L=Closed)\" /><columnDef name=\"ObjectType\" type=\"NVARCHAR\" length=\"30\" propertyName=\"ObjectType\" descr=\"Sbo- or TordeniaObjectType\" /><columnDef name=\"Key\" type=\"NVARCHAR\" length=\"255\" propertyName=\"Key\" descr=\"Key value(s) identifying changed object\" /><columnDef name=\"Column\" type=\"NVARCHAR\" length=\"255\" nullable=\"true\" propertyName=\"Column\" descr=\"Key column(s) identifying changed object\" /><columnDef name=\"Source\" type=\"CHAR\" length=\"1\" propertyName=\"Source\" descr=\"Source of the queue entry (S=StoredProc,B=BusinessObject Provider)\" /><columnDef name=\"BlockEffects\" type=\"NVARCHAR\" length=\"255\" propertyName=\"BlockEffects\" descr=\"Flags for blocking effects, e.g. E=ExportInterface\" /></TableDefXml>";
        public const string NAME = "TORDENIA_NOTQ";
        /// <summary>
        /// DESCR equals the descr attribute in TableDefXml; the two are kept as identical literals.
        /// </summary>
        public const string DESCR = "List of extensions";

        /// <summary>
        /// Matches the inherits element and the attribute argument on the class, both naming
        /// TordeniaDataInternalKeyColumnsV2.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Nullable in the XML, so an entry may have no sender type. LENGTH 255 mirrors the
            /// NVARCHAR length.
            /// </summary>
            public class SenderType
            {
                public const string NAME = "SenderType";
                public const string DESCR = "The type of the sender (e.g. SboToTordenia)";
                public const int LENGTH = 255;
            }

            /// <summary>
            /// Required CHAR(1). The description lists the one-letter codes, for example A for an
            /// added object; a longer value does not fit the column.
            /// </summary>
            public class Action
            {
                public const string NAME = "Action";
                public const string DESCR = "Action applied onto object (A=Added,U=Updated,D=Deleted,C=Canceled,L=Closed)";
                public const int LENGTH = 1;
            }

            /// <summary>
            /// ObjectType is limited to 30 characters, so longer type names do not fit.
            /// </summary>
            public class ObjectType
            {
                public const string NAME = "ObjectType";
                public const string DESCR = "Sbo- or TordeniaObjectType";
                public const int LENGTH = 30;
            }

            /// <summary>
            /// Required and limited to 255 characters. When several key values are combined into
            /// one string, the combined length must stay within that limit.
            /// </summary>
            public class Key
            {
                public const string NAME = "Key";
                public const string DESCR = "Key value(s) identifying changed object";
                public const int LENGTH = 255;
            }

            /// <summary>
            /// Unlike Key, Column is nullable, so an entry can carry key values without naming
            /// their columns.
            /// </summary>
            public class Column
            {
                public const string NAME = "Column";
                public const string DESCR = "Key column(s) identifying changed object";
                public const int LENGTH = 255;
            }

            /// <summary>
            /// Required CHAR(1), holding one of the letters listed in the description, for example
            /// S.
            /// </summary>
            public class Source
            {
                public const string NAME = "Source";
                public const string DESCR = "Source of the queue entry (S=StoredProc,B=BusinessObject Provider)";
                public const int LENGTH = 1;
            }

            /// <summary>
            /// Required NVARCHAR(255). It holds flag letters, for example E, so an entry with no
            /// blocked effects still needs a value.
            /// </summary>
            public class BlockEffects
            {
                public const string NAME = "BlockEffects";
                public const string DESCR = "Flags for blocking effects, e.g. E=ExportInterface";
                public const int LENGTH = 255;
            }
        }
    }

    /// <summary>
    /// Valid-value rows use the V2 internal-key base, as the parameter value tables do.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaParameterValidValuesTable
    {
        /// <summary>
        /// ParameterCode is 20 characters long, the same length as ParameterCode in TORDENIA_PAVA and
        /// TORDENIA_PAVH. The description is not nullable, so every valid value needs one.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PAVV\" objectName=\"TordeniaParameterValidValues\" descr=\"List of the valid values a parameter of a property can have\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ParameterCode\" type=\"NVARCHAR\" length=\"20\" propertyName=\"ParameterCode\" descr=\"The parameter of an extension set on the property. Reference to TORDENIA_EXPA.Code\" /><columnDef name=\"ParameterValidValue\" type=\"NVARCHAR\" length=\"254\" propertyName=\"ParameterValidValue\" descr=\"The string representation of the parameter valid value.\" /><columnDef name=\"ParameterValidValueDescription\" type=\"NVARCHAR\" length=\"254\" propertyName=\"ParameterValidValueDescription\" descr=\"The description of the valid value\" /></TableDefXml>";
        /// <summary>
        /// Must match the name attribute in TableDefXml.
        /// </summary>
        public const string NAME = "TORDENIA_PAVV";
        public const string DESCR = "List of the valid values a parameter of a property can have";

        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// The XML limits this column to 20 characters, but this class has no LENGTH constant,
            /// unlike ParameterCode in TORDENIA_PAVA and TORDENIA_PAVH. The XML declares no foreign
            /// key for it despite the reference in its description.
            /// </summary>
            public class ParameterCode
            {
                public const string NAME = "ParameterCode";
                public const string DESCR = "The parameter of an extension set on the property. Reference to TORDENIA_EXPA.Code";
            }

            /// <summary>
            /// Stored as text of up to 254 characters and required, so an empty valid value must
            /// still be written as a value.
            /// </summary>
            public class ParameterValidValue
            {
                public const string NAME = "ParameterValidValue";
                public const string DESCR = "The string representation of the parameter valid value.";
            }

            /// <summary>
            /// Length 254; not nullable, as the class comment notes.
            /// </summary>
            public class ParameterValidValueDescription
            {
                public const string NAME = "ParameterValidValueDescription";
                public const string DESCR = "The description of the valid value";
            }
        }
    }

    /// <summary>
    /// The history table has the same columns as TORDENIA_PAVA. The difference is the foreign key flags:
    /// DeleteKey here, Default there.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaParameterValueHistoryTable
    {
        /// <summary>
        /// Both foreign keys carry flags="DeleteKey", while TORDENIA_PAVA uses flags="Default". When
        /// changing columns, keep the two column lists identical but keep these flags apart.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PAVH\" objectName=\"TordeniaParameterValueHistory\" descr=\"History of extension parameter values\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ParameterCode\" type=\"NVARCHAR\" length=\"20\" propertyName=\"ParameterCode\" descr=\"The parameter of an extension set on the property. Reference to TORDENIA_EXPA.Code\" /><columnDef name=\"PropertyCode\" type=\"NVARCHAR\" length=\"60\" propertyName=\"PropertyCode\" descr=\"The property. Reference to TORDENIA_PROP.Code\" /><columnDef name=\"ParameterValue\" type=\"NVARCHAR\" length=\"2000\" nullable=\"true\" propertyName=\"ParameterValue\" descr=\"The string representation of the parameter value. The convertor to convert the string can be found on the extension parameter\" /><columnDef name=\"GeneralParameterCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"GeneralParameterCode\" descr=\"The code of the general parameter\" /><columnDef name=\"ParameterSet\" type=\"NVARCHAR\" length=\"100\" default=\"DEFAULT\" propertyName=\"ParameterSet\" descr=\"The parameter set\" /><foreignKey referencedTable=\"TORDENIA_EXPA\" flags=\"DeleteKey\"><column from=\"ParameterCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_PROP\" flags=\"DeleteKey\"><column from=\"PropertyCode\" to=\"Code\" /></foreignKey></TableDefXml>";
        /// <summary>
        /// Must stay equal to the name attribute in this TableDefXml and distinct from
        /// TORDENIA_PAVA, whose column list is the same.
        /// </summary>
        public const string NAME = "TORDENIA_PAVH";
        public const string DESCR = "History of extension parameter values";

        /// <summary>
        /// Same base as TordeniaParameterValueTable, so both tables share the inherited V2 key
        /// columns.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Limited to 20 characters, the same as in TORDENIA_PAVA and TORDENIA_PAVV.
            /// </summary>
            public class ParameterCode
            {
                public const string NAME = "ParameterCode";
                public const string DESCR = "The parameter of an extension set on the property. Reference to TORDENIA_EXPA.Code";
                public const int LENGTH = 20;
            }

            public class PropertyCode
            {
                public const string NAME = "PropertyCode";
                public const string DESCR = "The property. Reference to TORDENIA_PROP.Code";
                /// <summary>
                /// 60 matches the redefined Code length of TORDENIA_PROP, which this column references.
                /// </summary>
                public const int LENGTH = 60;
            }

            /// <summary>
            /// Nullable in the XML; LENGTH 2000 mirrors it.
            /// </summary>
            public class ParameterValue
            {
                public const string NAME = "ParameterValue";
                public const string DESCR = "The string representation of the parameter value. The convertor to convert the string can be found on the extension parameter";
                public const int LENGTH = 2000;
            }

            /// <summary>
            /// Required and limited to 8 characters. The XML declares no foreign key for this
            /// column.
            /// </summary>
            public class GeneralParameterCode
            {
                public const string NAME = "GeneralParameterCode";
                public const string DESCR = "The code of the general parameter";
                public const int LENGTH = 8;
            }

            /// <summary>
            /// The XML sets default="DEFAULT", so rows written without a set get that text.
            /// DEFAULT_VALUE mirrors it.
            /// </summary>
            public class ParameterSet
            {
                public const string NAME = "ParameterSet";
                public const string DESCR = "The parameter set";
                public const int LENGTH = 100;
                public const string DEFAULT_VALUE = "DEFAULT";
            }
        }
    }

    /// <summary>
    /// Current parameter values. The history table below keeps the same columns, with different
    /// foreign key flags.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaParameterValueTable
    {
        /// <summary>
        /// ParameterValue is stored as text of up to 2000 characters and may be null. It is
        /// converted back using the converter on the extension parameter. Foreign keys to TORDENIA_EXPA
        /// and TORDENIA_PROP use flags="Default".
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PAVA\" objectName=\"TordeniaParameterValue\" descr=\"List of the value a parameter of a property can have\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ParameterCode\" type=\"NVARCHAR\" length=\"20\" propertyName=\"ParameterCode\" descr=\"The parameter of an extension set on the property. Reference to TORDENIA_EXPA.Code\" /><columnDef name=\"PropertyCode\" type=\"NVARCHAR\" length=\"60\" propertyName=\"PropertyCode\" descr=\"The property. Reference to TORDENIA_PROP.Code\" /><columnDef name=\"ParameterValue\" type=\"NVARCHAR\" length=\"2000\" nullable=\"true\" propertyName=\"ParameterValue\" descr=\"The string representation of the parameter value. The convertor to convert the string can be found on the extension parameter\" /><columnDef name=\"GeneralParameterCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"GeneralParameterCode\" descr=\"The code of the general parameter\" /><columnDef name=\"ParameterSet\" type=\"NVARCHAR\" length=\"100\" default=\"DEFAULT\" propertyName=\"ParameterSet\" descr=\"The parameter set\" /><foreignKey referencedTable=\"TORDENIA_EXPA\" flags=\"Default\"><column from=\"ParameterCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_PROP\" flags=\"Default\"><column from=\"PropertyCode\" to=\"Code\" /></foreignKey></TableDefXml>";
        /// <summary>
        /// Must match the name attribute in TableDefXml and the table named in the class comment of
        /// the history table.
        /// </summary>
        public const string NAME = "TORDENIA_PAVA";
        public const string DESCR = "List of the value a parameter of a property can have";

        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// Every column class here repeats one of the same name in
        /// TordeniaParameterValueHistoryTable.Columns. The two are separate types, so a change to
        /// one is not seen through the other.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class ParameterCode
            {
                public const string NAME = "ParameterCode";
                public const string DESCR = "The parameter of an extension set on the property. Reference to TORDENIA_EXPA.Code";
                public const int LENGTH = 20;
            }

            public class PropertyCode
            {
                public const string NAME = "PropertyCode";
                public const string DESCR = "The property. Reference to TORDENIA_PROP.Code";
                /// <summary>
                /// 60 matches the redefined Code length of TORDENIA_PROP, which this column
                /// references.
                /// </summary>
                public const int LENGTH = 60;
            }

            public class ParameterValue
            {
                public const string NAME = "ParameterValue";
                public const string DESCR = "The string representation of the parameter value. The convertor to convert the string can be found on the extension parameter";
                public const int LENGTH = 2000;
            }

            public class GeneralParameterCode
            {
                public const string NAME = "GeneralParameterCode";
                public const string DESCR = "The code of the general parameter";
                public const int LENGTH = 8;
            }

            public class ParameterSet
            {
                public const string NAME = "ParameterSet";
                public const string DESCR = "The parameter set";
                public const int LENGTH = 100;
                /// <summary>
                /// Mirrors default="DEFAULT" in TableDefXml; the same value is used in the history
                /// table.
                /// </summary>
                public const string DEFAULT_VALUE = "DEFAULT";
            }
        }
    }

    /// <summary>
    /// Properties inherit the V1 master-data columns, so they get the Code, Name, Canceled, audit
    /// and Version columns of that template.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaPropertyTable
    {
        /// <summary>
        /// columnRedef widens the inherited Code from 8 to 60 characters. ExtensionTypeCode is
        /// required and ExtensionCode is nullable, so a property can exist with no extension
        /// configured. The XML declares no foreignKey elements, although both descriptions name
        /// referenced tables.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PROP\" objectName=\"TordeniaProperty\" descr=\"List of properties defined on company level.\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"60\" /><columnDef name=\"ExtensionTypeCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ExtensionTypeCode\" descr=\"The type of extension that can be configured for this property. Reference to TORDENIA_EXTY.Code\" /><columnDef name=\"ExtensionCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"ExtensionCode\" descr=\"The extension that is configured for this property. Reference to TORDENIA_EXTE.Code\" /></TableDefXml>";
        public const string NAME = "TORDENIA_PROP";
        public const string DESCR = "List of properties defined on company level.";

        /// <summary>
        /// Names the same base as the inherits element and the attribute argument on the class.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            /// <summary>
            /// 'new' hides the inherited Code class. NAME and DESCR resolve to the base
            /// TordeniaUserTableMasterDataV1 values; LENGTH matches the columnRedef in TableDefXml.
            /// </summary>
            public new class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                /// <summary>
                /// Constants are bound at compile time, so
                /// TordeniaUserTableMasterDataV1Table.Columns.Code.LENGTH still yields 8. Code that
                /// sizes a property code must go through this class to get 60.
                /// </summary>
                public new const int LENGTH = 60;
            }

            /// <summary>
            /// Required, with at most 8 characters according to TableDefXml; there is no LENGTH
            /// constant here.
            /// </summary>
            public class ExtensionTypeCode
            {
                public const string NAME = "ExtensionTypeCode";
                public const string DESCR = "The type of extension that can be configured for this property. Reference to TORDENIA_EXTY.Code";
            }

            /// <summary>
            /// Nullable; an empty value means no extension is configured on the property.
            /// </summary>
            public class ExtensionCode
            {
                public const string NAME = "ExtensionCode";
                public const string DESCR = "The extension that is configured for this property. Reference to TORDENIA_EXTE.Code";
            }
        }
    }

    /// <summary>
    /// Base layout for line tables under V1 master data. "TORDENIA_*" marks it as a template that
    /// concrete tables inherit from, not as a table of its own.
    /// </summary>
    public class TordeniaUserTableMasterDataLineTable
    {
        /// <summary>
        /// Defines InternalKey as an identity primary key, so its values are generated rather than
        /// written by the caller. ParentCode is required and Canceled defaults to N.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_*\" objectName=\"TordeniaUserTableMasterDataLine\" descr=\"Base definition for tables of type TordeniaUserTableMasterDataLine\"><columnDef name=\"InternalKey\" type=\"INTEGER\" identity=\"true\" primaryKey=\"true\" propertyName=\"InternalKey\" descr=\"Unique key identifying the record\" /><columnDef name=\"ParentCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ParentCode\" descr=\"Reference to the parent's Code\" /><columnDef name=\"Canceled\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"Canceled\" descr=\"Specifies whether the record was canceled. N - Not canceled, Y - Canceled\" /></TableDefXml>";
        /// <summary>
        /// The same placeholder name is used by all three TORDENIA_* templates here, so NAME cannot
        /// tell them apart; objectName in the XML differs.
        /// </summary>
        public const string NAME = "TORDENIA_*";
        public const string DESCR = "Base definition for tables of type TordeniaUserTableMasterDataLine";

        public class Columns
        {
            /// <summary>
            /// No LENGTH constant, because the column is an INTEGER in the XML.
            /// </summary>
            public class InternalKey
            {
                public const string NAME = "InternalKey";
                public const string DESCR = "Unique key identifying the record";
            }

            /// <summary>
            /// Length 8 equals Code in the V1 master-data template. A parent whose Code is widened,
            /// as TORDENIA_PROP does to 60, would not fit this column.
            /// </summary>
            public class ParentCode
            {
                public const string NAME = "ParentCode";
                public const string DESCR = "Reference to the parent's Code";
                public const int LENGTH = 8;
            }

            /// <summary>
            /// The CHAR(1) column takes N or Y. DEFAULT_VALUE mirrors the XML default, so new rows
            /// count as not canceled.
            /// </summary>
            public class Canceled
            {
                public const string NAME = "Canceled";
                public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }

    /// <summary>
    /// Template for 8-character-code master data, with separate date and time audit columns;
    /// TORDENIA_PROP inherits it.
    /// </summary>
    public class TordeniaUserTableMasterDataV1Table
    {
        /// <summary>
        /// Code is the 8-character primary key. Inheriting tables may widen it through columnRedef,
        /// as TORDENIA_PROP does with 60.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_*\" objectName=\"TordeniaUserTableMasterDataV1\" descr=\"Base definition for tables of type TordeniaUserTableMasterDataV1\"><columnDef name=\"Code\" type=\"NVARCHAR\" length=\"8\" primaryKey=\"true\" propertyName=\"Code\" descr=\"Unique code identifying the record\" /><columnDef name=\"Name\" type=\"NVARCHAR\" length=\"100\" propertyName=\"Name\" descr=\"Name of the object\" /><columnDef name=\"Canceled\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"Canceled\" descr=\"Specifies whether the record was canceled. N - Not canceled, Y - Canceled\" /><columnDef name=\"UserSign\" type=\"INTEGER\" propertyName=\"UserSign\" descr=\"Key of the user that last updated the record\" /><columnDef name=\"CreateDate\" type=\"TIMESTAMP\" propertyName=\"CreateDate\" descr=\"Date of creation of the record\" /><columnDef name=\"CreateTime\" type=\"SMALLINT\" propertyName=\"CreateTime\" descr=\"Time of creation of the record\" /><columnDef name=\"UpdateDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"UpdateDate\" descr=\"Date of the last update of the record\" /><columnDef name=\"UpdateTime\" type=\"SMALLINT\" nullable=\"true\" propertyName=\"UpdateTime\" descr=\"Time of the last update of the record\" /><columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, incremented on update\" /></TableDefXml>";
        /// <summary>
        /// Same placeholder as the other templates; objectName distinguishes them.
        /// </summary>
        public const string NAME = "TORDENIA_*";
        public const string DESCR = "Base definition for tables of type TordeniaUserTableMasterDataV1";

        public class Columns
        {
            /// <summary>
            /// Tables that widen Code through columnRedef hide this class with their own LENGTH, as
            /// TordeniaPropertyTable.Columns.Code does.
            /// </summary>
            public class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Unique code identifying the record";
                public const int LENGTH = 8;
            }

            public class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Name of the object";
                public const int LENGTH = 100;
            }

            public class Canceled
            {
                public const string NAME = "Canceled";
                public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            public class UserSign
            {
                public const string NAME = "UserSign";
                public const string DESCR = "Key of the user that last updated the record";
            }

            /// <summary>
            /// V1 keeps date and time apart: CreateDate is a TIMESTAMP and CreateTime a SMALLINT.
            /// Both are required in the XML.
            /// </summary>
            public class CreateDate
            {
                public const string NAME = "CreateDate";
                public const string DESCR = "Date of creation of the record";
            }

            public class CreateTime
            {
                public const string NAME = "CreateTime";
                public const string DESCR = "Time of creation of the record";
            }

            /// <summary>
            /// UpdateDate and UpdateTime are nullable in the XML, so a record that was never
            /// updated may have neither.
            /// </summary>
            public class UpdateDate
            {
                public const string NAME = "UpdateDate";
                public const string DESCR = "Date of the last update of the record";
            }

            public class UpdateTime
            {
                public const string NAME = "UpdateTime";
                public const string DESCR = "Time of the last update of the record";
            }

            /// <summary>
            /// Required INTEGER column, with no default in the XML.
            /// </summary>
            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, incremented on update";
            }
        }
    }

    /// <summary>
    /// Differs from V1 in two ways: Code is 50 characters instead of 8, and creation and update are
    /// each one TIMESTAMP column instead of a date and time pair.
    /// </summary>
    public class TordeniaUserTableMasterDataV2Table
    {
        /// <summary>
        /// Only Code, Name, Canceled, UserSign, CreateDateTime, UpdateDateTime and Version are
        /// defined. There are no separate time columns, so code written for V1 column names does
        /// not match this layout.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_*\" objectName=\"TordeniaUserTableMasterDataV2\" descr=\"Base definition for tables of type TordeniaUserTableMasterDataV2\"><columnDef name=\"Code\" type=\"NVARCHAR\" length=\"50\" primaryKey=\"true\" propertyName=\"Code\" descr=\"Unique code identifying the record\" /><columnDef name=\"Name\" type=\"NVARCHAR\" length=\"100\" propertyName=\"Name\" descr=\"Name of the object\" /><columnDef name=\"Canceled\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"Canceled\" descr=\"Specifies whether the record was canceled. N - Not canceled, Y - Canceled\" /><columnDef name=\"UserSign\" type=\"INTEGER\" propertyName=\"UserSign\" descr=\"Key of the user that last updated the record\" /><columnDef name=\"CreateDateTime\" type=\"TIMESTAMP\" propertyName=\"CreateDateTime\" descr=\"Date and time of creation of the record\" /><columnDef name=\"UpdateDateTime\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"UpdateDateTime\" descr=\"Date and time of the last update of the record\" /><columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, increased on update\" /></TableDefXml>";
        public const string NAME = "TORDENIA_*";
        public const string DESCR = "Base definition for tables of type TordeniaUserTableMasterDataV2";

        public class Columns
        {
            /// <summary>
            /// 50 characters, against 8 in V1. A line template with ParentCode length 8 cannot hold
            /// every V2 code.
            /// </summary>
            public class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Unique code identifying the record";
                public const int LENGTH = 50;
            }

            public class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Name of the object";
                public const int LENGTH = 100;
            }

            public class Canceled
            {
                public const string NAME = "Canceled";
                public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            public class UserSign
            {
                public const string NAME = "UserSign";
                public const string DESCR = "Key of the user that last updated the record";
            }

            /// <summary>
            /// Required TIMESTAMP that holds both date and time of creation.
            /// </summary>
            public class CreateDateTime
            {
                public const string NAME = "CreateDateTime";
                public const string DESCR = "Date and time of creation of the record";
            }

            /// <summary>
            /// Nullable, like the V1 update columns.
            /// </summary>
            public class UpdateDateTime
            {
                public const string NAME = "UpdateDateTime";
                public const string DESCR = "Date and time of the last update of the record";
            }

            public class Version
            {
                public const string NAME = "Version";
                public const string DESCR = "Version of the record, increased on update";
            }
        }
    }

    /// <summary>
    /// Unlike the Tordenia classes, this has no TableDefXml, DESCR or InheritedType, only names to
    /// refer to the table and its columns. Its Columns class is static, unlike those of the other
    /// Sbo classes.
    /// </summary>
    public class SboAddressFormatTable
    {
        public const string NAME = "OADF";

        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }

            public static class Format
            {
                public const string NAME = "Format";
            }
        }
    }

    /// <summary>
    /// The only Sbo class here with LENGTH constants: CardCode 15, ItemCode 50, Substitute 50.
    /// </summary>
    public class SboAlternateCatNumTable
    {
        public const string NAME = "OSCN";

        public class Columns
        {
            /// <summary>
            /// A card code longer than 15 characters does not fit this column.
            /// </summary>
            public static class CardCode
            {
                public const string NAME = "CardCode";

                public const int LENGTH = 15;
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";

                public const int LENGTH = 50;
            }

            public static class Substitute
            {
                public const string NAME = "Substitute";

                public const int LENGTH = 50;
            }
        }
    }

    /// <summary>
    /// Several C# class names here differ from the column names they map to, so query text must use
    /// NAME. For example, AttachmentDate maps to Date and LineNum to Line.
    /// </summary>
    public class SboAttachmentLineTable
    {
        public const string NAME = "ATC1";

        public class Columns
        {
            public static class AbsEntry
            {
                public const string NAME = "AbsEntry";
            }

            /// <summary>
            /// The class is named AttachmentDate, but the column is Date.
            /// </summary>
            public static class AttachmentDate
            {
                public const string NAME = "Date";
            }

            public static class Copied
            {
                public const string NAME = "Copied";
            }

            /// <summary>
            /// The column name is the abbreviated FileExt, not the class name.
            /// </summary>
            public static class FileExtension
            {
                public const string NAME = "FileExt";
            }

            public static class FileName
            {
                public const string NAME = "FileName";
            }

            /// <summary>
            /// LineNum maps to the column Line.
            /// </summary>
            public static class LineNum
            {
                public const string NAME = "Line";
            }

            public static class Override
            {
                public const string NAME = "Override";
            }

            /// <summary>
            /// The three path columns use lower-case abbreviated names: srcPath, subPath and
            /// trgtPath.
            /// </summary>
            public static class SourcePath
            {
                public const string NAME = "srcPath";
            }

            public static class SubPath
            {
                public const string NAME = "subPath";
            }

            public static class TargetPath
            {
                public const string NAME = "trgtPath";
            }

            /// <summary>
            /// UserID maps to UsrID.
            /// </summary>
            public static class UserID
            {
                public const string NAME = "UsrID";
            }
        }
    }

    /// <summary>
    /// Only AbsEntry is defined; the same column name also appears in ATC1 above.
    /// </summary>
    public class SboAttachmentTable
    {
        public const string NAME = "OATC";

        public class Columns
        {
            public static class AbsEntry
            {
                public const string NAME = "AbsEntry";
            }
        }
    }

    /// <summary>
    /// Column names here are abbreviated differently from their class names. For example, BarCode
    /// maps to BcdCode, while BcdEntry and BcdName keep their column names.
    /// </summary>
    public class SboBarcodeTable
    {
        public const string NAME = "OBCD";

        public class Columns
        {
            /// <summary>
            /// The class is named BarCode, but the column is BcdCode.
            /// </summary>
            public static class BarCode
            {
                public const string NAME = "BcdCode";
            }

            public static class BcdEntry
            {
                public const string NAME = "BcdEntry";
            }

            public static class BcdName
            {
                public const string NAME = "BcdName";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// Only the name is given; neither a type nor a length is defined for UomEntry here.
            /// </summary>
            public static class UomEntry
            {
                public const string NAME = "UomEntry";
            }
        }
    }
}
