/*
 * Imports sales delivery files through a pluggable interface, and copies text lines from base
 * sales orders and return requests onto delivery documents. ImportSalesDelivery reads the folder
 * settings and gets the interface from GetSboSalesDeliveryInterface. For each file it then keeps
 * an interface monitor entry, runs the import in a retried transaction, moves the file to the
 * archive or error folder, and saves the monitor last. AddTextLinesToDeliveryDocument works either
 * on a delivery object or on XML row lists. It collects the base documents, uses
 * CollectSalesDocumentVisOrderMapping and CollectVisOrderMappingForDelivery to map base visual
 * order to delivery lines, and then anchors each base text line after the matching delivery line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Foundation.Diagnostics;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaSalesDeliveryNoteProvider: SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
    {
        #region Public methods

        /// <summary>
        /// This function reads an XML documents from the interface folder and based on that folder maps the fields
        /// to an SBO Document. 
        /// </summary>
        public void ImportSalesDelivery(int? intfLogDocEntry)
        {
            ISboSalesDeliveryInterface intf;
            string interfaceFolder;
            string errFolder;

            // Any exception that is not handled per file, such as a missing config entry or a
            // folder that can't be created, ends the whole run and is only logged. The method does
            // not throw to its caller.
            try
            {
                TordeniaDbConnection dbConn = this.Connection;
                TordeniaConfigProvider configProvider = new TordeniaConfigProvider(dbConn);
                TordeniaConfig folderConfigLine = configProvider.GetBO("IM_I_PTH");
                IConvertor convertor = (new TordeniaConvertorProvider(dbConn)).GetConvertor(folderConfigLine.ConvertorCode);
                interfaceFolder = Convert.ToString(convertor.ConvertStringToObject(folderConfigLine.ConfigValue));
                // The convertor taken from the first config entry's convertor code is reused for
                // the archive and error folder values.
                folderConfigLine = configProvider.GetBO("IM_I_A_P");
                string archFolder = Convert.ToString(convertor.ConvertStringToObject(folderConfigLine.ConfigValue));
                folderConfigLine = configProvider.GetBO("IM_I_E_P");
                errFolder = Convert.ToString(convertor.ConvertStringToObject(folderConfigLine.ConfigValue));
                // This is null when the extension type can't be resolved. The calls on intf below
                // then throw and end up in one of the catch blocks.
                intf = GetSboSalesDeliveryInterface(dbConn);

                // CreateDirectory does nothing when a folder already exists, so all three folders
                // exist before any file is listed or moved.
                Directory.CreateDirectory(interfaceFolder);
                Directory.CreateDirectory(archFolder);
                Directory.CreateDirectory(errFolder);

                // With a monitor DocEntry, the loop runs once with a fixed name, and fi is
                // replaced inside the first transaction by that monitor's file in the error
                // folder. Otherwise every file the interface lists in the interface folder is
                // processed.
                foreach (string fileFullName in intfLogDocEntry.HasValue ? new string[] { "REPROCESSING" } : intf.GetFiles(interfaceFolder))
                {
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(dbConn);
                    TordeniaInterfaceMonitor intfMon = null;
                    FileInfo fi = new FileInfo(fileFullName);
                    // The monitor entry is created or loaded before the import runs, so a failed
                    // import still has an entry to record its error on.
                    dbConn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                    {
                        if (intfLogDocEntry == null)
                        {
                            // A new file gets a monitor entry with status New and its file name. A
                            // later reprocessing call combines that name with the error folder to
                            // find the file again.
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = "15";
                            intfMon.FileName = fi.Name;
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            // Reprocessing loads the existing entry, reads the file from the error
                            // folder, where a failed run moves it, and counts one more retry. The
                            // retry count is only set in memory here and is saved by the final
                            // UpdateBO.
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            fi = new FileInfo(Path.Combine(errFolder, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }
                        return true;
                    });
                    // Records whether the document itself was created. A later failure while
                    // archiving the file then still leaves the status at Processed.
                    bool imported = false;
                    try
                    {
                        int? linkedDocEntry = null;
                        // The import runs in its own retried transaction, separate from the
                        // monitor work. linkedDocEntry is captured by the closure because the
                        // delegate returns only a bool.
                        base.Connection.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                        {
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            var connection = (SboConnection)connInDelegate;
                            linkedDocEntry = intf.ImportSalesDelivery(fi.FullName, connection);
                            return true;
                        });
                        imported = true;
                        // These monitor changes, and the added log line, are only made in memory
                        // here. The entry is written in the last transaction of the loop.
                        intfMon.LinkedDocEntry = linkedDocEntry;
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        newLine.CreateDateTime = DateTime.Now;
                        newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                        // File.Move throws if a file with that name is already in the archive
                        // folder. That failure goes to the catch below with imported still true.
                        string newfn = Path.Combine(archFolder, fi.Name);
                        if (File.Exists(fi.FullName))
                            File.Move(fi.FullName, newfn);
                        else
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                    }
                    catch (Exception exep)
                    {
                        s_log.Error("", exep);
                        try
                        {
                            // The status becomes Error only when the import itself failed. In
                            // either case a log line of type Error is added with the message from
                            // SboProvider.GetErrorMessage, and the file is moved to the error
                            // folder, where reprocessing looks for it.
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            newLine.CreateDateTime = DateTime.Now;
                            newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            newLine.Message = SboProvider.GetErrorMessage(exep);
                            string newfn = Path.Combine(errFolder, fi.Name);
                            if (File.Exists(fi.FullName))                            
                                File.Move(fi.FullName, newfn);                                                        
                            else
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                        catch (Exception exp)
                        {
                            // If moving to the error folder fails as well, a second Error line is
                            // added with this exception's message, and the file is not moved.
                            s_log.Error("", exp);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            newLine.CreateDateTime = DateTime.Now;
                            newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            newLine.Message = exp.Message;
                        }
                    }

                    // The monitor is saved last, on success and on failure. When a document was
                    // linked, its DocNum is looked up and stored too. If the query finds no row,
                    // LinkedDocNum keeps its previous value.
                    dbConn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                    {
                        if (intfMon.LinkedDocEntry.HasValue)
                        {
                            string query = SboCommands.GetQueryGetSalesDelivery(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);
                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate))
                            {
                                if (!rs.EoF)
                                {
                                    intfMon.LinkedDocNum = rs.GetTypedValue<int>("DocNum");
                                }
                            }
                        }
                        intfMonProv.UpdateBO(intfMon, false, false);
                        return true;
                    });
                }
            }
            catch (Exception exep)
            {
                s_log.Error("", exep);
            }
            
        }

        /// <summary>
        /// --CR324 Način branja referenčnih vrstic pri izdanicah
        /// </summary>
        /// <param name="delNote"></param>
        public void AddTextLinesToDocument(TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentLinesRow> delNoteLines, List<TordeniaBOMBODocumentSpecialLinesRow> delNoteSpecialLines)
        {
            // A null header is ignored, like in the overload that takes a delivery object. The
            // line lists are passed on as they are.
            if (delNote != null)
            {
                AddTextLinesToDeliveryDocument(null, delNote, delNoteLines, delNoteSpecialLines);
            }
        }
        /// <summary>
        /// Metoda zapolni tekstovne vrstice na izdanici prodaje.
        /// Pri tem se tekstovne vrstice samo dodajo na koncu seznama tekstovnih vrstic (XML interface) oz. zraven osnovnih vrstic (SBO interface),
        /// saj so tekstovne vrstice na bazi (SBO) oz. SBO (FILE) entitetah ločene in ni pomembno vrstni red osnovnih in tekstovnih vrstic.
        /// Vendar pri branju morajo biti ustrezno vnesene, tj. vezane na ustrezno osnovno vrstico.
        /// </summary>
        /// <param name="tordeniaDeliveryNote">
        /// if != null -> SBO interface
        /// if == null -> XML interface
        /// </param>
        /// <param name="delNote"></param>
        /// <param name="delNoteLines"></param>
        /// <param name="delNoteSpecialLines"></param>
        public void AddTextLinesToDeliveryDocument(TordeniaSalesDeliveryNote tordeniaDeliveryNote, TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentLinesRow> delNoteLines, List<TordeniaBOMBODocumentSpecialLinesRow> delNoteSpecialLines)
        {
            // Base entries are collected without duplicates, one list for sales orders and one for
            // return requests, because each list is queried with its own object type. A line whose
            // base is neither type adds nothing.
            Collection<int> listOfBaseSalesOrdersDocEntries = new Collection<int>();
            Collection<int> listOfBaseReturnRequestDocEntries = new Collection<int>();

            bool isSboInterface = tordeniaDeliveryNote != null;

            if (isSboInterface)
            {
                foreach (TordeniaSalesDeliveryNoteLine delNoteLine in tordeniaDeliveryNote.Lines)
                {
                    if (delNoteLine.BaseType == SboLinkDocumentType.SalesOrder && !listOfBaseSalesOrdersDocEntries.Contains(delNoteLine.BaseEntry))
                    {
                        listOfBaseSalesOrdersDocEntries.Add(delNoteLine.BaseEntry);
                    }
                    else if (delNoteLine.BaseType == SboLinkDocumentType.SalesReturnRequest &&
                             !listOfBaseReturnRequestDocEntries.Contains(delNoteLine.BaseEntry))
                    {
                        listOfBaseReturnRequestDocEntries.Add(delNoteLine.BaseEntry);
                    }
                }
            }
            else
            {
                foreach (TordeniaBOMBODocumentLinesRow delNoteLine in delNoteLines)
                {
                    // The XML rows' fields are cast to int, so BaseType is compared with the
                    // enum's int value.
                    if (delNoteLine.BaseType == (int)SboLinkDocumentType.SalesOrder && !listOfBaseSalesOrdersDocEntries.Contains((int)delNoteLine.BaseEntry))
                    {
                        listOfBaseSalesOrdersDocEntries.Add((int)delNoteLine.BaseEntry);
                    }
                    else if (delNoteLine.BaseType == (int)SboLinkDocumentType.SalesReturnRequest &&
                             !listOfBaseReturnRequestDocEntries.Contains((int)delNoteLine.BaseEntry))
                    {
                        listOfBaseReturnRequestDocEntries.Add((int)delNoteLine.BaseEntry);
                    }
                }
            }

            // When the delivery has no sales order or return request base, no query runs and no
            // text line is added.
            if (listOfBaseSalesOrdersDocEntries.Count > 0 || listOfBaseReturnRequestDocEntries.Count > 0)
            {   //mapiranje nad bazo: [BaseDocEntry][BaseLineNum] = visOrder
                // The key includes the object type, so that an order and a return request with the
                // same DocEntry stay apart. Example: order 120 with LineNum 3 at VisOrder 1 gives
                // an inner entry 3 -> 1 under (order type, 120).
                TordeniaDictionary<(int objectType, int docEntry), TordeniaDictionary<int, int>> baseDocLineNumToVisByDoc =
                    new TordeniaDictionary<(int objectType, int docEntry), TordeniaDictionary<int, int>>();

                if (listOfBaseSalesOrdersDocEntries.Count > 0)
                {
                    CollectSalesDocumentVisOrderMapping(baseDocLineNumToVisByDoc, listOfBaseSalesOrdersDocEntries,
                        SboObjectType.SalesOrder, base.Connection.DbTool);
                }

                if (listOfBaseReturnRequestDocEntries.Count > 0)
                {
                    CollectSalesDocumentVisOrderMapping(baseDocLineNumToVisByDoc, listOfBaseReturnRequestDocEntries,
                        SboObjectType.SalesReturnRequest, base.Connection.DbTool);
                }

                // For each base document, the first map sends a base VisOrder to the number of the
                // delivery line copied from it. The second map holds every base VisOrder that has
                // a copied line, and decides which text lines are carried over.
                TordeniaDictionary<(int objectType, int docEntry), SortedList<int, int>> baseDocVisToDeliveryVisByDoc =
                    new TordeniaDictionary<(int objectType, int docEntry), SortedList<int, int>>();
                TordeniaDictionary<(int objectType, int docEntry), SortedSet<int>> copiedBaseDocVisByDoc =
                    new TordeniaDictionary<(int objectType, int docEntry), SortedSet<int>>();

                if (isSboInterface)
                {   //[BaseDocEntry][BaseLineNum]
                    foreach (TordeniaSalesDeliveryNoteLine delNoteLine in tordeniaDeliveryNote.Lines)
                    {
                        CollectVisOrderMappingForDelivery(baseDocLineNumToVisByDoc, baseDocVisToDeliveryVisByDoc, copiedBaseDocVisByDoc,
                            delNoteLine.BaseEntry, (int)delNoteLine.BaseType, delNoteLine.BaseLine, delNoteLine.LineNum);
                    }
                }
                else
                {   //[BaseDocEntry][BaseLineNum]
                    foreach (TordeniaBOMBODocumentLinesRow delNoteLine in delNoteLines)
                    {
                        CollectVisOrderMappingForDelivery(baseDocLineNumToVisByDoc, baseDocVisToDeliveryVisByDoc, copiedBaseDocVisByDoc,
                            (int)delNoteLine.BaseEntry, (int)delNoteLine.BaseType, (int)delNoteLine.BaseLine, (int)delNoteLine.LineNum);
                    }
                }

                {
                    //v primeru da se kopira tekst z naročila je potrebno da se tekst kopira v kreirano izdajnico
                    string query = SboCommands.GetQueryGetTextLinesFromSalesDocument(
                        listOfBaseSalesOrdersDocEntries, listOfBaseReturnRequestDocEntries, base.Connection.DbTool);
                    // One query returns the text lines of all collected base documents of both
                    // types. Each row gives its document, object type, the base position it
                    // follows, and the text.
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
                    {
                        while (!rs.EoF)
                        {
                            int baseDocEntry = rs.GetTypedValue<int>("DocEntry");
                            (int objectType, int docEntry) baseDocKey = (objectType: int.Parse(rs.GetTypedValue<string>("ObjType")), baseDocEntry);

                            // Text from a base document that no delivery line came from is
                            // skipped. Both per-document maps are created together, so passing
                            // this check means the lookup below also finds its key.
                            if (!copiedBaseDocVisByDoc.ContainsKey(baseDocKey))
                            {
                                rs.MoveNext();
                                continue;
                            }

                            int afterLineNum = rs.GetTypedValue<int>("AftLineNum");
                            string lineText = rs.GetTypedValue<string>("LineText");

                            var visToAdd = copiedBaseDocVisByDoc[baseDocKey];
                            var baseDocVisToDeliveryVisInDoc = baseDocVisToDeliveryVisByDoc[baseDocKey];

                            // A text line is kept when it sits before all base lines (AftLineNum
                            // below zero) or after a base line that was delivered. Example: copied
                            // VisOrders {0, 2}; text after 1 is dropped and text after 2 is kept.
                            if (!(afterLineNum < 0 || visToAdd.Contains(afterLineNum)))
                            {
                                rs.MoveNext();
                                continue;
                            }

                            int deliveryLineVis;
                            if (afterLineNum < 0)
                            {
                                // Text at the top of the base document goes to the top of the
                                // delivery.
                                deliveryLineVis = -1;
                            }
                            else
                            {
                                deliveryLineVis = baseDocVisToDeliveryVisInDoc[afterLineNum];
                            }

                            if (isSboInterface)
                            {
                                // On the object path, a Text special line is added to the delivery
                                // document object.
                                SboDocumentSpecialLine newSpecialLine = GetNewAddedDocumentSpecialLine(tordeniaDeliveryNote);
                                newSpecialLine.AfterLineNumber = deliveryLineVis;
                                newSpecialLine.LineText = lineText;
                                newSpecialLine.LineType = SboDocumentSpecialLineType.Text;
                            }
                            else
                            {
                                // On the XML path, LineNum is the list's count before the add, so
                                // rows appended to an empty list are numbered 0, 1, 2 in order.
                                // LineType holds the SAP enum name as text.
                                delNoteSpecialLines.Add(new TordeniaBOMBODocumentSpecialLinesRow()
                                {
                                    AfterLineNumber = deliveryLineVis,
                                    LineNum = delNoteSpecialLines.Count,
                                    LineText = lineText,
                                    LineType = SAPbobsCOM.BoDocSpecialLineType.dst_Text.ToString()
                                });
                            }

                            rs.MoveNext();
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Records one delivery line's link to its base line. It looks up the base line's VisOrder,
        /// creates both per-document maps on first use, keeps the first delivery line number for
        /// each VisOrder, and marks that VisOrder as copied.
        /// </summary>
        private void CollectVisOrderMappingForDelivery(TordeniaDictionary<(int objectType, int docEntry), TordeniaDictionary<int, int>> baseDocLineNumToVisByDoc,
            TordeniaDictionary<(int objectType, int docEntry), SortedList<int, int>> baseDocVisToDeliveryVisByDoc,
            TordeniaDictionary<(int objectType, int docEntry), SortedSet<int>> copiedBaseDocVisByDoc,
            int baseDocEntry, int baseDocType, int baseLineNum, int deliveryVis)
        {
            // Lines without a base document (BaseEntry 0 or less) add nothing.
            if (baseDocEntry > 0)
            {
                var baseDocKey = (objectType: baseDocType, docEntry: baseDocEntry);

                // The base document and line must already be in the map filled by
                // CollectSalesDocumentVisOrderMapping. There is no fallback here.
                int baseVisNum = baseDocLineNumToVisByDoc[baseDocKey][baseLineNum];

                if (!baseDocVisToDeliveryVisByDoc.TryGetValue(baseDocKey, out var baseDocVisToDeliveryVisMapping))
                {
                    baseDocVisToDeliveryVisMapping = new SortedList<int, int>();
                    baseDocVisToDeliveryVisByDoc.Add(baseDocKey, baseDocVisToDeliveryVisMapping);
                }

                if (!copiedBaseDocVisByDoc.TryGetValue(baseDocKey, out var copiedBaseDocVisSet))
                {
                    copiedBaseDocVisSet = new SortedSet<int>();
                    copiedBaseDocVisByDoc.Add(baseDocKey, copiedBaseDocVisSet);
                }

                // When several delivery lines come from one base line, text is anchored after the
                // first of them that is passed in.
                if (!baseDocVisToDeliveryVisMapping.ContainsKey(baseVisNum))
                {
                    baseDocVisToDeliveryVisMapping.Add(baseVisNum, deliveryVis);
                }

                copiedBaseDocVisSet.Add(baseVisNum);
            }
        }

        /// <summary>
        /// Fills the LineNum-to-VisOrder map for all given documents of one object type with one
        /// query. A repeated LineNum for the same document overwrites the earlier value.
        /// </summary>
        private void CollectSalesDocumentVisOrderMapping(
            TordeniaDictionary<(int objectType, int docEntry), TordeniaDictionary<int, int>> baseDocLineNumToVisOrderByDoc,
            Collection<int> listOfDocEntries, SboObjectType objectType, DbTool dbTool)
        {
            string query = SboCommands.GetQueryGetSalesDocumentLinesDocEntryVisOrderLineNumByDocEntries(
                listOfDocEntries, objectType, dbTool);
            
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
            {
                while (!rs.EoF)
                {
                    int docEntry = rs.GetTypedValue<int>("DocEntry");
                    // ObjType is read as text and parsed into the int part of the key. A
                    // non-numeric value makes int.Parse throw.
                    int objType = int.Parse(rs.GetTypedValue<string>("ObjType"));

                    int lineNum = rs.GetTypedValue<int>("LineNum");
                    int visOrder = rs.GetTypedValue<int>("VisOrder");

                    var objectKey = (objectType: objType, docEntry: docEntry);
                    if (!baseDocLineNumToVisOrderByDoc.TryGetValue(objectKey, out var lineNumVisMapping))
                    {
                        lineNumVisMapping = new TordeniaDictionary<int, int>();
                        baseDocLineNumToVisOrderByDoc.Add(objectKey, lineNumVisMapping);
                    }

                    lineNumVisMapping[lineNum] = visOrder;
                    rs.MoveNext();
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Adds the delivery from its XML head and lines through AddBOXml, using the delivery-note
        /// object type name. It returns a DocumentRef whose type is that enum's numeric value as
        /// text.
        /// </summary>
        protected DocumentRef AddSalesDeliveryNote(TordeniaXmlSalesDeliveryNote salesDeliveryNote)
        {
            int docEntry = Convert.ToInt32(AddBOXml(salesDeliveryNote.BO.Head, salesDeliveryNote.BO.Document_Lines, (SAPbobsCOM.BoObjectTypes.oDeliveryNotes).ToString(), salesDeliveryNote.Serialize));
            return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oDeliveryNotes).ToString(), docEntry);
        }

        #endregion
    }
}
