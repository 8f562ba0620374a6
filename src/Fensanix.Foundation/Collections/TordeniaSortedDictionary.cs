using System;

namespace Fensanix.Foundation.Collections
{
    /// <summary>
    /// Represents an generic collection of key/value pairs that are sorted on the key.
    /// </summary>
    /// <typeparam name="TKey">The type of the keys in the dictionary.</typeparam>
    /// <typeparam name="TValue">The type of the values in the dictionary.</typeparam>
    [Serializable]
    public class TordeniaSortedDictionary<TKey, TValue> : System.Collections.Generic.SortedDictionary<TKey, TValue>, ITordeniaDictionary<TKey, TValue>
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
                    // A missing key fails in the sorted base as well; the wrapper adds the key to
                    // the message and keeps the original as the inner exception.
                    return base[index];
                }
                catch (Exception exc)
                {
                    // The new exception is always of the general Exception type, so a caller
                    // looking for a missing-key error must check the inner exception.
                    throw new Exception("Key: " + index, exc);
                }
            }
            set
            {
                // Setting a value inserts or overwrites and is not wrapped, so its errors do not
                // name the key.
                base[index] = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSortedDictionary{TKey,TValue}"/> class.
        /// </summary>
        public TordeniaSortedDictionary() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSortedDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="comparer">Comparer.</param>
        public TordeniaSortedDictionary(System.Collections.Generic.IComparer<TKey> comparer) : base(comparer) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSortedDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        public TordeniaSortedDictionary(ITordeniaDictionary<TKey, TValue> dictionary) : base(dictionary) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSortedDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        public TordeniaSortedDictionary(System.Collections.Generic.IDictionary<TKey, TValue> dictionary) : base(dictionary) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSortedDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="comparer">Comparer.</param>
        public TordeniaSortedDictionary(ITordeniaDictionary<TKey, TValue> dictionary, System.Collections.Generic.IComparer<TKey> comparer) : base(dictionary, comparer) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSortedDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">Dictionary.</param>
        /// <param name="comparer">Comparer.</param>
        public TordeniaSortedDictionary(System.Collections.Generic.IDictionary<TKey, TValue> dictionary, System.Collections.Generic.IComparer<TKey> comparer) : base(dictionary, comparer) { }

        /// <summary>
        /// Adds the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">The value of the element to add. 
        /// The value can be null for reference types.</param>
        /// <exception cref="System.Exception">Exception raising on dictionary entity adding.</exception>
        /// <remarks>You can also use the Item property to add new elements by setting the value 
        /// of a key that does not exist in the TordeniaSortedDictionary`2 — for example, myCollection["myNonexistentKey"] = myValue. However, if the specified key
        /// already exists in the TordeniaSortedDictionary`2, setting the Item property overwrites the old value. 
        /// In contrast, the Add method throws an exception if the specified <paramref name="key" /> already exists.</remarks>
        public new void Add(TKey key, TValue value)
        {
            try
            {
                // Duplicate keys, null keys and keys the comparer cannot compare all throw here
                // and are wrapped with the key name.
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
                // Returns false for a missing key; only a null key or a comparer failure leads to
                // the wrapped exception.
                return base.Remove(key);
            }
            catch (Exception exc)
            {
                // These members hide the base ones rather than override them, so calls through the
                // base SortedDictionary type skip the key-naming wrapper.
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
        /// true if the TordeniaSortedDictionary`2 contains an element with the specified key; otherwise, false.
        /// </returns>
        public new bool TryGetValue(TKey key, out TValue value)
        {
            return base.TryGetValue(key, out value);
        }     
    }
}
