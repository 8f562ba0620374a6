/*
 * Records one wave lock as a single row keyed to a wave by WaveKey, plus optional unit, item,
 * quality status, location and zone fields. TordeniaWaveLockProvider is registered for the row.
 * All members are plain get/set properties whose column attributes set no nullability or convertor
 * options.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Wave lock row; LUID and Itri are nullable so a lock may address just an item, location or
    /// zone without a unit or transactional info.
    /// </summary>
    [SboObjectType("TORDENIA_WALO")]
    [SboTableDefinition("TORDENIA_WALO")]
    [SboBusinessObject(typeof(TordeniaWaveLockProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    public class TordeniaWaveLock : TordeniaDataInternalKey
    {
        #region Fields
        /// <summary>
        /// A non-nullable int, so a lock created without a wave gets WaveKey 0.
        /// </summary>
        private int m_waveKey;
        private Int32? m_luid;
        private string m_qualityStatusCode;
        private string m_itemCode;
        private string m_locationCode;
        /// <summary>
        /// This backs the Itri property, which maps to a column named "Itri". The serial number and
        /// batch attribute rows name the equivalent column "ItriKey".
        /// </summary>
        private Int32? m_itriKey;
        #endregion

        #region Public Properties

        /// <summary>
        /// WaveKey
        /// </summary>
        [SboColumnDefinition("WaveKey")]
        public int WaveKey
        {
            get { return m_waveKey; }
            set { m_waveKey = value; }
        }

        [SboColumnDefinition("LUID")]
        public Int32? LUID
        {
            get { return m_luid; }
            set { m_luid = value; }
        }

        [SboColumnDefinition("Itri")]
        public Int32? Itri
        {
            get { return m_itriKey; }
            set { m_itriKey = value; }
        }

        [SboColumnDefinition("ItemCode")]
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Held as a raw code string with no convertor.
        /// </summary>
        [SboColumnDefinition("QualityStatusCode")]
        public string QualityStatusCode
        {
            get { return m_qualityStatusCode; }
            set { m_qualityStatusCode = value; }
        }

        [SboColumnDefinition("LocationCode")]
        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        /// <summary>
        /// The only auto-property here; every other column has an explicit backing field.
        /// </summary>
        [SboColumnDefinition("ZoneCode")]
        public string ZoneCode { get; set; }

        #endregion

    }
}
