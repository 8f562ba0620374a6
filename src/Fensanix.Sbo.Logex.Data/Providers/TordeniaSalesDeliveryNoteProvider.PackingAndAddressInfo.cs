/*
 * Builds package data and fills sales employee and address fields on sales delivery notes, running
 * its SQL through SboRecordsetHelper on the provider's Connection and disposing each recordset it
 * opens. Both FillSBOPackingInfo overloads split four pipe-separated line columns into segments
 * and group them by logistic unit id into packages. Inside a package, items with the same item
 * code, quantity per unit and UoM entry are merged, and the result goes to FillSBOPackages.
 * FillSalesEmployeeInDeliveryLines queries the sales employee of each base order or invoice line
 * and copies it to the delivery rows. FillSBOAddressInfo copies the head addresses of the first
 * base document and switches to business partner default addresses when a later base document
 * differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaSalesDeliveryNoteProvider : SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
    {
		/// <summary>
		/// Returns the given columns of one sales delivery line (one row, or none when the line does
		/// not exist). The caller owns the returned recordset and must dispose it.
		/// </summary>
		public ISboRecordset GetSelectedDetailsByLineNum(int docEntry, int lineNum, string[] columnNames)
		{
			// The column list goes into the SQL text, while the document entry and line number are
			// passed as the parameters @1 and @2.
			string sql = SboCommands.GetQueryGetSalesDeliveryLineColumns(columnNames);
			return SboRecordsetHelper.RunQuery(s_log, sql, Connection, new List<KeyValuePair<string, object>>
			{
				new KeyValuePair<string, object>("@1", docEntry), new KeyValuePair<string, object>("@2", lineNum)
			});
		}

		/// <summary>
		/// Segment j of LogisticUnitIdentificationKey, TordeniaQuantity, SSCC and
		/// MasterLogisticUnitIdentificationKey describes one share of the line. For example
		/// "10|11", "5|3", "S1|S2" and "0|0" put 5 units in package 10 and 3 units in package 11.
		/// </summary>
		public void FillSBOPackingInfo(TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentLinesRow> delNoteLines, List<TordeniaBOMBODocumentPackagesRow> delNotePackages, List<TordeniaBOMBODocumentPackageItemsRow> delNotePackageItems, TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom, TordeniaDictionary<DocumentLineRef, long> listOfUoMEntry, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
		{
			// Packages are found by a linear scan on LUID, not by the dictionary key.
			TordeniaDictionary<PackageInfo, List<PackageItemInfo>> packages = new TordeniaDictionary<PackageInfo, List<PackageItemInfo>>();

            SystemDoubleConvertor convDouble = new SystemDoubleConvertor();
            SystemInt32Convertor convInt32 = new SystemInt32Convertor();

            // Counts every line, including skipped ones, and is used only in the warning text.
            int visOrderForLine = 0;
			foreach (var line in delNoteLines)
			{
				string logisticUnitIdentificationKey = line.LogisticUnitIdentificationKey;
				// A null column gives a null array. An empty string gives one empty segment, which
				// is later read as 0.
				string[] keys = logisticUnitIdentificationKey?.Split(new[] { '|' });
				string quantity = line.TordeniaQuantity;
				string[] quantities = quantity?.Split(new[] { '|' });
                string sscc = line.SSCC;
                string[] ssccs = sscc?.Split(new[] { '|' });
				string masterLogisticUnitIdentificationKey = line.MasterLogisticUnitIdentificationKey;
				string[] masterLogisticUnitIdentificationKeys = masterLogisticUnitIdentificationKey?.Split(new[] { '|' });
				// A line is processed only when all four columns are null, in which case it adds
				// nothing, or when all four split into the same count. For example "1|2" against
				// quantities "4" gives lengths 2 and 1, so the line is skipped with a warning.
				if ((keys == null && quantities == null && ssccs == null && masterLogisticUnitIdentificationKeys == null) ||
					(keys != null && quantities != null && ssccs != null && masterLogisticUnitIdentificationKeys != null &&
					keys.Length == quantities.Length && keys.Length == ssccs.Length && keys.Length == masterLogisticUnitIdentificationKeys.Length))
					
				{
					if (keys != null)
					{
						for (int j = 0; j < keys.Length; j++)
						{
							logisticUnitIdentificationKey = keys[j];
							quantity = quantities[j];
							sscc = ssccs[j];
							masterLogisticUnitIdentificationKey = masterLogisticUnitIdentificationKeys[j];
							// An empty segment becomes LUID 0, quantity 0 or master LUID 0, so
							// items without a LUID are grouped under package 0.
							int luidInt = (!string.IsNullOrEmpty(logisticUnitIdentificationKey) ? (int)convInt32.ConvertStringToObject(logisticUnitIdentificationKey) : 0);
							double qty = (!string.IsNullOrEmpty(quantity) ? (double)convDouble.ConvertStringToObject(quantity) : 0);
							int muluidInt = (!string.IsNullOrEmpty(masterLogisticUnitIdentificationKey) ? (int)convInt32.ConvertStringToObject(masterLogisticUnitIdentificationKey) : 0);

							// When no package matches, FirstOrDefault returns a default pair whose
							// Key is null. The first segment seen for a LUID fixes that package's
							// MasterLUID and SSCC, and later segments with the same LUID do not
							// change them.
							KeyValuePair<PackageInfo, List<PackageItemInfo>> package = packages.FirstOrDefault(p => p.Key.LUID == luidInt);

							//Search or create package
							if (package.Key == null)
							{
								package = new KeyValuePair<PackageInfo, List<PackageItemInfo>>(new PackageInfo { LUID = luidInt, MasterLUID = muluidInt, SSCC = sscc }, new List<PackageItemInfo>());
								packages.Add(package.Key, package.Value);
							}

							//Fill package items
							double quantityPerUomForLine = GetQuantityPerUoMForLine(listOfQuantityPerUom, line);
							// A result above -1 overrides the line's own UoMEntry and also marks
							// the item with UseQuantityPerUnit. Otherwise the line's UoMEntry is
							// used.
							long uomForLine = GetUoMEntryForLine(listOfUoMEntry, line);
							int lineUoMEntry = (uomForLine > -1 ? (int)uomForLine : (int)line.UoMEntry);

							// A quantity per UoM of exactly 1 with a positive UoM entry is
							// replaced by the BaseQty that the query returns, if that value is
							// positive. For example 1 with a BaseQty of 12 becomes 12. The query
							// runs once for each such segment, with no caching.
							if (quantityPerUomForLine == 1 && lineUoMEntry > 0)
							{
								string sql = SboCommands.GetBaseQuantityForUomEntry(lineUoMEntry, line.ItemCode, Connection.DbTool);
								using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
								{
									if (!rs.EoF)
									{
										double baseQty = rs.GetTypedValue<double>("BaseQty");
										if (baseQty > 0)
										{
											quantityPerUomForLine = baseQty;
										}
									}
								}
							}

							// The merge key uses exact double equality on QuantityPerUnit. For
							// example, item X at 5 and then 3 in package 10 with the same per-unit
							// value and UoM becomes one item of 8.
							PackageItemInfo item = package.Value.FirstOrDefault(p => p.ItemCode == line.ItemCode && p.QuantityPerUnit == quantityPerUomForLine && p.UoMEntry == lineUoMEntry);
							if (item != null)
							{
								item.Quantity += qty;
							}
							else
							{
								item = new PackageItemInfo()
								{
									ItemCode = line.ItemCode,
									Quantity = qty,
									QuantityPerUnit = quantityPerUomForLine,
									UoMEntry = lineUoMEntry,
									UseQuantityPerUnit = uomForLine > -1
								};
								package.Value.Add(item);
							}
						}
					}
				}
				else
				{
					s_log.WarnFormat("['LUID's], [TordeniaQuantity] and [SSCC's] columns don't have the same amount of data for Delivery Note with DocEntry {0} in line with LineNum {1} VisOrder {2} and the packages can't be filled for it.", delNote.DocEntry, line.LineNum, visOrderForLine);
				}
				visOrderForLine++;
			}

			// Packages whose Number is 0 or whose SSCC is empty are removed after FillSBOPackages
			// has produced the package rows.
			FillSBOPackages(packages, delNotePackages, delNotePackageItems, itemInfosCache);

			//It happens the provider generates sometimes an empty package, so we can remove it here.
			delNotePackages.RemoveAll(x => x.Number == 0 || string.IsNullOrEmpty(x.SSCC));
		}

		/// <summary>
		/// This overload reads from the business object instead of the row lists. It reads SSCC and
		/// the master LUID from the user fields U_TORDENIA_SSCC and U_TORDENIA_MLUI. It skips the
		/// UoM override and the BaseQty lookup, does not set UseQuantityPerUnit and removes no
		/// empty packages.
		/// </summary>
		public void FillSBOPackingInfo(TordeniaSalesDeliveryNote delNote, TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom)
		{
			TordeniaDictionary<PackageInfo, List<PackageItemInfo>> packages = new TordeniaDictionary<PackageInfo, List<PackageItemInfo>>();

			SystemDoubleConvertor convDouble = new SystemDoubleConvertor();
			SystemInt32Convertor convInt32 = new SystemInt32Convertor();

			foreach (TordeniaSalesDeliveryNoteLine line in delNote.Lines)
			{
				string logisticUnitIdentificationKey = line.LogisticUnitIdentificationKey;
				string[] keys = logisticUnitIdentificationKey?.Split(new[] { '|' });
				string quantity = line.TordeniaQuantity;
				string[] quantities = quantity?.Split(new[] { '|' });
					// The "as string" cast gives null for a value that is not a string, and that
					// null takes part in the all-null check.
					string sscc = line["U_TORDENIA_SSCC"] as string;
					string[] ssccs = sscc?.Split(new[] { '|' });
				string masterLogisticUnitIdentificationKey = line["U_TORDENIA_MLUI"] as string;
				string[] masterLogisticUnitIdentificationKeys = masterLogisticUnitIdentificationKey?.Split(new[] { '|' });
				if ((keys == null && quantities == null && ssccs == null && masterLogisticUnitIdentificationKeys == null) ||
					(keys != null && quantities != null && ssccs != null && masterLogisticUnitIdentificationKeys != null &&
					 keys.Length == quantities.Length && keys.Length == ssccs.Length && keys.Length == masterLogisticUnitIdentificationKeys.Length))
				{
					if (keys != null)
					{
						for (int j = 0; j < keys.Length; j++)
						{
							logisticUnitIdentificationKey = keys[j];
							quantity = quantities[j];
							sscc = ssccs[j];
							masterLogisticUnitIdentificationKey = masterLogisticUnitIdentificationKeys[j];
							int luidInt = (!string.IsNullOrEmpty(logisticUnitIdentificationKey) ? (int)convInt32.ConvertStringToObject(logisticUnitIdentificationKey) : 0);
							double qty = (!string.IsNullOrEmpty(quantity) ? (double)convDouble.ConvertStringToObject(quantity) : 0);
							int muluidInt = (!string.IsNullOrEmpty(masterLogisticUnitIdentificationKey) ? (int)convInt32.ConvertStringToObject(masterLogisticUnitIdentificationKey) : 0);

							KeyValuePair<PackageInfo, List<PackageItemInfo>> package = packages.FirstOrDefault(p => p.Key.LUID == luidInt);

							//Search or create package
							if (package.Key == null)
							{
								package = new KeyValuePair<PackageInfo, List<PackageItemInfo>>(new PackageInfo { LUID = luidInt, MasterLUID = muluidInt, SSCC = sscc }, new List<PackageItemInfo>());
								packages.Add(package.Key, package.Value);
							}

							//Fill package items
							double quantityPerUomForLine = GetQuantityPerUoMForLine(listOfQuantityPerUom, line);
							// Items merge on the line's own UoMEntry, because this overload has no
							// UoM override list.
							PackageItemInfo item = package.Value.FirstOrDefault(p => p.ItemCode == line.ItemCode && p.QuantityPerUnit == quantityPerUomForLine && p.UoMEntry == line.UoMEntry);
							if (item != null)
							{
								item.Quantity += qty;
							}
							else
							{
								item = new PackageItemInfo()
								{
									ItemCode = line.ItemCode,
									Quantity = qty,
									QuantityPerUnit = quantityPerUomForLine,
									UoMEntry = line.UoMEntry
								};
								package.Value.Add(item);
							}
						}
					}
				}
				else
				{
					// VisOrder here comes from the line's business object rather than from a
					// counter.
					s_log.WarnFormat("['LUID's], [TordeniaQuantity] and [SSCC's] columns don't have the same amount of data for Delivery Note with DocEntry {0} in line with LineNum {1} VisOrder {2} and the packages can't be filled for it.", line.SboObject.DocEntry, line.LineNum, line.SboObject.VisualOrder);
				}
			}

			// This is the two-argument FillSBOPackages, without the item info cache.
			FillSBOPackages(packages, delNote.Packages);
		}

		/// <summary>
		/// Only base lines of type SalesOrder or SalesInvoice are looked up. Rows with any other
		/// base type keep their SalesPersonCode.
		/// </summary>
		public void FillSalesEmployeeInDeliveryLines(List<TordeniaBOMBODocumentLinesRow> delNoteLines, List<TordeniaBOMBODocumentSpecialLinesRow> delNoteSpecialLines)
		{
			TordeniaDictionary<DocumentLineRef, int> baseLinesWithSalesEmployee = new TordeniaDictionary<DocumentLineRef, int>();
			List<DocumentLineRef> salesOrderBaseLines = new List<DocumentLineRef>();
			List<DocumentLineRef> salesInvoiceBaseLines = new List<DocumentLineRef>();

			foreach (TordeniaBOMBODocumentLinesRow row in delNoteLines)
			{
				// A row is filled only if this key matches one built in
				// CollectSalesEmployeesFromQuery, which builds its keys from the enum type rather
				// than from a string.
				DocumentLineRef docLine = new DocumentLineRef(row.BaseType.ToString(), (int)row.BaseEntry, (int)row.BaseLine);

				// The Contains checks keep each base line once, so duplicate references add no
				// extra query conditions.
				if (row.BaseType == (long)SboObjectType.SalesOrder && !salesOrderBaseLines.Contains(docLine))
				{
					salesOrderBaseLines.Add(docLine);
				}
				else if (row.BaseType == (long)SboObjectType.SalesInvoice && !salesInvoiceBaseLines.Contains(docLine))
				{
					salesInvoiceBaseLines.Add(docLine);
				}
			}

			if (salesOrderBaseLines.Count > 0)
			{
				// The table argument selects the line table to read: "RDR1" for sales order lines
				// and "INV1" for invoice lines.
				DbQueryBuilder qry = SboCommands.GetQueryGetSalesEmployeesForDocumentsByType(salesOrderBaseLines, "RDR1", Connection.DbTool);
				CollectSalesEmployeesFromQuery(qry, baseLinesWithSalesEmployee, SboObjectType.SalesOrder);
			}

			if (salesInvoiceBaseLines.Count > 0)
			{
				DbQueryBuilder qry = SboCommands.GetQueryGetSalesEmployeesForDocumentsByType(salesInvoiceBaseLines, "INV1", Connection.DbTool);
				CollectSalesEmployeesFromQuery(qry, baseLinesWithSalesEmployee, SboObjectType.SalesInvoice);
			}

			// This second pass runs after both queries, so every row sees the complete map.
			foreach (TordeniaBOMBODocumentLinesRow row in delNoteLines)
			{
				DocumentLineRef docLine = new DocumentLineRef(row.BaseType.ToString(), (int)row.BaseEntry, (int)row.BaseLine);
				if (baseLinesWithSalesEmployee.ContainsKey(docLine))
				{
					row.SalesPersonCode = baseLinesWithSalesEmployee[docLine];
				}
			}
		}

		/// <summary>
		/// Adds one entry per returned DocEntry/LineNum, and the first SlpCode for a key wins. The
		/// passed object type becomes part of each key.
		/// </summary>
		private void CollectSalesEmployeesFromQuery(DbQueryBuilder qryBuilder, TordeniaDictionary<DocumentLineRef, int> baseLines, SboObjectType objType)
		{
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, qryBuilder, Connection))
			{
				while (!rs.EoF)
				{
					DocumentLineRef key = new DocumentLineRef(objType, rs.GetTypedValue<int>("DocEntry"), rs.GetTypedValue<int>("LineNum"));
					if (!baseLines.ContainsKey(key))
						baseLines.Add(key, rs.GetTypedValue<int>("SlpCode"));
					rs.MoveNext();
				}
			}
		}

		/// <summary>
		/// Returns at once if more than one address row exists. Otherwise the list is guaranteed to
		/// hold one row at index 0, which the comparison helpers read.
		/// </summary>
		public void FillSBOAddressInfo(TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentLinesRow> delNoteLines, List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses)
		{
			if (delNoteAddresses.Count > 1)
				return;

			List<int> baseDocs = new List<int>();
			SboObjectType? baseDocObjType = null;
			// The base object type comes from the first line only, so every base entry is queried
			// as that type. Distinct base entries are kept in line order.
			foreach (var line in delNoteLines)
			{
				if (!baseDocObjType.HasValue)
					baseDocObjType = (SboObjectType)Enum.ToObject(typeof(SboObjectType), line.BaseType);
				if (!baseDocs.Contains((int)line.BaseEntry))
					baseDocs.Add((int)line.BaseEntry);
			}

			if (delNoteAddresses.Count == 0)
			{
				// Adds a blank address row when none exists, so that row 0 exists for the filling
				// and comparing steps below. This happens even when there are no lines.
				var delNoteAddress = new TordeniaBOMBODocumentAddressExtensionsRow();
				delNoteAddresses.Add(delNoteAddress);
			}

			if (baseDocs.Count > 0)
			{
				// The first base document sets PayToCode, ShipToCode, Address and Address2 and
				// fills both address blocks. If it has no row, only a warning is logged and those
				// fields stay as they were.
				string sql = SboCommands.GetSboSalesDocumentHeadAddresses(baseDocObjType.Value,  baseDocs[0], Connection.DbTool);
				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
				{
					if (rs.EoF)
					{
						s_log.Warn($"{baseDocObjType} Address doesn't exist for the DocEntry: {baseDocs[0]}");
					}
					else
					{
						delNote.PayToCode = rs.GetTypedValue<string>("PayToCode");
						delNote.ShipToCode = rs.GetTypedValue<string>("ShipToCode");
						delNote.Address = rs.GetTypedValue<string>("Address");
						delNote.Address2 = rs.GetTypedValue<string>("Address2");
						FillBillToShipToAddressesBySalesDocumentHeadAddresses(delNoteAddresses, rs);
					}
				}

				// Each later base document is compared with the current header and row 0. Because
				// the bill-to fallback sets Address to null, every later document then differs on
				// Address and repeats the business partner lookup.
				for (int i = 1; i < baseDocs.Count; i++)
				{
					sql = SboCommands.GetSboSalesDocumentHeadAddresses(baseDocObjType.Value, baseDocs[i], Connection.DbTool);
					using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
					{
						if (rs.EoF)
						{
							s_log.Warn($"{baseDocObjType} Address doesn't exist for the DocEntry: {baseDocs[i]}");
							// A base document without head addresses is skipped and triggers no
							// fallback.
							continue;
						}
						else
						{
							// if there are found more than 1 different Sales Order BillTo or ShipTo addresses then populate these addresses by BP default addressees
							if (IsSalesOrderBillToAddressDifferentFromDeliveryNoteAddress(delNote, delNoteAddresses, rs))
							{
								FillBillToAddressByBusinessPartnerDefaultAddress(delNote, delNoteAddresses);
							}

							if (IsSalesOrderShipToAddressDifferentFromDeliveryNoteAddress(delNote, delNoteAddresses, rs))
							{
								FillShipToAddressByBusinessPartnerDefaultAddress(delNote, delNoteAddresses);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Compares Address2 and the ship-to fields of row 0 with the S-suffixed columns, returning
		/// true at the first mismatch. String != is ordinal, and null differs from an empty string.
		/// </summary>
		private static bool IsSalesOrderShipToAddressDifferentFromDeliveryNoteAddress(TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses, ISboRecordset rs)
		{
			if (delNote.Address2 != rs.GetTypedValue<string>("Address2"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToBlock != rs.GetTypedValue<string>("BlockS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToBuilding != rs.GetTypedValue<string>("BuildingS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToCity != rs.GetTypedValue<string>("CityS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToCountry != rs.GetTypedValue<string>("CountryS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToCounty != rs.GetTypedValue<string>("CountyS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToState != rs.GetTypedValue<string>("StateS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToStreet != rs.GetTypedValue<string>("StreetS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToStreetNo != rs.GetTypedValue<string>("StreetNoS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToZipCode != rs.GetTypedValue<string>("ZipCodeS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToAddressType != rs.GetTypedValue<string>("AddrTypeS"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToAddress2 != rs.GetTypedValue<string>("Address2S"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToAddress3 != rs.GetTypedValue<string>("Address3S"))
			{
				return true;
			}
			if (delNoteAddresses[0].ShipToGlobalLocationNumber != rs.GetTypedValue<string>("GlbLocNumS"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Compares Address and the bill-to fields of row 0 with the B-suffixed columns, returning
		/// true at the first mismatch. Ordinal string equality means null and an empty string count
		/// as different.
		/// </summary>
		private static bool IsSalesOrderBillToAddressDifferentFromDeliveryNoteAddress(TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses, ISboRecordset rs)
		{
			if (delNote.Address != rs.GetTypedValue<string>("Address"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToBlock != rs.GetTypedValue<string>("BlockB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToBuilding != rs.GetTypedValue<string>("BuildingB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToCity != rs.GetTypedValue<string>("CityB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToCountry != rs.GetTypedValue<string>("CountryB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToCounty != rs.GetTypedValue<string>("CountyB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToState != rs.GetTypedValue<string>("StateB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToStreet != rs.GetTypedValue<string>("StreetB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToStreetNo != rs.GetTypedValue<string>("StreetNoB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToZipCode != rs.GetTypedValue<string>("ZipCodeB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToAddressType != rs.GetTypedValue<string>("AddrTypeB"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToAddress2 != rs.GetTypedValue<string>("Address2B"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToAddress3 != rs.GetTypedValue<string>("Address3B"))
			{
				return true;
			}
			if (delNoteAddresses[0].BillToGlobalLocationNumber != rs.GetTypedValue<string>("GlbLocNumB"))
			{
				return true;
			}

			return false;
		}

		private void FillBillToAddressByBusinessPartnerDefaultAddress(TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses)
		{
			// A separate business partner provider is built on SboConnection for each call.
			TordeniaBusinessPartnerProvider prov = new TordeniaBusinessPartnerProvider(SboConnection);

			TordeniaBusinessPartnerInfo bpInfo = prov.GetBusinessPartnerInfo(delNote.CardCode);

			// PayToCode becomes the partner's default bill-to code, and Address is cleared before
			// the address lookup.
			delNote.PayToCode = bpInfo.BillToDefault;
			delNote.Address = null;

			// Looks up the partner's address of type "B" with that code. If nothing is found, only
			// a warning is logged, and row 0 keeps the bill-to values from the first base
			// document.
			string sql = SboCommands.GetQueryGetAddresses(delNote.CardCode, "B", delNote.PayToCode, Connection.DbCultureInfo);
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
			{
				if (rs.EoF)
				{
					s_log.Warn($"Business Partner Address doesn't exist for the Address Code: {delNote.PayToCode}");
					return;
				}
				else
				{
					FillBillToAddressByBusinessPartnerAddress(delNoteAddresses, rs);
				}
			}
		}
	}
}
