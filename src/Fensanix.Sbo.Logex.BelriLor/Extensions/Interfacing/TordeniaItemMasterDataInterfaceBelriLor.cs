/*
 * Exports item master data as two fixed-width text files, a PRO file with items and their box
 * types and a DIV file with their compartments, for items with pending actions in
 * TORDENIA_SOLMEREX_WAIS or for one requested item. One UNION query sets the configured box-type
 * rows (@TORDENIA_BTIT) against the recorded WAIS state, and a single ordered pass turns the
 * result into an ItemActions record per item. Both files are built from those records and handed
 * to a caller-supplied delegate. The WAIS rows are then updated inside the same transaction scope.
 * Importing is not supported. File names come from the current second, and a static per-prefix
 * memory keeps two files from getting the same name.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;


using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Transactions;

namespace Fensanix.Sbo.Logex.BelriLor.Extensions.Interfacing
{
	public class TordeniaItemMasterDataInterfaceBelriLor : ISboItemMasterDataInterface
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static class IDs
		{
			public const string ExtCode = "SOLMEREX_OITM";
		}

		/// <summary>
		/// Last PRO and DIV file names produced, held in static fields so that every instance in
		/// the process shares them; CheckAndMakeValidFileName reads and replaces them.
		/// </summary>
		private static string s_DIVPrevFileName = string.Empty;
		private static string s_PROPrevFileName = string.Empty;

		private static class Defs
		{
			/// <summary>
			/// Both the PRO and the DIV text are turned into bytes with code page 1252 before they
			/// go to the delegate.
			/// </summary>
			public static Encoding EasyWMSFileEncoding = Encoding.GetEncoding(1252);

			public class FilePRO
			{
				public const string DEFAULT_OWNER_CODE = "BELRILOR";
				public const string DEFAULT_PRODUCTTYPE_CODE = "";
				/// <summary>
				/// Written into the 2-wide rotability field of a PRO header when the item's
				/// U_TORDENIA_SOLMEREX_ROTC gives no value.
				/// </summary>
				public const string DEFAULT_MATERIAL_ABC_CODE = "B";
				/// <summary>
				/// Used in both UoM fields, and in the box and DIV lines, whenever the item's
				/// InvntryUom is empty.
				/// </summary>
				public const string DEFAULT_UOM_CODE = "UN";
				/// <summary>
				/// When an item's U_GENCOD equals this value, its PRO header writes "[1]" in the
				/// first of the twenty bracket slots instead of "[]".
				/// </summary>
				public const string GEN_COD_NO_VALUE = "NON";
			}
		}

		/// <summary>
		/// Per-item state built while grouping the query rows. MainAction starts as "=" and may
		/// become A, U or D. Each list entry pairs the source row with a provisional action (A, D,
		/// U or "=") for one box type or compartment.
		/// </summary>
		private class ItemActions
		{
			public string Uom;
			/// <summary>
			/// Stays null unless U_TORDENIA_BCTY is "F" or "G" and CodeBars is not empty; null is
			/// written as blanks.
			/// </summary>
			public string Codebars;
			public string RotabilityCode;
			public bool CreateBarcode;
			public string MainAction;
			public List<KeyValuePair<DataRow, string>> BoxActions = new List<KeyValuePair<DataRow, string>>();
			public List<KeyValuePair<DataRow, string>> CompartmentActions = new List<KeyValuePair<DataRow, string>>();
		}

		/// <summary>
		/// Returns false when no rows are selected, after completing the transaction. Returns true
		/// once the files have been handed to fileCompleteDelegate and WAIS has been updated. Any
		/// exception is logged and rethrown, so the scope is disposed without Complete and the WAIS
		/// changes roll back.
		/// </summary>
		public bool ExportItemMasterData(IDictionary<string, TordeniaParameterValue> interfacingParameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate)
		{
			DateTime currentDateTime = DateTime.Now;

			string itemCodeFilter;

			TordeniaConfigProvider configpro = new TordeniaConfigProvider(conn);
			TordeniaConfig config = configpro.GetBO("IW_O_PTH");
			TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(conn);
			// The output folder comes from config key IW_O_PTH, converted through that entry's
			// convertor; it is passed unchanged to the delegate for both files.
			string finalTargetPath = Convert.ToString(convertorProvider.GetConvertor(config.ConvertorCode).ConvertStringToObject(config.ConfigValue));

			// Tracks the item being grouped so that the error log can name it.
			string lastItemCode = null;

			// The select and every WAIS statement run inside this scope, and nothing is committed
			// until tr.Complete at the end or on the empty-result path.
			using (TransactionScope tr = TordeniaDbConnection.GetNewTransactionScope())
			{

				try
				{
					TordeniaParameterValue parameterValue;
					// An absent or empty ItemCode parameter means "all pending items". A value
					// limits the export to that item and, further down, forces U actions.
					itemCodeFilter = interfacingParameters.TryGetValue("ItemCode", out parameterValue) ? parameterValue.ParameterValue : null;

					try
					{
						DbQueryBuilder builder = conn.DbTool.GetQueryBuilder(false);

						// First UNION branch: one row per configured box type of the item, or a
						// single row with NULL box-type columns when the item has none. These rows
						// are marked Action '-' and condition +1, and carry the configuration's
						// UpdateDate and UpdateTime.
						builder.Append("SELECT ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_GENCOD"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_BCTY"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UWAF"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), ", ", builder.AsIdentifier("U_TORDENIA_SOLMEREX_ROTC"), ", ", builder.AsIdentifier("@TORDENIA_BTIT", "Code"), " AS ", builder.AsIdentifier("TORDENIA_BTIT_Code"), ", ", builder.AsIdentifier("@TORDENIA_BTIT", "U_BoxType"), ", ", builder.AsIdentifier("@TORDENIA_BTIT", "U_DividerType"), ", ", builder.AsIdentifier("@TORDENIA_BTIT", "U_CompartmentNr"), ", ", builder.AsIdentifier("@TORDENIA_BTIT", "U_Quantity"), ", ", builder.AsIdentifier("@TORDENIA_BTIT", "UpdateDate"), ", ", builder.AsIdentifier("@TORDENIA_BTIT", "UpdateTime"), ", '-' AS ", builder.AsIdentifier("Action"), ", +1 AS ", builder.AsIdentifier("condition"), @"
 FROM ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"), @"
 LEFT JOIN ", builder.AsIdentifier("@TORDENIA_BTIT"), " ON ", builder.AsIdentifier("U_ItemCode"), " = ", builder.AsIdentifier("ItemCode"));
						// Without an item filter, only items with a pending action (not a blank)
						// in TORDENIA_SOLMEREX_WAIS are selected. With a filter, the one item is selected
						// whatever its WAIS state.
						if (string.IsNullOrEmpty(itemCodeFilter))
						{
							// The separate "wais" alias only filters: the item qualifies when any
							// of its WAIS rows has a non-blank Action.
							string testAlias = "wais";
							builder.Append(@"
 INNER JOIN ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS"), " AS ", builder.AsIdentifier(testAlias), " ON ", builder.AsIdentifier(testAlias, "ItemCode"), " = ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), @"
 WHERE ", builder.AsIdentifier(testAlias, "Action"), " <> ' '");
						}
						else
						{
							builder.Append(@"
 WHERE ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), " = ", builder.AsString(itemCodeFilter));
						}
						// Second UNION branch: the item's WAIS state rows, with condition -1.
						// Columns line up by position, so ContainerType is read as U_BoxType,
						// DividerType as U_DividerType, LastTxTime as UpdateDate, and the WAIS
						// Action as Action. Compartment number and quantity are NULL here.
						builder.Append(@"
 UNION SELECT ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_GENCOD"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_BCTY"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UWAF"), ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), ", ", builder.AsIdentifier("U_TORDENIA_SOLMEREX_ROTC"), ", ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "TORDENIA_BTIT_Code"), ", ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "ContainerType"), ", ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "DividerType"), ", NULL", ", NULL", ", ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "LastTxTime"), ", NULL", ", ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "Action"), ", -1 AS ", builder.AsIdentifier("condition"), @"
 FROM ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"), @"
 LEFT JOIN ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS"), " ON ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "ItemCode"), " = ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
						if (string.IsNullOrEmpty(itemCodeFilter))
						{
							string testAlias = "wais";
							builder.Append(@"
 INNER JOIN ", builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS"), " AS ", builder.AsIdentifier(testAlias), " ON ", builder.AsIdentifier(testAlias, "ItemCode"), " = ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), @"
 WHERE ", builder.AsIdentifier(testAlias, "Action"), " <> ' '");
						}
						else
						{
							builder.Append(@"
 WHERE ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), " = ", builder.AsString(itemCodeFilter));
						}
						/* PMXMA-3536 - In order to properly handle the case where each compartment is stored in a different WMS, we need to ensure that the BoxType records are sent before the compartments. 
						 * This way we can make sure that the MainAction and the BoxAction are sent properly to the division file.
						 */
						builder.Append(@"
 ORDER BY ", builder.AsIdentifier("ItemCode"), ", ", builder.AsIdentifier("U_TORDENIA_UWAF"), ", ", builder.AsIdentifier("TORDENIA_BTIT_Code"), ", ", builder.AsIdentifier("condition"), ", ", builder.AsIdentifier("U_BoxType"), ", ", builder.AsIdentifier("U_DividerType"), ", ", builder.AsIdentifier("U_CompartmentNr"));

						// The same command object is reused later for every WAIS statement, so it
						// must stay alive until the end of the method.
						DbCommand command = conn.CreateCommand(builder);
						DataTable resultTable = new DataTable();
						using (DbDataReader reader = command.ExecuteReader())
						{
							// The whole result is loaded into memory so that the reader is closed
							// before the command runs UPDATE, INSERT and DELETE statements.
							resultTable.Load(reader);
						}

						Dictionary<string, ItemActions> actionsPerItem = new Dictionary<string, ItemActions>();
						string currentItemCode = null;
						ItemActions itemActions = null;
						// Key ("ItemCode|box type code") and formatted time of the previous
						// box-type row, kept to detect a WAIS row and a configuration row for the
						// same box type standing next to each other.
						string currentBoxType = null;
						string currentBoxTypeDateTime = null;
						// Condition of the previous box-type row: -1 for WAIS, +1 for
						// configuration, 0 before any.
						int hasValue = 0;

						// Rows arrive sorted by item, then U_TORDENIA_UWAF, then box-type code,
						// then condition. Within one box-type code the WAIS row (-1) therefore
						// comes before the configuration row (+1), which the box-type branch below
						// relies on.
						foreach (DataRow row in resultTable.Rows)
						{
							string itemCode = Convert.ToString(row["ItemCode"]);
							lastItemCode = itemCode;

							// A new ItemActions is started whenever the item code changes, which
							// works only because of the ORDER BY on ItemCode.
							if (currentItemCode == null || string.Compare(itemCode, currentItemCode) != 0)
							{
								currentItemCode = itemCode;

								itemActions = new ItemActions();
								itemActions.Uom = Convert.ToString(row["InvntryUom"]);
								itemActions.CreateBarcode = Convert.ToString(row["U_GENCOD"]) == Defs.FilePRO.GEN_COD_NO_VALUE;
								if (Convert.ToString(row["U_TORDENIA_BCTY"]) == "F" && !string.IsNullOrEmpty(Convert.ToString(row["CodeBars"])))
								{
									itemActions.Codebars = Convert.ToString(row["CodeBars"]);
								}
								else if (Convert.ToString(row["U_TORDENIA_BCTY"]) == "G" && !string.IsNullOrEmpty(Convert.ToString(row["CodeBars"])))
								{
									// With type "G" the first character of CodeBars is dropped, so
									// a CodeBars of 05412345 is sent as 5412345.
									itemActions.Codebars = Convert.ToString(row["CodeBars"]).Substring(1);
								}
								itemActions.RotabilityCode = Convert.ToString(row["U_TORDENIA_SOLMEREX_ROTC"]);
								itemActions.MainAction = "=";
								actionsPerItem.Add(currentItemCode, itemActions);

							}

							// Identifies one box type of one item. It includes the item code, so a
							// box type seen for one item never matches a key from another item.
							string boxType = string.Format("{0}|{1}", row["ItemCode"], row["TORDENIA_BTIT_Code"]);
							int condition = Convert.ToInt32(row["condition"]);
							string dateTime;
							// Configuration rows join the date with UpdateTime padded to four
							// digits (930 gives "0930"). WAIS rows format LastTxTime as HHmm. Both
							// come out as "yyyy-MM-dd HHmm", so the string comparison below orders
							// them in time, to the minute.
							if (condition > 0)
							{
								dateTime = string.Format("{0:yyyy-MM-dd} {1:0000}", row["UpdateDate"], row["UpdateTime"]);
							}
							else
							{
								dateTime = string.Format("{0:yyyy-MM-dd HHmm}", row["UpdateDate"]);
							}

							// A row without a box-type code belongs to the item itself. It is
							// either a configuration row with no box types (Action '-') or the
							// item's own WAIS row carrying its pending action.
							if (Tester.IsNullOrEmpty(row["TORDENIA_BTIT_Code"]))
							{
								/* handle main action */
								string action = Convert.ToString(row["Action"]);
								// Only A, U and D change MainAction; the '-' from configuration
								// rows and a blank WAIS action leave it at "=", unless an item
								// filter is set.
								if (action == "A" || action == "U" || action == "D")
								{
									itemActions.MainAction = action;
								}
								else if (!string.IsNullOrEmpty(itemCodeFilter))
								{
									// we set an action even if there wasn't one in the WAIS table, because the implicit operation is 
									// 'update' when the user selects a certain item from the Ultimate List and explicitly sends the 
									// interface file
									itemActions.MainAction = "U";
								}
							}
							else
							{
								/* box type actions */
								if (currentBoxType == null || string.Compare(boxType, currentBoxType) != 0)
								{
									if (Tester.IsNullOrEmpty(row["U_DividerType"]))
									{
										// First row for a key. If it is a configuration row, no
										// WAIS row preceded it, so the box type is new ("A"). If
										// it is a WAIS row, it is recorded as "D" for now and
										// replaced if a configuration row for the same key
										// follows.
										itemActions.BoxActions.Add(new KeyValuePair<DataRow, string>(row, condition > 0 ? "A" : "D"));
									}
									else
									{
										itemActions.CompartmentActions.Add(new KeyValuePair<DataRow, string>(row, condition > 0 ? "A" : "D"));
									}
								}
								else if (condition > 0 && hasValue < 0)
								{
									// Example on the same day: WAIS time 1015 and configuration
									// time 1042 give "U"; equal times give "=". An item filter
									// always gives "U".
									bool isModifyAction = string.Compare(dateTime, currentBoxTypeDateTime) > 0 || !string.IsNullOrEmpty(itemCodeFilter);
									if (Tester.IsNullOrEmpty(row["U_DividerType"]))
									{
										// Removes the provisional "D" that the preceding WAIS row
										// just added to this list, so each box type ends with
										// exactly one entry.
										if (itemActions.BoxActions.Count > 0) itemActions.BoxActions.RemoveAt(itemActions.BoxActions.Count - 1);
										itemActions.BoxActions.Add(new KeyValuePair<DataRow, string>(row, isModifyAction ? "U" : "="));
									}
									else
									{
										if (itemActions.CompartmentActions.Count > 0) itemActions.CompartmentActions.RemoveAt(itemActions.CompartmentActions.Count - 1);
										itemActions.CompartmentActions.Add(new KeyValuePair<DataRow, string>(row, isModifyAction ? "U" : "="));
									}
								}
								else
								{
									// Reached when two rows for the same key do not form a
									// WAIS-then-configuration pair, such as two configuration
									// rows; only the first is kept.
									s_log.WarnFormat("Double rows found for '{0}' condition '{1}'", currentItemCode, condition);
								}
								currentBoxType = boxType;
								currentBoxTypeDateTime = dateTime;
								hasValue = condition;
							}
						}

						// Nothing selected: the transaction is completed with no writes and no
						// files are produced.
						if (actionsPerItem.Count < 1)
						{
							tr.Complete();
							return false; // OK, no data
						}

						/* write PRO file */
						bool hasProLines = false;

						using (StringWriter sw = new StringWriter())
						{
							FixedWidthTextWriter writer = new FixedWidthTextWriter(sw);

							foreach (KeyValuePair<string, ItemActions> actionsPerItemCode in actionsPerItem)
							{
								int boxtypesCount = 0;
								foreach (KeyValuePair<DataRow, string> boxTypeAction in actionsPerItemCode.Value.BoxActions)
								{
									// MainAction and the box action are joined into a two-letter
									// code, for example "=A" when the item is unchanged and a box
									// type is added. Codes not listed, such as "==", "U=" or "AD",
									// are neither counted nor written, so this switch must list
									// exactly the same codes as the one that writes the lines.
									switch (actionsPerItemCode.Value.MainAction + boxTypeAction.Value)
									{
										case "AA":
										case "AU":
										case "UA":
										case "=A":
											boxtypesCount++;
											break;
										case "UU":
										case "=U":
											boxtypesCount++;
											break;
										case "=D":
										case "DU":
										case "DD":
										case "UD":
											boxtypesCount++;
											break;
									}
								}
								// A header record is written when the item itself has an action or
								// at least one box-type line follows; unchanged items with no
								// box-type changes are left out.
								if (actionsPerItemCode.Value.MainAction != "=" || boxtypesCount > 0)
								{
									hasProLines = true;
									// Record type "B" marks an item deletion, and "F" is used for
									// add, update and items that are otherwise unchanged.
									if (actionsPerItemCode.Value.MainAction == "D")
									{
										writer.WriteText(1, "B");
									}
									else
									{
										writer.WriteText(1, "F");
									}
									writer.WriteText(50, actionsPerItemCode.Key);
									//MaterialName
									writer.WriteSpaces(50);
									writer.WriteText(12, Defs.FilePRO.DEFAULT_OWNER_CODE);
									writer.WriteText(50, string.IsNullOrEmpty(actionsPerItemCode.Value.Codebars) ?
										string.Empty : actionsPerItemCode.Value.Codebars);
									writer.WriteText(12, Defs.FilePRO.DEFAULT_PRODUCTTYPE_CODE);
									writer.WriteSpaces(1); //brand
									// Falls back to the default "B" when the item's rotability
									// code is empty or whitespace.
									writer.WriteText(2, StringHelper.Coalesce(Whitespace.All, actionsPerItemCode.Value.RotabilityCode, Defs.FilePRO.DEFAULT_MATERIAL_ABC_CODE));
									writer.WriteSpaces(10);
									writer.WriteSpaces(30);
									writer.WriteSpaces(20);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(10);
									writer.WriteSpaces(30);
									writer.WriteSpaces(10);
									writer.WriteSpaces(30);
									writer.WriteSpaces(10);
									writer.WriteSpaces(30);
									writer.WriteSpaces(255);
									writer.WriteSpaces(255);
									writer.WriteSpaces(50);
									writer.WriteSpaces(12);
									writer.WriteSpaces(19);
									writer.WriteSpaces(12);
									writer.WriteSpaces(10);
									writer.WriteSpaces(30);
									writer.WriteSpaces(1);
									// The unit of measure fills two fields, 10 and 30 wide, with
									// the same value.
									writer.WriteText(10, string.IsNullOrEmpty(actionsPerItemCode.Value.Uom) ?
										Defs.FilePRO.DEFAULT_UOM_CODE : actionsPerItemCode.Value.Uom);
									writer.WriteText(30, string.IsNullOrEmpty(actionsPerItemCode.Value.Uom) ?
										Defs.FilePRO.DEFAULT_UOM_CODE : actionsPerItemCode.Value.Uom);
									writer.WriteSpaces(1);
									writer.WriteText(1, "0");
									writer.WriteSpaces(12);
									writer.WriteSpaces(5);
									writer.WriteSpaces(12);
									writer.WriteInteger(1, 0);
									writer.WriteSpaces(10);
									writer.WriteSpaces(1);
									writer.WriteSpaces(2);
									writer.WriteSpaces(50);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(100);
									writer.WriteSpaces(5);
									writer.WriteSpaces(5);
									writer.WriteSpaces(5);
									writer.WriteSpaces(5);
									writer.WriteSpaces(5);
									writer.WriteSpaces(5);
									writer.WriteSpaces(2);
									writer.WriteSpaces(10);
									writer.WriteSpaces(10);
									writer.WriteSpaces(12);
									writer.WriteSpaces(12);
									writer.WriteSpaces(12);
									writer.WriteSpaces(12);
									writer.WriteSpaces(12);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(8);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(50);
									writer.WriteSpaces(1);
									writer.WriteSpaces(50);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									writer.WriteSpaces(1);
									// The first bracket slot is "[1]" (3 wide) or "[]" (2 wide),
									// and the loop adds 19 more "[]", making twenty slots.
									if (actionsPerItemCode.Value.CreateBarcode)
									{
										writer.WriteText(3, "[1]");
									}
									else
									{
										writer.WriteText(2, "[]");
									}
									for (int i = 1; i < 20; i++)
									{
										writer.WriteText(2, "[]");
									}
									// Tells the reader how many "/" box-type lines follow this
									// header, which is why the count switch must match the write
									// switch.
									writer.WriteInteger(10, boxtypesCount);

									foreach (KeyValuePair<DataRow, string> boxTypeAction in actionsPerItemCode.Value.BoxActions)
									{
										string actionBX = null;
										// Maps the combined code to the line action: A adds, M
										// modifies (from a box-type "U"), D deletes.
										switch (actionsPerItemCode.Value.MainAction + boxTypeAction.Value)
										{
											case "AA":
											case "AU":
											case "UA":
											case "=A":
												actionBX = "A";
												break;
											case "UU":
											case "=U":
												actionBX = "M";
												break;
											case "=D":
											case "DU":
											case "DD":
											case "UD":
												actionBX = "D";
												break;
										}
										if (actionBX != null)
										{
											writer.StartNewLine();
											writer.WriteText(1, "/");
											writer.WriteText(1, actionBX);
											writer.WriteText(10, string.IsNullOrEmpty(actionsPerItemCode.Value.Uom) ?
												Defs.FilePRO.DEFAULT_UOM_CODE : actionsPerItemCode.Value.Uom);
											writer.WriteText(30, string.IsNullOrEmpty(actionsPerItemCode.Value.Uom) ?
												Defs.FilePRO.DEFAULT_UOM_CODE : actionsPerItemCode.Value.Uom);
											if (boxTypeAction.Value != "D")
											{
												writer.WriteFloat(12, 5, 1);
											}
											else
											{
												writer.WriteFloat(12, 5, 1);
											}
											writer.WriteSpaces(12);
											writer.WriteSpaces(12);
											writer.WriteSpaces(12);
											writer.WriteSpaces(12);
											writer.WriteSpaces(12);
											writer.WriteText(10, Convert.ToString(boxTypeAction.Key["U_BoxType"]));
											writer.WriteSpaces(60);
											if (boxTypeAction.Value != "D")
											{
												// Additions and updates carry the configured
												// U_Quantity, while deletions carry 1 because the
												// WAIS row has no quantity (NULL in the second UNION
												// branch).
												writer.WriteFloat(12, 5, Convert.ToDouble(boxTypeAction.Key["U_Quantity"]));
											}
											else
											{
												writer.WriteFloat(12, 5, 1);
											}
											writer.WriteSpaces(5);
											writer.WriteSpaces(5);
											writer.WriteSpaces(3);
											writer.WriteSpaces(3);
											writer.WriteSpaces(3);
											writer.WriteSpaces(1);
											writer.WriteSpaces(1);
											writer.WriteSpaces(14);
											writer.WriteSpaces(14);
											writer.WriteFloat(12, 5, 1);
											writer.WriteSpaces(12);
											writer.WriteSpaces(3);
											writer.WriteSpaces(3);
										}
									}
									// Ends the item's block, so the next header or the end of the
									// file starts on a new line.
									writer.StartNewLine();
								}
							}
							if (hasProLines)
							{
								// Name is "PRO09" plus the timestamp to the second;
								// CheckAndMakeValidFileName waits if the same name was just used.
								string filename = CheckAndMakeValidFileName("PRO09{0:yyyyMMddHHmmss}.txt");
								fileCompleteDelegate(filename, Defs.EasyWMSFileEncoding.GetBytes(sw.ToString()), finalTargetPath);
							}
						}

						/* write DIV file (before updating the record actions!) */
						lastItemCode = null;
						bool hasDivLines = false;

						using (StringWriter sw = new StringWriter())
						{
							FixedWidthTextWriter writer = new FixedWidthTextWriter(sw);

							foreach (KeyValuePair<string, ItemActions> actionsPerItemCode in actionsPerItem)
							{
								int boxtypesCount = 0;
								int compartmentCount = 0;
								// boxtypesCount here counts only compartment additions and updates
								// made while the item is added, updated or unchanged.
								// compartmentCount counts every compartment that is not being
								// deleted, unchanged ones included.
								foreach (KeyValuePair<DataRow, string> boxTypeAction in actionsPerItemCode.Value.CompartmentActions)
								{
									switch (actionsPerItemCode.Value.MainAction + boxTypeAction.Value)
									{
										case "AA":
										case "AU":
										case "UA":
										case "=A":
											boxtypesCount++;
											break;
										case "UU":
										case "=U":
											boxtypesCount++;
											break;
									}
									if (boxTypeAction.Value != "D") compartmentCount++;
								}
								// A DIV record is written only when at least one compartment is
								// added or updated.
								if (boxtypesCount > 0)
								{
									hasDivLines = true;
									if (actionsPerItemCode.Value.MainAction == "D")
									{
										writer.WriteText(1, "S");
									}
									else
									{
										writer.WriteText(1, "M");
									}
									writer.WriteText(50, actionsPerItemCode.Key);
									writer.WriteText(10, string.IsNullOrEmpty(actionsPerItemCode.Value.Uom) ?
										Defs.FilePRO.DEFAULT_UOM_CODE : actionsPerItemCode.Value.Uom);
									// Gives the number of "/" lines that follow, matching the loop
									// below, which skips only "D" entries.
									writer.WriteInteger(10, compartmentCount);
									// Unchanged compartments are written too, so a record lists
									// every compartment the item keeps and not only the changed
									// ones.
									foreach (KeyValuePair<DataRow, string> boxTypeAction in actionsPerItemCode.Value.CompartmentActions)
									{
										if (boxTypeAction.Value != "D")
										{
											writer.StartNewLine();
											writer.WriteText(1, "/");
											writer.WriteText(10, Convert.ToString(boxTypeAction.Key["U_BoxType"]));
											writer.WriteText(30, Convert.ToString(boxTypeAction.Key["U_DividerType"]));
											writer.WriteInteger(10, Convert.ToInt32(boxTypeAction.Key["U_CompartmentNr"]));
											writer.WriteFloat(12, 5, Convert.ToDouble(boxTypeAction.Key["U_Quantity"]));
										}
									}
									writer.StartNewLine();
								}
							}
							if (hasDivLines)
							{
								// Same naming scheme as the PRO file but with the "DIV01" prefix;
								// the two prefixes keep separate previous names.
								string filename = CheckAndMakeValidFileName("DIV01{0:yyyyMMddHHmmss}.txt");
								fileCompleteDelegate(filename, Defs.EasyWMSFileEncoding.GetBytes(sw.ToString()), finalTargetPath);
							}
						}


						/* update WAIS */
						builder.Clear();
						// updBuilder is the same object as builder, so each Clear below also
						// empties builder.
						DbQueryBuilder updBuilder = builder;
						int count = 0;

						foreach (KeyValuePair<string, ItemActions> actionsPerItemCode in actionsPerItem)
						{
							updBuilder.Clear();

							//if Item action is Add or Update, or unchanged with box type or compartment changes
							if (actionsPerItemCode.Value.MainAction == "A" || actionsPerItemCode.Value.MainAction == "U" || actionsPerItemCode.Value.MainAction == "=")
							{
								// Resets Action and stamps LastTxTime on every WAIS row of the
								// item, box-type rows included, because only ItemCode is matched.
								// That run-start time is what the next run compares against
								// configuration update times to choose "U" or "=".
								updBuilder.Append("UPDATE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," SET ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","Action")," = ' ', ",
									builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","LastTxTime")," = ",builder.AsOwnType(currentDateTime)," WHERE ",
									updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","ItemCode")," = ",updBuilder.AsString(actionsPerItemCode.Key),"\r\n");
								// The builder is checked as a string; for box entries whose action
								// is "=", no SQL was appended, so no statement runs.
								if (!string.IsNullOrEmpty(updBuilder))
								{
									// Reuses the select command, which keeps the statement inside
									// the same connection and transaction scope.
									command.CommandText = updBuilder;
									s_log.DebugFormat(command.CommandText);
									command.ExecuteNonQuery();
									count++;
								}
								foreach(KeyValuePair<DataRow, string> boxTypeAction in actionsPerItemCode.Value.BoxActions)
								{
									updBuilder.Clear();
									switch (boxTypeAction.Value)
									{
										case "A":
											// A new box type gets a WAIS row with an empty
											// WALCode, a blank Action, ContainerType taken from
											// U_BoxType, and the run's timestamp.
											updBuilder.Append("INSERT INTO ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," ( ",updBuilder.AsIdentifier("ItemCode"),", ",updBuilder.AsIdentifier("WALCode"),
												", ",updBuilder.AsIdentifier("TORDENIA_BTIT_Code"),", ",updBuilder.AsIdentifier("Action"),", ",updBuilder.AsIdentifier("ContainerType"),", ",
												updBuilder.AsIdentifier("LastTxTime")," ) VALUES ( ",updBuilder.AsString(actionsPerItemCode.Key),", ",updBuilder.AsString(""),", ",
												updBuilder.AsOwnType(boxTypeAction.Key["TORDENIA_BTIT_Code"]),", ' ', ",updBuilder.AsOwnType(boxTypeAction.Key["U_BoxType"]),", ",
												updBuilder.AsOwnType(currentDateTime)," )\r\n");
											break;
										case "U":
											// Matched on item and box-type code, so only that box
											// type's row is stamped with the new time.
											updBuilder.Append("UPDATE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," SET ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","Action")," = ' ', ",
												builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","LastTxTime")," = ",updBuilder.AsOwnType(currentDateTime)," WHERE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","ItemCode")," = ",
												updBuilder.AsString(actionsPerItemCode.Key)," AND ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","TORDENIA_BTIT_Code")," = ",
												updBuilder.AsOwnType(boxTypeAction.Key["TORDENIA_BTIT_Code"]),"\r\n");
											break;
										case "D":
											// Removes the WAIS row of a box type that no longer
											// exists in the configuration.
											updBuilder.Append("DELETE FROM ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," WHERE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","ItemCode")," = ",
												updBuilder.AsString(actionsPerItemCode.Key)," AND ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","TORDENIA_BTIT_Code")," = ",updBuilder.AsOwnType(boxTypeAction.Key["TORDENIA_BTIT_Code"]),"\r\n");
											break;
									}
									if (!string.IsNullOrEmpty(updBuilder))
									{
										command.CommandText = updBuilder;
										s_log.DebugFormat(command.CommandText);
										command.ExecuteNonQuery();
										count++;
									}
								}
								foreach (KeyValuePair<DataRow, string> boxTypeAction in actionsPerItemCode.Value.CompartmentActions)
								{
									updBuilder.Clear();
									switch (boxTypeAction.Value)
									{
										case "A":
											// Same as the box-type insert, but it also stores
											// DividerType so that the row is classed as a
											// compartment on the next run.
											updBuilder.Append("INSERT INTO " ,updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," ( " , updBuilder.AsIdentifier("ItemCode"),", " , updBuilder.AsIdentifier("WALCode"),
												", " , updBuilder.AsIdentifier("TORDENIA_BTIT_Code") , ", " , updBuilder.AsIdentifier("Action") , ", " , updBuilder.AsIdentifier("ContainerType") , ", " , updBuilder.AsIdentifier("DividerType"),
												", ", updBuilder.AsIdentifier("LastTxTime")," ) VALUES ( ",updBuilder.AsString(actionsPerItemCode.Key),", ",updBuilder.AsString(""),
												", ",updBuilder.AsOwnType(boxTypeAction.Key["TORDENIA_BTIT_Code"]),", ' ', ",updBuilder.AsOwnType(boxTypeAction.Key["U_BoxType"]),", ",
												updBuilder.AsOwnType(boxTypeAction.Key["U_DividerType"]),", ",updBuilder.AsOwnType(currentDateTime)," )\r\n");
											break;
										case "U":
											updBuilder.Append("UPDATE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," SET " , updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","Action")," = ' ', " ,
												builder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","LastTxTime")," = ",updBuilder.AsOwnType(currentDateTime)," WHERE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","ItemCode"),
												" = ",updBuilder.AsString(actionsPerItemCode.Key)," AND ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","TORDENIA_BTIT_Code")," = ",
												updBuilder.AsOwnType(boxTypeAction.Key["TORDENIA_BTIT_Code"]),"\r\n");
											break;
										case "D":
											updBuilder.Append("DELETE FROM ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," WHERE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","ItemCode")," = ",
												updBuilder.AsString(actionsPerItemCode.Key)," AND ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","TORDENIA_BTIT_Code")," = ",updBuilder.AsOwnType(boxTypeAction.Key["TORDENIA_BTIT_Code"]),"\r\n");
											break;
									}
									if (!string.IsNullOrEmpty(updBuilder))
									{
										command.CommandText = updBuilder;
										s_log.DebugFormat(command.CommandText);
										command.ExecuteNonQuery();
										count++;
									}
								}
							}
							//else if Item action is Delete
							else if (actionsPerItemCode.Value.MainAction == "D")
							{
								// An item deletion removes all of its WAIS rows, the item row and
								// the box and compartment rows alike.
								updBuilder.Append("DELETE FROM ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS")," WHERE ",updBuilder.AsIdentifier("TORDENIA_SOLMEREX_WAIS","ItemCode")," = ",
									updBuilder.AsString(actionsPerItemCode.Key),"\r\n");
								if (!string.IsNullOrEmpty(updBuilder))
								{
									command.CommandText = updBuilder;
									s_log.DebugFormat(command.CommandText);
									command.ExecuteNonQuery();
									count++;
								}
							}
						}

						if (count == 0)
						{
							s_log.WarnFormat("No item actions of type A(dd), U(pdate) or D(elete) found, WA interface state not updated");
						}

						// Commits the WAIS changes; this is reached only after both files have
						// been handed to the delegate.
						tr.Complete();
					}
					catch (Exception ex)
					{
						// lastItemCode is cleared before the DIV stage, so failures during DIV
						// writing or the WAIS updates are logged without an item code.
						s_log.ErrorFormat("Error occured while processing item '{0}': {1}", lastItemCode, ex.ToString());
						throw ex;
					}
				}
				finally
				{
					if (tr != null)
					{
						tr.Dispose();
					}
				}
			}
			// Reached only after the scope has been completed and disposed inside the try.
			return true;
		}

		/// <summary>
		/// Check if the current previously used file name is different than the name we are trying to create.
		/// Create the file name only if the name doesn't match any previously created file.
		/// Doing so we can ensure that we don't have two file with the same name and making sure that all files will be created without overwriting each other.
		/// </summary>
		/// <param name="fileFormat">The original file format in string format. </param>
		/// <returns>File name if agreed data name in string format. Otherwise re-generated name.</returns>
		private string CheckAndMakeValidFileName(string fileFormat)
		{
			//Assume that there is a problem with the file name (it should be the same so we are getting into the loop at least once)
			bool isSameFileName = true;
			//the correct file name is empty.
			string currentFileName = string.Empty;
			//the previous file name is empty as well;
			string previousFileName = string.Empty;

			// Loops until the generated name differs from the last name produced for the same
			// prefix. For example, a second PRO file asked for within the same second as the
			// previous one keeps sleeping and retrying until the clock moves to the next second.
			while (isSameFileName)
			{
				//get the current date and time.
				DateTime currentDateTime = DateTime.Now;
				//construct the new file name according to the model, date and time
				currentFileName = StringHelper.MakeValidFileName(string.Format(fileFormat, currentDateTime));
				//check what is the start of the file name, because different files need different samples 
				switch (currentFileName.Substring(0, 3))
				{
					//ITEM
					case "PRO":
						//Assume get the used name
						previousFileName = s_PROPrevFileName;
						//get the current file name as a  previous one
						s_PROPrevFileName = currentFileName;
						// The new name is stored as the previous one before the comparison, so a
						// retry compares against the name that was just rejected.
						break;
					case "DIV":
						//Assume get the used name
						previousFileName = s_DIVPrevFileName;
						//get the current file name as a  previous one
						s_DIVPrevFileName = currentFileName;
						// Any prefix other than PRO or DIV leaves previousFileName empty, so the
						// name is accepted on the first pass.
						break;
				}
				//compare if both file names are the same
				isSameFileName = currentFileName.Equals(previousFileName);
				//if they are same - sleep
				if (isSameFileName)
				{
					// Names change only once per second, so a retry may sleep up to about ten
					// times before the name changes.
					Thread.Sleep(100);//sleep for a bit so we can anyway create the file

				}
			}
			return currentFileName;
		}

		public string[] GetFiles(string inputPath)
		{
			// File listing is not supported; this interface only exports.
			throw new NotSupportedException();
		}

		public void ImportItemMasterData(string filePath, SboConnection conn)
		{
			// Importing item master data is not supported by this interface.
			throw new NotSupportedException();
		}
	}
}
