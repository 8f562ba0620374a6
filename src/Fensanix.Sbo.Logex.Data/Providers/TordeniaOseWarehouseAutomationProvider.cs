/*
 * Manages warehouse automation records. It sets defaults on new records, validates their input,
 * input-with-box and output locations and their item limits, copies them, and finds which
 * automation owns a location. Import and export are handed to a controller whose type is read from
 * the "WACONTR" property and created by reflection. Each export runs in three steps: one
 * transaction adds an interface monitor record; a second runs the controller, which writes each
 * file under a ".tmp" name and renames it only once the controller reports success; a third saves
 * or deletes the monitor. Location lists and the controller type are cached in static fields that
 * all instances share and that are filled on first use.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;

    using SAPbobsCOM;

    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Convertors;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.DataObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Utilities;

    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
    using Fensanix.Sbo.Logex.Data.Generators.WarehouseAutomationController;
    using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
    
    /// <summary>
    /// Provider for <see cref="TordeniaOseWarehouseAutomation"/> instances.
    /// </summary>
    public class TordeniaOseWarehouseAutomationProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseWarehouseAutomation>
    {
        #region Private fields
        /// <summary>
        /// Standard log.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Distinct input and input-with-box codes across all automation rows.
        /// GetAllInputLocationsForWA fills it together with the next field, and nothing in this
        /// class resets it.
        /// </summary>
        private static Collection<string> s_listOfAllInputLocationsForWA;
        /// <summary>
        /// The same codes as the field above, plus each automation's own code, in first-seen order.
        /// It is assigned only in the same pass as the field above, so the two are always set
        /// together.
        /// </summary>
        private static Collection<string> s_listOfAllInputAndWALocationsForWA;
        /// <summary>
        /// Distinct automation codes, filled once by GetAllWALocations.
        /// </summary>
        private static Collection<string> s_listOfAllWALocations;
        /// <summary>
        /// Distinct output location codes, filled once by GetAllOutputLocationsForWA.
        /// </summary>
        private static Collection<string> s_listOfAllOutputLocationsForWA;
        /// <summary>
        /// Per-code cache for GetWALocationInfo. Codes that matched no row are stored with an empty
        /// WALocationInfo, so a miss is not queried again either.
        /// </summary>
        private static TordeniaDictionary<string, WALocationInfo> s_listOfWAInfoByWA;
        /// <summary>
        /// Resolved controller type. Null means not looked up yet; typeof(DBNull) is a marker
        /// meaning no controller extension is configured.
        /// </summary>
        private static Type s_warehouseAutomationControllerType;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaOseWarehouseAutomationProvider" /> class.
        /// </summary>
        public TordeniaOseWarehouseAutomationProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaOseWarehouseAutomationProvider" /> class.
        /// </summary>
        /// <param name="conn">DB connection.</param>
        public TordeniaOseWarehouseAutomationProvider(TordeniaDbConnection conn)
        {
            // Every query and nested provider in this class uses this connection. The export
            // methods that take a conn parameter use that parameter for the monitor and controller
            // instead.
            Connection = conn;
        }
        #endregion

        #region New BO
        /// <summary>
        /// Creates new WarehouseAutomation business object.
        /// </summary>
        /// <returns>Business object.</returns>
        public override TordeniaOseWarehouseAutomation GetNewBO()
        {
            // Base defaults come first; the two flags below then override whatever the base set.
            TordeniaOseWarehouseAutomation retVal = base.GetNewBO();
            // A new record starts inactive. CheckBO requires all three locations only for active
            // records, so an inactive record can be saved before its locations are filled in.
            retVal.IsActive = false;
            retVal.IsPickLocation = true;
            return retVal;
        }

        /// <summary>
        /// Creates a new WA item.
        /// </summary>
        /// <param name="wa">The warehouse automation.</param>
        public TordeniaOseStorageItem GetNewWAItem(TordeniaOseWarehouseAutomation wa)
        {
            // The line is created through the master-data helper for this parent, so it belongs to
            // the given automation.
            TordeniaOseStorageItem retVal = GetNewMasterDataLine<TordeniaOseStorageItem>(wa);
            // The line is flagged as changed at once, before any of its fields are set.
            retVal.IsChanged = true;
            return retVal;
        }
        #endregion New BO

        #region Check
        /// <summary>
        /// Checks the BO.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <param name="bo">The business object.</param>
        /// <param name="baseDocumentIsClosing">Indication whether the base document is closing.</param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseWarehouseAutomation bo, bool baseDocumentIsClosing)
        {
            // Check the base class
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // Check input location
            bool isInputAndOutputLocationsSet = true;
            // Each of the three location codes goes through the same four checks in turn: it must
            // resolve to a storage location, the code returned must match exactly, it must not be
            // a warehouse location, and it must not be a production line location. Any failure
            // throws at once, so only the first bad location is reported. An empty code skips the
            // checks and clears isInputAndOutputLocationsSet instead.
            if (!String.IsNullOrEmpty(bo.InputLocationCode))
            {
                // The loaded location is disposed as soon as its code has been compared.
                using (TordeniaOseStorageLocationGeneral storageLocation = new TordeniaOseStorageLocationGeneralProvider(Connection).GetBO(bo.InputLocationCode))
                {
                    if (storageLocation != null)
                    {
                        // The comparison is ordinal, so a record returned for "a1" whose code is
                        // "A1" counts as unknown, the same as no record at all.
                        if (String.CompareOrdinal(storageLocation.Code, bo.InputLocationCode) != 0)
                        {
                            throw new FensanixException(FensanixErrors.UnknownInputLocationForLocation(s_log, bo.InputLocationCode, bo.Code, "TORDENIA_OSWA"));
                        }
                    }
                    else
                    {
                        // No record for the code means the location is unknown.
                        throw new FensanixException(FensanixErrors.UnknownInputLocationForLocation(s_log, bo.InputLocationCode, bo.Code, "TORDENIA_OSWA"));
                    }
                }

                //validate if this location doesn't exist in warehouse
                TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(Connection);
                // A location already used by a warehouse cannot also serve as an automation input.
                if (warehouseProvider.ContainsLocationForWarehouse(bo.InputLocationCode))
                { 
                    throw new FensanixException(FensanixErrors.InputLocationForWarehouseAutomationCannotExistAsLocationForWarehouse(s_log, bo.InputLocationCode));
                }

                //validate if this location doesn't exist in productionLine
                TordeniaOseProductionLineProvider productLineProvider = new TordeniaOseProductionLineProvider(Connection);
                // A location already used by a production line is likewise rejected.
                if (productLineProvider.ContainsLocationForProductLine(bo.InputLocationCode))
                {
                    throw new FensanixException(FensanixErrors.InputLocationForWarehouseAutomationCannotExistAsLocationForProductLine(s_log, bo.InputLocationCode));
                }
            }
            else
            {
                // A missing input location is allowed here; it only matters below if the record is
                // active.
                isInputAndOutputLocationsSet = false;
            }

            // Check input with empty box location
            if (!String.IsNullOrEmpty(bo.InputWithBoxLocationCode))
            {
                // Same sequence for the input-with-box location, with its own warehouse and
                // production line error codes.
                using (TordeniaOseStorageLocationGeneral storageLocation = new TordeniaOseStorageLocationGeneralProvider(Connection).GetBO(bo.InputWithBoxLocationCode))
                {
                    if (storageLocation != null)
                    {
                        if (String.CompareOrdinal(storageLocation.Code, bo.InputWithBoxLocationCode) != 0)
                        {
                            // A code mismatch reuses the unknown-input error, with the with-box
                            // code as the value.
                            throw new FensanixException(FensanixErrors.UnknownInputLocationForLocation(s_log, bo.InputWithBoxLocationCode, bo.Code, "TORDENIA_OSWA"));
                        }
                    }
                    else
                    {
                        throw new FensanixException(FensanixErrors.UnknownInputLocationForLocation(s_log, bo.InputWithBoxLocationCode, bo.Code, "TORDENIA_OSWA"));
                    }
                }

                //validate if this location doesn't exist in warehouse
                TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(Connection);
                if (warehouseProvider.ContainsLocationForWarehouse(bo.InputWithBoxLocationCode))
                {
                    throw new FensanixException(FensanixErrors.InputWithBoxLocationForWarehouseAutomationCannotExistAsLocationForWarehouse(s_log, bo.InputWithBoxLocationCode));
                }

                //validate if this location doesn't exist in productionLine
                TordeniaOseProductionLineProvider productLineProvider = new TordeniaOseProductionLineProvider(Connection);
                if (productLineProvider.ContainsLocationForProductLine(bo.InputWithBoxLocationCode))
                {
                    throw new FensanixException(FensanixErrors.InputWithBoxLocationForWarehouseAutomationCannotExistAsLocationForProductLine(s_log, bo.InputWithBoxLocationCode));
                }
            }
            else
            {
                // A missing with-box location also clears the flag.
                isInputAndOutputLocationsSet = false;
            }            
            
            // Check output location
            if (!String.IsNullOrEmpty(bo.OutputLocationCode))
            {
                // Same sequence for the output location, using the output error codes.
                using (TordeniaOseStorageLocationGeneral storageLocation = new TordeniaOseStorageLocationGeneralProvider(Connection).GetBO(bo.OutputLocationCode))
                {
                    if (storageLocation != null)
                    {
                        if (String.CompareOrdinal(storageLocation.Code, bo.OutputLocationCode) != 0)
                        {
                            throw new FensanixException(FensanixErrors.UnknownOutputLocationForLocation(s_log, bo.OutputLocationCode, bo.Code, "TORDENIA_OSWA"));
                        }
                    }
                    else
                    {
                        throw new FensanixException(FensanixErrors.UnknownOutputLocationForLocation(s_log, bo.OutputLocationCode, bo.Code, "TORDENIA_OSWA"));
                    }
                }

                //validate if this location doesn't exist in warehouse
                TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(Connection);
                if (warehouseProvider.ContainsLocationForWarehouse(bo.OutputLocationCode))
                {
                    throw new FensanixException(FensanixErrors.OutputLocationForWarehouseAutomationCannotExistAsLocationForWarehouse(s_log, bo.OutputLocationCode));
                }

                //validate if this location doesn't exist in productionLine
                TordeniaOseProductionLineProvider productLineProvider = new TordeniaOseProductionLineProvider(Connection);
                if (productLineProvider.ContainsLocationForProductLine(bo.OutputLocationCode))
                {
                    throw new FensanixException(FensanixErrors.OutputLocationForWarehouseAutomationCannotExistAsLocationForProductLine(s_log, bo.OutputLocationCode));
                }
            }
            else
            {
                // A missing output location also clears the flag.
                isInputAndOutputLocationsSet = false;
            }

            // Only active records need all three locations. For example, an inactive record with
            // only an output set passes, while the same record with IsActive true throws
            // InputOutputLocationNotSet.
            if (!isInputAndOutputLocationsSet && bo.IsActive)
            {
                throw new FensanixException(FensanixErrors.InputOutputLocationNotSet(s_log, bo.Code, "TORDENIA_OSWA"));
            }

            // Plain string equality is used here. The check applies only when the input location
            // is set, so two unset codes are allowed.
            if (!String.IsNullOrEmpty(bo.InputLocationCode) && bo.InputWithBoxLocationCode == bo.InputLocationCode)
            {
                // For example, input "L1" with with-box "L1" throws, while both codes empty skips
                // the check.
                throw new FensanixException(FensanixErrors.InputLocationsAreTheSame(s_log, bo.Code, "TORDENIA_OSWA"));
            }

            // A set output location must differ from both input locations.
            if (!String.IsNullOrEmpty(bo.OutputLocationCode) &&
                (bo.OutputLocationCode == bo.InputLocationCode || 
                bo.OutputLocationCode == bo.InputWithBoxLocationCode))
            {
                // The check runs whenever output is set, even if the input is empty. For example,
                // output "L2" equal to with-box "L2" throws with no input location at all.
                throw new FensanixException(FensanixErrors.OutputAndInputLocationsAreTheSame(s_log, bo.Code, "TORDENIA_OSWA"));
            }

            // This provider is used only to see whether an item code resolves through its cached
            // item info.
            TordeniaItemAllConnectionsProvider uomProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            // Item codes seen so far in this record, used to spot repeated lines.
            List<String> listOfItemCodes = new List<String>();

            // Item problems are added to errors rather than thrown, so every bad line is reported
            // together. Location problems above stop at the first one.
            foreach (TordeniaOseStorageItem item in bo.Items)
            {
                // Only the first occurrence of a code is looked up. Each later repeat adds one
                // BinItemAlreadyAdded error and is not looked up again.
                if (!listOfItemCodes.Contains(item.ItemCode))
                {
                    listOfItemCodes.Add(item.ItemCode);
                    // A null from the cache is treated as an item that does not exist.
                    if (uomProvider.GetCachedItemInfo(item.ItemCode) == null)
                    {
                        errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, item.ItemCode));
                    }
                }
                else
                {
                    errors.Add(FensanixErrors.BinItemAlreadyAdded(s_log, bo.Code, item.ItemCode));
                }

                // For example, minimum 5 with maximum 3 adds this error.
                if (item.MinimumNumberOfItems > item.MaximumNumberOfItems)
                {
                    errors.Add(FensanixErrors.MinimumQuantityLargerThanMaximumQuantity(s_log, item.ItemCode));
                }

                // Minimum plus replenish quantity must fit within the maximum. For example, min 2,
                // replenish 5 and max 6 gives 7 > 6, which is an error. Min 5, max 3 and replenish
                // 0 adds both this error and the one above.
                if (item.MaximumNumberOfItems < (item.MinimumNumberOfItems + item.NumberOfItemsToReplenish))
                {
                    errors.Add(FensanixErrors.MinimumAndReplenishQuantityLargerThanMaximumQuantity(s_log, item.ItemCode));
                }
            }
        }
        #endregion Check

        #region Copy
        /// <summary>
        /// Copies the warehouse automation.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="destination">The destination.</param>
        public void CopyWarehouseAutomation(TordeniaOseWarehouseAutomation source, TordeniaOseWarehouseAutomation destination)
        {
            // A destination that already has a code keeps it, so copying onto an existing record
            // does not rename it. Only an empty code is taken from the source.
            if (String.IsNullOrEmpty(destination.Code))
            {
                destination.Code = source.Code;
            }

            // Only the fields assigned here are copied. Others, such as IsPickLocation, keep the
            // destination's values.
            destination.Name = source.Name;
            destination.ParentCode = source.ParentCode;
            destination.InputLocationCode = source.InputLocationCode;
            destination.InputWithBoxLocationCode = source.InputWithBoxLocationCode;
            destination.OutputLocationCode = source.OutputLocationCode;
            destination.CanBeReplenished = source.CanBeReplenished;
            // Lines are replaced, not merged. Each new line comes from GetNewWAItem, so it is
            // attached to the destination and already flagged as changed.
            destination.Items.Clear();
            foreach (TordeniaOseStorageItem sourceItem in source.Items)
            {
                TordeniaOseStorageItem item = GetNewWAItem(destination);
                item.ItemCode = sourceItem.ItemCode;
                item.MaximumNumberOfItems = sourceItem.MaximumNumberOfItems;
                item.MinimumNumberOfItems = sourceItem.MinimumNumberOfItems;
                item.NumberOfItemsToReplenish = sourceItem.NumberOfItemsToReplenish;
                destination.Items.Add(item);
            }

            // IsActive is copied last, after the locations and items it depends on during
            // validation.
            destination.IsActive = source.IsActive;
        }
        #endregion Copy

        #region Import
        /// <summary>
        /// Imports the warehouse automation message.
        /// </summary>
        /// <param name="intfLogDocEntry">The interface system document document entry.</param>
        public void ImportWarehouseAutomationTextMessage(Int32? intfLogDocEntry)
        {
            // The controller does all the parsing and storing. This method only supplies the
            // controller parameters and the connection, then logs and rethrows any exception
            // unchanged.
            try
            {
                GetWarehouseAutomationController().ImportMessages(intfLogDocEntry, GetParametersWarehouseAutomationController(), Connection);
            }
            catch(Exception exc)
            {
                s_log.Error("Error has occured.", exc);
                throw;
            }
        }
        #endregion Import

        #region Export
        /// <summary>
        /// Exports the pick list.
        /// </summary>
        /// <param name="pickListDocEntry">The pick list document entry.</param>
        /// <param name="intfLogDocEntry">The interface system document entry.</param>
        /// <param name="throwOnNoController">if set to <c>true</c> then it will throw an exception when the controller is not set.</param>
        /// <returns>Interface monitor if the controller is set, null otherwise.</returns>
        public TordeniaInterfaceMonitor ExportPickList(Int32? pickListDocEntry, Int32? intfLogDocEntry, bool throwOnNoController)
        {
            // A fresh controller instance is created for each call; only its type is cached.
            IWarehouseAutomationController waCont = GetWarehouseAutomationController();
            if (waCont == null)
            {
                // With no controller configured, the caller chooses between an error and a silent
                // null result.
                if (throwOnNoController)
                {
                    throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ExtensionTypeNotFoundWithCode(s_log, "WACONTR"));
                }

                // Null here means nothing was exported and no monitor was created.
                return null;
            }

            // The monitor is shared by all three transactions below through closure variables.
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
            TordeniaInterfaceMonitor intfMon = null;
            
            // The first transaction gives a committed monitor record, so an attempt exists even if
            // the export fails later.
            Connection.InvokeMethodInTransactionWithRetries<object>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                if (!intfLogDocEntry.HasValue)
                {
                    // On a first run pickListDocEntry must have a value; calling Value on an empty
                    // nullable throws InvalidOperationException.
                    intfMon = GetNewInterfaceMonitorForExportPicklist(pickListDocEntry.Value, intfMonProv);
                }
                else
                {
                    // On a retry the existing monitor is reloaded and its retry counter is raised.
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                    if (intfMon.LinkedDocEntry != null)
                    {
                        // On a retry, the pick list linked on the monitor overrides the parameter.
                        // A missing link keeps the value that was passed in.
                        pickListDocEntry = intfMon.LinkedDocEntry;
                    }
                }

                return null;
            });
            
            // Inner transaction - is used due to rest of the operation that is not possible to rollback/undo
            bool doExportDocument = true;
            // Errors raised inside the second transaction are caught there and stored here, so the
            // delegate returns normally and the error is reported in the final step.
            Exception exc = null;
            // Pairs of (final path, temporary ".tmp" path), one for each file the controller
            // writes, used for renaming or cleanup.
            Collection<KeyValuePair<String, String>> listOfFileNames = new Collection<KeyValuePair<string,string>>();
            try
            {
                Connection.InvokeMethodInTransactionWithRetries<object>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    try
                    {
                        // The output folder comes from the config entry "IW_O_PTH", converted by
                        // that entry's own convertor.
                        TordeniaConfig iwPath = new TordeniaConfigProvider(Connection).GetBO("IW_O_PTH");

                        IConvertor pathConv = new TordeniaConvertorProvider(Connection).GetConvertor(iwPath.ConvertorCode);

                        // Output path is defined in Config
                        string outputPath = Convert.ToString(pathConv.ConvertStringToObject(iwPath.ConfigValue));

                        // The controller gets its parameters in a new dictionary built from the
                        // provider's values.
                        TordeniaDictionary<String, TordeniaParameterValue> dicParams = new TordeniaDictionary<String, TordeniaParameterValue>(GetParametersWarehouseAutomationController());
                        // The controller calls the delegate once per file. It returns true when an
                        // export took place and false when there was nothing to export.
                        if (waCont.ExportPickList(pickListDocEntry, dicParams, Connection, delegate(string fileNameInDelegate, byte[] fileBytes, String customPath)
                                                                            {
                                                                                // The monitor keeps the name of the first file only.
                                                                                if (String.IsNullOrEmpty(intfMon.FileName))
                                                                                {
                                                                                    intfMon.FileName = fileNameInDelegate;
                                                                                }

                                                                                // A custom path from the controller overrides the
                                                                                // configured folder. For example, file "A.xml" with
                                                                                // no custom path is written to outputPath\A.xml.tmp.
                                                                                string exportedFileName = Path.Combine(String.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);
                                                                                // The pair is recorded before writing, so cleanup
                                                                                // still knows the temp name if the write throws.
                                                                                listOfFileNames.Add(new KeyValuePair<string,string>(exportedFileName, exportedFileName + ".tmp"));
                                                                                File.WriteAllBytes(exportedFileName + ".tmp", fileBytes);
                                                                                
                                                                                // Each file adds a Processed line whose message is
                                                                                // its final path.
                                                                                AddNewLineForInterfaceMonitor(intfMon, intfMonProv, TordeniaInterfaceMonitorProcessType.Processed, exportedFileName);
                                                                            }))
                        {
                            // Files get their final names only after the controller has returned
                            // true, so the folder never holds a final-named file from an
                            // unfinished run.
                            foreach (KeyValuePair<String, String> kvp in listOfFileNames)
                            {
                                File.Move(kvp.Value, kvp.Key);
                            }
                        }
                        else
                        {
                            // Nothing to export: a Processed line with no message is added. On a
                            // first run the final step deletes the monitor; on a retry it keeps
                            // it.
                            doExportDocument = false;
                            AddNewLineForInterfaceMonitor(intfMon, intfMonProv, TordeniaInterfaceMonitorProcessType.Processed, null);
                        }

                        // Processed is set in both branches. The final step may overwrite it with
                        // Error.
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    }
                    catch (Exception innerExc)
                    {
                        // The error is kept for the final step. This handler does not remove files
                        // already written.
                        s_log.Error(String.Empty, innerExc);
                        exc = innerExc;
                    }

                    return null;
                });
            }
            catch (Exception outerExc)
            {
                // Catches exceptions that escape the transaction call itself rather than the
                // delegate body.
                s_log.Error(String.Empty, outerExc);
                
                // If there is an error then write it to the intf mon
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                // The error line records the message of the exception that escaped.
                AddNewLineForInterfaceMonitor(intfMon, intfMonProv, TordeniaInterfaceMonitorProcessType.Error, outerExc.Message);

                // Remove all physical files because of exception
                foreach (KeyValuePair<String, String> kvp in listOfFileNames)
                {
                    // Only temp names are deleted; files already renamed to their final name are
                    // left in place.
                    if (File.Exists(kvp.Value))
                    {
                        File.Delete(kvp.Value);
                    }
                }
            }

            // Third transaction: it saves the monitor and returns it, or deletes it and returns
            // null.
            return Connection.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                // A retry always keeps its monitor, even with nothing exported, so the raised
                // retry count is stored.
                if (doExportDocument || intfLogDocEntry.HasValue)
                {
                    if (exc != null)
                    {
                        //report the error
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                        // An error caught inside the second transaction becomes an Error line and
                        // Error status.
                        AddNewLineForInterfaceMonitor(intfMon, intfMonProv, TordeniaInterfaceMonitorProcessType.Error, exc.Message);
                        // exc is cleared after use, so the error line is added at most once even
                        // if this delegate runs again.
                        exc = null;
                    }

                    intfMonProv.UpdateBO(intfMon, false, false);
                    return intfMon;
                }

                // On a first run with nothing to export, the monitor made in the first transaction
                // is removed.
                intfMonProv.DeleteBO(intfMon);
                return null;
            });
        }

        /// <summary>
        /// Creates and adds an Export monitor with status New and type "WA.PLHE", linked to one
        /// pick list. Both callers run it inside their first transaction.
        /// </summary>
        private TordeniaInterfaceMonitor GetNewInterfaceMonitorForExportPicklist(Int32 pickListDocEntry, TordeniaInterfaceMonitorProvider intfMonProv)
        {
            TordeniaInterfaceMonitor intfMon;
            intfMon = intfMonProv.GetNewBO();
            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
            intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
            intfMon.InterfaceTypeCode = "WA.PLHE";
            intfMon.LinkedDocEntry = pickListDocEntry;
            intfMonProv.AddBO(intfMon);
            return intfMon;
        }

        /// <summary>
        /// Adds one monitor line stamped with local time, giving its process type and message (null
        /// is allowed). This method saves nothing; the line is written when the caller later
        /// updates the monitor.
        /// </summary>
        private void AddNewLineForInterfaceMonitor(TordeniaInterfaceMonitor intfMon, TordeniaInterfaceMonitorProvider intfMonProv, TordeniaInterfaceMonitorProcessType processType, string message)
        {
            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
            intfMonLine.CreateDateTime = DateTime.Now;
            intfMonLine.ProcessType = processType;
            intfMonLine.Message = message;
        }

        /// <summary>
        /// Exports the pick lists for warehouse automation.
        /// </summary>
        /// <param name="pickListDocEntries">The pick list document entries.</param>
        /// <param name="warehouseAutomationCode">The warehouse automation code.</param>
        /// <param name="throwOnNoController">if set to <c>true</c> [throw on no controller] - if the controller is not found it will trigger an exception.</param>
        /// <exception cref="FensanixException">Thrown When the controller was set in the configurations but it was not found.</exception>
        /// <returns>List of Interface Monitors - but one interface monitor for each pick list document entry in the <paramref name="pickListDocEntries"/> list.</returns>
        public List<TordeniaInterfaceMonitor> ExportPickListsForWarehouseAutomation(List<Int32> pickListDocEntries, String warehouseAutomationCode, bool throwOnNoController)
        {
            // Same controller check as ExportPickList. The controller here exports every pick list
            // in a single call.
            IWarehouseAutomationController waCont = GetWarehouseAutomationController();
            if (waCont == null)
            {
                if (throwOnNoController)
                {
                    throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ExtensionTypeNotFoundWithCode(s_log, "WACONTR"));
                }

                return null;
            }

            // One monitor is kept per pick list, but all of them share one controller run and one
            // set of files.
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
            List<TordeniaInterfaceMonitor> listOfIntfMons = new List<TordeniaInterfaceMonitor>();

            // All monitors are added in one transaction before any export work.
            Connection.InvokeMethodInTransactionWithRetries<object>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                foreach(Int32 pickListDocEntry in pickListDocEntries)
                {
                    // Each entry gets its own monitor, including repeated entries.
                    listOfIntfMons.Add(GetNewInterfaceMonitorForExportPicklist(pickListDocEntry, intfMonProv));
                }

                return null;
            });

            // Inner transaction - is used due to rest of the operation that is not possible to rollback/undo
            bool doExportDocument = true;
            Exception exc = null;
            Collection<KeyValuePair<String, String>> listOfFileNames = new Collection<KeyValuePair<string, string>>();
            try
            {
                Connection.InvokeMethodInTransactionWithRetries<object>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    try
                    {
                        TordeniaConfig iwPath = new TordeniaConfigProvider(Connection).GetBO("IW_O_PTH");

                        IConvertor pathConv = new TordeniaConvertorProvider(Connection).GetConvertor(iwPath.ConvertorCode);

                        // Output path is defined in Config
                        string outputPath = Convert.ToString(pathConv.ConvertStringToObject(iwPath.ConfigValue));

                        TordeniaDictionary<String, TordeniaParameterValue> dicParams = new TordeniaDictionary<String, TordeniaParameterValue>(GetParametersWarehouseAutomationController());
                        // Every file the controller writes is recorded on every monitor. For
                        // example, 3 pick lists and 2 files give 3 monitors with 2 Processed lines
                        // each, all named after the first file.
                        if (waCont.ExportPickListsForWarehouseAutomation(pickListDocEntries, warehouseAutomationCode, dicParams, Connection, delegate(string fileNameInDelegate, byte[] fileBytes, String customPath)
                                                                                {
                                                                                    // The path is built as in ExportPickList: a custom
                                                                                    // path overrides the configured folder.
                                                                                    string exportedFileName = Path.Combine(String.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);
                                                                                    listOfFileNames.Add(new KeyValuePair<string, string>(exportedFileName, exportedFileName + ".tmp"));
                                                                                    File.WriteAllBytes(exportedFileName + ".tmp", fileBytes);
                                                                                    
                                                                                    foreach(TordeniaInterfaceMonitor intfMon in listOfIntfMons)
                                                                                    {
                                                                                        // Status becomes Processed only when a file is
                                                                                        // written. A true result with no files leaves the
                                                                                        // status at New.
                                                                                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                                                                                        if (String.IsNullOrEmpty(intfMon.FileName))
                                                                                        {
                                                                                            intfMon.FileName = fileNameInDelegate;
                                                                                        }

                                                                                        AddNewLineForInterfaceMonitor(intfMon, intfMonProv, TordeniaInterfaceMonitorProcessType.Processed, exportedFileName);
                                                                                    }
                                                                                }))
                        {
                            foreach (KeyValuePair<String, String> kvp in listOfFileNames)
                            {
                                // Files are renamed from ".tmp" to their final names only after
                                // the controller returns true.
                                File.Move(kvp.Value, kvp.Key);
                            }
                        }
                        else
                        {
                            // Unlike the single pick-list export, no line is added here; the final
                            // step deletes every monitor.
                            doExportDocument = false;
                        }
                    }
                    catch (Exception innerExc)
                    {
                        s_log.Error(String.Empty, innerExc);
                        // The inner error is kept and added to each monitor in the final step.
                        exc = innerExc;
                    }

                    return null;
                });
            }
            catch (Exception outerExc)
            {
                s_log.Error(String.Empty, outerExc);

                // If there is an error then write it to the intf mon
                foreach (TordeniaInterfaceMonitor intfMon in listOfIntfMons)
                {
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    // Every monitor receives the same error line.
                    AddNewLineForInterfaceMonitor(intfMon, intfMonProv, TordeniaInterfaceMonitorProcessType.Error, outerExc.Message);
                }

                // Remove all physical files because of exception
                foreach (KeyValuePair<String, String> kvp in listOfFileNames)
                {
                    // Only remaining temp files are deleted; files already renamed stay.
                    if (File.Exists(kvp.Value))
                    {
                        File.Delete(kvp.Value);
                    }
                }
            }

            return Connection.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                // When an export took place, every monitor is saved and the list is returned;
                // otherwise every monitor is deleted and null is returned.
                if (doExportDocument)
                {
                    foreach (TordeniaInterfaceMonitor intfMon in listOfIntfMons)
                    {
                        // The same stored error is added to each monitor before it is saved.
                        if (exc != null)
                        {
                            //report the error
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                            AddNewLineForInterfaceMonitor(intfMon, intfMonProv, TordeniaInterfaceMonitorProcessType.Error, exc.Message);
                        }

                        intfMonProv.UpdateBO(intfMon, false, false);
                    }

                    // exc is cleared only after the loop, so every monitor in this run gets the
                    // error line.
                    exc = null;
                    return listOfIntfMons;
                }

                // With nothing exported, the monitors from the first transaction are all removed.
                foreach (TordeniaInterfaceMonitor intfMon in listOfIntfMons)
                {
                    intfMonProv.DeleteBO(intfMon);
                }

                return null;
            });
        }
        
        /// <summary>
        /// Exports the moves.
        /// </summary>
        /// <param name="moves">The moves.</param>
        /// <param name="throwOnNoController">if set to <c>true</c> then it will throw an exception when the controller is not set.</param>
        /// <param name="conn"><see cref="Fensanix.Foundation.Data.Sbo.TordeniaDbConnection"/> transactional connection.</param>
        /// <exception cref="FensanixException">Thrown when controller type was configured but can NOT be found.</exception>
        public void ExportMoves(IDictionary<DocumentRef, String> moves, bool throwOnNoController, TordeniaDbConnection conn)
        {
            // Same pattern as ExportPickList, using the passed connection and a monitor that is
            // not linked to any document. The method returns nothing, so callers see results only
            // on the monitor record.
            IWarehouseAutomationController waCont = GetWarehouseAutomationController();
            if (waCont == null)
            {
                if (throwOnNoController)
                {
                    throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ExtensionTypeNotFoundWithCode(s_log, "WACONTR"));
                } 
                else
                {
                    return;
                }
            }

            // The monitor provider uses the passed conn rather than the provider's own Connection.
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            Exception exc = null;

            // First transaction: adds the "WA.MVHE" Export monitor with status New.
            conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
            {
                // Transactional part
                intfMon = intfMonProv.GetNewBO();
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                intfMon.InterfaceTypeCode = "WA.MVHE";
                intfMonProv.AddBO(intfMon);

                return null;
            });

            bool doExportDocument = true;
            Collection<KeyValuePair<string, string>> listOfFileNames = new Collection<KeyValuePair<string, string>>();

            try
            {
                conn.InvokeMethodInTransactionWithRetries<object>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    try
                    {
                        // Config and convertor are read through the transaction's connection.
                        TordeniaConfig iwPath = new TordeniaConfigProvider(connInDelegate).GetBO("IW_O_PTH");
                        IConvertor pathConv = new TordeniaConvertorProvider(connInDelegate).GetConvertor(iwPath.ConvertorCode);

                        // Output path is defined in Config
                        string outputPath = Convert.ToString(pathConv.ConvertStringToObject(iwPath.ConfigValue));

                        // Check whether path exists
                        // We use this solution instead of iwPath.ValidateValue(), because we don't need all checks
                        // from there
                        Directory.CreateDirectory(outputPath);

                        // Controller parameters are read through the provider's own Connection,
                        // while the controller itself gets connInDelegate.
                        if (waCont.ExportMoves(moves, GetParametersWarehouseAutomationController(), connInDelegate, delegate (string fileNameInDelegate, byte[] fileBytes, String customPath)
                            {
                                // The monitor keeps the name of the first file only.
                                if (String.IsNullOrEmpty(intfMon.FileName))
                                {
                                    intfMon.FileName = fileNameInDelegate;
                                }

                                // A custom path overrides the configured folder, which was created
                                // above if it was missing.
                                string exportedFileName = Path.Combine(String.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);

                                listOfFileNames.Add(new KeyValuePair<string, string>(exportedFileName, exportedFileName + ".tmp"));
                                // Bytes go to the ".tmp" name first; the rename happens only after
                                // the controller returns true.
                                File.WriteAllBytes(exportedFileName + ".tmp", fileBytes);
                                
                                // The line is added inline, in the same way
                                // AddNewLineForInterfaceMonitor does it.
                                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                                intfMonLine.CreateDateTime = DateTime.Now;
                                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                                intfMonLine.Message = exportedFileName;
                            }))
                        {
                            foreach (KeyValuePair<string, string> kvp in listOfFileNames)
                            {
                                File.Move(kvp.Value, kvp.Key);
                            }
                        }
                        else
                        {
                            // Nothing to export: a Processed line with no message is added, and
                            // the final step deletes the monitor.
                            doExportDocument = false;
                            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                        }
                        
                        // Processed is set in both branches. A stored error below changes it to
                        // Error.
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    }
                    catch (Exception innerExc)
                    {
                        s_log.Error(String.Empty, innerExc);
                        // The error is kept for the step after the transaction.
                        exc = innerExc;
                    }

                    return null;
                });
            }
            catch (Exception outerExc)
            {
                // Catches exceptions that escape the transaction call itself.
                s_log.Error(String.Empty, outerExc);

                // If there is an error then write it to the interface monitor
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                
                // The error line holds the escaped exception's message.
                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                intfMonLine.CreateDateTime = DateTime.Now;
                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                intfMonLine.Message = outerExc.Message;

                // Remove all physical files because of exception
                foreach (KeyValuePair<String, String> kvp in listOfFileNames)
                {
                    // Only remaining temp files are deleted.
                    if (File.Exists(kvp.Value))
                    {
                        File.Delete(kvp.Value);
                    }
                }
            }

            // Here an inner error is added to the in-memory monitor before the final transaction,
            // which then saves it with Error status.
            if (exc != null)
            {
                // Report the error 
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                intfMonLine.CreateDateTime = DateTime.Now;
                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                intfMonLine.Message = exc.Message;
            }

            // Third transaction: saves the monitor when an export took place, otherwise deletes
            // it.
            conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
            {
                if (doExportDocument)
                {
                    //transactional part
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    // Deleting also removes any lines added above.
                    intfMonProv.DeleteBO(intfMon);
                }

                return null;
            });
        }

        /// <summary>
        /// Exports the move orders.
        /// </summary>
        /// <param name="moveOrders">The move orders.</param>
        /// <param name="throwOnNoController">if set to <c>true</c> then it will throw an exception when the controller is not set.</param>
        /// <param name="conn"><see cref="Fensanix.Foundation.Data.Sbo.TordeniaDbConnection"/> transactional connection.</param>
        /// <exception cref="FensanixException">Thrown when controller type was configured but can NOT be found.</exception>
        public void ExportMoveOrders(IDictionary<DocumentRef, String> moveOrders, bool throwOnNoController, TordeniaDbConnection conn)
        {
            // Same flow as ExportMoves, but with monitor type "TORDENIA_MOHE" and the controller's
            // ExportMoveOrders call.
            IWarehouseAutomationController waCont = GetWarehouseAutomationController();
            if (waCont == null)
            {
                if (throwOnNoController)
                {
                    throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ExtensionTypeNotFoundWithCode(s_log, "WACONTR"));
                }
                else
                {
                    return;
                }
            }

            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            Exception exc = null;

            // First transaction: adds the Export monitor with status New.
            conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
            {
                // Transactional part
                intfMon = intfMonProv.GetNewBO();
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                intfMon.InterfaceTypeCode = "TORDENIA_MOHE";
                intfMonProv.AddBO(intfMon);

                return null;
            });

            bool doExportDocument = true;
            Collection<KeyValuePair<string, string>> listOfFileNames = new Collection<KeyValuePair<string, string>>();

            try
            {
                conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    try
                    {
                        // Config and convertor are read through the transaction's connection.
                        TordeniaConfig iwPath = new TordeniaConfigProvider(connInDelegate).GetBO("IW_O_PTH");
                        IConvertor pathConv = new TordeniaConvertorProvider(connInDelegate).GetConvertor(iwPath.ConvertorCode);

                        // Output path is defined in Config
                        string outputPath = Convert.ToString(pathConv.ConvertStringToObject(iwPath.ConfigValue));

                        // Check whether path exists
                        // We use this solution instead of iwPath.ValidateValue(), because we don't need all checks
                        // from there
                        Directory.CreateDirectory(outputPath);

                        // The controller calls the delegate once per file and returns false when
                        // there is nothing to export.
                        if (waCont.ExportMoveOrders(moveOrders, GetParametersWarehouseAutomationController(), connInDelegate, delegate (string fileNameInDelegate, byte[] fileBytes, String customPath)
                        {
                            if (String.IsNullOrEmpty(intfMon.FileName))
                            {
                                intfMon.FileName = fileNameInDelegate;
                            }

                            // A custom path overrides the configured folder.
                            string exportedFileName = Path.Combine(String.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);

                            listOfFileNames.Add(new KeyValuePair<string, string>(exportedFileName, exportedFileName + ".tmp"));
                            // The file is written under its ".tmp" name until the controller has
                            // finished.
                            File.WriteAllBytes(exportedFileName + ".tmp", fileBytes);

                            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                            intfMonLine.Message = exportedFileName;
                        }))
                        {
                            foreach (KeyValuePair<string, string> kvp in listOfFileNames)
                            {
                                // The renames run only after the controller returns true.
                                File.Move(kvp.Value, kvp.Key);
                            }
                        }
                        else
                        {
                            // Nothing to export: a line with no message is added, and the monitor
                            // is deleted in the final step.
                            doExportDocument = false;
                            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                        }

                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    }
                    catch (Exception innerExc)
                    {
                        s_log.Error(String.Empty, innerExc);
                        // The error is kept and reported on the monitor after the transaction.
                        exc = innerExc;
                    }

                    return null;
                });
            }
            catch (Exception outerExc)
            {
                s_log.Error(String.Empty, outerExc);

                // If there is an error then write it to the interface monitor
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                // The error line holds the message of the exception that escaped the transaction
                // call.
                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                intfMonLine.CreateDateTime = DateTime.Now;
                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                intfMonLine.Message = outerExc.Message;

                // Remove all physical files because of exception
                foreach (KeyValuePair<String, String> kvp in listOfFileNames)
                {
                    // Only remaining temp files are removed.
                    if (File.Exists(kvp.Value))
                    {
                        File.Delete(kvp.Value);
                    }
                }
            }

            // The stored inner error is recorded before the final save.
            if (exc != null)
            {
                // Report the error 
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                intfMonLine.CreateDateTime = DateTime.Now;
                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                intfMonLine.Message = exc.Message;
            }

            // Third transaction: saves the monitor or deletes it, based only on doExportDocument.
            conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
            {
                if (doExportDocument)
                {
                    //transactional part
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }

                return null;
            });
        }
        #endregion Export

        #region Static helper methods
        /// <summary>
        /// Gets the wa location info.
        /// </summary>
        /// <param name="waLocationCode">The wa location code.</param>
        /// <returns>The wa location info.</returns>
        public WALocationInfo GetWALocationInfo(string waLocationCode)
        {
            // The dictionary is created on first use and shared by every instance.
            if (s_listOfWAInfoByWA == null)
            {
                s_listOfWAInfoByWA = new TordeniaDictionary<String, WALocationInfo>();
            }

            // Each code is queried at most once. Later calls return the cached entry, even an
            // empty one.
            if (!s_listOfWAInfoByWA.ContainsKey(waLocationCode))
            {
                string query = SboCommands.GetAllLocationsForWA(waLocationCode, Connection.DbCultureInfo);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    // Only the first row is used when the query returns several.
                    if (!rs.EoF)
                    {
                        WALocationInfo warehouseAutomationLocation = new WALocationInfo();
                        warehouseAutomationLocation.Code = rs.GetTypedValue<String>("Code");
                        warehouseAutomationLocation.InputCode = rs.GetTypedValue<String>("InputLocationCode");
                        warehouseAutomationLocation.InputWithBoxCode = rs.GetTypedValue<String>("InputWithBoxLocationCode");
                        warehouseAutomationLocation.OutputCode = rs.GetTypedValue<String>("OutputLocationCode");

                        s_listOfWAInfoByWA.Add(waLocationCode, warehouseAutomationLocation);
                    }
                    else
                    {
                        // An unknown code caches an empty WALocationInfo rather than null, so
                        // callers always get an object back.
                        s_listOfWAInfoByWA.Add(waLocationCode, new WALocationInfo());
                    }
                }
            }

            // The returned object is the cached instance, so changes made to it are seen by later
            // callers.
            return s_listOfWAInfoByWA[waLocationCode];
        }

        /// <summary>
        /// Gets list of all input storage locations used in WA.
        /// </summary>
        /// <returns>The list of all input storage locations used in WA.</returns>
        public Collection<string> GetAllInputLocationsForWA()
        {
            // Returns only input and input-with-box codes, without the automation codes.
            return GetAllInputLocationsForWA(false);
        }

        /// <summary>
        /// Gets list of all input locations and optionally WA locations.
        /// </summary>
        /// <param name="alsoGetWALocation">if set to <c>true</c> then also get the input and WA locations.</param>
        /// <returns>The list of all input storage locations used in WA.</returns>
        public Collection<string> GetAllInputLocationsForWA(bool alsoGetWALocation)
        {
            // Both lists are built in one pass whenever the input list is still null, and are
            // published only after the whole recordset has been read.
            if (s_listOfAllInputLocationsForWA == null)
            {
                var listOfAllInputLocationsForWA = new Collection<string>();
                var listOfAllInputAndWALocationsForWA = new Collection<string>(); 
                                
                var query = SboCommands.GetAllLocationsForWA(null, Connection.DbCultureInfo);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!rs.EoF)
                    {
                        // Contains checks keep each code once. For example, rows (WA1, In1, Box1)
                        // and (WA2, In1, Box2) give inputs [In1, Box1, Box2] and the combined list
                        // [WA1, In1, Box1, WA2, Box2].
                        if (!listOfAllInputLocationsForWA.Contains(rs.GetTypedValue<String>("InputLocationCode")))
                        {
                            listOfAllInputLocationsForWA.Add(rs.GetTypedValue<String>("InputLocationCode"));   
                        }
                        if (!listOfAllInputLocationsForWA.Contains(rs.GetTypedValue<String>("InputWithBoxLocationCode")))
                        {
                            listOfAllInputLocationsForWA.Add(rs.GetTypedValue<String>("InputWithBoxLocationCode"));   
                        }

                        if (!listOfAllInputAndWALocationsForWA.Contains(rs.GetTypedValue<String>("Code")))
                        {
                            listOfAllInputAndWALocationsForWA.Add(rs.GetTypedValue<String>("Code"));   
                        }
                        if (!listOfAllInputAndWALocationsForWA.Contains(rs.GetTypedValue<String>("InputLocationCode")))
                        {
                            listOfAllInputAndWALocationsForWA.Add(rs.GetTypedValue<String>("InputLocationCode"));   
                        }
                        if (!listOfAllInputAndWALocationsForWA.Contains(rs.GetTypedValue<String>("InputWithBoxLocationCode")))
                        {
                            listOfAllInputAndWALocationsForWA.Add(rs.GetTypedValue<String>("InputWithBoxLocationCode"));   
                        }

                        rs.MoveNext();
                    }
                }
                // Both fields are assigned after the loop, so neither is ever left half filled.
                s_listOfAllInputAndWALocationsForWA = listOfAllInputAndWALocationsForWA;
                s_listOfAllInputLocationsForWA = listOfAllInputLocationsForWA;
            }
            
            // The shared cached collection is returned itself, so changes a caller makes to it
            // alter the cache.
            if (!alsoGetWALocation)
            {
                return s_listOfAllInputLocationsForWA;
            }
            else
            {
                return s_listOfAllInputAndWALocationsForWA;
            }
        }

        /// <summary>
        /// Gets list of all wa locations.
        /// </summary>
        /// <returns>The list of all wa locations.</returns>
        public Collection<string> GetAllWALocations()
        {
            // Built once from all automation rows and then served from the static field.
            if (s_listOfAllWALocations == null)
            {
                var listOfAllWALocations = new Collection<string>();

                var query = SboCommands.GetAllLocationsForWA(null, Connection.DbCultureInfo);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!rs.EoF)
                    {
                        // Codes are kept once each, in first-seen order.
                        if (!listOfAllWALocations.Contains(rs.GetTypedValue<String>("Code")))
                        {
                            listOfAllWALocations.Add(rs.GetTypedValue<String>("Code"));
                        }

                        rs.MoveNext();
                    }
                }
                s_listOfAllWALocations = listOfAllWALocations;
            }

            // The cached collection is returned itself, not a copy.
            return s_listOfAllWALocations;
        }

        /// <summary>
        /// Gets list of all output storage locations used in WA.
        /// </summary>
        /// <returns>The list of all output storage locations used in WA.</returns>
        public Collection<string> GetAllOutputLocationsForWA()
        {
            // Built once from all automation rows and then served from the static field.
            if (s_listOfAllOutputLocationsForWA == null)
            {
                var listOfAllOutputLocationsForWA = new Collection<string>();

                var query = SboCommands.GetAllLocationsForWA(null, Connection.DbCultureInfo);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!rs.EoF)
                    {
                        // Each output code is added once, even if several automations share it.
                        if (!listOfAllOutputLocationsForWA.Contains(rs.GetTypedValue<String>("OutputLocationCode")))
                        {
                            listOfAllOutputLocationsForWA.Add(rs.GetTypedValue<String>("OutputLocationCode"));
                        }

                        rs.MoveNext();
                    }
                }
                s_listOfAllOutputLocationsForWA = listOfAllOutputLocationsForWA;
            }

            return s_listOfAllOutputLocationsForWA;
        }

        /// <summary>
        /// Unlike the cached lists, this runs the query on every call and does not remove
        /// duplicates. Each row adds four codes in the order input, input-with-box, output,
        /// automation code, so 2 rows give 8 entries.
        /// </summary>
        public Collection<String> GetAllLocationsForWA()
        {
            Collection<String> allWALocations = new Collection<String>();

            String query = SboCommands.GetAllLocationsForWA(null, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    allWALocations.Add(rs.GetTypedValue<String>("InputLocationCode"));
                    allWALocations.Add(rs.GetTypedValue<String>("InputWithBoxLocationCode"));
                    allWALocations.Add(rs.GetTypedValue<String>("OutputLocationCode"));
                    allWALocations.Add(rs.GetTypedValue<String>("Code"));

                    rs.MoveNext();
                }
            }

            return allWALocations;
        }

        /// <summary>
        /// Returns automation codes from a fresh query on every call, one per row, without removing
        /// duplicates.
        /// </summary>
        public Collection<String> GetAllWA()
        {
            Collection<String> allWALocations = new Collection<String>();

            String query = SboCommands.GetAllLocationsForWA(null, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    allWALocations.Add(rs.GetTypedValue<String>("Code"));
                    rs.MoveNext();
                }
            }

            return allWALocations;
        }

        /// <summary>
        /// Determines whether the list contains location code.
        /// </summary>
        /// <param name="locationCodes">The location codes.</param>
        /// <returns>True if it or its child locations exist in any WA.</returns>
        public bool ContainsLocationForWA(List<String> locationCodes)
        {
            // This overload of the query takes the whole list and no culture. Any row at all means
            // at least one match.
            string query = SboCommands.GetAllLocationsForWA(locationCodes);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // The result rests only on whether the recordset is empty; the rows themselves are
                // not read.
                return !rs.EoF;
            }
        }

        /// <summary>
        /// Gets the warehouse automation from location code.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <returns>The warehouse automation that has location either on the input, input with empty box or output.</returns>
        public TordeniaOseWarehouseAutomation GetWAFromLocation(string locationCode)
        {
            // Looks for automations whose input, input-with-box or output equals the location.
            String query = SboCommands.GetWAForLocation(locationCode, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                int recordCount = rs.RecordCount;
                // The row count decides the result. For example, 0 rows gives null, 1 row loads
                // that automation, and 2 rows throw MoreThanOneBusinessObjectFound with count 2.
                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No WA location found for location code '{0}'", locationCode);
                        return null;
                    case 1:
                        s_log.DebugFormat("WA location found for location code '{0}'", locationCode);
                        // The full record is loaded through GetBO by the code found.
                        return GetBO(rs.GetTypedValue<string>("Code"));
                    default:
                        s_log.DebugFormat("'{0}' WA locations found for location code '{1}'", recordCount, locationCode);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaOseWarehouseAutomation).ToString(), recordCount));
                }
            }
        }

        /// <summary>
        /// Gets the warehouse automation code from location code.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <returns>The warehouse automation code that has location either on the input, input with empty box or output.</returns>
        public string GetWAFromLocationAsString(string locationCode)
        {
            // Same lookup as GetWAFromLocation, but it returns only the code and loads no record.
            String query = SboCommands.GetWAForLocation(locationCode, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                int recordCount = rs.RecordCount;
                // 0 rows gives null, 1 row gives its code, and more than one row throws with the
                // count.
                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No WA location found for location code '{0}'", locationCode);
                        return null;
                    case 1:
                        s_log.DebugFormat("WA location found for location code '{0}'", locationCode);
                        return rs.GetTypedValue<string>("Code");
                    default:
                        s_log.DebugFormat("'{0}' WA locations found for location code '{1}'", recordCount, locationCode);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaOseWarehouseAutomation).ToString(), recordCount));
                }
            }
        }

        /// <summary>
        /// Gets the warehouse automation controller from the properties.
        /// </summary>
        /// <returns>The controller.</returns>
        public IWarehouseAutomationController GetWarehouseAutomationController()
        {
            // The lock on the static logger is taken only while the type is unknown. The second
            // null check inside the lock keeps two threads from both running the lookup.
            if (s_warehouseAutomationControllerType == null)
            {
                lock (s_log)
                {
                    if (s_warehouseAutomationControllerType == null)
                    {
                        // The "WACONTR" property names the extension whose Type string is the
                        // controller's type name.
                        TordeniaProperty tordeniaPropWACont = new TordeniaPropertyProvider(Connection).GetBO("WACONTR");

                        using (TordeniaExtension extensionWACont = new TordeniaExtensionProvider(Connection).GetBO(tordeniaPropWACont.ExtensionCode))
                        {
                            // No extension record means no controller is configured. The marker is
                            // cached so later calls return null without querying.
                            if (extensionWACont == null)
                            {
                                s_warehouseAutomationControllerType = typeof(DBNull); // set it to DBNull so it won't be called the next time in case no controller is set.
                                s_log.InfoFormat("WarehouseAutomation - No controller is set.");
                                return null;
                            }

                            string typeWACont = extensionWACont.Type;
                            // Type.GetType returns null when the name cannot be resolved. That
                            // case throws below and leaves the field null, so the next call tries
                            // the lookup again.
                            s_warehouseAutomationControllerType = Type.GetType(typeWACont);
                            if (s_warehouseAutomationControllerType == null)
                            {
                                throw new FensanixException("WarehouseAutomation - The controller of type '" + typeWACont + "' can NOT be found.");
                            }
                        }
                    }
                }
            }
            else if (s_warehouseAutomationControllerType == typeof(DBNull))
            {
                // The marker type stands for no controller configured.
                return null;
            }

            // A new controller is created on every call. Activator needs a public parameterless
            // constructor, and the cast throws InvalidCastException if the type does not implement
            // IWarehouseAutomationController.
            return (IWarehouseAutomationController)Activator.CreateInstance(s_warehouseAutomationControllerType);
        }

        /// <summary>
        /// Gets the parameters warehouse automation controller from the configurations.
        /// </summary>
        /// <returns>The collection of TordeniaParameterValues for the property.</returns>
        public TordeniaDictionary<String, TordeniaParameterValue> GetParametersWarehouseAutomationController()
        {
            // Reads the parameter values stored under "WACONTR" fresh on every call, with all four
            // flags set to true.
            return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("WACONTR", true, true, true, true);
        }

        /// <summary>
        /// Same three-step export as ExportMoves, using monitor type "WA.CYCO" and the controller's
        /// ExportCycleCountRequest call. It returns the monitor object whenever a controller
        /// exists, including when the record was deleted because there was nothing to export.
        /// </summary>
        public TordeniaInterfaceMonitor ExportCycleCountRequestForWALs(bool throwOnNoController, TordeniaDbConnection conn)
        {
            IWarehouseAutomationController waCont = GetWarehouseAutomationController();
            if (waCont == null)
            {
                if (throwOnNoController)
                {
                    throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ExtensionTypeNotFoundWithCode(s_log, "WACONTR"));
                }
                else
                {
                    return null;
                }
            }

            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            Exception exc = null;

            // First transaction: adds the Export monitor with status New. The value this delegate
            // returns is not used.
            conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
            {
                // Transactional part
                intfMon = intfMonProv.GetNewBO();
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                intfMon.InterfaceTypeCode = "WA.CYCO";
                intfMonProv.AddBO(intfMon);
                return intfMon;
            });

            bool doExportDocument = true;
            Collection<KeyValuePair<string, string>> listOfFileNames = new Collection<KeyValuePair<string, string>>();

            try
            {
                conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    try
                    {
                        // Config and convertor are read through the transaction's connection.
                        TordeniaConfig iwPath = new TordeniaConfigProvider(connInDelegate).GetBO("IW_O_PTH");
                        IConvertor pathConv = new TordeniaConvertorProvider(connInDelegate).GetConvertor(iwPath.ConvertorCode);

                        // Output path is defined in Config
                        string outputPath = Convert.ToString(pathConv.ConvertStringToObject(iwPath.ConfigValue));

                        // Check whether path exists
                        // We use this solution instead of iwPath.ValidateValue(), because we don't need all checks
                        // from there
                        Directory.CreateDirectory(outputPath);

                        // The controller writes files through the delegate and returns false when
                        // there is nothing to request.
                        if (waCont.ExportCycleCountRequest(GetParametersWarehouseAutomationController(), connInDelegate, delegate (string fileNameInDelegate, byte[] fileBytes, String customPath)
                                                                                            {
                                                                                                if (String.IsNullOrEmpty(intfMon.FileName))
                                                                                                {
                                                                                                    intfMon.FileName = fileNameInDelegate;
                                                                                                }

                                                                                                // A custom path overrides the configured folder.
                                                                                                string exportedFileName = Path.Combine(String.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);

                                                                                                listOfFileNames.Add(new KeyValuePair<string, string>(exportedFileName, exportedFileName + ".tmp"));
                                                                                                // The file is written to its ".tmp" name until the
                                                                                                // controller returns true.
                                                                                                File.WriteAllBytes(exportedFileName + ".tmp", fileBytes);

                                                                                                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                                                                                                intfMonLine.CreateDateTime = DateTime.Now;
                                                                                                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                                                                                                intfMonLine.Message = exportedFileName;
                                                                                            }))
                        {
                            foreach (KeyValuePair<string, string> kvp in listOfFileNames)
                            {
                                // Files are renamed to their final names only after a successful
                                // controller run.
                                File.Move(kvp.Value, kvp.Key);
                            }
                        }
                        else
                        {
                            // Nothing to export: a line with no message is added, and the monitor
                            // is deleted in the final step.
                            doExportDocument = false;
                            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                        }

                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    }
                    catch (Exception innerExc)
                    {
                        s_log.Error(String.Empty, innerExc);
                        // The error is kept and recorded on the monitor after the transaction.
                        exc = innerExc;
                    }

                    return null;
                });
            }
            catch (Exception outerExc)
            {
                s_log.Error(String.Empty, outerExc);

                // If there is an error then write it to the interface monitor
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                // The error line holds the message of the exception that escaped the transaction
                // call.
                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                intfMonLine.CreateDateTime = DateTime.Now;
                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                intfMonLine.Message = outerExc.Message;

                // Remove all physical files because of exception
                foreach (KeyValuePair<String, String> kvp in listOfFileNames)
                {
                    if (File.Exists(kvp.Value))
                    {
                        // Only remaining temp files are deleted.
                        File.Delete(kvp.Value);
                    }
                }
            }

            // A stored inner error is added to the in-memory monitor before the final save.
            if (exc != null)
            {
                // Report the error 
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                intfMonLine.CreateDateTime = DateTime.Now;
                intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                intfMonLine.Message = exc.Message;
            }

            // Third transaction: saves the monitor if an export took place, otherwise deletes it.
            conn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
            {
                if (doExportDocument)
                {
                    //transactional part
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }

                return intfMon;
            });

            // The same in-memory monitor is returned whether it was saved or deleted.
            return intfMon;
        }
        #endregion
    }
}
