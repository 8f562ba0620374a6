/*
 * Holds fixed schema data for the quality status master table: its name and description, an XML
 * definition that adds six one-character Y/N flags to the inherited master-data columns, and
 * nested classes with each flag's name and description. The Code column that TORDENIA_QSTT
 * references is not declared here, so it must come from the inherited master-data base. The flags
 * are separate permissions for one status: shipping, picking for production, using in production,
 * picking for replenishment, putting on a pick location, and shipping under quarantine.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema constants for the quality status master table TORDENIA_QYST. Statuses are referenced by
    /// code from TORDENIA_QSTT.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaQualityStatusTable
    {

        public TordeniaQualityStatusTable()
        {
        }

        public const string NAME = @"TORDENIA_QYST";
        public const string DESCR = @"List of quality statuses";



    
        /// <summary>
        /// No flag is nullable and every one defaults to N, which by each description means not
        /// allowed. A status inserted with no flags set therefore permits nothing until a flag is
        /// set to Y; for example, CanBeShipped must be changed from N to Y before items with that
        /// status count as shippable.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_QYST"" objectName=""TordeniaQualityStatus"" descr=""List of quality statuses""><inherits>TordeniaUserTableMasterDataV1</inherits><columnDef name=""CanBeShipped"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanBeShipped"" descr=""Y - Items with this quality status can be shipped. N - Items with this quality status can NOT be shipped."" /><columnDef name=""CanBePickedForProduction"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanBePickedForProduction"" descr=""Y - Items with this quality status can be picked for production. N - Items with this quality status can NOT be picked for production."" /><columnDef name=""CanBeUsedForProduction"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanBeUsedForProduction"" descr=""Y - Items with this quality status can be used for production. N - Items with this quality status can NOT be used for production."" /><columnDef name=""CanBePickedForReplenish"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanBePickedForReplenish"" descr=""Y - Items with this quality status can be picked for replenishment. N - Items with this quality status can NOT be picked for replenishment."" /><columnDef name=""CanBePutOnPickLocation"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanBePutOnPickLocation"" descr=""Y - Items with this quality status can be put on a pick location. N - Items with this quality status can NOT be put on a pick location."" /><columnDef name=""CanBeShippedUnderQuarantine"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanBeShippedUnderQuarantine"" descr=""Y - Items with this quality status can be shipped under quarantine if configured on base document."" /></TableDefXml>";
         

        /// <summary>
        /// The master-data base is what supplies the Code column that TORDENIA_QSTT's two foreign
        /// keys point at.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// Unlike the flag classes of TORDENIA_REAS, these classes carry only NAME and DESCR.
            /// The length of 1 and the default of N exist only in the XML, so code that needs them
            /// cannot get them from here.
            /// </summary>
            public class CanBeShipped
            {
                public const string NAME = @"CanBeShipped";
                public const string DESCR = @"Y - Items with this quality status can be shipped. N - Items with this quality status can NOT be shipped.";
            }
            public class CanBePickedForProduction
            {
                public const string NAME = @"CanBePickedForProduction";
                public const string DESCR = @"Y - Items with this quality status can be picked for production. N - Items with this quality status can NOT be picked for production.";
            }
            /// <summary>
            /// Kept separate from CanBePickedForProduction, so a status can allow picking for
            /// production but not use in it, or the reverse.
            /// </summary>
            public class CanBeUsedForProduction
            {
                public const string NAME = @"CanBeUsedForProduction";
                public const string DESCR = @"Y - Items with this quality status can be used for production. N - Items with this quality status can NOT be used for production.";
            }
            public class CanBePickedForReplenish
            {
                public const string NAME = @"CanBePickedForReplenish";
                public const string DESCR = @"Y - Items with this quality status can be picked for replenishment. N - Items with this quality status can NOT be picked for replenishment.";
            }
            /// <summary>
            /// Replenishment picking and putting on a pick location are two independent flags, so
            /// setting one to Y leaves the other at its own value.
            /// </summary>
            public class CanBePutOnPickLocation
            {
                public const string NAME = @"CanBePutOnPickLocation";
                public const string DESCR = @"Y - Items with this quality status can be put on a pick location. N - Items with this quality status can NOT be put on a pick location.";
            }
            /// <summary>
            /// The description gives only the Y meaning and makes it depend on a setting of the
            /// base document, which this table does not hold. A Y here is therefore one of two
            /// conditions, not enough by itself.
            /// </summary>
            public class CanBeShippedUnderQuarantine
            {
                public const string NAME = @"CanBeShippedUnderQuarantine";
                public const string DESCR = @"Y - Items with this quality status can be shipped under quarantine if configured on base document.";
            }
        }
    }
}
