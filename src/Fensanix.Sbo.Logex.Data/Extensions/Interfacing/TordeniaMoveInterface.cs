/*
 * Reads TORDENIA_MV_ CSV files from a folder and turns their rows into warehouse move documents.
 * ImportMove takes the first non-empty line as the header and maps each column name to its index.
 * It then checks every following non-empty row against item, location, serial number, batch and
 * catch-weight rules, using providers built on the given connection. Valid rows become
 * MoveItemInfo objects grouped by source and destination warehouse code, and the move provider
 * turns each group into documents whose references are returned. All of this runs in one
 * transaction scope that is completed only after every row and group succeeds; GetMoveLine
 * separately finds or adds a line on an existing move.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
   /// <summary>
   /// Stateless apart from the shared logger, so one instance can import several files in turn;
   /// each ImportMove call builds its own providers on the connection it is given.
   /// </summary>
   public class TordeniaMoveInterface : ITordeniaMoveInterface
   {
      /// <summary>
      /// One logger for the class, passed into every FensanixErrors builder so that each thrown
      /// error is also logged under this type.
      /// </summary>
      private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

      public string[] GetFiles(string inputPath)
      {
         // Only files whose names start with TORDENIA_MV_ and end in .csv are picked up; other files in
         // the folder are ignored.
         return Directory.GetFiles(inputPath, "TORDENIA_MV_*.csv");
      }

      //Import moves
      //Import will create separate move document for every combination of From WH and To WH

      public Collection<DocumentRef> ImportMove(string filePath, TordeniaDbConnection conn)
      {
         // Collects the document references from every warehouse pair; it is returned only when
         // the whole import succeeds, because any error is thrown instead.
         var result = new Collection<DocumentRef>();

         // A missing file is reported as a FensanixException before anything is read, rather than
         // as the IOException File.ReadAllLines would raise.
         var file = new FileInfo(filePath);
         if (!file.Exists)
         {
            throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
         }

         // Maps a trimmed header name to its column index, so rows are read by name and the file's
         // column order does not matter.
         var colNameToColNbr = new TordeniaDictionary<string, int>();
         string[] headerColumns = null;
         // The whole file is held in memory so that the header loop and the data loop can share
         // one line index.
         var fileLines = File.ReadAllLines(filePath);
         int columnsQuoted = 1;
         // Starts at -1 because both loops pre-increment; after the header loop breaks, i still
         // points at the header, so the data loop begins on the next line.
         int i = -1;
         while (++i < fileLines.Length)
         {
            if (string.IsNullOrEmpty(fileLines[i].Trim()))
            {
               //empty line, let's move to first non-empty one
               continue;
            }

            headerColumns = fileLines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None); //LUID_usage_P_OS
            if (headerColumns.Length < 1)
            {
               //nothing usefull on this line
               break;
            }
            else
            {
               // From here on, data lines are split on single commas or semicolons, the same way
               // as the header on the next line.
               columnsQuoted = 0;
               headerColumns = fileLines[i].Split(new char[] { ',', ';' }); //try again to get again with old schol split
               break;
            }
         }
         // Stays null only when the file has no lines or every line is blank; the header loop then
         // runs to the end without finding anything.
         if (headerColumns == null)
         {
            throw new Exception("File is empty !");
         }

         for (int c = 0; c < headerColumns.Length; c++)
         {
            // Surrounding spaces, tabs and quotes are removed so that "ItemCode" and ItemCode give
            // the same dictionary key.
            headerColumns[c] = headerColumns[c].Trim(' ', '\t', '\"','\'');
            colNameToColNbr.Add(headerColumns[c], c);
         }

         // Every provider call and move creation below runs inside this scope; an exception
         // anywhere skips scope.Complete, so nothing from this file is committed.
         using (var scope = TordeniaDbConnection.GetNewTransactionScope())
         {
            var instanceMoveByKeyProvider = new TordeniaMoveProvider(conn);
            var instanceOseProvider = new TordeniaOseProvider(conn);
            var instanceItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(conn);
            var instanceSerialNumberProvider = new TordeniaSerialNumberProvider(conn);
            var instanceItriProvider = new TordeniaItemTransactionalInfoProviderBase(conn);

            // Groups rows by a "source|destination" warehouse key, so each warehouse pair is
            // passed to the move provider on its own.
            var whsCodesToMoveItemInfos = new TordeniaDictionary<string, Collection<MoveItemInfo>>();

            while (++i < fileLines.Length)
            {
               if (string.IsNullOrEmpty(fileLines[i].Trim()))
               {
                  //empty line, let's move to first non-empty one
                  continue; 
               }

               string[] data;
               if (columnsQuoted == 1)
               {
                  data = fileLines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None); //LUID_usage_P_OS
               }
               else
               {
                  data = fileLines[i].Split(new char[] { ',', ';', }); //SAP PL LOTS WITHOUT NO BATCH
               }

               if (data.Length != headerColumns.Length)
               {
                  throw new Exception($"Line {i + 1}: number of columns ({data.Length}) doesn't match header ({headerColumns.Length})");
               }

               for (int c = 0; c < headerColumns.Length; c++)
               {
                  // Trimmed the same way as the header names, so quoted values compare equal to
                  // unquoted codes.
                  data[c] = data[c].Trim(' ', '\t', '\"', '\'');
               }
               
               // FromTordeniaWhsCode, ToTordeniaWhsCode, ItemCode and Quantity are read without a
               // ContainsKey check; the other columns are optional and are checked before use.
               var srcTordeniaWhsCode = data[colNameToColNbr["FromTordeniaWhsCode"]];
               var destTordeniaWhsCode = data[colNameToColNbr["ToTordeniaWhsCode"]];
               // For example, From W1 and To W2 give the key "W1|W2"; rows with the same pair
               // share one collection.
               var whsCodesKey = $"{srcTordeniaWhsCode}|{destTordeniaWhsCode}";
               if (!whsCodesToMoveItemInfos.ContainsKey(whsCodesKey))
               {
                  whsCodesToMoveItemInfos.Add(whsCodesKey, new Collection<MoveItemInfo>());
               }
               var moveItemInfos = whsCodesToMoveItemInfos[whsCodesKey];

               #region Check data

               //ItemCode
               var itemCode = data[colNameToColNbr["ItemCode"]];
               // Unknown item codes stop the whole import, not just this row.
               var itemInfo = instanceItemAllConnectionsProvider.GetCachedItemInfo(itemCode);
               if (itemInfo == null)
               {
                  throw new FensanixException(FensanixErrors.ItemNotFoundWithCode(s_log, itemCode));
               }

               //qualities
               string srcQualityCode = null;
               // An absent column and an empty value both leave the quality code null.
               if (colNameToColNbr.ContainsKey("SrcQualityStatusCode"))
               {
                  if (!string.IsNullOrEmpty(data[colNameToColNbr["SrcQualityStatusCode"]]))
                  {
                     srcQualityCode = data[colNameToColNbr["SrcQualityStatusCode"]];
                  }
               }
               string destQualityCode = null;
               if (colNameToColNbr.ContainsKey("DestQualityStatusCode"))
               {
                  if (!string.IsNullOrEmpty(data[colNameToColNbr["DestQualityStatusCode"]]))
                  {
                     destQualityCode = data[colNameToColNbr["DestQualityStatusCode"]];
                  }
               }

               //Locations - source and destination storage location codes are mandatory
               string srcStorageLocationCode;
               if (colNameToColNbr.ContainsKey("SrcStorLocCode") && !string.IsNullOrEmpty(data[colNameToColNbr["SrcStorLocCode"]]))
               {
                  srcStorageLocationCode = data[colNameToColNbr["SrcStorLocCode"]];
                  // The location's own warehouse must equal the row's source warehouse code, so a
                  // row cannot move stock from a location outside the warehouse it names.
                  if (srcTordeniaWhsCode != instanceOseProvider.GetTordeniaWarehouseInfo(srcStorageLocationCode).TordeniaWarehouseCode)
                  {
                     throw new FensanixException(FensanixErrors.StorageLocationCanNotBeFoundInWarehouse(s_log, srcTordeniaWhsCode, srcStorageLocationCode));
                  }
               }
               else
               {
                  throw new FensanixException(FensanixErrors.LocationIsRequired(s_log, "Source location", "<new>", "TORDENIA_MVHE", null));
               }
               string destStorageLocationCode;
               if (colNameToColNbr.ContainsKey("DestStorLocCode") && !string.IsNullOrEmpty(data[colNameToColNbr["DestStorLocCode"]]))
               {
                  destStorageLocationCode = data[colNameToColNbr["DestStorLocCode"]];
                  // Same rule for the destination: the destination location must belong to
                  // ToTordeniaWhsCode.
                  if (destTordeniaWhsCode != instanceOseProvider.GetTordeniaWarehouseInfo(destStorageLocationCode).TordeniaWarehouseCode)
                  {
                     throw new FensanixException(FensanixErrors.StorageLocationCanNotBeFoundInWarehouse(s_log, destTordeniaWhsCode, destStorageLocationCode));
                  }
               }
               else
               {
                  throw new FensanixException(FensanixErrors.LocationIsRequired(s_log, "Destination location", "<new>", "TORDENIA_MVHE", null));
               }

               //quantity
               var quantity = Convert.ToDouble(data[colNameToColNbr["Quantity"]], CultureInfo.InvariantCulture);

               //it is possible that user decided to link serialNumbers to move instead of on the document level
               string serialNumber = null;
               if (colNameToColNbr.ContainsKey("SerialNumber") && !string.IsNullOrEmpty(data[colNameToColNbr["SerialNumber"]]))
               {
                  // A serial number on a row identifies one unit, so the row quantity must be
                  // exactly 1.
                  if (quantity != 1)
                  {
                     throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemCode, quantity, 1, null));
                  }

                  // if IUT before and after move are the same there is no change in tracking
                  if (srcTordeniaWhsCode == destTordeniaWhsCode || !instanceSerialNumberProvider.MoveNeedsSerialNumbers(srcTordeniaWhsCode, destTordeniaWhsCode))
                  {
                     throw new FensanixException(FensanixErrors.SerialNumbersCannotBeLinkedToMoveWhenNoSerialNumbersNeedToBeAsked(
                        s_log, srcTordeniaWhsCode, destTordeniaWhsCode));
                  }

                  serialNumber = data[colNameToColNbr["SerialNumber"]]; //we are goint to us this as it is not document level serial number !
               }

               //itri key
               int? itriKey = null;
               string batchNo = null; //CSV import from third party cannot provide TORDENIA PalletNb now, we have to let SerNb and ItriKey inventorize via BatchNo in SBO
               if (colNameToColNbr.ContainsKey("BatchNumber"))
               {
                  batchNo = data[colNameToColNbr["BatchNumber"]];
               }
               //check if batch number was provided for an item with batches
               if (itemInfo.HasBatchnumber && string.IsNullOrWhiteSpace(batchNo))
               {
                  throw new FensanixException(FensanixErrors.BatchNumberWasNotGivenForItem(s_log, itemInfo.ItemCode));
               }

               string lotNo = null;
               if (colNameToColNbr.ContainsKey("InternalBatchNumber"))
               {
                  lotNo = data[colNameToColNbr["InternalBatchNumber"]];
               }
               DateTime? expDate = null;
               // Only an eight-digit year, month, day value is accepted; any other text leaves
               // expDate null without an error.
               if (colNameToColNbr.ContainsKey("BestBeforeDate") &&
                   DateTime.TryParseExact(data[colNameToColNbr["BestBeforeDate"]], "yyyyMMdd",
                   null, DateTimeStyles.None, out var parsedDate))
               {
                  expDate = parsedDate;
               }
               // If any of batch, internal batch or best-before date is given, they must together
               // resolve to an existing transactional info key for this item, or the import fails.
               if (!string.IsNullOrEmpty(batchNo) || !string.IsNullOrEmpty(lotNo) || expDate != null)
               {
                  itriKey = instanceItriProvider.GetItemTransactionalInfoKey(itemCode, batchNo, lotNo, expDate);
                  if (itriKey == null)
                  {
                     throw new FensanixException(FensanixErrors.ItriNotFound(s_log, batchNo, lotNo, expDate, itemCode));
                  }
               }

               // no ItriKey nor specified batchnum, internal batchnum, best bef date and user wants to work with serial numbers
               if (itriKey == null && !string.IsNullOrEmpty(serialNumber))
               {
                  // A serial number without any transactional info key is refused for items
                  // tracked by batch, second batch or best-before date, because the move line
                  // could not say which stock the unit belongs to.
                  if (itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate)
                  {
                     throw new FensanixException(FensanixErrors.ItriShouldBeSetForItem(s_log, itemCode, "TORDENIA_SENU"));
                  }
               }

               //logistic units
               int? srcLuid = null;
               // A missing column or a value that is not an integer leaves the logistic unit key
               // null rather than failing.
               if (colNameToColNbr.ContainsKey("SrcLogUnitIdentKey") && int.TryParse(data[colNameToColNbr["SrcLogUnitIdentKey"]], out var parsedInt))
               {
                  srcLuid = parsedInt;
               }
               int? destLuid = null;
               if (colNameToColNbr.ContainsKey("DestLogUnitIdentKey") && int.TryParse(data[colNameToColNbr["DestLogUnitIdentKey"]], out var parsedInt2))
               {
                  destLuid = parsedInt2;
               }

               //weights
               double? quantityUom2 = null;
               if (colNameToColNbr.ContainsKey("QuantityUom2"))
               {
                  quantityUom2 = Convertor.ConvertToDoubleNullable(data[colNameToColNbr["QuantityUom2"]], CultureInfo.InvariantCulture);
               }
               if (itemInfo.IsCatchWeightItem)
               {
                  // Catch-weight items whose inventory transitions do not use UOM1 must carry an
                  // explicit second quantity; for UOM1 items it may be left out.
                  if (itemInfo.UomToUseForInventoryTransitions != TordeniaUomToUse.UOM1 && quantityUom2 == null)
                  {
                     throw new FensanixException(FensanixErrors.QuantityUom2ShouldBeSetForCatchWeightItem(s_log, itemCode, "TORDENIA_MVHE"));
                  }

                  if (quantityUom2 == null)
                  {
                     // When no weight was given, it is derived from the piece quantity and the
                     // item's settings.
                     quantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantity, itemInfo);
                  }
               }

               #endregion //Check data

               //create the move item
               var moveItemInfo = new MoveItemInfo();
               moveItemInfo.DestinationTordeniaWhsCode = destTordeniaWhsCode;
               moveItemInfo.SourceTordeniaWhsCode = srcTordeniaWhsCode;
               moveItemInfo.ItemCode = itemCode;
               moveItemInfo.ItemDescription = itemInfo.Description;
               if (!string.IsNullOrEmpty(srcQualityCode))
               {
                  moveItemInfo.SourceQualityStatusCode = srcQualityCode;
               }
               if (!string.IsNullOrEmpty(destQualityCode))
               {
                  moveItemInfo.DestinationQualityStatusCode = destQualityCode;
               }
               else
               {
                  // With no destination quality, the goods keep the source quality on arrival.
                  moveItemInfo.DestinationQualityStatusCode = moveItemInfo.SourceQualityStatusCode; //default is the source qual :-)
               }
               if (!string.IsNullOrEmpty(srcStorageLocationCode))
               {
                  moveItemInfo.SourceLocationCode = srcStorageLocationCode;
               }
               if (!string.IsNullOrEmpty(destStorageLocationCode))
               {
                  moveItemInfo.DestinationLocationCode = destStorageLocationCode;
               }
               
               moveItemInfo.SourceLogisticUnitIdentKey = srcLuid;
               moveItemInfo.DestinationLogisticUnitIdentKey = destLuid;
               moveItemInfo.Quantity += quantity;
               moveItemInfo.ItemTransactionalInfoKey = itriKey;
               // Quantity is always expressed in the inventory unit, one unit per UOM.
               moveItemInfo.QuantityPerUom = 1;
               moveItemInfo.Uom = itemInfo.InventoryUom;
               if (itemInfo.IsCatchWeightItem)
               {
                  moveItemInfo.QuantityUom2 = (moveItemInfo.QuantityUom2 ?? 0.0) + quantityUom2;
                  moveItemInfo.Uom2 = itemInfo.Uom2;
               }
               if (!string.IsNullOrEmpty(serialNumber))
               {
                  // This check runs after the item info is built, but the exception still aborts
                  // the whole import, because the info is not added yet and the scope is not
                  // completed.
                  if (!itemInfo.HasSerialNumber && !itemInfo.HasSAPSerialNumber)
                  {
                     throw new FensanixException(FensanixErrors.ItemDoesNotSupportSerialNumbers(s_log, itemCode));
                  }
                  else
                  {
                     moveItemInfo.ListOfSerialNumbers = new Collection<string>();
                     moveItemInfo.ListOfSerialNumbers.Add(serialNumber);
                  }
               }

               moveItemInfos.Add(moveItemInfo);
            }

            // One provider call per warehouse pair; a call may return several documents, or null,
            // which adds nothing.
            foreach (var whsCodesKey in whsCodesToMoveItemInfos.Keys)
            {
               var docRefs = instanceMoveByKeyProvider.MakeMoveFromMoveItemInfoList(whsCodesToMoveItemInfos[whsCodesKey]);
               if (docRefs != null)
               {
                  foreach (var docRef in docRefs)
                  {
                     result.Add(docRef); //add move doc ref to the ResultList
                  }
               }
            }

            // Reached only when every row passed its checks and every group produced its moves.
            scope.Complete();
         }

         return result;
      }

      /// <summary>
      /// Returns the line on mo whose item, qualities, logistic units, transactional info key and
      /// locations all match the arguments, so repeated calls for the same combination reuse one
      /// line.
      /// </summary>
      public TordeniaMoveLine GetMoveLine(TordeniaMoveProvider moProv, TordeniaMove mo, string itemCode, string srcQualityStatusCode, string destQualityStatusCode, int? itriKey, string srcLocationCode, string destLocationCode, int? srcLuid, int? destLuid)
      {
         //if such line already exists, return it
         foreach (var line in mo.Lines)
         {
            // Strings are compared exactly and case-sensitively, and a null nullable key matches
            // only another null, so a line with no logistic unit differs from one with a unit.
            if (line.ItemCode == itemCode &&
                line.SourceQualityStatusCode == srcQualityStatusCode &&
                line.DestinationQualityStatusCode == destQualityStatusCode &&
                line.SourceLogisticUnitIdentKey == srcLuid &&
                line.DestinationLogisticUnitIdentKey == destLuid &&
                line.ItemTransactionalInfoKey == itriKey &&
                line.SourceStorageLocationCode == srcLocationCode &&
                line.DestinationStorageLocationCode == destLocationCode
               )
            {
               // The first matching line wins; if several lines match, the later ones are never
               // returned.
               return line;
            }
         }

         //if not create it
         return moProv.GetNewAddedLine(mo);
      }
   }
}
