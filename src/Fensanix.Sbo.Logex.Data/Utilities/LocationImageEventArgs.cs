/*
 * Event data that carries one LocationImage object through a settable property.
 */
using System;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    public class LocationImageEventArgs : EventArgs {
        private LocationImage m_locationImage;

        public LocationImage LocationImage {
            get { return m_locationImage; }
            set { m_locationImage = value; }
        }
    }
}
