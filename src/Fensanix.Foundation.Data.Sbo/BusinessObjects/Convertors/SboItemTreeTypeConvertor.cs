/*
 * Converts the Sbo item tree-type letters to SboItemTreeType and back; the class attributes
 * document six codes, and NoBom with "N" is the fallback of both switches.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValueAttribute("A", "Assembly")]
    [SboColumnValueAttribute("I", "Ingredient")]
    [SboColumnValueAttribute("N", "No BOM")]
    [SboColumnValueAttribute("P", "Production")]
    [SboColumnValueAttribute("S", "Sales")]
    [SboColumnValueAttribute("T", "Template")]
    public class SboItemTreeTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // The direct cast relies on the validated string; "N" has no case of its own and is
            // handled, together with any unrecognised letter, by the default branch.
            switch ((string)columnValue)
            {
                case "A": return SboItemTreeType.Assembly;
                case "I": return SboItemTreeType.Ingredient;
                case "P": return SboItemTreeType.Production;
                case "S": return SboItemTreeType.Sales;
                case "T": return SboItemTreeType.Template;
                // For example "X" reads as NoBom and then writes back as "N".
                default: return SboItemTreeType.NoBom;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboItemTreeType));

            switch ((SboItemTreeType)propertyValue)
            {
                case SboItemTreeType.Assembly: return "A";
                case SboItemTreeType.Ingredient: return "I";
                case SboItemTreeType.Production: return "P";
                case SboItemTreeType.Sales: return "S";
                case SboItemTreeType.Template: return "T";
                // NoBom and any enum value without its own case write "N", so writing never throws
                // after validation.
                default: return "N";
            }
        }
    }
}
