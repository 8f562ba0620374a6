/*
 * Describes a storage location by code, sequence, pick-location flag, type name, type code and a
 * warehouse code; every member is a settable auto-property with no checks.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.DataObjects
{
    public class StorageLocationWithType
    {
        public string Code {
            get;
            set;
        }

        public int Sequence {
            get;
            set;
        }

        public bool IsPickLoc {
            get;
            set;
        }

        public string LocationType {
            get;
            set;
        }

        public string TypeCode {
            get;
            set;
        }

        public string TordeniaWhsCode {
            get;
            set;
        }
    }
}
