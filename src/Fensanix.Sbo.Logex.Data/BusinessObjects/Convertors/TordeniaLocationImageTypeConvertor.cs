/*
 * Maps the one-character codes stored in a location image type column to
 * TordeniaLocationImageTypes and back, and the attribute list declares the six accepted codes and
 * their captions. Reading treats an unknown code as ProductionLine, and writing falls back to "P".
 * As a result, all six listed values round-trip, while a stray code such as "X" is read as
 * ProductionLine and saved back as "P".
 */
using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    #region Convertor
    [SboColumnValue("B", "Background")]
    [SboColumnValue("P", "Production line")]
    [SboColumnValue("1", "Silo 25%")]
    [SboColumnValue("2", "Silo 50%")]
    [SboColumnValue("3", "Silo 75%")]
    [SboColumnValue("4", "Silo 100%")]
    public class TordeniaLocationImageTypeConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Converts value from table column to corresponding value of business object property.
        /// </summary>
        /// <param name="columnValue">Value of table column.</param>
        /// <returns>Business object's property value.</returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // The null check has to come first, because the next line calls GetType on the value.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // The silo levels are stored as the strings "1" to "4", not as numbers; for example,
            // "3" reads as Silo75.
            switch (columnValue as string)
            {
                case "P":
                    return TordeniaLocationImageTypes.ProductionLine;
                case "1":
                    return TordeniaLocationImageTypes.Silo25;
                case "2":
                    return TordeniaLocationImageTypes.Silo50;
                case "3":
                    return TordeniaLocationImageTypes.Silo75;
                case "4":
                    return TordeniaLocationImageTypes.Silo100;
                case "B":
                    return TordeniaLocationImageTypes.Background;
                // An unlisted code reads the same as "P", so the unlisted code itself is lost.
                default:
                    return TordeniaLocationImageTypes.ProductionLine;
            }

        }

        /// <summary>
        /// Converts value from business object property to corresponding value of table column.
        /// </summary>
        /// <param name="propertyValue">Value of business object's property.</param>
        /// <returns>Value of table column.</returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaLocationImageTypes));

            switch ((TordeniaLocationImageTypes)propertyValue)
            {
                case TordeniaLocationImageTypes.ProductionLine:
                    return "P";
                case TordeniaLocationImageTypes.Silo25:
                    return "1";
                case TordeniaLocationImageTypes.Silo50:
                    return "2";
                case TordeniaLocationImageTypes.Silo75:
                    return "3";
                case TordeniaLocationImageTypes.Silo100:
                    return "4";
                case TordeniaLocationImageTypes.Background:
                    return "B";
                // Matches the read default, so an enum value outside the six listed members is
                // written as "P".
                default:
                    return "P";
            }
        }
    }
    #endregion
}
