/*
 * Notification queue sources as character codes, tagged with char for DbQueryBuilder.
 */
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    [DbQueryBuilder.EnumType(typeof(char))]
    public enum TordeniaNotificationQueueSource
    {
        StoredProc = 'S',
        BusinessObjectProvider = 'P'
    }
}
