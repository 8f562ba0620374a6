/*
 * Lists the four scale overrule types. Each VALUE equals its class name, so the stored text
 * matches the C# identifier, while DESCR holds the spaced label.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaOverruleTypeColumnValues
    {
        public static class SelectDifferentScale
        {
            public const string VALUE = "SelectDifferentScale";
            public const string DESCR = "Select different scale";
        }

        public static class SetDefaultScale
        {
            public const string VALUE = "SetDefaultScale";
            public const string DESCR = "Set default scale";
        }
        /// <summary>
        /// WeighLess and WeighMore are separate values, one for each direction.
        /// </summary>
        public static class WeighLess
        {
            public const string VALUE = "WeighLess";
            public const string DESCR = "Weigh less";
        }
        public static class WeighMore
        {
            public const string VALUE = "WeighMore";
            public const string DESCR = "Weigh more";
        }
    }
}
