/*
 * Two-way conversion between a stored column value and a business object property value, both
 * passed as object.
 */
namespace Fensanix.Foundation.Data.Sbo
{
    public interface ISboBOPropertyColumnConvertor
    {
        object ConvertColumnToBOProperty(object columnValue);
        object ConvertBOPropertyToColumn(object propertyValue);
    }
}
