/*
 * Local copy of a folio number range tied to a POINumber, with an optional start and end.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class FolioNumbering
    {
        public string POINumber { get; set; }

        public int? FolioNumberFrom { get; set; }

        public int? FolioNumberTo { get; set; }

        /// <summary>
        /// Converts a shared folio numbering by copying all three properties; a null source yields
        /// null.
        /// </summary>
        public static implicit operator FolioNumbering(Fensanix.Sbo.Logex.Shared.DataObjects.FolioNumbering folioNumbering)
        {
            if (folioNumbering != null)
            {
                return new FolioNumbering { FolioNumberFrom = folioNumbering.FolioNumberFrom, FolioNumberTo = folioNumbering.FolioNumberTo, POINumber = folioNumbering.POINumber };
            }
            return null;
        }
    }
}
