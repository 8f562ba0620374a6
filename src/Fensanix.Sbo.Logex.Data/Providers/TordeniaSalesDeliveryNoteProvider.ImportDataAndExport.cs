/*
 * Imports a sales delivery note from external data into the SBO database, and exports an existing
 * one to a file while tracking the export in an interface monitor record. ImportSalesDeliveryData
 * copies the header, picks the ship-to code by comparing the business partner's stored addresses
 * field by field, turns each imported sub-line into one document line, and adds the document.
 * Export makes three InvokeMethodInTransactionWithRetries calls that share one monitor object: the
 * first creates or reloads the monitor record, the second reads the document, writes the file and
 * records success or error, and the third saves or deletes the record. The order matters because
 * the later steps use the intfMon set by the first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Utilities;
using System.IO;
using System.Threading;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaSalesDeliveryNoteProvider : SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
    {
        /// <summary>
        /// Builds one delivery note from imported data and adds it, returning the new DocEntry.
        /// Throws FensanixException when no ship-to address of the business partner matches the
        /// imported one.
        /// </summary>
        public int ImportSalesDeliveryData(SboSalesDeliveryData salesDeliveryData)
        {
            // The XML business object is filled in memory: header fields here, ship-to code after
            // the address lookup, and document lines in the loop below. It is only added to the
            // database at the end of the method, so an exception thrown before that adds nothing.
            var salesDeliveryNote = new TordeniaXmlSalesDeliveryNote();
            var salesDeliveryNoteRow = salesDeliveryNote.GetNewAddedDocument();
            salesDeliveryNoteRow.CardCode = salesDeliveryData.CardCode;
            salesDeliveryNoteRow.Comments = salesDeliveryData.Comments;
            salesDeliveryNoteRow.DocDueDate = TordeniaXmlBOHelper.DateAsString(salesDeliveryData.DocDueDate);
            salesDeliveryNoteRow.NumAtCard = salesDeliveryData.NumAtCard;
            // Only header user fields with a non-null value are copied onto the row. Keys with a
            // null value are skipped and not written at all.
            foreach (var key in salesDeliveryData.UserFields.Keys)
            {
                if (salesDeliveryData.UserFields[key] != null)
                {
                    salesDeliveryNoteRow[key] = salesDeliveryData.UserFields[key];
                }
            }
            // ShipToCode is cleared first so that the IsNullOrEmpty check after the loop is true
            // only if no stored address matched.
            salesDeliveryNoteRow.ShipToCode = null;
            // Lists the partner's addresses of type "S". Each row is compared with the imported
            // ship-to address, and the first row that matches wins.
            var sqlString = SboCommands.GetQueryGetAddresses(salesDeliveryNoteRow.CardCode, "S", null, base.Connection.DbCultureInfo);
            using(var recordSet = SboRecordsetHelper.RunQuery(s_log, sqlString, base.Connection))
            {
                FensanixError lastError = null;
                while (!recordSet.EoF)
                {
                    // Fields are compared without regard to case, in the order Country, Street,
                    // City, ZipCode. Only the first field that differs makes the error for that
                    // row, and each row that does not match overwrites lastError. For example,
                    // with two rows where the first differs in City and the second in Country, the
                    // country error of the second row is the one thrown.
                    if (string.Compare(recordSet.GetTypedValue<string>("Country"), salesDeliveryData.ShipTo.CountryCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        lastError = FensanixErrors.IncorrectCountryImportedShipToAddressFoundForBP(null, salesDeliveryNoteRow.CardCode, recordSet.GetTypedValue<string>("Country"), salesDeliveryData.ShipTo.CountryCode);
                    }
                    else if (string.Compare(recordSet.GetTypedValue<string>("Street"), salesDeliveryData.ShipTo.Street, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        lastError = FensanixErrors.IncorrectStreetImportedShipToAddressFoundForBP(null, salesDeliveryNoteRow.CardCode, recordSet.GetTypedValue<string>("Street"), salesDeliveryData.ShipTo.Street);
                    }
                    else if (string.Compare(recordSet.GetTypedValue<string>("City"), salesDeliveryData.ShipTo.City, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        lastError = FensanixErrors.IncorrectCityImportedShipToAddressFoundForBP(null, salesDeliveryNoteRow.CardCode, recordSet.GetTypedValue<string>("City"), salesDeliveryData.ShipTo.City);
                    }
                    else if (string.Compare(recordSet.GetTypedValue<string>("ZipCode"), salesDeliveryData.ShipTo.PostalCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        lastError = FensanixErrors.IncorrectZipCodeImportedShipToAddressFoundForBP(null, salesDeliveryNoteRow.CardCode, recordSet.GetTypedValue<string>("ZipCode"), salesDeliveryData.ShipTo.PostalCode);
                    }
                    else
                    {
                        // All four fields match, so this address name becomes the ship-to code and
                        // the loop stops without moving further.
                        salesDeliveryNoteRow.ShipToCode = recordSet.GetTypedValue<string>("Address");
                        break;
                    }
                    recordSet.MoveNext();
                }
                if (string.IsNullOrEmpty(salesDeliveryNoteRow.ShipToCode))
                {
                    // lastError stays null when the query returned no rows, so a partner with no
                    // addresses gets the "no ship-to address" error instead of a field mismatch.
                    if (lastError == null)
                    {
                        throw new FensanixException(FensanixErrors.NoShipToAddressFoundForBP(TordeniaSalesDeliveryNoteProvider.s_log, salesDeliveryNoteRow.CardCode));
                    }
                    TordeniaSalesDeliveryNoteProvider.s_log.Error(lastError);
                    throw new FensanixException(lastError);
                }
            }
            foreach (var line in salesDeliveryData.Lines)
            {
                // These three dictionaries are created fresh (as null) for each imported line.
                // They are passed by ref to every sub-line of that line, so anything the helper
                // stores in them is shared only among the sub-lines of the same line.
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> quantityReasons = null;
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialNumberDetails = null;
                TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> sSCCPalletStructure = null;
                // BaseEntry starts as the imported document number. QuantityPerUom starts at 1.0,
                // which stays in place for base types other than sales order and sales invoice.
                DocumentLineInfo documentLineInfo = new DocumentLineInfo
                {
                    WarehouseCode = line.WarehouseCode,
                    ItemCode = line.ItemCode,
                    Uom = line.Uom,
                    Quantity = line.Quantity,
                    UnitPrice = line.UnitPrice,
                    BaseEntry = line.BaseDocNum,
                    BaseLine = line.BaseLine,
                    BaseType = (SboLinkDocumentType)line.BaseType,
                    QuantityPerUom = 1.0
                };
                // For a sales order base, the query looks up the base row by document number and
                // line. When found, it supplies units per measure and replaces BaseEntry with the
                // real DocEntry. When nothing is found, BaseEntry keeps the DocNum value.
                if (line.BaseType == (int)SboLinkDocumentType.SalesOrder)
                {
                    var quantityPerUomSql = BuildQuery.GetSalesOrderQuantityPerUom(line.BaseDocNum, line.BaseLine, base.Connection.DbCultureInfo);
                    var quantityPerUomRecordSet = SboRecordsetHelper.RunQuery(TordeniaSalesDeliveryNoteProvider.s_log, quantityPerUomSql, base.Connection);
                    if (!quantityPerUomRecordSet.EoF)
                    {
                        documentLineInfo.QuantityPerUom = quantityPerUomRecordSet.GetTypedValue<double>("NumPerMsr");
                        documentLineInfo.BaseEntry = quantityPerUomRecordSet.GetTypedValue<int>("DocEntry");
                    }
                    else
                    {
                        documentLineInfo.QuantityPerUom = 1.0;
                    }
                }
                else if (line.BaseType == (int)SboLinkDocumentType.SalesInvoice)
                {
                    var quantityPerUomSql = BuildQuery.GetSalesInvoiceQuantityPerUom(line.BaseDocNum, line.BaseLine, base.Connection.DbCultureInfo);
                    var quantityPerUomRecordSet = SboRecordsetHelper.RunQuery(TordeniaSalesDeliveryNoteProvider.s_log, quantityPerUomSql, base.Connection);
                    if (!quantityPerUomRecordSet.EoF)
                    {
                        documentLineInfo.QuantityPerUom = quantityPerUomRecordSet.GetTypedValue<double>("NumPerMsr");
                        documentLineInfo.BaseEntry = quantityPerUomRecordSet.GetTypedValue<int>("DocEntry");
                    }
                    else
                    {
                        documentLineInfo.QuantityPerUom = 1.0;
                    }               
                }
                // Only sub-lines create document lines. An imported line with an empty Lines
                // collection adds nothing to the document.
                if (line.Lines.Count > 0)
                {
                    // The key is captured before the sub-lines so that each pass can reset to it.
                    // This keeps one sub-line's SSCC result from reaching the next.
                    var initialLogUnitIdentKey = documentLineInfo.LogisticUnitIdentKey;
                    foreach (var item in line.Lines)
                    {
                        // documentLineInfo is reused across sub-lines. Quantity, batch numbers,
                        // best-before date, storage location, quality status and logistic unit
                        // are set again each pass, so a sub-line without them does not keep the
                        // previous sub-line's values.
                        documentLineInfo.Quantity = item.Quantity;
                        documentLineInfo.BatchNumber1 = item.BatchNumber;
                        documentLineInfo.BatchNumber2 = item.BatchNumber2;
                        documentLineInfo.BestBeforeDate = null;
                        if (item.ExpiryDate != null)
                        {
                            // An expiry date equal to the minimum DateTime (0001-01-01) is treated
                            // as no date, so BestBeforeDate stays null.
                            if (!item.ExpiryDate.Value.ToString("yyyyMMdd").Equals("00010101"))
                            {
                                documentLineInfo.BestBeforeDate = item.ExpiryDate;
                            }
                        }
                        documentLineInfo.StorageLocationCode = item.StorageLocationCode;
                        documentLineInfo.QualityStatusCode = item.QualityStatusCode;
                        documentLineInfo.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        // The logistic unit key is only set when the SSCC is found in the
                        // database; an unknown SSCC leaves the value it had before the sub-lines.
                        if (item.SSCC != null)
                        {
                            var sqlSSCCString = SboCommands.GetLuidbySSCC(item.SSCC, Connection.DbCultureInfo);
                            var recordSetSSCC = SboRecordsetHelper.RunQuery(s_log, sqlSSCCString, Connection);
                            if (!recordSetSSCC.EoF)
                            {
                                documentLineInfo.LogisticUnitIdentKey = recordSetSSCC.GetTypedValue<int>("LogUnitIdentKey");
                            }
                        }
                        // Each pass adds one row to the business object's document lines using the
                        // current documentLineInfo values. The new row is returned so that
                        // line-level user fields can be applied to it.
                        TordeniaBOMBODocumentLinesRow newLine = Utilities.DocumentInfoHelper.AddDocumentLineInfoToBOMBO(documentLineInfo, (int)salesDeliveryNote.BO.AdmInfo.Object, salesDeliveryNote.BO.Document_Lines, null, null, Connection, null, ref serialNumberDetails, ref quantityReasons, ref sSCCPalletStructure, true);
                        // The parent line's non-null user fields are copied onto every row made
                        // from its sub-lines, so three sub-lines get the same values three times.
                        foreach (var key in line.UserFields.Keys)
                        {
                            if (line.UserFields[key] != null)
                            {
                                newLine.UserFields[key] = line.UserFields[key];
                            }
                        }
                    }
                }
            }
            // The DocEntry of the added note is returned to the caller.
            var newSalesDeliveryNote = AddSalesDeliveryNote(salesDeliveryNote);
            return newSalesDeliveryNote.DocEntry;
        }

        /// <summary>
        /// Exports the delivery note with the given DocEntry. When intfLogDocEntry is null, a new
        /// monitor record is created. Otherwise the existing record is loaded and treated as a
        /// retry.
        /// </summary>
        public static void Export(int salesDeliveryDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);

            TordeniaInterfaceMonitor intfMon = null;

            // set initial values on Interfac. Monitor log
            conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
            {
                // A first run creates a monitor record with status New, direction Export, the
                // delivery note object type as its type code, and a link to the document. A retry
                // only loads the record and increases NumberOfRetries.
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = ((int)SAPbobsCOM.BoObjectTypes.oDeliveryNotes).ToString();
                    intfMon.LinkedDocEntry = salesDeliveryDocEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }
                return true;
            });

            // This stays true unless no exporter is available or the exporter returns false. The
            // last transaction reads it to decide between saving and deleting the monitor record.
            bool doExportDocument = true;

            // export the document and add info on Interface monitor log

            conn.InvokeMethodInTransactionWithRetries((connInDelegate, parameters) =>
            {
                try
                {
                    // The output folder comes from the config entry with key "IM_O_PTH". Its value
                    // is converted by the convertor named in that entry and then turned into a
                    // string.
                    var outputPathConfig = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    var outputPath = Convert.ToString(new TordeniaConvertorProvider(connInDelegate).GetConvertor(outputPathConfig.ConvertorCode).ConvertStringToObject(outputPathConfig.ConfigValue));

                    var docToExport = new SboSalesDeliveryData();
                    //get document data
                    var headerSQLString = BuildQuery.GetSboSalesDeliveryHeader(salesDeliveryDocEntry, connInDelegate.DbCultureInfo);
                    using (var headerRecordSet = SboRecordsetHelper.RunQuery(s_log, headerSQLString, connInDelegate))
                    {
                        // Header values are read from the current row of the header query. Street
                        // and street number are joined with a space and trimmed, so an empty
                        // number gives "Main" and not "Main ".
                        docToExport.DocEntry = headerRecordSet.GetTypedValue<int>("DocEntry");
                        docToExport.DocNum = headerRecordSet.GetTypedValue<int>("DocNum");
                        docToExport.CardCode = headerRecordSet.GetTypedValue<string>("CardCode");
                        docToExport.CardName = headerRecordSet.GetTypedValue<string>("CardName");
                        docToExport.NumAtCard = headerRecordSet.GetTypedValue<string>("NumAtCard");
                        docToExport.DocDueDate = headerRecordSet.GetTypedValue<DateTime>("DocDueDate");
                        docToExport.DocDate = headerRecordSet.GetTypedValue<DateTime>("DocDate");
                        docToExport.Comments = headerRecordSet.GetTypedValue<string>("Comments");
                        docToExport.FederalTaxID = headerRecordSet.GetTypedValue<string>("LicTradNum");
                        docToExport.GLN = headerRecordSet.GetTypedValue<string>("GlblLocNum");
                        docToExport.DocTotal = headerRecordSet.GetTypedValue<double>("DocTotal");
                        docToExport.VatSum = headerRecordSet.GetTypedValue<double>("VatSum");
                        docToExport.DiscSum = headerRecordSet.GetTypedValue<double>("DiscSum");
                        docToExport.DocCurrency = headerRecordSet.GetTypedValue<string>("DocCur");

                        docToExport.ShipTo.CardCode = docToExport.CardCode;
                        docToExport.ShipTo.CardName = headerRecordSet.GetTypedValue<string>("CardName");
                        docToExport.ShipTo.Street = string.Format("{0} {1}", headerRecordSet.GetTypedValue<string>("StreetS"), headerRecordSet.GetTypedValue<string>("StreetNoS")).Trim();
                        docToExport.ShipTo.PostalCode = headerRecordSet.GetTypedValue<string>("ZipCodeS");
                        docToExport.ShipTo.City = headerRecordSet.GetTypedValue<string>("CityS");
                        docToExport.ShipTo.CountryCode = headerRecordSet.GetTypedValue<string>("CountryS");
                        docToExport.ShipTo.GLN = headerRecordSet.GetTypedValue<string>("GlbLocNumS");

                        docToExport.BillTo.CardCode = docToExport.CardCode;
                        docToExport.BillTo.CardName = headerRecordSet.GetTypedValue<string>("CardName");
                        docToExport.BillTo.Street = string.Format("{0} {1}", headerRecordSet.GetTypedValue<string>("StreetB"), headerRecordSet.GetTypedValue<string>("StreetNoB")).Trim();
                        docToExport.BillTo.PostalCode = headerRecordSet.GetTypedValue<string>("ZipCodeB");
                        docToExport.BillTo.City = headerRecordSet.GetTypedValue<string>("CityB");
                        docToExport.BillTo.CountryCode = headerRecordSet.GetTypedValue<string>("CountryB");
                        docToExport.BillTo.GLN = headerRecordSet.GetTypedValue<string>("GlbLocNumB");

                        // Every header column whose name starts with "U_" is copied by name into
                        // UserFields. This covers user fields without listing them.
                        for (int idx = 0; idx < headerRecordSet.FieldCount; idx++)
                        {
                            var name = headerRecordSet.GetFieldName(idx);
                            if (name.StartsWith("U_"))
                            {
                                docToExport.UserFields.Add(name, headerRecordSet[idx]);
                            }
                        }
                    }
                    var linesSQLString = BuildQuery.GetSboSalesDeliveryLines(salesDeliveryDocEntry, connInDelegate.DbCultureInfo);
                    using (var linesRecordSet = SboRecordsetHelper.RunQuery(s_log, linesSQLString, connInDelegate))
                    {
                        // The names of the "U_" line columns are collected once from the result's
                        // field list, and only when there is at least one row. Each row's values
                        // are then read by those names.
                        if (!linesRecordSet.EoF)
                        {
                            var lineUserFieldNames = new List<string>();
                            for (int idx = 0; idx < linesRecordSet.FieldCount; idx++)
                            {
                                var name = linesRecordSet.GetFieldName(idx);
                                if (name.StartsWith("U_"))
                                {
                                    lineUserFieldNames.Add(name);
                                }
                            }
                            while (!linesRecordSet.EoF)
                            {
                                var exportLine = new SboSalesDeliveryLineData
                                {
                                    LineNr = linesRecordSet.GetTypedValue<int>("LineNum"),
                                    ItemCode = linesRecordSet.GetTypedValue<string>("ItemCode"),
                                    ItemDescr = linesRecordSet.GetTypedValue<string>("Dscription"),
                                    FreeText = linesRecordSet.GetTypedValue<string>("FreeTxt"),
                                    Quantity = linesRecordSet.GetTypedValue<double>("Quantity"),
                                    Uom = linesRecordSet.GetTypedValue<string>("UnitMsr"),
                                    UnitPrice = linesRecordSet.GetTypedValue<double>("Price"),
                                    VatPct = linesRecordSet.GetTypedValue<double>("VatPrcnt"),
                                    DiscPct = linesRecordSet.GetTypedValue<double>("DiscPrcnt"),
                                    LineTotal = linesRecordSet.GetTypedValue<double>("LineTotal"),
                                    LineVat = linesRecordSet.GetTypedValue<double>("LineVat"),
                                    PriceBeforeDiscount = linesRecordSet.GetTypedValue<double>("PriceBefDi"),
                                    WarehouseCode = linesRecordSet.GetTypedValue<string>("WhsCode"),
                                    BaseEntry = linesRecordSet.GetTypedValue<int>("BaseEntry"),
                                    BaseDocNum = linesRecordSet.GetTypedValue<int>("BaseDocNum"),
                                    BaseLine = linesRecordSet.GetTypedValue<int>("BaseLine"),
                                    BaseType = linesRecordSet.GetTypedValue<int>("BaseType"),
                                    BaseRef = linesRecordSet.GetTypedValue<string>("BaseRef")
                                };
                                // The sub-line rows for each delivery line are loaded by DocEntry
                                // and LineNum, then attached to that line in query order.
                                var tordeniaSQLString = BuildQuery.GetSboSalesDeliveryTordeniaLines(salesDeliveryDocEntry, exportLine.LineNr, connInDelegate.DbCultureInfo);
                                using (var tordeniaRecordSet = SboRecordsetHelper.RunQuery(s_log, tordeniaSQLString, connInDelegate))
                                {
                                    if (!tordeniaRecordSet.EoF)
                                    {
                                        while (!tordeniaRecordSet.EoF)
                                        {
                                            var tordeniaLine = new TordeniaDocumentLineData
                                            {
                                                Quantity = Math.Abs(tordeniaRecordSet.GetTypedValue<double>("Quantity")),
                                                QualityStatusCode = tordeniaRecordSet.GetTypedValue<string>("QualityStatusCode"),
                                                LUID = tordeniaRecordSet.GetTypedValue<int?>("LogUnitIdentKey"),
                                                SSCC = tordeniaRecordSet.GetTypedValue<string>("SSCC"),
                                                StorageLocationCode = tordeniaRecordSet.GetTypedValue<string>("StorLocCode"),
                                                BatchNumber = tordeniaRecordSet.GetTypedValue<string>("BatchNumber"),
                                                BatchNumber2 = tordeniaRecordSet.GetTypedValue<string>("InternalBatchNumber"),
                                                ExpiryDate = tordeniaRecordSet.GetTypedValue<DateTime?>("BestBeforeDate")
                                            };
                                            exportLine.Lines.Add(tordeniaLine);
                                            tordeniaRecordSet.MoveNext();
                                        }
                                    }
                                }
                                foreach (var name in lineUserFieldNames)
                                {
                                    exportLine.UserFields.Add(name, linesRecordSet[name]);
                                }
                                docToExport.Lines.Add(exportLine);
                                linesRecordSet.MoveNext();
                            }
                        }
                    }
                    var exporter = GetSboSalesDeliveryInterface(connInDelegate);
                    byte[] fileData = null;
                    string fileName = null;
                    // Nothing is written if no exporter is found or if Export returns false. In
                    // that case doExportDocument becomes false and the monitor record is deleted
                    // later.
                    if (exporter != null && exporter.Export(docToExport, out fileData, out fileName, connInDelegate))
                    {
                        // The first successful export stores the exporter's file name on the
                        // monitor. A retry reuses that stored name, so every attempt targets the
                        // same file.
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileName;
                        }
                        else
                        {
                            fileName = intfMon.FileName;
                        }
                        Directory.CreateDirectory(outputPath);
                        var fileLocation = Path.Combine(outputPath, fileName);
                        // An existing file is never overwritten. The bytes go to a ".tmp" file
                        // first and are then renamed, so the final name only appears once all
                        // bytes are written.
                        if (!File.Exists(fileLocation))
                        {
                            File.WriteAllBytes(fileLocation + ".tmp", fileData);
                            File.Move(fileLocation + ".tmp", fileLocation);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    // The status is set to Processed and a Processed line is added even when the
                    // file already existed and nothing was written.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    var successLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    successLine.CreateDateTime = DateTime.Now;
                    successLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // Any exception is logged and recorded as an Error line with its message.
                    // doExportDocument keeps its value, so when it is still true the record with
                    // the error is saved by the last transaction.
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    var errorLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    errorLine.CreateDateTime = DateTime.Now;
                    errorLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    errorLine.Message = ex.Message;
                }
                return true;
            });

            conn.InvokeMethodInTransactionWithRetries((connInDelegate, parameters) =>
            {
                // Saves the monitor changes made in the previous steps, or deletes the record when
                // there was nothing to export.
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });
        }
    }
}
