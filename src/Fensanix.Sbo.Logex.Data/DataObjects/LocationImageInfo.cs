/*
 * Describes a location for display: its name and code, an optional document entry and number, the
 * LocationImage drawn for it, and a map from item info to a double quantity. The map is created
 * with the object, so it is empty rather than null unless a caller replaces it with null.
 */
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class LocationImageInfo
    {
        private string m_locationName;

        public string LocationName
        {
            get { return m_locationName; }
            set { m_locationName = value; }
        }

        private string m_locationCode;

        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        /// <summary>
        /// DocEntry and DocNum are nullable and stay null until set; nothing here keeps the two in
        /// step.
        /// </summary>
        private int? m_docEntry;

        public int? DocEntry
        {
            get { return m_docEntry; }
            set { m_docEntry = value; }
        }

        private int? m_docNum;

        public int? DocNum
        {
            get { return m_docNum; }
            set { m_docNum = value; }
        }

        /// <summary>
        /// Created at construction so callers can add entries straight away.
        /// </summary>
        private TordeniaDictionary<TordeniaItemInfo, double> m_listOfItemInfoQuantity = new TordeniaDictionary<TordeniaItemInfo,double>();

        public TordeniaDictionary<TordeniaItemInfo, double> ListOfItemInfoQuantity
        {
          get { return m_listOfItemInfoQuantity; }
          set { m_listOfItemInfoQuantity = value; }
        }

        private LocationImage m_locationImage;

        public LocationImage LocImage
        {
            get { return m_locationImage; }
            set { m_locationImage = value; }
        }
    }
}
