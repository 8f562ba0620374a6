using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Redefinition of the sales delivery packages table from foundation.
    /// </summary>
    public class TordeniaSalesDeliveryPackagesTable : SboSalesDeliveryPackagesTable
    {
        #region Nested Types

        ///<inheritdoc />
        public new class Columns : SboSalesDeliveryPackagesTable.Columns
        {
            #region Class Methods

            #endregion

            #region Nested Types

            /// <summary>
            /// The master SSCC.
            /// </summary>
            public class MasterSSCC
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "U_TORDENIA_MSSC";

                /// <summary>
                /// Description.
                /// </summary>
        		public const string DESCR = "The master SSCC";

                /// <summary>
                /// Length.
                /// </summary>
        		public const int LENGTH = 18;

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// The sub type of the field.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }

            /// <summary>
            /// The SSCC.
            /// </summary>
            public class SSCC
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "U_TORDENIA_SSCC";

                /// <summary>
                /// Description.
                /// </summary>
        		public const string DESCR = "The SSCC";

                /// <summary>
                /// Length.
                /// </summary>
        		public const int LENGTH = 18;

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// The sub type of the field.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }

            #endregion

        }

        #endregion

    }
}
