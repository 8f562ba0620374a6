/*
 * Notification queue actions whose values are character codes; the DbQueryBuilder EnumType
 * attribute names char as their type.
 */
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    [DbQueryBuilder.EnumType(typeof(char))]
    public enum TordeniaNotificationQueueAction
    {
        Add = 'A',
        Update = 'U',
        Delete = 'D',
        Cancel = 'C',
        Close = 'L'
    }
}
