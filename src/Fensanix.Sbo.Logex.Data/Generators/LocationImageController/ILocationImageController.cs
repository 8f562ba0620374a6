/*
 * Declares building location images sized by width and height, and fetching details for a single
 * image.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.LocationImageController
{
    public interface ILocationImageController
    {
        TordeniaDbConnection Connection { set; }

        Collection<LocationImage> GetCurrentState(int width, int height);

        LocationImageInfo GetLocationInfo(LocationImage img);
    }
}
