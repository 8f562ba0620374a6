using System;
using System.Linq;
using System.Collections.Generic;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema constants for table TORDENIA_POPC. The XML string is the full column layout; the nested
    /// Columns classes repeat names, descriptions and lengths, so a change to one must be made in
    /// the other too.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaProductionOrderPreparedComponentTable
    {

        public TordeniaProductionOrderPreparedComponentTable()
        {
        }

        public const string NAME = @"TORDENIA_POPC";
        public const string DESCR = @"List of prepared components per production order";



    
        /// <summary>
        /// Only LogUnitIdentKey has a declared foreign key (to TORDENIA_LUID.InternalKey).
        /// ProdOrderDocEntry, ProdOrderLineNum and ItemCode are plain columns whose references are
        /// given only in their descriptions. ProdOrderDocEntry and LogUnitIdentKey have no nullable
        /// attribute, while line number, batch sequence, quantity and item code are nullable.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_POPC"" objectName=""TordeniaProductionOrderPreparedComponent"" descr=""List of prepared components per production order""><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=""ProdOrderDocEntry"" type=""INTEGER"" propertyName=""ProdOrderDocEntry"" descr=""Reference to OWOR.DocEntry"" /><columnDef name=""ProdOrderLineNum"" type=""INTEGER"" nullable=""true"" propertyName=""ProdOrderLineNum"" descr=""Reference to WOR1.LineNum"" /><columnDef name=""ProdBatchSeqNr"" type=""INTEGER"" nullable=""true"" propertyName=""ProdBatchSeqNr"" descr=""Production order batch sequence nr"" /><columnDef name=""LogUnitIdentKey"" type=""INTEGER"" propertyName=""LogUnitIdentKey"" descr=""Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""The quantity"" /><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""Reference to OITM.ItemCode"" /><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""LogUnitIdentKey"" to=""InternalKey"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// Must match the inherits element in TableDefXml and the base class of Columns.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            public Columns()
            {
            }

            public class ProdOrderDocEntry
            {
                public const string NAME = @"ProdOrderDocEntry";
                public const string DESCR = @"Reference to OWOR.DocEntry";
            }
            public class ProdOrderLineNum
            {
                public const string NAME = @"ProdOrderLineNum";
                public const string DESCR = @"Reference to WOR1.LineNum";
            }
            public class ProdBatchSeqNr
            {
                public const string NAME = @"ProdBatchSeqNr";
                public const string DESCR = @"Production order batch sequence nr";
            }
            public class LogUnitIdentKey
            {
                public const string NAME = @"LogUnitIdentKey";
                public const string DESCR = @"Reference to TORDENIA_LUID.InternalKey";
            }
            public class Quantity
            {
                public const string NAME = @"Quantity";
                public const string DESCR = @"The quantity";
            }
            public class ItemCode
            {
                public const string NAME = @"ItemCode";
                public const string DESCR = @"Reference to OITM.ItemCode";
                /// <summary>
                /// Keep equal to length="50" in TableDefXml.
                /// </summary>
                public const int LENGTH = 50;
            }
        }
    }
}
