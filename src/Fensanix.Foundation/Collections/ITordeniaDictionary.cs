using System.Collections.Generic;

namespace Fensanix.Foundation.Collections
{
    /// <summary>
    /// A generic collection of key/value pairs, as implemented by <see cref="TordeniaDictionary{TKey,TValue}"/>
    /// and <see cref="TordeniaSortedDictionary{TKey,TValue}"/>.
    /// </summary>
    public interface ITordeniaDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
    }
}
