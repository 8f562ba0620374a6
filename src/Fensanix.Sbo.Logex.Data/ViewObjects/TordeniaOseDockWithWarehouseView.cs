/*
 * Reads a dock row with its warehouse code. The loading and unloading flags each pass through a
 * new SboBooleanConvertor and are unboxed to bool.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaOseDockWithWarehouseView : SboRecordsetWrapper
    {
        public TordeniaOseDockWithWarehouseView() : base()
        {

        }

        public string Code
        {
            get { return Convert.ToString(this["Code"], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this["Name"], CultureInfo.InvariantCulture); }
        }

        public bool IsLoadingDock
        {
            // The unboxing cast throws if the convertor returns null or anything other than a
            // bool, and IsUnloadingDock below behaves the same way.
            get { return (bool)new SboBooleanConvertor().ConvertColumnToBOProperty(this["IsLoadingDock"]); }
        }

        public bool IsUnloadingDock
        {
            get { return (bool)new SboBooleanConvertor().ConvertColumnToBOProperty(this["IsUnloadingDock"]); }
        }
        
        public string TordeniaWarehouseCode
        {
            // Convert.ToString turns a null warehouse code into an empty string rather than null.
            get { return Convert.ToString(this["TordeniaWarehouseCode"], CultureInfo.InvariantCulture); }
        }
    }
}
