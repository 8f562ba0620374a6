using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Writtes information about <c>Document</c> transactions
    /// that can be retrieved further on to notify end users 
    /// <para>
    /// <c>INSERT</c>, <c>DELETE</c>, <c>UPDATE</c>.
    /// </para>
    /// </summary>
    [Serializable]
    [SboObjectType("TORDENIA_NOTQ")]
    [SboTableDefinition("TORDENIA_NOTQ")]
    [SboBusinessObject(typeof(TordeniaNotificationQueueProvider), false, TordeniaBoStyleVersion = 2)]
    public class TordeniaNotificationQueue: TordeniaDataInternalKey
    {
        /// <summary>
        /// Gets or sets the transaction type.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        [SboColumnDefinition]
        public TordeniaNotificationQueueAction Action { get; set; }

        /// <summary>
        /// Gets or sets the <c>documentType</c> on which transaction occured.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        [SboColumnDefinition]
        public string ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the primary key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        [SboColumnDefinition]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the source of the notification data.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        [SboColumnDefinition]
        public TordeniaNotificationQueueSource Source { get; set; }

        /// <summary>
        /// BlockEffects, Column and SenderType are plain string columns, unlike Action and Source,
        /// which are enums. This class sets no converter, null rule or length limit for them and
        /// never checks their content, so any such check lies with the code that writes them.
        /// </summary>
        [SboColumnDefinition]
        public string BlockEffects { get; set; }
        
        [SboColumnDefinition]
        public string Column { get; set; }

        [SboColumnDefinition]
        public string SenderType { get; set; }
    }
}
