using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Converts the tree type column of an item to a <see cref="SboItemTreeType"/> and back.
    /// </summary>
    [SboColumnValue("A", "Assembly")]
    [SboColumnValue("I", "Ingredient")]
    [SboColumnValue("N", "No BOM")]
    [SboColumnValue("P", "Production")]
    [SboColumnValue("S", "Sales")]
    [SboColumnValue("T", "Template")]
    public class SboItemTreeTypeConvertor : ISboBOPropertyColumnConvertor
    {
        #region Public Methods

        /// <summary>
        /// Converts the column value to the business object property value.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        /// <returns></returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Only a non-null string is accepted; any other type fails validation before the
            // switch.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // Comparison is case sensitive; "a" or any unlisted code, including "N" and the empty
            // string, maps to NoBom.
            switch ((string)columnValue)
            {
                case "A":
                    return SboItemTreeType.Assembly;
                case "I":
                    return SboItemTreeType.Ingredient;
                case "P":
                    return SboItemTreeType.Production;
                case "S":
                    return SboItemTreeType.Sales;
                case "T":
                    return SboItemTreeType.Template;
                default:
                    // The default case makes NoBom the result for every code not handled above, so
                    // "N" needs no case of its own.
                    return SboItemTreeType.NoBom;
            }
        }

        /// <summary>
        /// Converts the business object property value to the column value.
        /// </summary>
        /// <param name="propertyValue">The property value.</param>
        /// <returns></returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboItemTreeType));

            // Any value outside the named members, including a cast integer, is written back as
            // "N".
            switch ((SboItemTreeType)propertyValue)
            {
                case SboItemTreeType.Assembly:
                    return "A";
                case SboItemTreeType.Ingredient:
                    return "I";
                case SboItemTreeType.Production:
                    return "P";
                case SboItemTreeType.Sales:
                    return "S";
                case SboItemTreeType.Template:
                    return "T";
                default:
                    return "N";
            }
        }

        #endregion
    }
}
