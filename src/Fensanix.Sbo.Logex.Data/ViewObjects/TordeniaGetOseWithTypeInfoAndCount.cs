/*
 * Maps one row of the view named by TordeniaGetOseWithTypeInfoAndCountDefinition.NAME, which the
 * SboTableDefinition attribute binds to, onto typed read-only properties. These cover code, name,
 * parent code, three type strings, a leaf count, a quantity and two Y/N flags. Strings are read
 * with invariant culture, so a null or DBNull column gives an empty string, while the int and
 * double getters throw on DBNull. ParentCode holds the code of another row, so callers can link
 * rows into a tree by code.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// OSE objects (warehouses, zones, locations) with their type information and the number of objects under them.
    /// </summary>
    [SboTableDefinition(TordeniaGetOseWithTypeInfoAndCountDefinition.NAME)]
    public class TordeniaGetOseWithTypeInfoAndCount : SboRecordsetWrapper
    {
        public TordeniaGetOseWithTypeInfoAndCount() : base()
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

        public string ParentCode
        {
            // A row without a parent reads as an empty string here, not null.
            get { return Convert.ToString(this["ParentCode"], CultureInfo.InvariantCulture); }
        }

        public string BusinessObjectType
        {
            get { return Convert.ToString(this["BusinessObjectType"], CultureInfo.InvariantCulture); }
        }

        public string DesignerType
        {
            get { return Convert.ToString(this["DesignerType"], CultureInfo.InvariantCulture); }
        }

        public string IconType
        {
            get { return Convert.ToString(this["IconType"], CultureInfo.InvariantCulture); }
        }

        public int NumberOfLeaves
        {
            // Reads the upper-case column NUMBER_OF_LEAVES, whose name differs from the property;
            // Convert.ToInt32 throws if it is DBNull.
            get { return Convert.ToInt32(this["NUMBER_OF_LEAVES"], CultureInfo.InvariantCulture); }
        }

        public double Quantity
        {
            get { return Convert.ToDouble(this["Quantity"], CultureInfo.InvariantCulture); }
        }

        public bool IsActive
        {
            // As with IsStorageLocation below, only the exact string "Y" is true, and any other
            // value or an empty column reads as false.
            get { return Convert.ToString(this["IsActive"], CultureInfo.InvariantCulture) == "Y"; }
        }

        public bool IsStorageLocation
        {
            get { return Convert.ToString(this["IsStorageLocation"], CultureInfo.InvariantCulture) == "Y"; }
        }
    }
}
