/*
 * Converts a cycle count log header status between its enum and a text column holding the enum
 * member's name. Reading walks an if/else chain that compares the column string with the ToString
 * name of Closed, Counted, New, PartiallyCounted, PartiallyProcessed, Removed and Discarded.
 * Writing switches on the enum and returns the same names. Anything that matches none of them
 * reads or writes as Invalid.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions; 


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    public class TordeniaCycleCountLogStatusConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            string value = columnValue as string;
            // The comparison is ordinal and case-sensitive, so "PartiallyCounted" yields
            // PartiallyCounted while "partiallycounted" falls through every branch. The order of
            // the branches does not matter, because enum member names are distinct.
            if (value == TordeniaCycleCountLogStatusCodes.Closed.ToString())
            {
                return TordeniaCycleCountLogStatusCodes.Closed;
            }
            else if (value == TordeniaCycleCountLogStatusCodes.Counted.ToString())
            {
                return TordeniaCycleCountLogStatusCodes.Counted;
            }
            else if (value == TordeniaCycleCountLogStatusCodes.New.ToString())
            {
                return TordeniaCycleCountLogStatusCodes.New;
            }
            else if (value == TordeniaCycleCountLogStatusCodes.PartiallyCounted.ToString())
            {
                return TordeniaCycleCountLogStatusCodes.PartiallyCounted;
            }
            else if (value == TordeniaCycleCountLogStatusCodes.PartiallyProcessed.ToString())
            {
                return TordeniaCycleCountLogStatusCodes.PartiallyProcessed;
            }
            else if (value == TordeniaCycleCountLogStatusCodes.Removed.ToString())
            {
                return TordeniaCycleCountLogStatusCodes.Removed;
            }
            else if (value == TordeniaCycleCountLogStatusCodes.Discarded.ToString())
            {
                return TordeniaCycleCountLogStatusCodes.Discarded;
            }
            else
            {
                // This is reached for an empty string, for unrecognised text and for the literal
                // "Invalid", so a stored "Invalid" reads back as Invalid.
                return TordeniaCycleCountLogStatusCodes.Invalid;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaCycleCountLogStatusCodes));

            // The stored text is the member name, so Removed becomes "Removed". Renaming a member
            // changes what is written and leaves existing rows unmatched on read.
            switch ((TordeniaCycleCountLogStatusCodes) propertyValue)
            {
                case TordeniaCycleCountLogStatusCodes.Closed:
                    return TordeniaCycleCountLogStatusCodes.Closed.ToString();
                case TordeniaCycleCountLogStatusCodes.Counted:
                    return TordeniaCycleCountLogStatusCodes.Counted.ToString();
                case TordeniaCycleCountLogStatusCodes.New:
                    return TordeniaCycleCountLogStatusCodes.New.ToString();
                case TordeniaCycleCountLogStatusCodes.PartiallyCounted:
                    return TordeniaCycleCountLogStatusCodes.PartiallyCounted.ToString();
                case TordeniaCycleCountLogStatusCodes.PartiallyProcessed:
                    return TordeniaCycleCountLogStatusCodes.PartiallyProcessed.ToString();
                case TordeniaCycleCountLogStatusCodes.Removed:
                    return TordeniaCycleCountLogStatusCodes.Removed.ToString();
                case TordeniaCycleCountLogStatusCodes.Discarded:
                    return TordeniaCycleCountLogStatusCodes.Discarded.ToString();
                default:
                    // Invalid itself and any undefined numeric value cast to the enum are written
                    // as the text "Invalid", which then reads back as Invalid.
                    return TordeniaCycleCountLogStatusCodes.Invalid.ToString();
            }
        }

        #endregion
    }
}
