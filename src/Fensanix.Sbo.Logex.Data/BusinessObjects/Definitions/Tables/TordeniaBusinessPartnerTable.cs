using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    ///     Business partner specific columns and values
    /// </summary>
    public class TordeniaBusinessPartnerTable : SboBusinessPartnerTable
    {
        #region Columns class

        /// <summary>
        ///     All the column names to the business partner master data
        /// </summary>
        public new class Columns : SboBusinessPartnerTable.Columns
        {
            /// <summary>
            /// The nested Columns class is declared with "new", so it hides the base table's
            /// Columns class. References through TordeniaBusinessPartnerTable.Columns reach both the
            /// columns added here and the inherited ones. All members are static constants, so this
            /// constructor only lets the class be instantiated the same way its base allows.
            /// </summary>
            public Columns()
            {
            }


            /// <summary>
            ///     Check to add returnable items
            /// </summary>
            public static class CheckToAddReturnableItems
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_CARI";

                /// <summary>Column description</summary>
                public const string DESCR = "Check to add returnable items";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 1;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Constant containing the 'default value' of the record</summary>
                public const string DEFAULT_VALUE = "C";

                #endregion
            }


            /// <summary>
            ///     Default Currency
            /// </summary>
            public static class DefaultCurrency
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_DFCU";

                /// <summary>Column description</summary>
                public const string DESCR = "Default Currency";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 3;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            ///     Default Logistic Carrier
            /// </summary>
            public static class DefaultLogisticCarrier
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_DLCA";

                /// <summary>Column description</summary>
                public const string DESCR = "Default log. car.";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 50;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            ///     Enter Pallet Number
            /// </summary>
            public static class EnterPalletNumber
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_EPNR";

                /// <summary>Column description</summary>
                public const string DESCR = "Enter specific pallet nr.?";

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
            ///     Group purchase deliveries
            /// </summary>
            public static class GroupPurchaseDeliveries
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_GPDL";

                /// <summary>Column description</summary>
                public const string DESCR = "Group purchase delivery to 1 delivery";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 1;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Constant containing the 'default value' of the record</summary>
                public const string DEFAULT_VALUE = "C";

                #endregion
            }


            /// <summary>
            ///     Group sales deliveries
            /// </summary>
            public static class GroupSalesDeliveries
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_GSDL";

                /// <summary>Column description</summary>
                public const string DESCR = "Group sales delivery to 1 delivery";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 1;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Constant containing the 'default value' of the record</summary>
                public const string DEFAULT_VALUE = "C";

                #endregion
            }


            /// <summary>
            ///     Has no identical logistic units?
            /// </summary>
            public static class HasNoIdenticalLogUnitsOnReception
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_ILUR";

                /// <summary>Column description</summary>
                public const string DESCR = "Has no identical logistic units?";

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
            ///     Has no labels at reception?
            /// </summary>
            public static class HasNoLabelsAtReception
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_LLSR";

                /// <summary>Column description</summary>
                public const string DESCR = "Has no labels at reception?";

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
            ///     Has no logistic carriers at reception?
            /// </summary>
            public static class HasNoLogisticCarriersAtReception
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_LCAR";

                /// <summary>Column description</summary>
                public const string DESCR = "Has no logistic carriers at reception?";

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
            ///     Has no mixed logistic units?
            /// </summary>
            public static class HasNoMixedLogUnitsOnReception
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_MPOR";

                /// <summary>Column description</summary>
                public const string DESCR = "Never delivers mixed logistic units?";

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
            ///     Linked business partner
            /// </summary>
            public static class LinkedBusinessPartner
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_LBPA";

                /// <summary>Column description</summary>
                public const string DESCR = "Linked business partner";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 15;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            ///     Pallet Packing Type
            /// </summary>
            public static class PalletPackingType
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PPTY";

                /// <summary>Column description</summary>
                public const string DESCR = "Pallet packing type";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 3;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Constant containing the 'default value' of the record</summary>
                public const string DEFAULT_VALUE = "P";

                #endregion
            }


            public static class PickListType
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PLTY";

                /// <summary>Column description</summary>
                public const string DESCR = "Pick list type";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 50;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Table name, to which the column is linked</summary>
                public const string LINKED_TABLE = "@TORDENIA_PLTY";

                #endregion
            }


            /// <summary>
            /// This is the only memo-type column here, yet it still carries a size of 254. Code
            /// that builds fields from these constants receives that size for a memo field as well.
            /// </summary>
            public static class SalesPurchaseRemark
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_SPRM";

                /// <summary>Column description</summary>
                public const string DESCR = "Sales/purchase remark";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Memo;

                /// <summary>Column size</summary>
                public const int SIZE = 254;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }

            /// <summary>
            /// Unlike the other one-character flags in this class, this one has no DEFAULT_VALUE.
            /// Code that creates or reads the field from these constants has no default to apply
            /// for it.
            /// </summary>
            public static class SalesPurchaseRemarkPopup
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_SPRP";

                /// <summary>Column description</summary>
                public const string DESCR = "Show sales/purchase remark pop-up";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 1;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }
        }
        #endregion
    }
}
