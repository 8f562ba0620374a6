/*
 * Names six scale command values, each VALUE equal to its class name. They form three pairs by
 * name: GetWeight with WeightReturn, SetTare with TareReturn, and SetZero with ZeroReturn.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaScaleCommandTypeColumnValues
    {
        public static class GetWeight
        {
            public const string VALUE = "GetWeight";
            public const string DESCR = "Get Weight";
        }

        public static class SetTare
        {
            public const string VALUE = "SetTare";
            public const string DESCR = "Set Tare";
        }

        public static class SetZero
        {
            public const string VALUE = "SetZero";
            public const string DESCR = "Set Zero";
        }

        /// <summary>
        /// The return values are named after what is measured, not after the command verb.
        /// </summary>
        public static class TareReturn
        {
            public const string VALUE = "TareReturn";
            public const string DESCR = "Tare Return";
        }

        public static class WeightReturn
        {
            public const string VALUE = "WeightReturn";
            public const string DESCR = "Weight Return";
        }

        public static class ZeroReturn
        {
            public const string VALUE = "ZeroReturn";
            public const string DESCR = "Zero Return";
        }
    }
}
