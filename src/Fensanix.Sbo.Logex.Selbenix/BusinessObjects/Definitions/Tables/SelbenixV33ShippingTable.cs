using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Selbenix.BusinessObjects.Definitions.Tables
{
    /// <summary>
	/// Table description for Selbenix - Jalravex UDT (+ TORDENIA_INTERNAL_KEY)
	/// </summary>
    /// <remarks>WARNING: COLUMN DO NOT CHANGE COLUMN ORDER OR REMOVE COLUMNS !!!</remarks>
    internal class SelbenixV33ShippingTable
    {

        /// <summary>
        /// Table name value of "@EVBERA_SHIPPING".
        /// </summary>
        public const string NAME = "@EVBERA_SHIPPING";
        /// <summary>
        /// Table value of "Selbenix - Jalravex UDT".
        /// </summary>
        public const string DESCR = "Selbenix - Jalravex UDT";

        /// <summary>
        /// Table columns for Selbenix - Jalravex UDT
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// Column name value of "Code".
            /// </summary>
            public static class Code
            {
                /// <summary>
                /// Key column of the shipping table. The open-shipping view exposes it under the
                /// name EVBERA_Key.
                /// </summary>
                public const string NAME = "Code";
            }
            /// <summary>
            /// Column name value of "Name".
            /// </summary>
            public static class Name
            {
                public const string NAME = "Name";
            }
           
            /// <summary>
            /// Column name value of "U_EVBERA_CARRIER".
            /// </summary>
            public static class EVBERA_Carrier
            {
                public const string NAME = "U_EVBERA_CARRIER";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_CLASS".
            /// </summary>
            public static class EVBERA_Class
            {
                public const string NAME = "U_EVBERA_CLASS";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_DN".
            /// </summary>
            public static class EVBERA_DN
            {
                public const string NAME = "U_EVBERA_DN";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_DNFAILURE".
            /// </summary>
            public static class EVBERA_DNFailure
            {
                /// <summary>
                /// Receives the error message when a delivery cannot be created from the shipping.
                /// </summary>
                public const string NAME = "U_EVBERA_DNFAILURE";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_DIM".
            /// </summary>
            public static class EVBERA_Dim
            {
                public const string NAME = "U_EVBERA_DIM";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_FREIGHT".
            /// </summary>
            public static class EVBERA_Freight
            {
                public const string NAME = "U_EVBERA_FREIGHT";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_ORDER".
            /// </summary>
            public static class EVBERA_Order
            {
                public const string NAME = "U_EVBERA_ORDER";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_PROCESS".
            /// </summary>
            public static class EVBERA_Process
            {
                /// <summary>
                /// Holds one of the shipping process status codes (N, Y, F) defined in Types.cs.
                /// </summary>
                public const string NAME = "U_EVBERA_PROCESS";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_PROCESSATTEMPT".
            /// </summary>
            public static class EVBERA_ProcessAttempt
            {
                public const string NAME = "U_EVBERA_PROCESSATTEMPT";
            }
            /// <summary>
            /// Column name value of "U_EVBERA_SSCC".
            /// </summary>
            public static class EVBERA_SSCC
            {
                public const string NAME = "U_EVBERA_SSCC";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_SHIPACCT".
            /// </summary>
            public static class EVBERA_ShipAcct
            {
                public const string NAME = "U_EVBERA_SHIPACCT";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_TRACK".
            /// </summary>
            public static class EVBERA_Track
            {
                public const string NAME = "U_EVBERA_TRACK";
            }

            /// <summary>
            /// Column name value of "U_EVBERA_WEIGHT".
            /// </summary>
            public static class EVBERA_Weight
            {
                public const string NAME = "U_EVBERA_WEIGHT";
            }
        }
    }
}
