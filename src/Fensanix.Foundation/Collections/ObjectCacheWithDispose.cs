using System;

namespace Fensanix.Foundation.Collections
{
    /// <summary>
    /// Caches objects by key and calls the dispose method on the object it holds.
    /// </summary>
    /// <typeparam name="K">Key type.</typeparam>
    /// <typeparam name="V">Value type.</typeparam>
    public class ObjectCacheWithDispose<K, V> : IDisposable where V : IDisposable
    {
        /// <summary>
        /// Event arguments for object cache helper.
        /// </summary>
        public class FetchObjectEventArgs : EventArgs
        {
            /// <summary>
            /// Cache key.
            /// </summary>
            private K m_key;

            /// <summary>
            /// Cache key.
            /// </summary>
            public K Key
            {
                get
                {
                    return m_key;
                }
            }

            /// <summary>
            /// Cached object or object to cache.
            /// </summary>
            public V Obj;

            /// <summary>
            /// Constructor initializing the key.
            /// </summary>
            /// <param name="key">Cache key.</param>
            public FetchObjectEventArgs(K key)
            {
                m_key = key;
            }
        }

        /// <summary> Cache associated with key </summary>
        private TordeniaSortedDictionary<K, V> m_cache;

        /// <summary>
        /// Event object to be invoked when the object for a given key is not found in cache.
        /// </summary>
        public EventHandler<FetchObjectEventArgs> OnFetchObject;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ObjectCacheWithDispose()
        {
            m_cache = new TordeniaSortedDictionary<K, V>();
        }

        /// <summary>
        /// Clears objects in cache and calls the V's dispose method.
        /// </summary>
        public void Clear()
        {
            // If one Dispose throws, the cache is not cleared and later values are left
            // undisposed.
            foreach (V obj in m_cache.Values)
            {
                obj.Dispose();
            }

            m_cache.Clear();
        }

        /// <summary>
        /// Returns object corresponding to a given key from the cache.
        /// If the object is not found in cache, OnFetchObject is invoked.
        /// </summary>
        /// <param name="key">Cache key.</param>
        /// <returns>Object corresponding to the key.</returns>
        /// <exception cref="System.NullReferenceException">
        /// Throw when OnFetchObject is null.
        /// </exception>
        public V GetByKey(K key)
        {
            V obj;
            // Only a miss raises the event; keys already cached return the stored object without a
            // fetch.
            if (!m_cache.TryGetValue(key, out obj))
            {
                FetchObjectEventArgs args = new FetchObjectEventArgs(key);
                // The handler must be set before any miss, or this throws; it fills args.Obj with
                // the object to cache.
                this.OnFetchObject.Invoke(this, args);
                obj = args.Obj;

                // A null result is not cached, so the next call for the same key fetches again.
                if (obj != null)
                {
                    m_cache.Add(key, args.Obj);
                }            
            }
            return obj;
        }

        /// <summary>
        /// Calls Clear.
        /// </summary>
        public void Dispose()
        {
            // Errors while disposing are ignored, so Dispose never throws.
            try
            {
                this.Clear();
            }
            catch
            { }
        }
    }
}
