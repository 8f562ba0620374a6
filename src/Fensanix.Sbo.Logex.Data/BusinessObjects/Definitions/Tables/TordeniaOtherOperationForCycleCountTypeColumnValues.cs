/*
 * Defines the three other-operation codes for cycle counting as the digit strings "1" to "3", so
 * they compare as text, not as numbers.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaOtherOperationForCycleCountTypeColumnValues
    {
        public static class AdHocPickingCustomerCollect
        {
            public const string VALUE = "3";
            /// <summary>
            /// The DESCR reads "AdHocPickingCollect", not the class name.
            /// </summary>
            public const string DESCR = "AdHocPickingCollect";
        }
        public static class AdHocPickingTransport
        {
            public const string VALUE = "2";
            public const string DESCR = "AdHocPickingTransport";
        }
        public static class Picking
        {
            public const string VALUE = "1";
            public const string DESCR = "Picking";
        }
    }
}
