/*
 * Splits a list into consecutive sublists of a fixed maximum size, keeping the original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListRobot
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Items are grouped by index divided by chunkSize, so 5 items with chunkSize 2 give
        /// [[0,1],[2,3],[4]]; an empty source gives an empty list.
        /// </summary>
        public static List<List<T>> Chunk<T>(this List<T> source, int chunkSize) => 
            source.Select((x, i) => new
            {
                Index = i,
                Value = x
            }).GroupBy(x => x.Index / chunkSize)
              .Select(x => x.Select(v => v.Value).ToList())
              .ToList();

    }
}
