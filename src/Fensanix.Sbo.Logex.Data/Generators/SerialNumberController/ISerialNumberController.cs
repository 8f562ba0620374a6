/*
 * Declares the serial number operations a controller must provide: building the serial numbers
 * between a start and an end value for a document, registering created numbers against a document,
 * deciding whether serial numbers must be entered for a transfer between warehouses and locations,
 * and validating given serial numbers. Each method takes the same parameter dictionary. Connection
 * has only a setter, so the caller hands the connection in and cannot read it back through this
 * interface.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.SerialNumberController
{
    public interface ISerialNumberController
    {
        Collection<string> CreateSerialNumberRange(TordeniaDictionary<string, TordeniaParameterValue> parameters, string startSerialNumber, string endSerialNumber, DocumentRef docRef);
        int SerialNumbersAdded(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<string> createdSerialNumbers, DocumentRef docRef);
        TordeniaDbConnection Connection { set; }
        EnterSerialNumbers NeedToEnterSerialNumbers(TordeniaDictionary<string, TordeniaParameterValue> parameters, string fromTordeniaWarehouse, string toTordeniaWarehouse, string fromLocation, string toLocation, Collection<string> listOfItemCodes);
        /// <summary>
        /// Errors come back as the returned collection, while warnings travel through the ref
        /// dictionary keyed by string, which the callee may fill or replace.
        /// </summary>
        Collection<FensanixError> IsSerialNumberAllowed(TordeniaDictionary<string, TordeniaParameterValue> parameters, string objectType, int? docEntry, int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock, string sourceTordeniaWarehouseCode, string destinationTordeniaWarehouseCode, string sourceStorageLocationCode, string destinationStorageLocationCode, int? baseEntry, string baseType, string itemCode, Collection<FensanixError> listOfErrors, Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings);
    }
}
