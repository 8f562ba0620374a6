/*
 * Turns locked inventory rows into sales delivery notes, one note for each run of consecutive rows
 * that share a sales order BaseEntry. Each row becomes a document line based on that order line
 * and is added to the current note through DocumentInfoHelper. When BaseEntry changes, the
 * finished note is saved with AddBO and a new note starts with the customer of the new row. The
 * caller gets the created delivery references, or null when there are no rows.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System;

namespace Fensanix.Sbo.Logex.RennoVio.Providers
{
    public class KFSalesDeliveryNoteProvider
    {
        private TordeniaDbConnection m_connection;
        public TordeniaDbConnection Connection
        {
            get { return m_connection; }
            set
            {
                m_connection = value;
            }
        }

        public KFSalesDeliveryNoteProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Rows must be grouped by BaseEntry. Entries 10, 10, 12 give two notes: the first, with
        /// two lines, is added when 12 is reached, and the second is added after the loop. Entries
        /// 10, 12, 10 give three notes.
        /// </summary>
        public List<DocumentRef> AddSalesNoteDeliveryForSalesOrderLines(DataSet lockedItems)
        {
            TordeniaSalesDeliveryNoteProvider tordeniaSalesNoteDeliveryProvider = new TordeniaSalesDeliveryNoteProvider(Connection);
            TordeniaInventoryLockingDetailProvider tordeniaInventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(Connection);

            List<DocumentRef> docRefList = new List<DocumentRef>();

            // Only the first table is read; a null data set, no tables or no rows return null
            // rather than an empty list.
            if (lockedItems != null && lockedItems.Tables.Count > 0 && lockedItems.Tables[0].Rows.Count > 0)
            {
                // A null baseEntry means no note has been started yet.
                int? baseEntry = null;
                TordeniaSalesDeliveryNote currentObject = null;
                TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> currentDocLinesForLyophilization = null;
                try
                {
                    foreach (DataRow row in lockedItems.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull BaseEntry, which ends the loop
                        // without saving the note in progress.
                        int documentEntry = Convert.ToInt32(row["BaseEntry"]);

                        if (baseEntry == null || baseEntry != documentEntry)
                        {
                            if(currentObject != null)
                            {
                                // AddBO's result is converted to an int to build the SalesDelivery
                                // reference; each save gets a new empty item info dictionary.
                                docRefList.Add(new DocumentRef(SboObjectType.SalesDelivery, Convert.ToInt32(tordeniaSalesNoteDeliveryProvider.AddBO(currentObject, new TordeniaDictionary<string,TordeniaItemInfo>()))));
                            }
                            currentObject = tordeniaSalesNoteDeliveryProvider.GetNewBO();
                            // Customer code and name are read from the current row, so each note
                            // gets its own order's customer.
                            currentObject.CardCode = row["CardCode"] as string;
                            currentObject.CardName = row["CardName"] as string;

                            baseEntry = documentEntry;
                            // Reset for each new note so grouped lines from the previous note do
                            // not carry over, and kept by reference across the rows of one note.
                            currentDocLinesForLyophilization = null;
                        }

                        // Both start as null for every row and are only passed by reference to
                        // DocumentInfoHelper.
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> currentSourceWhsInfo = null;
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> currentSourceReasonInfo = null;

                        DocumentLineInfo docLine = new DocumentLineInfo();
                        docLine.BaseType = SboLinkDocumentType.SalesOrder;
                        docLine.BaseEntry = baseEntry;
                        docLine.BaseLine = Convert.ToInt32(row["BaseLine"]);
                        docLine.ItemCode = row["ItemCode"] as string;
                        docLine.ItemDescription = row["ItemName"] as string;
                        docLine.LogisticUnitIdentKey = Convert.ToInt32(row["LogUnitIdentKey"]);
                        docLine.SSCC = row["SSCC"] as string;
                        docLine.QualityStatusCode = row["QualityStatusCode"] as string;
                        docLine.StorageLocationCode = row["StorLocCode"] as string;
                        docLine.WarehouseCode = row["SboWhsCode"] as string;
                        docLine.BatchNumber1 = row["BatchNumber"] as string;
                        docLine.BatchNumber2 = row["InternalBatchNumber"] as string;
                        // A DBNull or non-date cell leaves BestBeforeDate unset instead of
                        // converting it.
                        if (row["BestBeforeDate"] is DateTime)
                        {
                            docLine.BestBeforeDate = Convertor.ConvertToDateTimeNullable(row["BestBeforeDate"]);
                        }
                        docLine.Quantity = Convert.ToDouble(row["Quantity"]);
                        docLine.Uom = row["InvntryUom"] as string;
                        docLine.QuantityPerUom = Convert.ToDouble(row["NumInSale"]);

                        // Converts stock quantity to sales units: 24 with NumInSale 12 gives 2. A
                        // NumInSale of 0 gives infinity or NaN under double division rather than
                        // an exception.
                        docLine.Quantity = docLine.Quantity / docLine.QuantityPerUom;

                        // Second unit of measure is copied only when U_TORDENIA_ICAW is "Y".
                        if ((row["U_TORDENIA_ICAW"] as string) == "Y")
                        {
                            docLine.QuantityUom2 = Convertor.ConvertToDoubleNullable(row["QuantityUom2"]);
                            docLine.Uom2 = row["U_TORDENIA_UOM2"] as string;
                        }

                        DocumentInfoHelper.AddDocumentLineInfoToBO<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>(docLine, currentObject,
                             tordeniaSalesNoteDeliveryProvider, null, ref currentSourceWhsInfo, ref currentSourceReasonInfo,
                             ref currentDocLinesForLyophilization);

                    }

                    // No BaseEntry change follows the last group, so its note is saved here.
                    if (currentObject != null)
                    {
                        docRefList.Add(new DocumentRef(SboObjectType.SalesDelivery, Convert.ToInt32(tordeniaSalesNoteDeliveryProvider.AddBO(currentObject, new TordeniaDictionary<string,TordeniaItemInfo>()))));
                    }
                }
                finally
                {
                    // Disposes the note still held when the method exits, whether it ends normally
                    // or because AddBO or a row conversion threw.
                    if (currentObject != null)
                    {
                        currentObject.Dispose();
                    }
                }
                return docRefList;
            }

            return null;
        }
    }
}
