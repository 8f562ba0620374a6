/*
 * Converts an audit log type column between the letters I, W and E and TordeniaAuditLogType, with
 * Validate rejecting null and wrong types. Error is the catch-all value in both directions.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue("I", "Information")]
    [SboColumnValue("W", "Warning")]
    [SboColumnValue("E", "Error")]
    public class TordeniaAuditLogTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            switch ((columnValue as string))
            {
                case "I":
                    return TordeniaAuditLogType.Information;
                case "W":
                    return TordeniaAuditLogType.Warning;
                // "E" has no case of its own: it and any unknown string, such as "X" or "i", read
                // as Error.
                default:
                    return TordeniaAuditLogType.Error;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaAuditLogType));
            switch (((TordeniaAuditLogType)propertyValue))
            {
                case TordeniaAuditLogType.Information:
                    return "I";
                case TordeniaAuditLogType.Warning:
                    return "W";
                // Error and any enum value without a named case are written as "E".
                default:
                    return "E";
            }
        }
    }
}
