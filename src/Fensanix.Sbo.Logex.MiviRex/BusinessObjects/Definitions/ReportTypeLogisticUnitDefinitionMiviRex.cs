/*
 * Holds the parameter names used when filling logistic-unit reports, grouped by field. Each nested
 * class pairs two spellings of one parameter: NAME, an "@"-prefixed form, and NAME_HANA, an
 * upper-case "P_"-prefixed form. The code that binds the parameters decides which spelling
 * applies. The classes hold only constants and no behavior.
 */
using System;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions
{
    /// <summary>
    /// Every value is a const, so it is compiled into callers as a literal. A change here reaches
    /// other assemblies only when they are rebuilt.
    /// </summary>
    public static class ReportTypeLogisticUnitDefinitionMiviRex
    {
        /// <summary>
        /// Each nested class stands for one report parameter. Adding a parameter means adding a
        /// class with both NAME and NAME_HANA, so either spelling can be looked up the same way.
        /// </summary>
        public static class Parameters
        {
            public static class BatchNumber
            {
                public const String NAME = "@batchNumber";
                public const String NAME_HANA = "P_BATCHNUMBER";
            }

            public static class BatchNumber2
            {
                public const String NAME = "@batchNumber2";
                public const String NAME_HANA = "P_BATCHNUMBER2";
            }

            public static class BestBeforeDate
            {
                public const String NAME = "@bestBeforeDate";
                public const String NAME_HANA = "P_BESTBEFOREDATE";
            }

            public static class CardCode
            {
                public const String NAME = "@cardCode";
                public const String NAME_HANA = "P_CARDCODE";
            }

            public static class InternalLUID
            {
                public const String NAME = "@internalLuid";
                public const String NAME_HANA = "P_INTERNALLUID";
            }

            public static class ItemCode
            {
                public const String NAME = "@itemCode";
                public const String NAME_HANA = "P_ITEMCODE";
            }

            public static class LUID
            {
                public const String NAME = "@luid";
                public const String NAME_HANA = "P_LUID";
            }

            public static class LocationCode
            {
                public const String NAME = "@locationCode";
                public const String NAME_HANA = "P_LOCATIONCODE";
            }

            public static class MasterLUID
            {
                /// <summary>
                /// This "@" form is all lower case, unlike the class name. Code that matches
                /// parameter names by exact case must use this constant rather than a retyped name;
                /// the same holds for MasterSSCC and WaveKey.
                /// </summary>
                public const String NAME = "@masterluid";
                public const String NAME_HANA = "P_MASTERLUID";
            }

            public static class MasterSSCC
            {
                public const String NAME = "@mastersscc";
                public const String NAME_HANA = "P_MASTERSSCC";
            }

            public static class PackagingTypeText
            {
                public const String NAME = "@packagingTypeText";
                public const String NAME_HANA = "P_PACKAGINGTYPETEXT";
            }

            public static class PurchaseDocEntry
            {
                public const String NAME = "@purchaseDocEntry";
                public const String NAME_HANA = "P_PURCHASEDOCENTRY";
            }

            public static class PurchaseDocObjType
            {
                public const String NAME = "@purchaseDocObjType";
                public const String NAME_HANA = "P_PURCHASEDOCOBJTYPE";
            }

            public static class Quantity
            {
                public const String NAME = "@quantity";
                public const String NAME_HANA = "P_QUANTITY";
            }

            public static class QuantityByPackagingTypeText
            {
                public const String NAME = "@quantityByPackagingTypeText";
                public const String NAME_HANA = "P_QUANTITYBYPACKAGINGTYPETEXT";
            }

            public static class QuantityUom2
            {
                public const String NAME = "@quantityUom2";
                public const String NAME_HANA = "P_QUANTITYUOM2";
            }

            public static class SSCC
            {
                public const String NAME = "@sscc";
                public const String NAME_HANA = "P_SSCC";
            }

            public static class WaveKey
            {
                public const String NAME = "@wavekey";
                public const String NAME_HANA = "P_WAVEKEY";
            }
        }
    }
}
