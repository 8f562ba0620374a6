using System;
using System.Globalization;

namespace Fensanix.Foundation.Feedback.Model
{
    /// <summary>
    /// One value of a feedback module: a statistic or setting under its key, with what to do with
    /// an earlier value under the same key.
    /// </summary>
    public class ModuleEntry
    {
        public ModuleEntry(string key, object value, Operation operation)
        {
            Validate.IsNotNullOrEmpty(key, "key");

            Key = key;
            Value = value;
            Operation = operation;
        }

        public string Key { get; private set; }

        public object Value { get; private set; }

        public Operation Operation { get; private set; }

        /// <summary>
        /// The kind of the value: whole numbers are Integer, other numbers Double, and anything
        /// that is no number, date or boolean is String.
        /// </summary>
        public ValueType ValueType
        {
            get
            {
                if (Value is int || Value is long || Value is short || Value is byte)
                {
                    return ValueType.Integer;
                }
                if (Value is double || Value is float || Value is decimal)
                {
                    return ValueType.Double;
                }
                if (Value is DateTime)
                {
                    return ValueType.DateTime;
                }
                if (Value is bool)
                {
                    return ValueType.Boolean;
                }
                return ValueType.String;
            }
        }

        /// <summary>
        /// The value as culture-independent text; a date in the round-trip format, null as "".
        /// </summary>
        public string ValueText
        {
            get
            {
                if (Value is DateTime)
                {
                    return ((DateTime)Value).ToString("o", CultureInfo.InvariantCulture);
                }
                return Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";
            }
        }
    }
}
