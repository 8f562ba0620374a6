using Fensanix.Foundation.Data;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider for notification queue records, each identified by an internal key.
    /// </summary>
    public class TordeniaNotificationQueueProvider : TordeniaDataInternalKeyProvider<TordeniaNotificationQueue>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaNotificationQueueProvider()
            : base()
        {
        }

        public TordeniaNotificationQueueProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Enqueues the specified queue object. This method is useful to enqueue an object, that is yet saved in the SBO database and we want 
        /// to get notified about its deletion, local or remote modification.
        /// </summary>
        /// <param name="action">Defines the action which is invoked on the object.</param>
        /// <param name="objectType">Defines the type of the object, affected by the saved action.</param>
        /// <param name="key">Defines the key of the object, affected by the saved action.</param>
        /// <param name="source">Defines the source of the action.</param>
        /// <param name="blockEffects">String of affected directions, directly separated by commas.</param>
        public void Enqueue(
            TordeniaNotificationQueueAction action,
            string objectType,
            string key,
            TordeniaNotificationQueueSource source,
            string blockEffects)
        {
            // A new business object is filled and saved straight away. It is disposed after AddBO,
            // so the caller keeps no reference to it.
            using (var boToSave = GetNewBO())
            {
                boToSave.Action = action;
                boToSave.ObjectType = objectType;
                boToSave.Key = key;
                boToSave.Source = source;
                // The comma-separated string is stored exactly as given, with no parsing or
                // validation here.
                boToSave.BlockEffects = blockEffects;
                AddBO(boToSave);
            }
        }
    }
}
