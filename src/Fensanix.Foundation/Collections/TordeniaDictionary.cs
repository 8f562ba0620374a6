using System;
using System.Runtime.Serialization;

namespace Fensanix.Foundation.Collections
{
    /// <summary>
    /// Represents an generic collection of key/value pairs that are organized based on the hash code of the key.
    /// </summary>
    /// <typeparam name="TKey">The type of the keys in the dictionary.</typeparam>
    /// <typeparam name="TValue">The type of the values in the dictionary.</typeparam>
    [Serializable]
    public class TordeniaDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>, ITordeniaDictionary<TKey, TValue>
    {
        /// <summary>
        /// Gets or sets the value associated with the specified key.
        /// </summary>
        /// <value>The element with the specified key.</value>
        /// <param name="index">The key of the value to get or set.</param>
        /// <returns>
        /// The value of the key/value pair at the specified index.
        /// </returns>
        /// <exception cref="System.Exception">Key: </exception>
        public new TValue this[TKey index]
        {
            get
            {
                try
                {
                    // The base indexer throws for a missing or null key; the new exception keeps
                    // it as the inner exception and adds the key to the message.
                    return base[index];
                }
                catch (Exception exc)
                {
                    // The key is written with its ToString, so a null key appears as an empty
                    // name.
                    throw new Exception("Key: " + index, exc);
                }
            }
            // Setting a value adds or overwrites without a wrapper, so errors here do not name the
            // key.
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        public TordeniaDictionary() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="comparer">Comparer.</param>
        public TordeniaDictionary(System.Collections.Generic.IEqualityComparer<TKey> comparer) : base(comparer) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="capacity">Capacity.</param>
        public TordeniaDictionary(int capacity) : base(capacity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        public TordeniaDictionary(System.Collections.Generic.IDictionary<TKey, TValue> dictionary) : base(dictionary) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="comparer">Comparer.</param>
        public TordeniaDictionary(ITordeniaDictionary<TKey, TValue> dictionary, System.Collections.Generic.IEqualityComparer<TKey> comparer) : base(dictionary, comparer) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="comparer">Comparer.</param>
        public TordeniaDictionary(System.Collections.Generic.IDictionary<TKey, TValue> dictionary, System.Collections.Generic.IEqualityComparer<TKey> comparer) : base(dictionary, comparer) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="capacity">Capacity.</param>
        /// <param name="comparer">Comparer.</param>
        public TordeniaDictionary(int capacity, System.Collections.Generic.IEqualityComparer<TKey> comparer) : base(capacity, comparer) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="info">Info.</param>
        /// <param name="context">Context.</param>
        public TordeniaDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Adds the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">The value of the element to add. 
        /// The value can be null for reference types.</param>
        /// <exception cref="System.Exception">Exception raising on dictionary entity adding.</exception>
        /// <remarks>You can also use the Item property to add new elements by setting the value 
        /// of a key that does not exist in the TordeniaDictionary`2 — for example, myCollection["myNonexistentKey"] = myValue. However, if the specified key
        /// already exists in the TordeniaDictionary`2, setting the Item property overwrites the old value. 
        /// In contrast, the Add method throws an exception if the specified <paramref name="key" /> already exists.</remarks>
        public new void Add(TKey key, TValue value)
        {
            try
            {
                // Duplicate or null keys fail here; the rethrow always uses the general Exception
                // type, so callers catching ArgumentException no longer match.
                base.Add(key, value);
            }
            catch (Exception exc)
            {
                throw new Exception("Key: " + key, exc);
            }
        }

        /// <summary>
        /// Removes the value with the specified key from the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        /// <returns>
        /// true if the element is successfully found and removed; otherwise, false. 
        /// This method also returns false if key is not found in the dictionary.
        /// </returns>
        /// <exception cref="System.Exception">Exception raising on dictionary entity removal.</exception>
        public new bool Remove(TKey key)
        {
            try
            {
                // Only a null key throws; a missing key returns false.
                return base.Remove(key);
            }
            catch (Exception exc)
            {
                throw new Exception("Key: " + key, exc);
            }
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if 
        /// the key is found; otherwise, the default value for the type of the value parameter. 
        /// This parameter is passed uninitialized.</param>
        /// <returns>
        /// true if the TordeniaDictionary`2 contains an element with the specified key; otherwise, false.
        /// </returns>
        public new bool TryGetValue(TKey key, out TValue value)
        {
            // The method hides the base one without changing it, so it behaves the same when
            // called through this type or the base type.
            return base.TryGetValue(key, out value);
        }
    }
}
