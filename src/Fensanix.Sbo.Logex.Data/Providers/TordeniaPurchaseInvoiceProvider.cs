/*
 * Moves purchase invoices between the ERP database and files through an interfacing extension. On
 * import, each file in a configured folder, or one earlier failed entry, is handed to the
 * extension, and the file is moved to an archive or error folder. On export, an invoice's header
 * and lines are read into a data object, the extension turns it into file bytes, and these are
 * written to an output folder. Every run keeps an interface monitor entry: status, retry count,
 * log lines and linked document. The entry is created and saved in separate transactions around
 * the work. The extension type is resolved once per process and shared by all instances.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// Provider for purchase invoices with the data types declared here. It adds interface import
	/// and export on top of the generic base provider. The nested BuildQuery class supplies the SQL
	/// text these methods run.
	/// </summary>
	public class TordeniaPurchaseInvoiceProvider : SboPurchaseInvoiceProvider<TordeniaPurchaseInvoice, TordeniaPurchaseInvoiceLine>
	{
		/// <summary>
		/// Logger for all instances. It also serves as the lock object when the extension type is
		/// first resolved.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Extension type resolved from configuration. It is static, so after one successful lookup
		/// every instance and thread reuses it. It stays null until a lookup succeeds.
		/// </summary>
		private static Type s_sboPurchaseInvoiceInterface;
		public TordeniaPurchaseInvoiceProvider()
		{
		}
		public TordeniaPurchaseInvoiceProvider(TordeniaDbConnection conn)
		{
			// Every member that uses base.Connection relies on this value, so an instance made
			// with the parameterless constructor needs Connection set before use.
			Connection = conn;
		}
		/// <summary>
		/// Adds the purchase invoice.
		/// </summary>
		/// <param name="bo">The bo.</param>
		public override string AddBO(TordeniaPurchaseInvoice bo)
		{
			// Before the base add runs, the document series can be set from the document's
			// extended object code and an item code. The item code starts as the first line's code
			// and is then passed through GetFirstNonLogisticCarrierItemCode with the
			// logistic-carrier check. The invoice needs at least one line, or Lines[0] throws.
			TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(Connection);
			TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
			string docObjectCodeEx = bo.DocObjectCodeEx;
			string itemCode = bo.Lines[0].ItemCode;
			itemCode = GetFirstNonLogisticCarrierItemCode(bo, new Func<string, bool>(itemAllConnectionsProvider.IsLogisticCarrier), itemCode);
			// The series lookup takes the object code and the chosen item code. The base AddBO
			// sees the document after this step.
			SetDocumentSeriesIfNeeded(bo, new Func<string, string, int?>(generalProvider.GetDocumentSeries), docObjectCodeEx, itemCode);
			return base.AddBO(bo);
		}

		/// <summary>
		/// Adds the purchase invoice.
		/// </summary>
		/// <param name="purchaseInvoice">The purchase invoice.</param>
		private DocumentRef AddPurchaseInvoice(TordeniaXmlPurchaseInvoice purchaseInvoice)
		{
			// Adds the XML-built document through AddBOXml, passing the object type's name and the
			// serializer as a delegate. The returned key is converted to the new DocEntry. The
			// returned reference carries the object type as its numeric value in text.
			int docEntry = Convert.ToInt32(AddBOXml(purchaseInvoice.BO.Head, purchaseInvoice.BO.Document_Lines, SAPbobsCOM.BoObjectTypes.oPurchaseInvoices.ToString(), new Func<string>(purchaseInvoice.Serialize)));
			return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oPurchaseInvoices).ToString(), docEntry);
		}
		/// <summary>
		/// Gets the sbo purchase invoice interface.
		/// </summary>
		private static ISboPurchaseInvoiceInterface GetSboPurchaseInvoiceInterface(TordeniaDbConnection conn)
		{
			// Double-checked lazy resolution. The outer test skips the lock once the type is
			// known, and the inner test stops a second thread from resolving it again. The type
			// name comes from the extension named by the property looked up with the key shown.
			// When the extension is missing or its type cannot be found, an error is logged and
			// the field stays null, so the next call tries again.
			if (s_sboPurchaseInvoiceInterface == null)
			{
				lock (s_log)
				{
					if (s_sboPurchaseInvoiceInterface == null)
					{
						TordeniaProperty property = new TordeniaPropertyProvider(conn).GetBO("ISBOPINV");
						using (TordeniaExtension extension = new TordeniaExtensionProvider(conn).GetBO(property.ExtensionCode))
						{
							if (extension != null)
							{
								string type = extension.Type;
								s_sboPurchaseInvoiceInterface = TypeResolver.GetType(type, false);
								if (s_sboPurchaseInvoiceInterface == null)
								{
									s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", new object[]
									{
										type
									});
								}
							}
							else
							{
								s_log.ErrorFormat("Interfacing extension - No extension is set", Array.Empty<object>());
							}
						}
					}
				}
			}
			// Each call creates a new instance of the cached type. Callers get null when no type
			// could be resolved.
			return s_sboPurchaseInvoiceInterface != null ? (ISboPurchaseInvoiceInterface)Activator.CreateInstance(s_sboPurchaseInvoiceInterface) : null;
		}
		
		/// <summary>
		/// Imports the interface send by a supplier.
		/// </summary>
		public void ImportPurchaseInvoice(int? intfLogDocEntry)
		{
			// One pass over the input folder, or a retry of one monitor entry when intfLogDocEntry
			// is given. Each file passes through three separate transactions: create or load the
			// monitor entry, run the import, then save the entry. Exceptions in the first or last
			// transaction, or before the loop, fall through to the outer catch. They are logged
			// there, and any remaining files are not handled in that run.
			try
			{
				TordeniaDbConnection connection = base.Connection;
				TordeniaConfigProvider tordeniaConfigProvider = new TordeniaConfigProvider(connection);
				TordeniaConfig config = tordeniaConfigProvider.GetBO("IM_I_PTH");
				IConvertor convertor = new TordeniaConvertorProvider(connection).GetConvertor(config.ConvertorCode);
				// The convertor is chosen by the input-path entry's ConvertorCode and then reused
				// to convert the archive and error path entries too.
				string inputPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
				config = tordeniaConfigProvider.GetBO("IM_I_A_P");
				string archivePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
				config = tordeniaConfigProvider.GetBO("IM_I_E_P");
				string errorPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
				ISboPurchaseInvoiceInterface sboPurchaseInvoiceInterface = GetSboPurchaseInvoiceInterface(connection);
				// The three folders are created up front, so listing the input folder and the
				// later moves do not fail on a missing directory.
				Directory.CreateDirectory(inputPath);
				Directory.CreateDirectory(archivePath);
				Directory.CreateDirectory(errorPath);
				// On a retry the loop runs once with a placeholder name. The real file is taken
				// from the error folder inside the first transaction, using the name stored on the
				// monitor entry.
				foreach (string fileName in intfLogDocEntry.HasValue ? new string[]
				{
					"REPROCESSING"
				} : sboPurchaseInvoiceInterface.GetFiles(inputPath))
				{
					TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(connection);
					TordeniaInterfaceMonitor intfMon = null;
					FileInfo fi = new FileInfo(fileName);
					// The monitor entry is added in its own transaction, so it exists even if the
					// import that follows fails. On a retry, the loaded entry's retry count is
					// raised only in memory. It is saved by UpdateBO at the end of the loop body.
					connection.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection c, object[] e)
					{
						if (!intfLogDocEntry.HasValue)
						{
							intfMon = intfMonProv.GetNewBO();
							intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
							intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
							// Same interface type code as Export uses.
							intfMon.InterfaceTypeCode = 18.ToString();
							intfMon.FileName = fi.Name;
							intfMonProv.AddBO(intfMon);
						}
						else
						{
							intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
							// Replaces the placeholder FileInfo captured by the loop. Later moves
							// then work on the file in the error folder.
							fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
							intfMon.NumberOfRetries++;
						}
						return true;
					}, new object[0]);
					// Set only after the import transaction returns. The failure path uses it to
					// tell a failed import from a failed archive step.
					bool imported = false;
					try
					{
						int? linkedDocEntry = null;
						// The extension import runs in its own transaction with retries. Its
						// result is the DocEntry of the created document, kept in linkedDocEntry
						// for the monitor entry.
						base.Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
						{
							// The extension needs an SboConnection, so any other connection type
							// is rejected before the cast.
							Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
							SboConnection sboConnection = (SboConnection)connInDelegate;
							linkedDocEntry = new int?(sboPurchaseInvoiceInterface.ImportPurchaseInvoice(fi.FullName, sboConnection));
							return true;
						}, new object[0]);
						imported = true;
						intfMon.LinkedDocEntry = linkedDocEntry;
						intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
						// The monitor log line is added in memory here. Status and lines reach the
						// database only when UpdateBO runs in the final transaction.
						TordeniaInterfaceMonitorLine newAddedLine = intfMonProv.GetNewAddedLine(intfMon, true);
						newAddedLine.CreateDateTime = DateTime.Now;
						newAddedLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
						// The file is archived only after the import transaction has finished. If
						// the file has vanished, the exception sends the entry down the failure
						// path, where it stays Processed because the document was created.
						string destFileName = Path.Combine(archivePath, fi.Name);
						if (File.Exists(fi.FullName))
						{
							File.Move(fi.FullName, destFileName);
						}
						else
						{
							throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
						}
					}
					catch (Exception ex)
					{
						// Failure path: a log line with the error message is added, and the file
						// is moved to the error folder for a later retry with the entry's key.
						s_log.Error(string.Empty, ex);
						try
						{
							// Example: the import succeeded and only the archive move threw, so
							// imported is true and the status stays Processed while an Error line
							// records the message.
							intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
							TordeniaInterfaceMonitorLine newAddedLine2 = intfMonProv.GetNewAddedLine(intfMon, true);
							newAddedLine2.CreateDateTime = DateTime.Now;
							newAddedLine2.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
							newAddedLine2.Message = SboProvider.GetErrorMessage(ex);
							string destFileName2 = Path.Combine(errorPath, fi.Name);
							if (File.Exists(fi.FullName))
							{
								File.Move(fi.FullName, destFileName2);
							}
							else
							{
								// A file missing here also lands in the inner catch, which adds a
								// second Error line with this exception's message. An entry can
								// then carry two Error lines for one attempt.
								throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
							}
						}
						catch (Exception ex2)
						{
							s_log.Error(string.Empty, ex2);
							intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
							TordeniaInterfaceMonitorLine newAddedLine3 = intfMonProv.GetNewAddedLine(intfMon, true);
							newAddedLine3.CreateDateTime = DateTime.Now;
							newAddedLine3.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
							newAddedLine3.Message = ex2.Message;
						}
					}
					// Final transaction for the file. The linked document number is looked up when
					// a DocEntry is known, then the entry is saved with its status, new lines and
					// retry count.
					connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
					{
						if (intfMon.LinkedDocEntry.HasValue)
						{
							string queryGetSalesInvoice = SboCommands.GetQueryGetSalesInvoice(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);
							using (ISboRecordset sboRecordset = SboRecordsetHelper.RunQuery(s_log, queryGetSalesInvoice, connInDelegate, null))
							{
								// When the query returns no row, LinkedDocNum keeps its earlier
								// value.
								if (!sboRecordset.EoF)
								{
									intfMon.LinkedDocNum = new int?(sboRecordset.GetTypedValue<int>("DocNum"));
								}
							}
						}
						intfMonProv.UpdateBO(intfMon, false, false);
						return true;
					}, new object[0]);
				}
			}
			catch (Exception ex3)
			{
				// Logs without rethrowing, so callers of this method never see import errors.
				s_log.Error(string.Empty, ex3);
			}
		}


		/// <summary>
		/// Imports the purchase invoice data.
		/// </summary>
		public int ImportPurchaseInvoiceData(SboPurchaseInvoiceData purchaseInvoiceData)
		{
			// Builds an XML purchase invoice from interface data and adds it. The DocEntry of the
			// new document is returned. The header takes card code, comments, due date (converted
			// to the XML date text) and supplier reference.
			TordeniaXmlPurchaseInvoice purchaseInvoice = new TordeniaXmlPurchaseInvoice();
			TordeniaBOMBODocumentRow newAddedDocument = purchaseInvoice.GetNewAddedDocument();
			newAddedDocument.CardCode = purchaseInvoiceData.CardCode;
			newAddedDocument.Comments = purchaseInvoiceData.Comments;
			newAddedDocument.DocDueDate = TordeniaXmlBOHelper.DateAsString(purchaseInvoiceData.DocDueDate);
			newAddedDocument.NumAtCard = purchaseInvoiceData.NumAtCard;
			// Header user fields with a null value are skipped, so they are left unset on the
			// document.
			foreach (string userFieldName in purchaseInvoiceData.UserFields.Keys)
			{
				if (purchaseInvoiceData.UserFields[userFieldName] != null)
				{
					newAddedDocument[userFieldName] = purchaseInvoiceData.UserFields[userFieldName];
				}
			}
			foreach (SboPurchaseInvoiceLineData sboPurchaseInvoiceLineData in purchaseInvoiceData.Lines)
			{
				// BaseEntry starts as the base document's number (BaseDocNum). It is replaced by
				// the real DocEntry when the base line query finds the line. BaseType's integer is
				// cast straight to the link type enum.
				DocumentLineInfo docLineInfo = new DocumentLineInfo
				{
					WarehouseCode = sboPurchaseInvoiceLineData.WarehouseCode,
					ItemCode = sboPurchaseInvoiceLineData.ItemCode,
					Uom = sboPurchaseInvoiceLineData.Uom,
					Quantity = sboPurchaseInvoiceLineData.Quantity,
					UnitPrice = new double?(sboPurchaseInvoiceLineData.UnitPrice),
					BaseEntry = new int?(sboPurchaseInvoiceLineData.BaseDocNum),
					BaseLine = new int?(sboPurchaseInvoiceLineData.BaseLine),
					BaseType = (SboLinkDocumentType)sboPurchaseInvoiceLineData.BaseType
				};
				// The three ref maps are declared per source line. AddDocumentLineInfoToBOMBO
				// shares them across all invoice lines built from this source line, but not across
				// source lines.
				TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> reasonInfo = null;
				TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serNumberInfo = null;
				TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> importedBatchesFromSSCCs = null;
				// Delivery-note base: the rows of the delivery-line query become invoice lines.
				// Only this branch and the purchase-order branch add lines, so a source line with
				// any other base type adds nothing to the invoice.
				if (sboPurchaseInvoiceLineData.BaseType == (int)SboLinkDocumentType.PurchaseDeliveryNote)
				{
					string purchaseDeliveryQuantityPerUom = BuildQuery.GetPurchaseDeliveryQuantityPerUom(sboPurchaseInvoiceLineData.BaseDocNum, sboPurchaseInvoiceLineData.BaseLine, base.Connection.DbCultureInfo);
					ISboRecordset sboRecordset = SboRecordsetHelper.RunQuery(s_log, purchaseDeliveryQuantityPerUom, base.Connection, null);
					// The base line found gives the DocEntry of the delivery its DocNum names. When
					// the base line is not found, the units-per-measure factor defaults to 1.0, so
					// quantities are taken as already in stock units.
					if (!sboRecordset.EoF)
					{
						docLineInfo.QuantityPerUom = sboRecordset.GetTypedValue<double>("NumPerMsr");
						docLineInfo.BaseEntry = new int?(sboRecordset.GetTypedValue<int>("DocEntry"));
					}
					else
					{
						docLineInfo.QuantityPerUom = 1.0;
					}
					// The query left-joins from the delivery line, so a found delivery line yields
					// at least one row. The row may have null batch columns. The fallback below
					// runs only when the delivery line itself is not found.
					string sboPurchaseDeliveryTordeniaLines = BuildQuery.GetSboPurchaseDeliveryTordeniaLines(sboPurchaseInvoiceLineData.BaseDocNum, sboPurchaseInvoiceLineData.BaseLine, base.Connection.DbCultureInfo);
					using (ISboRecordset sboRecordset2 = SboRecordsetHelper.RunQuery(s_log, sboPurchaseDeliveryTordeniaLines, base.Connection, null))
					{
						if (!sboRecordset2.EoF)
						{
							// One invoice line per returned row. docLineInfo is reused, so each
							// row overwrites the batch numbers and best-before date of the
							// previous one.
							while (!sboRecordset2.EoF)
							{
								docLineInfo.BatchNumber1 = sboRecordset2.GetTypedValue<string>("BatchNumber");
								docLineInfo.BatchNumber2 = sboRecordset2.GetTypedValue<string>("InternalBatchNumber");
								docLineInfo.BestBeforeDate = new DateTime?(sboRecordset2.GetTypedValue<DateTime>("BestBeforeDate"));
								// The trailing true and the shared maps are passed the same way in
								// all three add calls in this method.
								TordeniaBOMBODocumentLinesRow batchLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(docLineInfo, (int)purchaseInvoice.BO.AdmInfo.Object, purchaseInvoice.BO.Document_Lines, null, null, base.Connection, null, ref serNumberInfo, ref reasonInfo, ref importedBatchesFromSSCCs, true);
								// Every invoice line split from the source line gets the same
								// non-null user field values.
								foreach (string userFieldName in sboPurchaseInvoiceLineData.UserFields.Keys)
								{
									if (sboPurchaseInvoiceLineData.UserFields[userFieldName] != null)
									{
										batchLine.UserFields[userFieldName] = sboPurchaseInvoiceLineData.UserFields[userFieldName];
									}
								}
								sboRecordset2.MoveNext();
							}
							// Moves to the next source line, skipping the purchase-order branch
							// and the single-line fallback.
							continue;
						}
						// Fallback when the delivery line was not found: one invoice line with the
						// source quantity and no batch data, with QuantityPerUom of 1.0 set above.
						TordeniaBOMBODocumentLinesRow documentLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(docLineInfo, (int)purchaseInvoice.BO.AdmInfo.Object, purchaseInvoice.BO.Document_Lines, null, null, base.Connection, null, ref serNumberInfo, ref reasonInfo, ref importedBatchesFromSSCCs, true);
						foreach (string userFieldName in sboPurchaseInvoiceLineData.UserFields.Keys)
						{
							if (sboPurchaseInvoiceLineData.UserFields[userFieldName] != null)
							{
								documentLine.UserFields[userFieldName] = sboPurchaseInvoiceLineData.UserFields[userFieldName];
							}
						}
						continue;
					}
				}
				// Purchase-order base: the quantity factor and DocEntry come from the order line.
				// Then each detail line of the source line becomes one invoice line.
				if (sboPurchaseInvoiceLineData.BaseType == (int)SboLinkDocumentType.PurchaseOrder)
				{
					string purchaseOrderQuantityPerUom = BuildQuery.GetPurchaseOrderQuantityPerUom(sboPurchaseInvoiceLineData.BaseDocNum, sboPurchaseInvoiceLineData.BaseLine, base.Connection.DbCultureInfo);
					ISboRecordset sboRecordset3 = SboRecordsetHelper.RunQuery(s_log, purchaseOrderQuantityPerUom, base.Connection, null);
					if (!sboRecordset3.EoF)
					{
						docLineInfo.QuantityPerUom = sboRecordset3.GetTypedValue<double>("NumPerMsr");
						docLineInfo.BaseEntry = new int?(sboRecordset3.GetTypedValue<int>("DocEntry"));
					}
					else
					{
						docLineInfo.QuantityPerUom = 1.0;
					}
					// Holds the key from before the loop. Each detail line starts from that same
					// value instead of the key found for the previous detail line.
					var initialLogUnitIdentKey = docLineInfo.LogisticUnitIdentKey;
					// A source line with no detail lines adds no invoice line at all.
					foreach (TordeniaDocumentLineData tordeniaDocumentLineData in sboPurchaseInvoiceLineData.Lines)
					{
						docLineInfo.Quantity = tordeniaDocumentLineData.Quantity;
						docLineInfo.QualityStatusCode = tordeniaDocumentLineData.QualityStatusCode;
						docLineInfo.LogisticUnitIdentKey = initialLogUnitIdentKey;
						// Looks up the logistic unit key by the detail line's SSCC.
						string luidbySSCC = SboCommands.GetLuidbySSCC(tordeniaDocumentLineData.SSCC, base.Connection.DbCultureInfo);
						ISboRecordset sboRecordset4 = SboRecordsetHelper.RunQuery(s_log, luidbySSCC, base.Connection, null);
						// The logistic unit key is set only when the SSCC is found. Otherwise the
						// key keeps the value it had before the detail lines, although docLineInfo is
						// reused.
						if (!sboRecordset4.EoF)
						{
							docLineInfo.LogisticUnitIdentKey = new int?(sboRecordset4.GetTypedValue<int>("LogUnitIdentKey"));
						}
						// Storage location and both batch numbers come from the detail line and
						// are set on every pass, so none carries over from the previous detail
						// line.
						docLineInfo.StorageLocationCode = tordeniaDocumentLineData.StorageLocationCode;
						docLineInfo.BatchNumber1 = tordeniaDocumentLineData.BatchNumber;
						docLineInfo.BatchNumber2 = tordeniaDocumentLineData.BatchNumber2;
						// A default DateTime value (0001-01-01) is treated as no expiry date, and
						// the line then has no best-before date.
						docLineInfo.BestBeforeDate = null;
						if (tordeniaDocumentLineData.ExpiryDate != null && !tordeniaDocumentLineData.ExpiryDate.Value.ToString("yyyyMMdd").Equals("00010101"))
						{
							docLineInfo.BestBeforeDate = tordeniaDocumentLineData.ExpiryDate;
						}
						// Example: an order line with detail lines of 4 and 6 units gives two
						// invoice lines, with Quantity 4 and 6. Both link to the same base line.
						TordeniaBOMBODocumentLinesRow orderLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(docLineInfo, (int)purchaseInvoice.BO.AdmInfo.Object, purchaseInvoice.BO.Document_Lines, null, null, base.Connection, null, ref serNumberInfo, ref reasonInfo, ref importedBatchesFromSSCCs, true);
						foreach (string userFieldName in sboPurchaseInvoiceLineData.UserFields.Keys)
						{
							if (sboPurchaseInvoiceLineData.UserFields[userFieldName] != null)
							{
								orderLine.UserFields[userFieldName] = sboPurchaseInvoiceLineData.UserFields[userFieldName];
							}
						}
					}
				}
			}
			// The whole document is added in one call after all lines are built, and its DocEntry
			// is returned.
			return AddPurchaseInvoice(purchaseInvoice).DocEntry;
		}
		
		/// <summary>
		/// Exports the specified purchase invoice doc entry.
		/// </summary>
		/// <param name="purchaseInvoiceDocEntry">The purchase invoice doc entry.</param>
		public void Export(int purchaseInvoiceDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
		{
			// Exports one purchase invoice through the extension and records the run on a monitor
			// entry. It uses three transactions: create or load the entry, build and write the
			// file, then save or delete the entry. Errors from the build step are caught inside
			// the delegate and kept as a log line, so that transaction still completes.
			TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
			TordeniaInterfaceMonitor intfMon = null;
			// The monitor entry is created in its own transaction before the export. A rerun with
			// intfLogDocEntry instead reloads the existing entry and counts the attempt.
			conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] e)
			{
				if (!intfLogDocEntry.HasValue)
				{
					intfMon = intfMonProv.GetNewBO();
					intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
					intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
					intfMon.InterfaceTypeCode = 18.ToString();
					intfMon.LinkedDocEntry = new int?(purchaseInvoiceDocEntry);
					intfMonProv.AddBO(intfMon);
				}
				else
				{
					intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
					TordeniaInterfaceMonitor tordeniaInterfaceMonitor = intfMon;
					int numberOfRetries = tordeniaInterfaceMonitor.NumberOfRetries;
					tordeniaInterfaceMonitor.NumberOfRetries = numberOfRetries + 1;
				}
				return true;
			}, new object[0]);
			// Cleared when no extension is resolved or the extension declines the export. The
			// monitor entry is then deleted instead of saved.
			bool doExportDocument = true;
			conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
			{
				try
				{
					// The output folder comes from the config entry shown, converted with the
					// convertor named on that entry.
					TordeniaConfig config = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
					string outputPath = Convert.ToString(new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode).ConvertStringToObject(config.ConfigValue));
					SboPurchaseInvoiceData purchaseInvoiceData = new SboPurchaseInvoiceData();
					string sboPurchaseInvoiceHeader = BuildQuery.GetSboPurchaseInvoiceHeader(purchaseInvoiceDocEntry, connInDelegate.DbCultureInfo);
					using (ISboRecordset sboRecordset = SboRecordsetHelper.RunQuery(s_log, sboPurchaseInvoiceHeader, connInDelegate, null))
					{
						// Header values are read from the current row as soon as the query has
						// run. The column names must match the aliases
						// BuildQuery.GetSboPurchaseInvoiceHeader selects.
						purchaseInvoiceData.DocEntry = sboRecordset.GetTypedValue<int>("DocEntry");
						purchaseInvoiceData.DocCur = sboRecordset.GetTypedValue<string>("DocCur");
						purchaseInvoiceData.DocNum = sboRecordset.GetTypedValue<int>("DocNum");
						purchaseInvoiceData.CardCode = sboRecordset.GetTypedValue<string>("CardCode");
						purchaseInvoiceData.CardName = sboRecordset.GetTypedValue<string>("CardName");
						purchaseInvoiceData.NumAtCard = sboRecordset.GetTypedValue<string>("NumAtCard");
						purchaseInvoiceData.DocDueDate = sboRecordset.GetTypedValue<DateTime>("DocDueDate");
						purchaseInvoiceData.DocDate = sboRecordset.GetTypedValue<DateTime>("DocDate");
						purchaseInvoiceData.Comments = sboRecordset.GetTypedValue<string>("Comments");
						purchaseInvoiceData.FederalTaxID = sboRecordset.GetTypedValue<string>("LicTradNum");
						purchaseInvoiceData.GLN = sboRecordset.GetTypedValue<string>("GlblLocNum");
						purchaseInvoiceData.DocTotal = sboRecordset.GetTypedValue<double>("DocTotal");
						purchaseInvoiceData.VatSum = sboRecordset.GetTypedValue<double>("VatSum");
						purchaseInvoiceData.DiscSum = sboRecordset.GetTypedValue<double>("DiscSum");
						purchaseInvoiceData.ShipTo.CardCode = purchaseInvoiceData.CardCode;
						purchaseInvoiceData.ShipTo.ContactName = sboRecordset.GetTypedValue<string>("Name");
						purchaseInvoiceData.ShipTo.CardName = sboRecordset.GetTypedValue<string>("CardName");
						// Street and house number are joined with a space and trimmed. For
						// example, "Main St" and "12" give "Main St 12", and "Main St" with an
						// empty number gives "Main St".
						purchaseInvoiceData.ShipTo.Street = string.Format("{0} {1}", sboRecordset.GetTypedValue<string>("StreetS"), sboRecordset.GetTypedValue<string>("StreetNoS")).Trim();
						purchaseInvoiceData.ShipTo.PostalCode = sboRecordset.GetTypedValue<string>("ZipCodeS");
						purchaseInvoiceData.ShipTo.City = sboRecordset.GetTypedValue<string>("CityS");
						purchaseInvoiceData.ShipTo.CountryCode = sboRecordset.GetTypedValue<string>("CountryS");
						purchaseInvoiceData.ShipTo.GLN = sboRecordset.GetTypedValue<string>("GlbLocNumS");
						purchaseInvoiceData.BillTo.CardCode = purchaseInvoiceData.CardCode;
						purchaseInvoiceData.BillTo.ContactName = sboRecordset.GetTypedValue<string>("Name");
						purchaseInvoiceData.BillTo.CardName = sboRecordset.GetTypedValue<string>("CardName");
						purchaseInvoiceData.BillTo.Street = string.Format("{0} {1}", sboRecordset.GetTypedValue<string>("StreetB"), sboRecordset.GetTypedValue<string>("StreetNoB")).Trim();
						purchaseInvoiceData.BillTo.PostalCode = sboRecordset.GetTypedValue<string>("ZipCodeB");
						purchaseInvoiceData.BillTo.City = sboRecordset.GetTypedValue<string>("CityB");
						purchaseInvoiceData.BillTo.CountryCode = sboRecordset.GetTypedValue<string>("CountryB");
						purchaseInvoiceData.BillTo.GLN = sboRecordset.GetTypedValue<string>("GlbLocNumB");
						// Every column whose name starts with U_ is copied into the header's user
						// fields by position, whatever table it came from.
						for (int i = 0; i < sboRecordset.FieldCount; i++)
						{
							string fieldName = sboRecordset.GetFieldName(i);
							if (fieldName.StartsWith("U_"))
							{
								purchaseInvoiceData.UserFields.Add(fieldName, sboRecordset[i]);
							}
						}
					}
					// The variable is reused for the line query text.
					sboPurchaseInvoiceHeader = BuildQuery.GetSboPurchaseInvoiceLines(purchaseInvoiceDocEntry, connInDelegate.DbCultureInfo);
					using (ISboRecordset sboRecordset2 = SboRecordsetHelper.RunQuery(s_log, sboPurchaseInvoiceHeader, connInDelegate, null))
					{
						if (!sboRecordset2.EoF)
						{
							// The U_ column names are collected once from the first row's field
							// list and then read by name on every row.
							List<string> userFieldNames = new List<string>();
							for (int j = 0; j < sboRecordset2.FieldCount; j++)
							{
								string fieldName2 = sboRecordset2.GetFieldName(j);
								if (fieldName2.StartsWith("U_"))
								{
									userFieldNames.Add(fieldName2);
								}
							}
							// One line data object per row. The line query joins batch rows, so a
							// line with two batches yields two objects with the same LineNr.
							while (!sboRecordset2.EoF)
							{
								SboPurchaseInvoiceLineData sboPurchaseInvoiceLineData = new SboPurchaseInvoiceLineData();
								sboPurchaseInvoiceLineData.LineNr = sboRecordset2.GetTypedValue<int>("LineNum");
								sboPurchaseInvoiceLineData.ItemCode = sboRecordset2.GetTypedValue<string>("ItemCode");
								sboPurchaseInvoiceLineData.ItemDescr = sboRecordset2.GetTypedValue<string>("Dscription");
								sboPurchaseInvoiceLineData.Quantity = sboRecordset2.GetTypedValue<double>("Quantity");
								sboPurchaseInvoiceLineData.Uom = sboRecordset2.GetTypedValue<string>("unitMsr");
								sboPurchaseInvoiceLineData.UnitPrice = sboRecordset2.GetTypedValue<double>("Price");
								sboPurchaseInvoiceLineData.VatPct = sboRecordset2.GetTypedValue<double>("VatPrcnt");
								sboPurchaseInvoiceLineData.DiscPct = sboRecordset2.GetTypedValue<double>("DiscPrcnt");
								sboPurchaseInvoiceLineData.Currency = sboRecordset2.GetTypedValue<string>("Currency");
								sboPurchaseInvoiceLineData.LineTotal = sboRecordset2.GetTypedValue<double>("LineTotal");
								sboPurchaseInvoiceLineData.LineVat = sboRecordset2.GetTypedValue<double>("LineVat");
								sboPurchaseInvoiceLineData.PriceBeforeDiscount = sboRecordset2.GetTypedValue<double>("PriceBefDi");
								sboPurchaseInvoiceLineData.WarehouseCode = sboRecordset2.GetTypedValue<string>("WhsCode");
								sboPurchaseInvoiceLineData.BaseEntry = sboRecordset2.GetTypedValue<int>("BaseEntry");
								sboPurchaseInvoiceLineData.BaseLine = sboRecordset2.GetTypedValue<int>("BaseLine");
								sboPurchaseInvoiceLineData.BaseType = sboRecordset2.GetTypedValue<int>("BaseType");
								sboPurchaseInvoiceLineData.BaseRef = sboRecordset2.GetTypedValue<string>("BaseRef");
								sboPurchaseInvoiceLineData.BaseDocNum = sboRecordset2.GetTypedValue<int>("BaseDocNum");
								foreach (string userFieldName in userFieldNames)
								{
									sboPurchaseInvoiceLineData.UserFields.Add(userFieldName, sboRecordset2[userFieldName]);
								}
								purchaseInvoiceData.Lines.Add(sboPurchaseInvoiceLineData);
								sboRecordset2.MoveNext();
							}
						}
					}
					ISboPurchaseInvoiceInterface sboPurchaseInvoiceInterface = TordeniaPurchaseInvoiceProvider.GetSboPurchaseInvoiceInterface(connInDelegate);
					// The extension returns the file bytes and a proposed name. It returns false
					// when it does not export this invoice.
					if (sboPurchaseInvoiceInterface != null && sboPurchaseInvoiceInterface.Export(purchaseInvoiceData, out byte[] fileContent, out string fileName, connInDelegate))
					{
						// The first run stores the proposed name on the monitor entry. Retries
						// reuse the stored name, so every attempt targets the same output file.
						if (string.IsNullOrEmpty(intfMon.FileName))
						{
							intfMon.FileName = fileName;
						}
						else
						{
							fileName = intfMon.FileName;
						}
						Directory.CreateDirectory(outputPath);
						string filePath = Path.Combine(outputPath, fileName);
						// An existing file is left as it is. New content is written to a .tmp name
						// and then moved, so the final name appears only after the bytes are fully
						// written.
						if (!File.Exists(filePath))
						{
							File.WriteAllBytes(filePath + ".tmp", fileContent);
							File.Move(filePath + ".tmp", filePath);
						}
					}
					else
					{
						doExportDocument = false;
					}
					// Set even when nothing was exported. In that case the entry is deleted in the
					// next transaction anyway.
					intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
					TordeniaInterfaceMonitorLine newAddedLine = intfMonProv.GetNewAddedLine(intfMon, true);
					newAddedLine.CreateDateTime = DateTime.Now;
					newAddedLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
				}
				catch (Exception ex)
				{
					TordeniaPurchaseInvoiceProvider.s_log.Error(string.Empty, ex);
					intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
					TordeniaInterfaceMonitorLine newAddedLine2 = intfMonProv.GetNewAddedLine(intfMon, true);
					newAddedLine2.CreateDateTime = DateTime.Now;
					newAddedLine2.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
					newAddedLine2.Message = ex.Message;
				}
				return true;
			}, new object[0]);
			conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] e)
			{
				// Without an export, the entry is deleted. On a retry this removes the entry that
				// was loaded by key.
				if (doExportDocument)
				{
					intfMonProv.UpdateBO(intfMon, false, false);
				}
				else
				{
					intfMonProv.DeleteBO(intfMon);
				}
				return true;
			}, new object[0]);
		}
		/// <summary>
		/// Builds the SQL text for the queries above. Names are quoted through SqlCommandHelper,
		/// and every parameter value is formatted and escaped with the connection's culture.
		/// </summary>
		private static class BuildQuery
		{
			/// <summary>
			/// Gets the SBO purchase invoice header.
			/// </summary>
			/// <param name="docEntry">The doc entry.</param>
			/// <param name="cultInfo">The culture info.</param>
			/// <returns></returns>
			public static string GetSboPurchaseInvoiceHeader(int docEntry, CultureInfo cultInfo)
			{
				// Header query: all invoice header columns plus ship-to and bill-to address
				// columns, the partner's GLN, and the contact's code and name. The partner join is
				// inner, so an invoice without a matching partner returns no row. The address and
				// contact joins are left joins and give nulls when absent.
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("OPCH"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "StreetB"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "StreetS"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "StreetNoB"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "StreetNoS"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "CityB"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "CityS"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "ZipCodeB"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "ZipCodeS"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "CountryB"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "CountryS"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "GlbLocNumS"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH12", "GlbLocNumB"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "GlblLocNum"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "Name"));
				stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OPCH"));
				stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
				stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("OPCH", "CardCode"));
				stringBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("PCH12"));
				stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));
				stringBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OCPR"));
				stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("OPCH", "CntctCode"));
				stringBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
				return stringBuilder.ToString();
			}
			/// <summary>
			/// Gets the purchase delivery TORDENIA lines.
			/// </summary>
			/// <param name="docNum">The doc num.</param>
			/// <param name="lineNr">The line nr.</param>
			/// <param name="cultInfo">The culture info.</param>
			public static string GetSboPurchaseDeliveryTordeniaLines(int docNum, int lineNr, CultureInfo cultInfo)
			{
				// Rows for one delivery line, found by the delivery's DocNum and the line number.
				// Each row carries the batch number, internal batch number and best-before date.
				// The joins are left joins on object type, DocEntry and line number, so a delivery
				// line with no matching rows still returns one row with null batch columns.
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalBatchNumber"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"));
				stringBuilder.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("PDN1"));
				stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPDN"));
				stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPDN", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"));
				stringBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
				stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "TransType"), SqlCommandHelper.EscapeTableColumnName("PDN1", "ObjType"));
				stringBuilder.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"));
				stringBuilder.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocLineNum"), SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"));
				stringBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
				stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "ItemTransactionalInfoKey"));
				stringBuilder.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPDN", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
				stringBuilder.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
				return stringBuilder.ToString();
			}
			/// <summary>
			/// Gets the purchase invoice lines.
			/// </summary>
			/// <param name="docEntry">The doc entry.</param>
			/// <param name="cultInfo">The culture info.</param>
			/// <returns></returns>
			public static string GetSboPurchaseInvoiceLines(int docEntry, CultureInfo cultInfo)
			{
				// Invoice lines in LineNum order, each left-joined to a grouped subquery of its
				// batches. The subquery sums AllocQty per document line, document type, batch and
				// expiry date for the given DocEntry and the StockEff value shown. Groups whose
				// total is not above zero are dropped. Example: a line with batches of 3 and 5
				// units returns two rows, and a line without batches returns one row with null
				// batch columns.
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("PCH1"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "DistNumber"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "ExpDate"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", "AllocQty"));
				stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("PCH1"));
				stringBuilder.Append("\r\n LEFT JOIN (");
				stringBuilder.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
				stringBuilder.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));
				stringBuilder.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
				stringBuilder.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
				stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
				stringBuilder.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
				stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
				stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
				stringBuilder.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
				stringBuilder.AppendFormat("\r\n AND {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
				stringBuilder.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableName("DocEntry"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocLine"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocType"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));
				stringBuilder.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));
				stringBuilder.AppendFormat("\r\n ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("batches"), SqlCommandHelper.EscapeTableColumnName("batches", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));
				stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocLine"), SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"));
				// Matching DocType to the line's ObjType keeps log rows of other document types
				// with the same DocEntry out of the join.
				stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", "DocType"), SqlCommandHelper.EscapeTableColumnName("PCH1", "ObjType"));
				stringBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
				stringBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));
				stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"));
				return stringBuilder.ToString();
			}
			/// <summary>
			/// Gets the purchase delivery quantity per UOM.
			/// </summary>
			/// <param name="docNum">The doc num.</param>
			/// <param name="lineNr">The line nr.</param>
			/// <param name="cultInfo">The culture info.</param>
			public static string GetPurchaseDeliveryQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
			{
				// All columns of one delivery line, found by the delivery's DocNum and the line
				// number. The caller reads NumPerMsr and DocEntry from the first row only.
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("PDN1"));
				stringBuilder.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("PDN1"));
				stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPDN"));
				stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPDN", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"));
				stringBuilder.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPDN", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
				stringBuilder.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
				return stringBuilder.ToString();
			}
			/// <summary>
			/// Gets the purchase order quantity per UOM.
			/// </summary>
			/// <param name="docNum">The doc num.</param>
			/// <param name="lineNr">The line nr.</param>
			/// <param name="cultInfo">The culture info.</param>
			public static string GetPurchaseOrderQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
			{
				// Same shape as the delivery query, for a purchase order line found by the order's
				// DocNum and the line number. The caller reads NumPerMsr and DocEntry.
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("POR1"));
				stringBuilder.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("POR1"));
				stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPOR"));
				stringBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"));
				stringBuilder.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
				stringBuilder.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
				return stringBuilder.ToString();
			}
		}
	}
}
