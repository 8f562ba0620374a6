using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The range of SSCC numbers the company hands out and the last one handed out. The numbers are
    /// stored as text and read as numbers through TordeniaSSCCConvertor.
    /// </summary>
    [SboObjectType("TORDENIA_SSCC")]
    [SboTableDefinition("TORDENIA_SSCC")]
    [SboBusinessObject(typeof(TordeniaSSCCProvider))]
    public class TordeniaSSCC : TordeniaDataInternalKey
    {
        private long m_startRange;
        private long m_endRange;
        private long m_currentSSCC;

        /// <summary>
        /// Gets or sets the first number of the range.
        /// </summary>
        [SboColumnDefinition("StartRange", SboBOColumnConverterType = typeof(TordeniaSSCCConvertor))]
        public long StartRange
        {
            get { return m_startRange; }
            set { m_startRange = value; }
        }

        /// <summary>
        /// Gets or sets the last number of the range.
        /// </summary>
        [SboColumnDefinition("EndRange", SboBOColumnConverterType = typeof(TordeniaSSCCConvertor))]
        public long EndRange
        {
            get { return m_endRange; }
            set { m_endRange = value; }
        }

        /// <summary>
        /// Gets or sets the last number handed out.
        /// </summary>
        [SboColumnDefinition("CurrentSSCC", SboBOColumnConverterType = typeof(TordeniaSSCCConvertor))]
        public long CurrentSSCC
        {
            get { return m_currentSSCC; }
            set { m_currentSSCC = value; }
        }
    }
}
