// Names of the company database tables and columns the add-on's queries and forms are built
// from. Each constant holds the name as it is in the database.
namespace Fensanix.Sbo.Logex.AddOn
{
    /// <summary>
    /// Each value equals its identifier, so Tables.TORDENIA_PLLI yields "TORDENIA_PLLI". OCRD is
    /// the only entry without the TORDENIA_ prefix. The same table strings recur further down:
    /// TORDENIA_OITM_MANAGED_BY_TORDENIA in TordeniaTableNames, and TORDENIA_PLHE, TORDENIA_PLLI,
    /// TORDENIA_PLPL and TORDENIA_ITRI in the per-table classes. Renaming one of these tables means
    /// editing every copy.
    /// </summary>
    internal static class Tables
    {
        public const string OCRD = "OCRD";
        public const string TORDENIA_AR_PLHE = "TORDENIA_AR_PLHE";
        public const string TORDENIA_AR_PLLI = "TORDENIA_AR_PLLI";
        public const string TORDENIA_DLPL = "TORDENIA_DLPL";
        public const string TORDENIA_IBPQ = "TORDENIA_IBPQ";
        public const string TORDENIA_ICSL = "TORDENIA_ICSL";
        public const string TORDENIA_ITRI = "TORDENIA_ITRI";
        public const string TORDENIA_OITM_MANAGED_BY_TORDENIA = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
        public const string TORDENIA_PLHE = "TORDENIA_PLHE";
        public const string TORDENIA_PLLI = "TORDENIA_PLLI";
        public const string TORDENIA_PLPL = "TORDENIA_PLPL";
    }
    /// <summary>
    /// These four table names are kept apart from Tables. Each value equals its identifier, so the
    /// database name can be read straight off the reference.
    /// </summary>
    internal static class SAPTableNames
    {
        public const string ORDR = "ORDR";
        public const string OUOM = "OUOM";
        public const string OWHS = "OWHS";
        public const string RDR1 = "RDR1";
    }
    /// <summary>
    /// These column names are not bound to any table. Nothing here says which table in
    /// SAPTableNames or Tables owns a column, so a query built from them must check that the column
    /// exists in the table it selects from.
    /// </summary>
    internal static class SAPColumnNames
    {
        public const string CardCode = "CardCode";
        public const string CardName = "CardName";
        public const string DocEntry = "DocEntry";
        public const string DocStatus = "DocStatus";
        public const string IUoMEntry = "IUoMEntry";
        public const string InvntryUom = "InvntryUom";
        public const string ItemCode = "ItemCode";
        public const string LineNum = "LineNum";
        public const string LineStatus = "LineStatus";
        public const string NumPerMsr = "NumPerMsr";
        public const string ObjType = "ObjType";
        public const string OpenQty = "OpenQty";
        public const string Quantity = "Quantity";
        public const string UomCode = "UomCode";
        public const string UomEntry = "UomEntry";
        public const string WhsCode = "WhsCode";
    }
    /// <summary>
    /// CardCode, CardName, DocEntry, ItemCode, LineNum, ObjType and Quantity hold the same strings
    /// as the members of SAPColumnNames with those names, so either class gives identical SQL text.
    /// Editing a value in one class does not change the other.
    /// </summary>
    internal static class TordeniaColumnNames
    {
        public const string CardCode = "CardCode";
        public const string CardName = "CardName";
        public const string DocEntry = "DocEntry";
        public const string InternalKey = "InternalKey";
        public const string ItemCode = "ItemCode";
        public const string LineNum = "LineNum";
        public const string LockedQuantity = "LockedQuantity";
        public const string ObjType = "ObjType";
        public const string Quantity = "Quantity";
        /// <summary>
        /// SboWhsCode and TordeniaWhsCode are separate columns. The same two names appear again
        /// under TordeniaOSWH.Columns and TordeniaOSEL.Columns.
        /// </summary>
        public const string SboWhsCode = "SboWhsCode";
        public const string Sequence = "Sequence";
        public const string TordeniaWhsCode = "TordeniaWhsCode";
        public const string Uom = "Uom";
        public const string Version = "Version";
    }
    /// <summary>
    /// Column names listed without a table. Several come in pairs where the second name adds Uom2:
    /// OpenQty/OpenQtyUom2, QtyPicked/QtyPickedUom2 and Uom/Uom2. QuantityUom2 has no plain
    /// Quantity partner in this class.
    /// </summary>
    internal static class LDT
    {
        /// <summary>
        /// BaseEntry, BaseLine and BaseType are the same three strings used by TordeniaPLLI,
        /// TORDENIA_PLLI and TORDENIA_SELD.
        /// </summary>
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string DocEntry = "DocEntry";
        public const string Dscription = "Dscription";
        public const string ItemCode = "ItemCode";
        public const string ItemTransactionalInfoKey = "ItemTransactionalInfoKey";
        public const string LineNum = "LineNum";
        public const string LogUnitIdentKey = "LogUnitIdentKey";
        public const string OpenQty = "OpenQty";
        public const string OpenQtyUom2 = "OpenQtyUom2";
        public const string OriginalQuantity = "OriginalQuantity";
        public const string PickListLineStatus = "PickListLineStatus";
        public const string QtyPacked = "QtyPacked";
        public const string QtyPicked = "QtyPicked";
        public const string QtyPickedUom2 = "QtyPickedUom2";
        public const string QualityStatusCode = "QualityStatusCode";
        public const string QuantityUom2 = "QuantityUom2";
        public const string ReasonCodeNotFullPicking = "ReasonCodeNotFullPicking";
        public const string StorLocCode = "StorLocCode";
        /// <summary>
        /// The names do not follow one abbreviation rule: OpenQty sits beside TotalOpenQuantity,
        /// and OriginalQuantity beside TotalOriginalQuantity. Each value must match its column
        /// exactly, so none should be normalised.
        /// </summary>
        public const string TotalOpenQuantity = "TotalOpenQuantity";
        public const string TotalOriginalQuantity = "TotalOriginalQuantity";
        public const string TotalVariance = "TotalVariance";
        public const string Uom = "Uom";
        public const string Uom2 = "Uom2";
    }
    /// <summary>
    /// Only two names are listed, and both equal the DocEntry and DocStatus strings in
    /// SAPColumnNames.
    /// </summary>
    internal static class HDT
    {
        public const string DocEntry = "DocEntry";
        public const string DocStatus = "DocStatus";
    }
    /// <summary>
    /// ItemCode here holds the same string as ItemCode in SAPColumnNames, TordeniaColumnNames, LDT
    /// and Const.OBTN_ItemCode.
    /// </summary>
    internal static class ODT
    {
        public const string CodeBars = "CodeBars";
        public const string ItemCode = "ItemCode";
    }
    /// <summary>
    /// PickListLineDocEntry and PickListLineLineNum together name one line by entry and line
    /// number. SalesDeliveryNoteLineDocEntry has no line-number partner in this class.
    /// </summary>
    internal static class DLPL
    {
        public const string PickListLineDocEntry = "PickListLineDocEntry";
        public const string PickListLineLineNum = "PickListLineLineNum";
        public const string Quantity = "Quantity";
        public const string SalesDeliveryNoteLineDocEntry = "SalesDeliveryNoteLineDocEntry";
    }
    /// <summary>
    /// InternalKey is shared with IBPQ, ITRI, TordeniaITBA, TordeniaITRI, TORDENIA_SELD,
    /// TORDENIA_SENU and TordeniaColumnNames. Any use of it therefore needs a table qualifier to
    /// stay unambiguous.
    /// </summary>
    internal static class ICSL
    {
        public const string CardCode = "CardCode";
        public const string CountryCode = "CountryCode";
        public const string InternalKey = "InternalKey";
        public const string ShelfLife = "ShelfLife";
    }
    /// <summary>
    /// QualityStatusCode also appears in LDT with the same spelling.
    /// </summary>
    internal static class IBPQ
    {
        public const string CardCode = "CardCode";
        public const string InternalKey = "InternalKey";
        public const string QualityStatusCode = "QualityStatusCode";
    }
    /// <summary>
    /// This class carries no TableName. The matching table string is Tables.TORDENIA_ITRI or
    /// TordeniaITRI.TableName, and the latter lists InternalKey again together with ItemCode.
    /// </summary>
    internal static class ITRI
    {
        public const string BatchNumber = "BatchNumber";
        public const string BestBeforeDate = "BestBeforeDate";
        public const string InternalKey = "InternalKey";
    }
    /// <summary>
    /// Unlike Tables, these identifiers drop the TORDENIA_ prefix that the values carry: DOLL
    /// yields "TORDENIA_DOLL". The identifier text is therefore not the table name, and nameof on a
    /// member gives the wrong string.
    /// </summary>
    internal static class TordeniaTableNames
    {
        public const string AINL = "TORDENIA_AINL";
        public const string DOLL = "TORDENIA_DOLL";
        public const string INLD = "TORDENIA_INLD";
        public const string OITM_MANAGED_BY_TORDENIA = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
    }
    /// <summary>
    /// The part of each identifier before the underscore is a table prefix that the value omits:
    /// OBTN_ItemCode holds just "ItemCode". A query using these must add any table qualification
    /// itself.
    /// </summary>
    internal static class Const
    {
        public const string OBTN_ItemCode = "ItemCode";
        public const string OCRD_CardCode = "CardCode";
        public const string OCRD_CardName = "CardName";
    }
    /// <summary>
    /// From here on, tables follow the pattern of a TableName constant plus a nested Columns class,
    /// so a column reads as OPOR.Columns.DocNum. POR1 and the Tordenia classes through TordeniaITRI
    /// use the same shape.
    /// </summary>
    internal static class OPOR
    {
        public const string TableName = "OPOR";
        internal static class Columns
        {
            public const string Address2 = "Address2";
            public const string CardCode = "CardCode";
            public const string CardName = "CardName";
            public const string DocDueDate = "DocDueDate";
            public const string DocEntry = "DocEntry";
            public const string DocNum = "DocNum";
            public const string DocStatus = "DocStatus";
            public const string NumAtCard = "NumAtCard";
            public const string ObjType = "ObjType";
        }
    }
    /// <summary>
    /// POR1.Columns.DocEntry and OPOR.Columns.DocEntry hold the same string. POR1 adds the
    /// line-level names LineNum, LineStatus, OpenQty and WhsCode.
    /// </summary>
    internal static class POR1
    {
        public const string TableName = "POR1";
        internal static class Columns
        {
            public const string DocEntry = "DocEntry";
            public const string ItemCode = "ItemCode";
            public const string LineNum = "LineNum";
            public const string LineStatus = "LineStatus";
            public const string OpenQty = "OpenQty";
            public const string WhsCode = "WhsCode";
        }
    }
    internal static class TordeniaITBA
    {
        /// <summary>
        /// ItriKey is a column name also listed under TordeniaSENU.Columns.
        /// </summary>
        public const string TableName = "TORDENIA_ITBA";
        internal static class Columns
        {
            public const string AttributeValue = "AttributeValue";
            public const string BatchAttributeCode = "BatchAttributeCode";
            public const string InternalKey = "InternalKey";
            public const string ItriKey = "ItriKey";
        }
    }
    /// <summary>
    /// Both this class and the flat TORDENIA_PLHE class name the table "TORDENIA_PLHE". CardCode,
    /// DocEntry, PickListType and WaveKey are in both. DestStorLocCode and IsCustomerCollect appear
    /// only here, while CardName, PickListStatus and ShipToAddress appear only in the flat class.
    /// </summary>
    internal static class TordeniaPLHE
    {
        public const string TableName = "TORDENIA_PLHE";
        internal static class Columns
        {
            public const string CardCode = "CardCode";
            public const string DestStorLocCode = "DestStorLocCode";
            public const string DocEntry = "DocEntry";
            public const string IsCustomerCollect = "IsCustomerCollect";
            public const string PickListType = "PickListType";
            public const string WaveKey = "WaveKey";
        }
    }
    internal static class TordeniaSENU
    {
        public const string TableName = "TORDENIA_SENU";
        internal static class Columns
        {
            public const string Information1 = "Information1";
            public const string Information2 = "Information2";
            public const string ItriKey = "ItriKey";
            public const string LUID = "LUID";
            public const string SerialNumber = "SerialNumber";
        }
    }
    internal static class TordeniaBATT
    {
        /// <summary>
        /// The leading "@" is part of the stored name, as SAP Business One writes user-defined
        /// tables, so it must stay in the value; no other table name here has it.
        /// </summary>
        public const string TableName = "@TORDENIA_BATT";
        internal static class Columns
        {
            public const string Code = "Code";
            public const string Name = "Name";
            /// <summary>
            /// The U_ prefix belongs to the stored column name. Code and Name in the same table
            /// carry no prefix.
            /// </summary>
            public const string U_Sequence = "U_Sequence";
        }
    }
    /// <summary>
    /// TORDENIA_PLLI further down names the same table and the same four columns, and adds
    /// LineStatus.
    /// </summary>
    internal static class TordeniaPLLI
    {
        public const string TableName = "TORDENIA_PLLI";
        internal static class Columns
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseLine = "BaseLine";
            public const string BaseType = "BaseType";
            public const string DocEntry = "DocEntry";
        }
    }
    internal static class TordeniaCOLI
    {
        public const string TableName = "TORDENIA_COLI";
        internal static class Columns
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseLine = "BaseLine";
            /// <summary>
            /// This column is spelled OpenQuantity, not OpenQty as in SAPColumnNames, LDT and POR1.
            /// </summary>
            public const string OpenQuantity = "OpenQuantity";
        }
    }
    internal static class TordeniaOSWH
    {
        public const string TableName = "TORDENIA_OSWH";
        internal static class Columns
        {
            public const string Code = "Code";
            public const string SboWhsCode = "SboWhsCode";
        }
    }
    internal static class TordeniaOSEL
    {
        public const string TableName = "TORDENIA_OSEL";
        internal static class Columns
        {
            public const string Code = "Code";
            public const string TordeniaWhsCode = "TordeniaWhsCode";
        }
    }
    internal static class TordeniaOSPL
    {
        public const string TableName = "TORDENIA_OSPL";
        internal static class Columns
        {
            public const string Code = "Code";
            public const string Name = "Name";
        }
    }
    internal static class TordeniaPLPL
    {
        public const string TableName = "TORDENIA_PLPL";
        internal static class Columns
        {
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
        }
    }
    internal static class TordeniaPLPH
    {
        public const string TableName = "TORDENIA_PLPH";
        internal static class Columns
        {
            public const string DocEntry = "DocEntry";
            public const string ShippingID = "ShippingID";
        }
    }
    internal static class TordeniaITRI
    {
        public const string TableName = "TORDENIA_ITRI";
        internal static class Columns
        {
            public const string InternalKey = "InternalKey";
            public const string ItemCode = "ItemCode";
        }
    }
    /// <summary>
    /// In this flat style, TableName sits beside the column constants in one class, so
    /// TORDENIA_PLHE.TableName and TORDENIA_PLHE.DocEntry are siblings. Only the member name
    /// TableName marks which constant is the table.
    /// </summary>
    internal static class TORDENIA_PLHE
    {
        public const string TableName = "TORDENIA_PLHE";
        public const string CardCode = "CardCode";
        public const string CardName = "CardName";
        public const string DocEntry = "DocEntry";
        public const string PickListStatus = "PickListStatus";
        public const string PickListType = "PickListType";
        public const string ShipToAddress = "ShipToAddress";
        public const string WaveKey = "WaveKey";
    }
    /// <summary>
    /// SerialKey appears only in this class. The other four names are shared with the PLLI classes
    /// and with the InternalKey users listed above.
    /// </summary>
    internal static class TORDENIA_SELD
    {
        public const string TableName = "TORDENIA_SELD";
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string InternalKey = "InternalKey";
        public const string SerialKey = "SerialKey";
    }
    internal static class TORDENIA_PLLI
    {
        public const string TableName = "TORDENIA_PLLI";
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string DocEntry = "DocEntry";
        public const string LineStatus = "LineStatus";
    }
    /// <summary>
    /// TordeniaPLPL names the same table but has no BaseType member, so code needing that column
    /// must use this class.
    /// </summary>
    internal static class TORDENIA_PLPL
    {
        public const string TableName = "TORDENIA_PLPL";
        public const string BaseType = "BaseType";
        public const string DocEntry = "DocEntry";
        public const string LineNum = "LineNum";
    }
    /// <summary>
    /// SerialNumber is in both classes for "TORDENIA_SENU". InternalKey and ItemCode are only here,
    /// while ItriKey, LUID, Information1 and Information2 are only under TordeniaSENU.Columns.
    /// </summary>
    internal static class TORDENIA_SENU
    {
        public const string TableName = "TORDENIA_SENU";
        public const string InternalKey = "InternalKey";
        public const string ItemCode = "ItemCode";
        public const string SerialNumber = "SerialNumber";
    }
    /// <summary>
    /// Both values equal table-name strings used above, so an object type from this class compares
    /// equal, as a string, to Tables.TORDENIA_PLHE or TordeniaPLPH.TableName.
    /// </summary>
    internal static class TordeniaObjectType
    {
        public const string TORDENIA_PLHE = "TORDENIA_PLHE";
        public const string TORDENIA_PLPH = "TORDENIA_PLPH";
    }
    internal static class TordeniaOcrdProvider
    {
        internal static class Field
        {
            public const string CardCode = "CardCode";
            public const string CardName = "CardName";
            /// <summary>
            /// CardType is the only name here not also held by SAPColumnNames or
            /// TordeniaColumnNames.
            /// </summary>
            public const string CardType = "CardType";
        }
    }
    internal static class TordeniaOrdrProvider
    {
        internal static class Field
        {
            public const string CardCode = "CardCode";
            public const string DocEntry = "DocEntry";
            public const string DocStatus = "DocStatus";
        }
        /// <summary>
        /// The member has an explicit value, so (int)ObjectType.oOrders is 17 whatever members are
        /// added later. That number is what comparisons against stored integer object types see.
        /// </summary>
        internal enum ObjectType
        {
            oOrders = 17
        }
    }
    internal static class TordeniaOinvProvider
    {
        internal static class Field
        {
            public const string CardCode = "CardCode";
            public const string DocEntry = "DocEntry";
            public const string DocStatus = "DocStatus";
        }
        internal enum ObjectType
        {
            /// <summary>
            /// Explicitly 13, so a cast to int yields 13 independently of member order.
            /// </summary>
            oInvoices = 13
        }
    }
    /// <summary>
    /// Values of the item master data's "Manage Item by" combo box.
    /// </summary>
    internal enum ItemManageBy
    {
        /// <summary>
        /// Serial is the only named value. A combo-box value has to be parsed to an integer before
        /// it can be compared with (int)ItemManageBy.Serial, which is 1. Any other number fits the
        /// enum type but matches no member.
        /// </summary>
        Serial = 1
    }
    /// <summary>
    /// Localization keys, spelled as nested names so that each key reads as its dotted path.
    /// </summary>
    internal static class LngTag
    {
        internal static class Logex
        {
            internal static class AddOn
            {
                internal static class Questions
                {
                    /// <summary>
                    /// The string is written out by hand and is not generated from the nesting, so
                    /// renaming a nested class leaves the key unchanged. The literal must be edited
                    /// separately to keep the two in step.
                    /// </summary>
                    public const string UpdateExpirationDate = "Logex.AddOn.Questions.UpdateExpirationDate";
                }
                internal static class TordeniaChangeBBDOnBatch
                {
                    internal static class Errors
                    {
                        /// <summary>
                        /// The same rule applies here: the literal repeats the full path
                        /// Logex.AddOn.TordeniaChangeBBDOnBatch.Errors and does not follow renames
                        /// of the enclosing classes.
                        /// </summary>
                        public const string BBDTodayOrEarlier = "Logex.AddOn.TordeniaChangeBBDOnBatch.Errors.BBDTodayOrEarlier";
                    }
                }
            }
        }
    }
}
