using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Data Provider for Packing Line Business Object.
    /// </summary>
    public class TordeniaOsePackingLineProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOsePackingLine>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaOsePackingLineProvider() { }

        public TordeniaOsePackingLineProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets a new packing lineBO object. Do not set its ERP properties as they will be copied from
        /// the old packing line.
        /// </summary>
        /// <returns>New TordeniaOsePackingline object.</returns>
        public override TordeniaOsePackingLine GetNewBO()
        {
            return base.GetNewBO();
        }

        /// <summary>
        /// Check whether specified item can be stored on a storage location.
        /// </summary>
        /// <param name="storageLocation">Storage location to be checked.</param>
        /// <param name="itemCode">Item code.</param>
        /// <param name="itemQuantityItriKeysBatchNums">Info about desired quantity to store, source itemreceipt ItemRecord keys and batch numbers.</param>
        /// <returns>True if item can be stored, false otherwise.</returns>
        public override Boolean CanItemBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, String itemCode, TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
        {
            // Base rules are checked first; this class only adds the requirement that the location
            // is a packing line, which throws rather than returning false.
            if (!base.CanItemBeStoredOnStorageLocation(storageLocation, itemCode, itemQuantityItriKeysBatchNums))
            {
                return false;
            }

            Validate.IsOfType(storageLocation, "StorageLocationObject", typeof(TordeniaOsePackingLine));

            s_log.DebugFormat("The item with code '{0}' can be stored on packing line with code '{1}'.", new Object[] { itemCode, storageLocation.Code });
            return true;
        }

        /// <summary>
        /// Copies packing line specific properties from source to destination
        /// </summary>
        /// <param name="source">Packing line BO to copy properties from.</param>
        /// <param name="destination">Packing line BO to copy properties to.</param>
        public void CopyPackingLine(TordeniaOsePackingLine source, TordeniaOsePackingLine destination)
        {
            // An existing destination code is kept, so copying onto a saved line never renames it;
            // only an empty code is filled from the source.
            if (String.IsNullOrEmpty(destination.Code))
            {
                destination.Code = source.Code;
            }
            destination.IsActive = source.IsActive;
            destination.Sequence = source.Sequence;
            destination.Name = source.Name;
            destination.ParentCode = source.ParentCode;
        }

        /// <summary>
        /// Finds a packing line in the hierarchy starting with the location code parameter passed in the formula.
        /// </summary>
        /// <param name="locationCode">The desired location code to check if it is a Packing Line.</param>
        /// <returns>The code of the first found packing line if there is parent packing line or current packing line.</returns>
        public String GetParentPackingLineForLocation(String locationCode)
        {
            return GetParentPackingLineForLocation(locationCode, 0);
        }

        private string GetParentPackingLineForLocation(String locationCode, int counter)
        {
            // Caps recursion at about 1000 levels so a cyclic parent chain ends with null instead
            // of overflowing the stack.
            if (counter > 1000)
            {
                return null;
            }
            String queryString = SboCommands.GetQueryGetOseParentElementPackingLineForLocation(locationCode, Connection.DbCultureInfo);
            using (ISboRecordset resultSet = SboRecordsetHelper.RunQuery(s_log, queryString, Connection, null))
            {
                while (!resultSet.EoF)
                {
                    // An empty Code means this row is not a packing line, so the search moves on
                    // to ParentCode; a non-empty Code is the answer.
                    if (String.IsNullOrEmpty(resultSet.GetTypedValue<string>("Code")))
                    {
                        String parentCode = resultSet.GetTypedValue<string>("ParentCode");
                        if (!String.IsNullOrEmpty(parentCode))
                        {
                            counter ++;
                            // Recurses on the first row with a parent, so any remaining rows of
                            // this result are not examined.
                            return GetParentPackingLineForLocation(parentCode, counter);
                        }
                    }
                    else
                    {
                        return resultSet.GetTypedValue<string>("Code");
                    }
                    // Rows with neither a code nor a parent are skipped; if all rows are like that
                    // the result is null.
                    resultSet.MoveNext();
                }
                return null;
            }
        }
    }
}
