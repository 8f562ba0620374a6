/*
 * Passes values unchanged between a column and a business-object property in both directions, and
 * exposes a fixed table of three code/label pairs for that column.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
  public class TordeniaRotabilityConvertor : ISboBOPropertyColumnConvertor
  {
    /// <summary>
    /// Each entry pairs a stored one-letter code with its display label; the conversion methods
    /// below never read this table.
    /// </summary>
    public static readonly SboValidValue[] SboValidValues = new[]
                                                              {
                                                                new SboValidValue("A", "Haute"),
                                                                new SboValidValue("B", "Moyenne"),
                                                                new SboValidValue("C", "Faible")
                                                              };

    public object ConvertColumnToBOProperty(object columnValue)
    {
      // Returns the same object it receives, null included.
      return columnValue;
    }

    public object ConvertBOPropertyToColumn(object propertyValue)
    {
      // Mirrors the read direction, so a round trip gives back the original object.
      return propertyValue;
    }
  }
}
