/*
 * Exports the item master data to an XML file and otherwise refuses item work.
 * ExportItemMasterData runs the export query inside a transaction scope and turns each returned
 * row into one Item element. It serialises the finished document to UTF-8 bytes in memory and
 * passes them, with a timestamped file name, to the caller's FileCompleteDelegate before
 * completing the scope. An empty result set produces no file and returns false. Import and file
 * listing are not supported and throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Transactions;
using System.Xml;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    public class SboItemMasterDataInterface : ISboItemMasterDataInterface
    {
        public static class IDs
        {
            public const string ExtCode = "DIMINT";
        }

        #region ISboItemMasterDataInterface Members

        /// <summary>
        /// Returns false when the query yields no rows and true after one file has been built and
        /// handed to fileCompleteDelegate. Any exception is logged and rethrown. No file is written
        /// to disk here; the delegate receives the name and bytes.
        /// </summary>
        public bool ExportItemMasterData(IDictionary<string, TordeniaParameterValue> interfacingParameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
        {
            // Captured once before the query runs, so the file name reflects when the export
            // started rather than when the XML was finished.
            DateTime now = DateTime.Now;

            // The scope is completed on the empty path and after a successful export. When an
            // exception is rethrown, disposal happens without Complete, so the ambient transaction
            // rolls back.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                try
                {
                    XmlDocument doc = null;

                    string query = SboCommands.GetItemMasterDataToExport(conn.DbTool);
                    using (ISboRecordset recSet = SboRecordsetHelper.RunQuery(s_log, query, conn, null))
                    {
                        // Nothing to export: the scope is still completed, the delegate is never
                        // called and the caller gets false.
                        if (recSet.EoF)
                        {
                            scope.Complete();
                            return false;
                        }

                        // Produces OITM_ followed by a 17-digit timestamp (year through
                        // milliseconds) and .XML, then passes it through MakeValidFileName.
                        string fileName = StringHelper.MakeValidFileName(string.Format("OITM_{0:yyyyMMddHHmmssfff}.XML", now));

                        //prepare xml document
                        doc = new XmlDocument();
                        XmlElement rootElement = doc.CreateElement("Items");
                        doc.AppendChild(rootElement);

                        // One Item element is appended per row, in the order the query returns
                        // them. Each Item gets the same eleven child elements in a fixed sequence.
                        while (!recSet.EoF)
                        {
                            XmlElement element = doc.CreateElement("Item");
                            rootElement.AppendChild(element);

                            XmlElement node = doc.CreateElement("ItemNumber");
                            element.AppendChild(node);
                            // Column names must match the ones returned by
                            // GetItemMasterDataToExport. The U_TORDENIA_ columns are user-defined
                            // fields on the item table.
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("ItemCode")));

                            node = doc.CreateElement("Description");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("ItemName")));

                            node = doc.CreateElement("ItemGroup");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("ItmsGrpNam")));

                            node = doc.CreateElement("Barcode");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("CodeBars")));

                            node = doc.CreateElement("InventoryItem");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("InvntItem")));

                            node = doc.CreateElement("SalesItem");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("SellItem")));

                            node = doc.CreateElement("PurchaseItem");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("PrchseItem")));

                            node = doc.CreateElement("ManageItemByBatches");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("ManBtchNum")));

                            node = doc.CreateElement("ManageItemBySerialNumbers");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("ManSerNum")));

                            node = doc.CreateElement("HasBestBeforeDate");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("U_TORDENIA_HBBD")));

                            node = doc.CreateElement("HasSecondBatchNumber");
                            element.AppendChild(node);
                            node.AppendChild(doc.CreateTextNode(recSet.GetTypedValue<string>("U_TORDENIA_HBN2")));

                            // Advancing the recordset is what ends the loop; without it EoF never
                            // becomes true.
                            recSet.MoveNext();
                        }

                        if (fileName != null)
                        {
                            //save xml document 
                            using (MemoryStream ms = new MemoryStream(16384))
                            {
                                // Flush before ToArray makes sure buffered output reaches the
                                // MemoryStream. Encoding.UTF8 also writes a byte-order mark at the
                                // start of the bytes.
                                using (XmlTextWriter xw = new XmlTextWriter(ms, System.Text.Encoding.UTF8))
                                {
                                    doc.Save(xw);
                                    xw.Flush();

                                    // Called inside the transaction scope and before Complete. If
                                    // the delegate throws, the catch below logs and rethrows, and
                                    // the transaction rolls back. The third argument is always
                                    // null here.
                                    fileCompleteDelegate(fileName, ms.ToArray(), null);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logged with an empty message. The bare throw keeps the original stack trace
                    // for the caller.
                    s_log.Error("", ex);
                    throw;
                }

                scope.Complete();
            }

            return true;
        }

        /// <summary>
        /// This interface only exports item data, so importing always fails with
        /// NotSupportedException.
        /// </summary>
        public void ImportItemMasterData(string filePath, SboConnection conn)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// There are no input files to list for an export-only interface.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Fields and Constants 
        /// <summary>
        /// Logger keyed to the declaring type, shared by all instances and used only in the
        /// export's catch block.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion // Fields and Constants 
    }
}
