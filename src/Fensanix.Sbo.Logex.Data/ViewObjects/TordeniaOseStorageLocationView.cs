/*
 * Reads a storage location row. Code, name and warehouse code come back as invariant-culture
 * strings, and the active flag is converted by SboBooleanConvertor.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaOseStorageLocationView : SboRecordsetWrapper
    {
        public TordeniaOseStorageLocationView() : base()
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

        public bool IsActive
        {
            // The flag is unboxed to bool after conversion, so a null or non-bool result throws,
            // and no "Y" comparison is made here, unlike in TordeniaActiveStorageLocationsView.
            get { return (bool)new SboBooleanConvertor().ConvertColumnToBOProperty(this["IsActive"]); }
        }
        
        public string TordeniaWarehouseCode
        {
            get { return Convert.ToString(this["TordeniaWarehouseCode"], CultureInfo.InvariantCulture); }
        }
    }
}
