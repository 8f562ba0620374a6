/*
 * Record mapped to the TORDENIA_NOTQ table and served by TordeniaNotificationQueueProvider. Each
 * of its seven auto-properties is bound to the column named in its SboColumnDefinition, on top of
 * what the TordeniaDataInternalKey base type carries.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Plain record mapped to the TORDENIA_NOTQ table. There is no COM object behind it, which is why it
    /// can be serialised.
    /// </summary>
    [Serializable]
    [SboObjectType("TORDENIA_NOTQ")]
    [SboTableDefinition("TORDENIA_NOTQ")]
    [SboBusinessObject(typeof(TordeniaNotificationQueueProvider), false, TordeniaBoStyleVersion = 2)]
    public class TordeniaNotificationQueue : TordeniaDataInternalKey
    {
        /// <summary>
        /// Action and Source are enum-typed, while the other five columns are plain strings with no
        /// validation here.
        /// </summary>
        [SboColumnDefinition("Action")]
        public TordeniaNotificationQueueAction Action { get; set; }
        [SboColumnDefinition("ObjectType")]
        public string ObjectType { get; set; }
        [SboColumnDefinition("Key")]
        public string Key { get; set; }
        [SboColumnDefinition("Source")]
        public TordeniaNotificationQueueSource Source { get; set; }
        [SboColumnDefinition("BlockEffects")]
        public string BlockEffects { get; set; }
        [SboColumnDefinition("Column")]
        public string Column { get; set; }
        [SboColumnDefinition("SenderType")]
        public string SenderType { get; set; }
    }
}
