using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    ///     Purchase delivery line with all the extra Fensanix based column names
    /// </summary>
    public class TordeniaPurchaseDeliveryNoteLineTable
    {
        #region Public Constants

        /// <summary>
        ///     Table name
        /// </summary>
        public const string NAME = "PDN1";

        #endregion

        #region Columns class

        /// <summary>
        ///     All the column names to the Purchase Delivery master data lines
        /// </summary>
        public class Columns : SboPurchaseDeliveryNoteLineTable.Columns
        {
            /// <summary>
            ///     Best Before Date
            /// </summary>
            public static class BestBeforeDate
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_BBDT";

                #endregion
            }


            /// <summary>
            ///     Exclude from 3PL calculation?
            /// </summary>
            public static class ExcludeFromThreePLCalculation
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_EX3P";

                /// <summary>Column description</summary>
                public const string DESCR = "Exclude from 3PL calculation?";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 1;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Constant containing the 'default value' of the record</summary>
                public const string DEFAULT_VALUE = "N";

                #endregion
            }


            /// <summary>
            ///     Logistic Unit Identification Key
            /// </summary>
            public static class LogisticUnitIdentificationKey
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_LUID";

                #endregion
            }


            /// <summary>
            ///     Fensanix batch number
            /// </summary>
            public static class TordeniaBatchNumber
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_BATC";

                #endregion
            }


            /// <summary>
            ///     Fensanix batch number 2
            /// </summary>
            public static class TordeniaBatchNumber2
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_BAT2";

                #endregion
            }


            /// <summary>
            ///     Quantity
            /// </summary>
            public static class TordeniaQuantity
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_QUAN";

                #endregion
            }


            /// <summary>
            ///     Serial number
            /// </summary>
            public static class TordeniaSerialNumber
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_SENU";

                /// <summary>Column description</summary>
                public const string DESCR = "TORDENIA Serial number";

                #endregion
            }


            /// <summary>
            ///     Quality status code
            /// </summary>
            public static class QualityStatusCode
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_QYSC";

                #endregion
            }


            /// <summary>
            ///     Reason Free Text
            /// </summary>
            public static class ReasonFreeText
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_UFTX";

                #endregion
            }


            /// <summary>
            ///     Fensanix storage location code.
            /// </summary>
            public static class StorageLocationCode
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_LOCO";

                /// <summary>Column description</summary>
                public const string DESCR = "Storage location code";

                #endregion
            }
        }
        #endregion
    }
}
