/*
 * Four one-letter start conditions for a production order component: "N" none, "I" component on
 * input, "Q" partially weighed, "W" weighed. "Q" and "W" are independent codes, so a check for
 * weighed components that should count partial weighing has to list both.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaProdOrderStartConditionComponentColumnValues
    {
        public static class ComponentOnInput
        {
            public const string VALUE = "I";
            public const string DESCR = "Component on input";
        }

        public static class ComponentPartiallyWeighed
        {
            public const string VALUE = "Q";
            public const string DESCR = "Component part. weighed";
        }

        public static class ComponentWeighed
        {
            public const string VALUE = "W";
            public const string DESCR = "Component weighed";
        }

        public static class NoCondition
        {
            public const string VALUE = "N";
            public const string DESCR = "No condition";
        }

    }
}
