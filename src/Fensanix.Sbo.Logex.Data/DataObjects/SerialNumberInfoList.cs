/*
 * Indexes serial numbers four ways at once: a full list in insertion order, by LUID, by batch, and
 * by batch and LUID together. AddInfo writes each entry into all four and Remove takes it out of
 * all four, so they stay in step only while entries go through these two methods; FullList and
 * ListOfLUID expose the live collections, and editing them directly skips the other indexes.
 * Lookups turn missing batch or LUID values into keys the same way inserts do, so entries without
 * them can still be found.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class SerialNumberInfoList
    {
        public SerialNumberInfoList()
        {
            m_listOfLUID = new TordeniaDictionary<int, Collection<SerialNumberInfo>>();
            m_listOfBatches = new TordeniaDictionary<string, Collection<SerialNumberInfo>>();
            m_listOfSerialNumbers = new Collection<SerialNumberInfo>();
            m_listBasedOnLUIDBatch = new TordeniaDictionary<string, Collection<SerialNumberInfo>>();
        }

        private TordeniaDictionary<int, Collection<SerialNumberInfo>> m_listOfLUID;
        private TordeniaDictionary<string, Collection<SerialNumberInfo>> m_listOfBatches;
        private Collection<SerialNumberInfo> m_listOfSerialNumbers;
        private TordeniaDictionary<string, Collection<SerialNumberInfo>> m_listBasedOnLUIDBatch;

        /// <summary>
        /// Adding the same object twice stores it twice in every index and raises Count by two; a
        /// null info is first added to the full list and then throws NullReferenceException on
        /// info.LUID.
        /// </summary>
        public void AddInfo(SerialNumberInfo info)
        {
            // added to full coll
            m_listOfSerialNumbers.Add(info);
            // added into LUID dict
            if (!m_listOfLUID.ContainsKey(GetLUIDKey(info.LUID)))
            {
                m_listOfLUID.Add(GetLUIDKey(info.LUID), new Collection<SerialNumberInfo>());
            }
            m_listOfLUID[GetLUIDKey(info.LUID)].Add(info);

            // added into Batch dict
            if (!m_listOfBatches.ContainsKey(GetBatchKey(info.BatchNumber)))
            {
                m_listOfBatches.Add(GetBatchKey(info.BatchNumber), new Collection<SerialNumberInfo>());
            }
            m_listOfBatches[GetBatchKey(info.BatchNumber)].Add(info);

            // added into LUID, Batch Dict

            if (!m_listBasedOnLUIDBatch.ContainsKey(GetFullKey(info.BatchNumber, info.LUID)))
            {
                m_listBasedOnLUIDBatch.Add(GetFullKey(info.BatchNumber, info.LUID), new Collection<SerialNumberInfo>());
            }
            m_listBasedOnLUIDBatch[GetFullKey(info.BatchNumber, info.LUID)].Add(info);

        }

        /// <summary>
        /// Batch "B1" with LUID 42 gives "B1|42"; a null or empty batch with no LUID gives
        /// "NoBatch|NoLUID".
        /// </summary>
        private string GetFullKey(string batch, int? luid)
        {
            return string.Format("{0}|{1}", string.IsNullOrEmpty(batch) ? "NoBatch" : batch, luid.HasValue ? luid.Value.ToString() : "NoLUID");
        }

        /// <summary>
        /// Turns null into the empty string, so null and empty batches share one bucket.
        /// </summary>
        private string GetBatchKey(string batch)
        {
            if (!string.IsNullOrEmpty(batch))
            {
                return batch;
            }
            return "";
        }

        /// <summary>
        /// Uses -1 for a missing LUID, so an entry without LUID and one whose LUID is -1 share a
        /// bucket.
        /// </summary>
        private int GetLUIDKey(int? luid)
        {
            if (!luid.HasValue)
            {
                return -1;
            }
            return luid.Value;
        }

        /// <summary>
        /// Checks only that a bucket exists; Remove never deletes buckets, so this stays true after
        /// the last entry of a batch is removed, and the same holds for ContainsLuid.
        /// </summary>
        public Boolean ContainsBatch(String batch)
        {
            return m_listOfBatches.ContainsKey(GetBatchKey(batch));
        }

        public Boolean ContainsLuid(int? luid)
        {
            return m_listOfLUID.ContainsKey(GetLUIDKey(luid));
        }

        /// <summary>
        /// Counts the full list, so a duplicate counts each time it was added.
        /// </summary>
        public int Count
        {
            get
            {
                return m_listOfSerialNumbers.Count;
            }
        }

        /// <summary>
        /// Returns the earliest entry still in the combined bucket; the Count check is needed
        /// because Remove can leave a bucket empty.
        /// </summary>
        public SerialNumberInfo GetFirstSerialNumber(String batch, int? luid)
        {
            if (m_listBasedOnLUIDBatch.ContainsKey(GetFullKey(batch, luid)) &&
                m_listBasedOnLUIDBatch[GetFullKey(batch, luid)].Count > 0)
            {
                return m_listBasedOnLUIDBatch[GetFullKey(batch, luid)][0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Same as the overload above but over the batch index alone, ignoring LUID; a null or
        /// empty batch looks among entries without a batch.
        /// </summary>
        public SerialNumberInfo GetFirstSerialNumber(String batch)
        {
            if (m_listOfBatches.ContainsKey(GetBatchKey(batch)) &&
                m_listOfBatches[GetBatchKey(batch)].Count > 0)
            {
                return m_listOfBatches[GetBatchKey(batch)][0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The live dictionary, where entries without LUID sit under key -1.
        /// </summary>
        public TordeniaDictionary<int, Collection<SerialNumberInfo>> ListOfLUID { get { return m_listOfLUID; } }

        public Collection<SerialNumberInfo> FullList
        {
            get { return m_listOfSerialNumbers; }
        }

        /// <summary>
        /// Collection.Remove takes out only the first match by reference in each index, so an
        /// object added twice stays once. Keys are rebuilt from the current BatchNumber and LUID,
        /// so these must be unchanged since AddInfo for the right buckets to be found.
        /// </summary>
        public void Remove(SerialNumberInfo info)
        {
            // removed from batches
            m_listOfBatches[GetBatchKey(info.BatchNumber)].Remove(info);

            // removed from luids
            m_listOfLUID[GetLUIDKey(info.LUID)].Remove(info);

            // removed from batch + luid
            m_listBasedOnLUIDBatch[GetFullKey(info.BatchNumber, info.LUID)].Remove(info);

            // removed from common list
            m_listOfSerialNumbers.Remove(info);
        }
    }
}
