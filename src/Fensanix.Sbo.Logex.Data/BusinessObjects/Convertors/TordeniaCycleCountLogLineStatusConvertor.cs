/*
 * Converts a cycle count log line status between its enum and a column that stores the enum
 * member's name as text. Reading compares the column string with the ToString name of each known
 * member: Closed, Counted, PartiallyProcessed and Discarded. Writing returns that same name, so
 * the two sides agree by construction. Input that matches no known member maps to Invalid in
 * either direction.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions; 


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    public class TordeniaCycleCountLogLineStatusConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            string value = columnValue as string;
            // String equality here is ordinal and case-sensitive, so "Counted" matches but
            // "counted" or " Counted" falls through to Invalid.
            if (value == TordeniaCycleCountLogLineStatusCodes.Closed.ToString())
            {
                return TordeniaCycleCountLogLineStatusCodes.Closed;
            }
            else if (value == TordeniaCycleCountLogLineStatusCodes.Counted.ToString())
            {
                return TordeniaCycleCountLogLineStatusCodes.Counted;
            }
            else if (value == TordeniaCycleCountLogLineStatusCodes.PartiallyProcessed.ToString())
            {
                return TordeniaCycleCountLogLineStatusCodes.PartiallyProcessed;
            }
            else if (value == TordeniaCycleCountLogLineStatusCodes.Discarded.ToString())
            {
                return TordeniaCycleCountLogLineStatusCodes.Discarded;
            }
            else
            {
                // An empty string and the text "Invalid" both end here.
                return TordeniaCycleCountLogLineStatusCodes.Invalid;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaCycleCountLogLineStatusCodes));

            // Each case returns the member's own name, so PartiallyProcessed is stored as
            // "PartiallyProcessed". Renaming an enum member changes the stored text and stops
            // existing rows from matching on read.
            switch ((TordeniaCycleCountLogLineStatusCodes) propertyValue)
            {
                case TordeniaCycleCountLogLineStatusCodes.Closed:
                    return TordeniaCycleCountLogLineStatusCodes.Closed.ToString();
                case TordeniaCycleCountLogLineStatusCodes.Counted:
                    return TordeniaCycleCountLogLineStatusCodes.Counted.ToString();
                case TordeniaCycleCountLogLineStatusCodes.PartiallyProcessed:
                    return TordeniaCycleCountLogLineStatusCodes.PartiallyProcessed.ToString();
                case TordeniaCycleCountLogLineStatusCodes.Discarded:
                    return TordeniaCycleCountLogLineStatusCodes.Discarded.ToString();
                default:
                    // Invalid and any undefined numeric value cast to the enum are written as
                    // "Invalid", which reads back as Invalid.
                    return TordeniaCycleCountLogLineStatusCodes.Invalid.ToString();
            }
        }

        #endregion
    }
}
