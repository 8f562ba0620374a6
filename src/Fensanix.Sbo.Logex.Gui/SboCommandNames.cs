using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Names of the tables the queries read, by short name: TordeniaXxxx and the add-on tables Plli, Plpl, Seld, Senu are TORDENIA_XXXX, the others are the system tables of that name.
    /// </summary>
    internal static class DbTableName
    {
        public const string Oitb = "OITB";
        public const string Osrn = "OSRN";
        public const string Ouom = "OUOM";
        public const string Plli = "TORDENIA_PLLI";
        public const string Plpl = "TORDENIA_PLPL";
        public const string Seld = "TORDENIA_SELD";
        public const string Senu = "TORDENIA_SENU";
        public const string TordeniaOsel = "TORDENIA_OSEL";
        public const string TordeniaOswh = "TORDENIA_OSWH";
        public const string TordeniaPlph = "TORDENIA_PLPH";
        public const string TordeniaProp = "TORDENIA_PROP";
        public const string TordeniaRthe = "TORDENIA_RTHE";
        public const string TordeniaRtli = "TORDENIA_RTLI";
    }

    /// <summary>
    /// Names of columns as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum ITMFieldNames
    {
        InvntryUom,
        ItemCode,
        ItemName,
        U_TORDENIA_ALUS,
        U_TORDENIA_UFTR,
        U_TORDENIA_UOMD
    }

    /// <summary>
    /// Column names of tables without an enum of their own, grouped by table; the member name is the column name.
    /// </summary>
    internal static class SapTableFieldNames
    {
        internal enum LogUnitIdentifiers
        {
            InternalKey,
            SSCC
        }
    }

    /// <summary>
    /// Names of tables as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum SapTables
    {
        OWHS,
        TORDENIA_INLD,
        TORDENIA_INVT,
        TORDENIA_ITRI,
        TORDENIA_LUID,
        TORDENIA_OITM_MANAGED_BY_TORDENIA,
        WOR1
    }

    /// <summary>
    /// Column names of the add-on tables, grouped by table; each constant is the column name itself.
    /// </summary>
    internal static class SystemFields
    {
        public const string DocStatus = "DocStatus";
        public const string SerialNumber = "SerialNumber";
        public static class TordeniaGeneral
        {
            public const string Code = "Code";
            public const string Description = "Description";
            public const string DocEntry = "DocEntry";
            public const string ItmsGrpCod = "ItmsGrpCod";
            public const string ItmsGrpNam = "ItmsGrpNam";
            public const string UomCode = "UomCode";
            public const string UomEntry = "UomEntry";
            public const string UomName = "UomName";
        }
        public static class TordeniaPickListHeader
        {
            public const string RouteLineDocEntry = "RouteLineDocEntry";
            public const string RouteLineLineNum = "RouteLineLineNum";
        }
        public static class TordeniaPlli
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseLine = "BaseLine";
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
        }
        public static class TordeniaPlpl
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseType = "BaseType";
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
        }
        public static class TordeniaRouteLineDetails
        {
            public const string CardCode = "CardCode";
            public const string CardName = "CardName";
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
            public const string Sequence = "Sequence";
            public const string ShipToAddress = "ShipToAddress";
            public const string ShipToCode = "ShipToCode";
        }
        public static class TordeniaSeld
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseLine = "BaseLine";
            public const string BaseType = "BaseType";
            public const string SerialKey = "SerialKey";
        }
        public static class TordeniaSenu
        {
            public const string InStock = "InStock";
            public const string InternalKey = "InternalKey";
            public const string ItemCode = "ItemCode";
            public const string ItriKey = "ItriKey";
            public const string TordeniaWhsCode = "TordeniaWhsCode";
        }
    }

    /// <summary>
    /// Column names of system tables (OWHS, OSRN, ...); each constant is the column name itself.
    /// </summary>
    internal static class SystemFieldsSAP
    {
        public const string City = "City";
        public const string Country = "Country";
        public const string DistNumber = "DistNumber";
        public const string ItemCode = "ItemCode";
        public const string State = "State";
        public const string Street = "Street";
        public const string StreetNo = "StreetNo";
        public const string SysNumber = "SysNumber";
        public const string WhsCode = "WhsCode";
        public const string ZipCode = "ZipCode";
    }

    /// <summary>
    /// Column names of user tables as the database names them.
    /// </summary>
    internal static class SystemFieldsSQL
    {
        public const string Code = "Code";
        public const string Name = "Name";
    }

    /// <summary>
    /// Column names shared by the add-on tables (movements, interface monitor, reasons); each constant is the column name itself.
    /// </summary>
    internal static class TordeniaSboFields
    {
        public const string BatchNumber = "BatchNumber";
        public const string BestBeforeDate = "BestBeforeDate";
        public const string Code = "Code";
        public const string CreateDate = "CreateDate";
        public const string CreateDateTime = "CreateDateTime";
        public const string CreateTime = "CreateTime";
        public const string DestQualityStatusCode = "DestQualityStatusCode";
        public const string DestStorLocCode = "DestStorLocCode";
        public const string Direction = "Direction";
        public const string DocEntry = "DocEntry";
        public const string FileName = "FileName";
        public const string InterfaceStatus = "InterfaceStatus";
        public const string InterfaceTypeCode = "InterfaceTypeCode";
        public const string InternalBatchNumber = "InternalBatchNumber";
        public const string ItemCode = "ItemCode";
        public const string ItemTransactionalInfoKey = "ItemTransactionalInfoKey";
        public const string Key = "Key";
        public const string LinkedDocEntry = "LinkedDocEntry";
        public const string Message = "Message";
        public const string Quantity = "Quantity";
        public const string QuantityPerUom = "QuantityPerUom";
        public const string QuantityUom2 = "QuantityUom2";
        public const string ReasonCode = "ReasonCode";
        public const string ReasonFreeText = "ReasonFreeText";
        public const string SSCC = "SSCC";
        public const string SboWhsCode = "SboWhsCode";
        public const string SrcLogUnitIdentKey = "SrcLogUnitIdentKey";
        public const string SrcQualityStatusCode = "SrcQualityStatusCode";
        public const string SrcStorLocCode = "SrcStorLocCode";
        public const string Uom = "Uom";
        public const string Uom2 = "Uom2";
        public const string UserSign = "UserSign";
    }

    /// <summary>
    /// Names of the tables the traceability and interface queries read; each constant is the table name itself.
    /// </summary>
    internal static class TordeniaSboTables
    {
        public const string OUSR = "OUSR";
        public const string TORDENIA_AR_MVHE = "TORDENIA_AR_MVHE";
        public const string TORDENIA_AR_MVLI = "TORDENIA_AR_MVLI";
        public const string TORDENIA_IMHE = "TORDENIA_IMHE";
        public const string TORDENIA_IMLI = "TORDENIA_IMLI";
        public const string TORDENIA_ITBA = "TORDENIA_ITBA";
        public const string TORDENIA_ITRI = "TORDENIA_ITRI";
        public const string TORDENIA_LUID = "TORDENIA_LUID";
        public const string TORDENIA_MVHE = "TORDENIA_MVHE";
        public const string TORDENIA_MVLI = "TORDENIA_MVLI";
        public const string TORDENIA_OSEL = "TORDENIA_OSEL";
        public const string TORDENIA_OSWH = "TORDENIA_OSWH";
        public const string TORDENIA_QYST = "TORDENIA_QYST";
        public const string TORDENIA_REAS = "TORDENIA_REAS";
    }

    /// <summary>
    /// Names of columns as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum WOR1FieldNames
    {
        DocEntry,
        LineNum,
        PlannedQty
    }

    /// <summary>
    /// Names of columns as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum WhsFieldNames
    {
        U_TORDENIA_IMBP,
        WhsCode
    }

    /// <summary>
    /// Names of columns as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum XINLDFieldNames
    {
        BaseEntry,
        BaseLine,
        BaseType,
        InternalKey,
        ItemCode,
        ItemTransactionalInfoKey,
        LogUnitIdentKey,
        QuantityUom2,
        StorLocCode
    }

    /// <summary>
    /// Names of columns as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum XINVTFieldNames
    {
        InternalKey,
        ItemCode,
        ItemTransactionalInfoKey,
        LogUnitIdentKey,
        Quantity,
        QuantityUom2,
        StorLocCode
    }

    /// <summary>
    /// Names of columns as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum XITRIFieldNames
    {
        BatchNumber,
        BestBeforeDate,
        InternalBatchNumber,
        InternalKey
    }

    /// <summary>
    /// Names of tables as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum XInternalTableNames
    {
        TORDENIA_INLD,
        TORDENIA_INVT,
        TORDENIA_ITRI
    }

    /// <summary>
    /// Names of columns as enum members: ToString() gives the name used in the query.
    /// </summary>
    internal enum XTordeniaPcFieldNames
    {
        SboWhsCode
    }

    internal static class BoYesNoEnumExtensions
    {
        /// <summary>
        /// The value the database stores for the flag: "Y" or "N".
        /// </summary>
        public static string ToBoString(this BoYesNoEnum value)
        {
            return value == BoYesNoEnum.tYES ? "Y" : "N";
        }
    }
}
