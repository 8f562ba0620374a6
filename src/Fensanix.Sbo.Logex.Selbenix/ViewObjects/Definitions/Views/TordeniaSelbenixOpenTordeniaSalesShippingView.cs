using System;

namespace Fensanix.Sbo.Logex.Selbenix.ViewObjects.Definitions.Views
{
    /// <summary>
    /// View description for view "TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING" - only definitions 
    /// </summary>
    public static class TordeniaSelbenixOpenTordeniaSalesShippingView
    {
        /// <summary>
        /// View name value of "TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING".
        /// </summary>
        public const String NAME = "TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING";
        /// <summary>
        /// View value of "The open TORDENIA sales shippings to convert to SAP sales delivery".
        /// </summary>
        public const String DESCR = "The open TORDENIA sales shippings to convert to SAP sales delivery";

        #region Columns
        /// <summary>
        /// Column names must match the aliases in the view's SQL script. The controller reads
        /// DocEntry by name.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Column value of "BaseEntry".
            /// </summary>
            public static class BaseEntry
            {
                public const String NAME = "BaseEntry";
            }
            /// <summary>
            /// Column value of "BaseLine".
            /// </summary>
            public static class BaseLine
            {
                public const String NAME = "BaseLine";
            }
            /// <summary>
            /// Column value of "BaseType".
            /// </summary>
            public static class BaseType
            {
                public const String NAME = "BaseType";
            }
            /// <summary>
            /// Column value of "DocEntry".
            /// </summary>
            public static class DocEntry
            {
                /// <summary>
                /// One open shipping can span several view rows. The controller selects the
                /// distinct DocEntry values.
                /// </summary>
                public const String NAME = "DocEntry";
            }
            /// <summary>
            /// Column value of "Dscription".
            /// </summary>
            public static class Dscription
            {
                public const String NAME = "Dscription";
            }
            /// <summary>
            /// Column value of "InternalKey".
            /// </summary>
            public static class InternalKey
            {
                public const String NAME = "InternalKey";
            }
            /// <summary>
            /// Column value of "ItemCode".
            /// </summary>
            public static class ItemCode
            {
                public const String NAME = "ItemCode";
            }
            /// <summary>
            /// Column value of "ItriKey".
            /// </summary>
            public static class ItriKey
            {
                public const String NAME = "ItriKey";
            }
            /// <summary>
            /// Column value of "LineNum".
            /// </summary>
            public static class LineNum
            {
                public const String NAME = "LineNum";
            }
            /// <summary>
            /// Column value of "LogUnitIdentKey".
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const String NAME = "LogUnitIdentKey";
            }
            /// <summary>
            /// Column value of "OpenQty".
            /// </summary>
            public static class OpenQty
            {
                public const String NAME = "OpenQty";
            }
            /// <summary>
            /// Column value of "OpenQtyUom2".
            /// </summary>
            public static class OpenQtyUom2
            {
                public const String NAME = "OpenQtyUom2";
            }
            /// <summary>
            /// Column value of "Price".
            /// </summary>
            public static class Price
            {
                public const String NAME = "Price";
            }
            /// <summary>
            /// Column value of "QualityStatusCode".
            /// </summary>
            public static class QualityStatusCode
            {
                public const String NAME = "QualityStatusCode";
            }
            /// <summary>
            /// Column value of "Quantity".
            /// </summary>
            public static class Quantity
            {
                public const String NAME = "Quantity";
            }
            /// <summary>
            /// Column value of "QuantityPerUom".
            /// </summary>
            public static class QuantityPerUom
            {
                public const String NAME = "QuantityPerUom";
            }
            /// <summary>
            /// Column value of "QuantityUom2".
            /// </summary>
            public static class QuantityUom2
            {
                public const String NAME = "QuantityUom2";
            }

            /// <summary>
            /// Column value of "ReturnableItemsPriceForOneItem".
            /// </summary>
            public static class ReturnableItemsPriceForOneItem
            {
                /// <summary>
                /// The property name differs from the column name: the view exposes the user field
                /// U_TORDENIA_RIPI directly.
                /// </summary>
                public const String NAME = "U_TORDENIA_RIPI";
            }

            /// <summary>
            /// Column value of "SSCC".
            /// </summary>
            public static class SSCC
            {
                public const String NAME = "SSCC";
            }
            /// <summary>
            /// Column value of "StorLocCode".
            /// </summary>
            public static class StorLocCode
            {
                public const String NAME = "StorLocCode";
            }
            /// <summary>
            /// Column value of "Uom".
            /// </summary>
            public static class Uom
            {
                public const String NAME = "Uom";
            }
            /// <summary>
            /// Column value of "Uom2".
            /// </summary>
            public static class Uom2
            {
                public const String NAME = "Uom2";
            }

            /// <summary>
            /// Column value of "U_EVBERA_CARRIER".
            /// </summary>
            public static class EVBERA_Carrier
            {
                public const String NAME = "U_EVBERA_CARRIER";
            }

            /// <summary>
            /// Column value of "U_EVBERA_CLASS".
            /// </summary>
            public static class EVBERA_Class
            {
                public const String NAME = "U_EVBERA_CLASS";
            }

            /// <summary>
            /// Column value of "U_EVBERA_DIM".
            /// </summary>
            public static class EVBERA_Dim
            {
                public const String NAME = "U_EVBERA_DIM";
            }

            /// <summary>
            /// Column value of "U_EVBERA_FREIGHT".
            /// </summary>
            public static class EVBERA_Freight
            {
                public const String NAME = "U_EVBERA_FREIGHT";
            }

            /// <summary>
            /// Column value of "EVBERA_Key".
            /// </summary>
            public static class EVBERA_Key
            {
                /// <summary>
                /// EVBERA_Key maps to the shipping table's Code column, so the view exposes the key
                /// under its table name.
                /// </summary>
                public const String NAME = "Code";
            }

            /// <summary>
            /// Column value of "U_EVBERA_SHIPACCT".
            /// </summary>
            public static class EVBERA_ShipAcct
            {
                public const String NAME = "U_EVBERA_SHIPACCT";
            }

            /// <summary>
            /// Column value of "U_EVBERA_TRACK".
            /// </summary>
            public static class EVBERA_Track
            {
                public const String NAME = "U_EVBERA_TRACK";
            }

            /// <summary>
            /// Column value of "U_EVBERA_WEIGHT".
            /// </summary>
            public static class EVBERA_Weight
            {
                public const String NAME = "U_EVBERA_WEIGHT";
            }

            /// <summary>
            /// Column value of "Version".
            /// </summary>
            public static class Version
            {
                public const String NAME = "Version";
            }
        }
        #endregion

    }

}
