/*
 * Imports OSE records from a delimited text file into the database, and copies a whole company
 * structure from a source database to a destination one. ImportOseElements reads a header line and
 * picks a key column for the chosen import type. It then writes each later line in its own
 * transaction, upserting records or asking the user on conflicts, and collects bin and WA item
 * lists in memory to write them in one last transaction. The copy button handler checks the Logex
 * DB versions and copies supporting tables before calling the recursive addOseElements, which
 * defers production lines into two static lists that the handler inserts afterwards. Both entry
 * points set TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations for the whole run, then
 * clear it in finally and rebuild the disallowed-locations cache once.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
	public partial class ImportForm : Fensanix.Foundation.WinGui.Sbo.Form
	{
		/// <summary>
		/// Imports one OSE object type from the file at path. Only the moveable-location and
		/// attribute branches raise the counters, so bin, zone and item imports finish with zero
		/// counts in the status label. A thrown exception stops the import at that line: lines
		/// already processed keep their committed transactions, but the collected bin and WA item
		/// lists are not written.
		/// </summary>
		private void ImportOseElements(string path, ImportTypes importType)
		{
			using (new CursorHelper(Cursors.WaitCursor))
			{
				var counts = new ImportCounters();
				try
				{
					// Set for the whole import and cleared in finally, which then rebuilds the
					// disallowed-locations picking cache once.
					Fensanix.Sbo.Logex.Data.Providers.TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = true;

					TordeniaDictionary<string, string> attributesConvertors = null;
					string[] headers = null;

					// The whole file is read into memory; index is shared by the header search and
					// the data loop, so data reading resumes right after the header line.
					var lines = File.ReadAllLines(path);
					var index = -1;
					while (++index < lines.Length)
					{
						if (!string.IsNullOrEmpty(lines[index].Trim()))
						{
							// The header is the first non-blank line. The headers actually kept
							// come from the next split, which cuts on every comma or semicolon
							// regardless of quoting, so a header name containing either character
							// becomes two columns.
							headers = lines[index].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
							if (headers.Length < 1)
							{
								break;
							}

							headers = lines[index].Split(new[] { ',', ';' });
							break;
						}
					}

					// headers stays null only when the file has no non-blank line at all.
					if (headers == null)
					{
						throw new Exception("File is empty !");
					}

					//remove all leading and trailing whitespaces, tabs, single and double quotes from headers
					for (int i = 0; i < headers.Length; i++)
					{
						// Example: "Code" and ' Code' both become Code, which the case-sensitive
						// key lookup below depends on.
						headers[i] = headers[i].Trim(new[] { ' ', '\t', '\"', '\'' });
					}

					Type bType = null;
					int keyColumnIndex = -1;
					string keyColumnName = null;
					// Maps importType to a business type and to the header naming the key column.
					// OseBinItem and OseBinItemWas share the storage-item type and are told apart
					// by importType in the data loop; any other value leaves bType null and fails
					// below.
					switch (importType)
					{
						case ImportTypes.OseBin:
							bType = typeof(TordeniaOseBin);
							keyColumnName = "Code";
							break;
						case ImportTypes.OseBinItem:
						case ImportTypes.OseBinItemWas:
							bType = typeof(TordeniaOseStorageItem);
							keyColumnName = "ParentCode";
							break;
						case ImportTypes.OseMoveableLocation:
							bType = typeof(TordeniaOseMovableLocation);
							keyColumnName = "Code";
							break;
						case ImportTypes.OseLocationAttributes:
							bType = typeof(TordeniaOseAttributes);
							keyColumnName = "OseCode";
							break;
						case ImportTypes.OseZone:
							bType = typeof(TordeniaOseZone);
							keyColumnName = "Code";
							break;
					}

					if (bType == null)
					{
						throw new Exception("Unknown OSE type: '" + importType.ToString() + "' !");
					}

					for (int i = 0; i < headers.Length; i++)
					{
						// string.Compare without options is case-sensitive, so a header 'code'
						// does not match Code.
						if (string.Compare(headers[i], keyColumnName) == 0)
						{
							keyColumnIndex = i;
							break;
						}
					}

					if (keyColumnIndex < 0)
					{
						throw new Exception("Key column not found !");
					}

					// Bins and WAs touched by item imports, keyed by the parent code, held until
					// all lines are read so that each one's item list is written once at the end.
					var bins = new TordeniaSortedDictionary<string, TordeniaOseBin>();
					var was = new TordeniaSortedDictionary<string, TordeniaOseWarehouseAutomation>();
					using (var connection = GetOpenTordeniaDbConnection())
					{
						// One dialog and one mode flag serve all lines: once the user ticks
						// DoTheSameForAll, isInNoOverrideMode becomes false and later conflicts
						// reuse the last IsOverrideMode choice without asking again.
						var askResolveConflicts = new AskForResolveConflict();
						bool isInNoOverrideMode = true;

						while (++index < lines.Length)
						{
							if (string.IsNullOrEmpty(lines[index].Trim()))
							{
								continue;
							}
							// Each data line gets its own transaction scope with the connection
							// enlisted explicitly, so a line whose scope is disposed without
							// Complete is not committed, while earlier lines stay committed.
							using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
							{
								connection.EnlistTransaction(Transaction.Current);

								string[] columnValues = StringHelper.SplitCSV(lines[index]);
								if (columnValues.Length != headers.Length)
								{
									throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", index + 1, columnValues.Length, headers.Length));
								}

								//remove all leading and trailing whitespaces, tabs, single and double quotes from column values
								for (int i = 0; i < headers.Length; i++)
								{
									columnValues[i] = columnValues[i].Trim(new[] { ' ', '\t', '\"', '\'' });
								}

								// Bins are upserted: an existing bin is updated in place,
								// otherwise a new BO filled from all columns is added.
								if (bType == typeof(TordeniaOseBin))
								{
									var binProvider = new TordeniaOseBinProvider(connection);
									using (var bin = binProvider.GetBO(columnValues[keyColumnIndex]))
									{
										var value = bin != null ? bin : binProvider.GetNewBO();
										SetValues(value, headers, columnValues);
										if (bin == null)
										{
											binProvider.AddBO(value);
										}
										else
										{
											binProvider.UpdateBO(value);
										}
									}
								}
								else if (importType == ImportTypes.OseBinItem)
								{
									var binProvider = new TordeniaOseBinProvider(connection);
									TordeniaOseBin bin;
									// The first line for a bin loads it and clears its existing
									// items, so the file replaces the bin's item list rather than
									// extending it; later lines for the same bin reuse the cached
									// instance. Items are only added in memory here and are
									// persisted by the final transaction.
									if (!bins.TryGetValue(columnValues[keyColumnIndex], out bin))
									{
										bin = binProvider.GetBO(columnValues[keyColumnIndex]);
										if (bin == null)
										{
											throw new Exception(string.Format("Bin '{0}' not found, cannot add item(s)", columnValues[keyColumnIndex]));
										}
										else
										{
											bin.Items.ClearItemsWithDispose();
											bins[columnValues[keyColumnIndex]] = bin;
										}
									}

									if (bin != null)
									{
										var item = binProvider.GetNewBinItem(bin);
										SetValues(item, headers, columnValues);
										bin.Items.Add(item);
									}
								}
								else if (importType == ImportTypes.OseBinItemWas)
								{
									var waProvider = new TordeniaOseWarehouseAutomationProvider(connection);
									TordeniaOseWarehouseAutomation wa;
									// Same pattern as bin items, keyed by the ParentCode column
									// but looked up as a warehouse automation.
									if (!was.TryGetValue(columnValues[keyColumnIndex], out wa))
									{
										wa = waProvider.GetBO(columnValues[keyColumnIndex]);
										if (wa == null)
										{
											throw new Exception(string.Format("WA '{0}' not found, cannot add item(s)", columnValues[keyColumnIndex]));
										}
										else
										{
											wa.Items.ClearItemsWithDispose();
											was[columnValues[keyColumnIndex]] = wa;
										}
									}

									if (wa != null)
									{
										var item = waProvider.GetNewWAItem(wa);
										SetValues(item, headers, columnValues);
										wa.Items.Add(item);
									}
								}
								else if (bType == typeof(TordeniaOseZone))
								{
									// Zones follow the same upsert pattern as bins.
									var zoneProvider = new TordeniaOseZoneProvider(connection);
									using (var zone = zoneProvider.GetBO(columnValues[keyColumnIndex]))
									{
										var value = zone != null ? zone : zoneProvider.GetNewBO();
										SetValues(value, headers, columnValues);
										if (zone == null)
										{
											zoneProvider.AddBO(value);
										}
										else
										{
											zoneProvider.UpdateBO(value);
										}
									}
								}
								else if (bType == typeof(TordeniaOseMovableLocation))
								{
									var provider = new TordeniaOseMovableLocationProvider(connection);
									using (var bin = provider.GetBO(columnValues[keyColumnIndex]))
									{
										if (bin != null)
										{
											// An existing moveable location is a conflict only
											// when Name, ParentCode or IsActive differ. IsActive
											// counts as true when the column reads Y in either
											// case, e.g. 'y'. Equal rows are counted as ignored.
											if (bin.Name != GetValueFromColumnValueArray(headers, columnValues, "Name")
												|| bin.ParentCode != GetValueFromColumnValueArray(headers, columnValues, "ParentCode")
												|| bin.IsActive != (GetValueFromColumnValueArray(headers, columnValues, "IsActive").ToUpper() == "Y"))
											{
												if (isInNoOverrideMode)
												{
													askResolveConflicts.SetMessage("The moveable location " + bin.Code
														+ " already exists!\r\nDo you wish to override its name/parent or skip it?");
													// Cancelling aborts the whole import: disposing ts
													// leaves this line uncommitted, earlier lines stay
													// committed, and the cached bin and WA lists are not
													// flushed; the finally block still runs.
													if (askResolveConflicts.ShowDialog() == DialogResult.OK)
													{
														isInNoOverrideMode = !askResolveConflicts.DoTheSameForAll;
													}
													else
													{
														SetStatusLabel(StatusType.Abort, counts);
														ts.Dispose();
														return;
													}
												}

												// IsOverrideMode holds the user's last choice, which
												// is also reused for later conflicts once prompting
												// is turned off.
												if (askResolveConflicts.IsOverrideMode)
												{
													SetValues(bin, headers, columnValues);
													provider.UpdateBO(bin);
													counts.UpdatedBOs++;
												}
												else
												{
													counts.SkippedBOs++;
												}
											}
											else
											{
												counts.IgnoredBOs++;
											}
										}
										else
										{
											var value = provider.GetNewBO();
											SetValues(value, headers, columnValues);
											provider.AddBO(value);
											counts.InsertedBOs++;
										}
									}
								}
								else if (bType == typeof(TordeniaOseAttributes))
								{
									var provider = new TordeniaOseAttributesProvider(connection);
									// The attribute-code-to-convertor map is loaded on the first
									// attribute line and reused for the rest.
									if (attributesConvertors == null)
									{
										attributesConvertors = provider.GetAttributeCodesAndConvertors();
									}
									// Attributes are looked up by location code plus the
									// AttributeCode column.
									using (var value = provider.GetBO(columnValues[keyColumnIndex],
										GetValueFromColumnValueArray(headers, columnValues, "AttributeCode")))
									{
										if (value != null)
										{
											if (value.AttributeValue != GetValueFromColumnValueArray(headers, columnValues, "AttributeValue"))
											{
												// Inherited attribute values never prompt and are
												// always overwritten; the update clears
												// IsInheritedAttributeValue so the value is stored
												// as the location's own.
												if (isInNoOverrideMode && !value.IsInheritedAttributeValue)
												{
													askResolveConflicts.SetMessage("The attribute " + value.AttributeCode + " already exists for the "
														+ value.OseCode + " location!\r\nDo you wish to override or skip it?");
													if (askResolveConflicts.ShowDialog() == DialogResult.OK)
													{
														isInNoOverrideMode = !askResolveConflicts.DoTheSameForAll;
													}
													else
													{
														SetStatusLabel(StatusType.Abort, counts);
														ts.Dispose();
														return;
													}
												}

												if (askResolveConflicts.IsOverrideMode || value.IsInheritedAttributeValue)
												{
													SetValues(value, headers, columnValues);
													value.IsInheritedAttributeValue = false;
													provider.UpdateBO(value);
													counts.UpdatedBOs++;
												}
												else
												{
													counts.SkippedBOs++;
												}
											}
											else
											{
												counts.IgnoredBOs++;
											}
										}
										else
										{
											// A new attribute needs its OseCode to name an
											// existing bin or zone; otherwise the line throws and
											// the import stops.
											var location = new TordeniaOseBinProvider(connection);
											var locationObj = location.GetBO(columnValues[keyColumnIndex]);
											if (locationObj == null)
											{
												var zone = new TordeniaOseZoneProvider(connection);
												var zoneObj = zone.GetBO(columnValues[keyColumnIndex]);
												if (zoneObj == null)
												{
													throw new Exception("Invalid location " + columnValues[keyColumnIndex]);
												}
											}
											var newValue = provider.GetNewBO();
											SetValues(newValue, headers, columnValues);
											string convertor;
											// The convertor comes from the map loaded above, and
											// an attribute code not in that map stops the import.
											if (attributesConvertors.TryGetValue(newValue.AttributeCode, out convertor))
											{
												newValue.ValueConvertor = convertor;
											}
											else
											{
												throw new Exception("Invalid location attribute code " + newValue.AttributeCode);
											}
											provider.AddBO(newValue);
											counts.InsertedBOs++;
										}
									}
								}
								// Reached only when the line raised no exception and was not
								// aborted, committing that line's changes.
								ts.Complete();
							}
						}

						// Writes each collected bin and WA, with its rebuilt item list, in one
						// transaction after all lines have succeeded.
						using (var ts = TordeniaDbConnection.GetNewTransactionScope())
						{
							connection.EnlistTransaction(Transaction.Current);

							if (bins.Count > 0)
							{
								var binProvider = new TordeniaOseBinProvider(connection);
								foreach (var bin in bins.Values)
								{
									binProvider.UpdateBO(bin);
								}
							}
							if (was.Count > 0)
							{
								var waProvider = new TordeniaOseWarehouseAutomationProvider(connection);
								foreach (var wa in was.Values)
								{
									waProvider.UpdateBO(wa);
								}
							}
							ts.Complete();
						}
					}

					SetStatusLabel(StatusType.Finished, counts);
				}
				catch (Exception ex)
				{
					// Any failure, including column-count, missing-key or unknown-code errors, is
					// logged, shown in full and reported with the counts reached so far.
					s_log.Error("", ex);
					MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					SetStatusLabel(StatusType.Error, counts);
				}
				finally
				{
					// Runs after success, error or abort alike, and recomputes the cache on a
					// fresh connection.
					Fensanix.Sbo.Logex.Data.Providers.TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = false;

					using (var connection = GetOpenTordeniaDbConnection())
					{
						var ozProvider = new TordeniaStartUpProvider(connection);
						ozProvider.CacheDisallowedLocationsForPicking();
					}
				}
			}
		}

		/// <summary>
		/// Copies the organizational structure elements under parentCode from source to
		/// destination, depth first: each element is added before its children are visited.
		/// Production lines are not added here; they are queued into s_productionLinesToAdd or
		/// s_productionLinesToAddWithParentProductionLine, and their subtrees are skipped until the
		/// caller inserts them.
		/// </summary>
		private void addOseElements(string parentCode, TordeniaOseProvider sourceProvider, TordeniaOseProvider destProvider)
		{
			using (var sourceRs = sourceProvider.GetOrganizationalStructureView(parentCode))
			{
				while (!sourceRs.EoF)
				{
					SetStatusLabel(StatusType.Info, "Copying company structure element " + sourceRs.Name + " ...");
					// Lets the status label repaint during a long copy that runs on the UI thread.
					Application.DoEvents();

					bool addBo = true;

					// The view row only supplies the code. The full BO is loaded from the source
					// and written through the provider registered for its runtime type, pointed at
					// the destination connection.
					TordeniaOseBase bo = sourceProvider.GetOseItemByCode(sourceRs.Code);

					ISboBOProvider destBoProvider = SboBusinessObjectHelper.GetProvider(bo.GetType());
					destBoProvider.Connection = destProvider.Connection;

					string scLc = null, scLf = null, scRi = null;

					//If we are dealing with company we have to update report mapping
					if (bo is TordeniaOseCompany)
					{
						var company = bo as TordeniaOseCompany;
						//fix report mappng
						if (company.GoodsReceiptLabelCode.HasValue)
						{
							// Each report code present is replaced by its entry in
							// s_reportMapping, keyed by the source code.
							company.GoodsReceiptLabelCode = s_reportMapping[company.GoodsReceiptLabelCode.Value];
						}
						if (company.ItemLabelCode.HasValue)
						{
							company.ItemLabelCode = s_reportMapping[company.ItemLabelCode.Value];
						}
						if (company.ShippingLabelCode.HasValue)
						{
							company.ShippingLabelCode = s_reportMapping[company.ShippingLabelCode.Value];
						}
					}
					//If we are dealing with workhouse we have to set null for StorageLocationCodeLogisticCarriers and StorageLocationCodeLostAndFound
					else if (bo is TordeniaOseWarehouse)
					{
						var wh = bo as TordeniaOseWarehouse;
						// The three storage location codes are saved and nulled before the insert,
						// then restored and written again after this warehouse's children have
						// been copied.
						scLc = wh.StorageLocationCodeLogisticCarriers;
						scLf = wh.StorageLocationCodeLostAndFound;
						scRi = wh.StorageLocationCodeReturnableItem;
						wh.StorageLocationCodeLogisticCarriers = null;
						wh.StorageLocationCodeLostAndFound = null;
						wh.StorageLocationCodeReturnableItem = null;
					}
					//If we are dealing with thin client, we have to update workflow mapping
					else if (bo is TordeniaOseThinClient)
					{
						var thinClient = bo as TordeniaOseThinClient;
						// The workflow code is replaced by its entry in s_workflowMapping.
						thinClient.WorkflowCode = s_workflowMapping[thinClient.WorkflowCode];
					}
					//new production line without parent->to be added later, production lines without parents can have children
					else if (bo is TordeniaOseProductionLine)
					{

						// The lists are split on the parent production line code: the caller
						// inserts lines without one first, and lines with one afterwards.
						if (string.IsNullOrEmpty((bo as TordeniaOseProductionLine).ParentProductionLineCode))
						{
							s_productionLinesToAdd.Add(bo as TordeniaOseProductionLine);
						}
						else
						{
							s_productionLinesToAddWithParentProductionLine.Add(bo as TordeniaOseProductionLine);
						}
						
						addBo = false;
					}

					if (addBo)
					{
						destBoProvider.AddBaseBO(bo);

						// Children are copied only when the view reports leaves, and only after
						// their parent exists in the destination.
						if (sourceRs.NumberOfLeaves > 0)
						{
							addOseElements(bo.Code, sourceProvider, destProvider);
						}

						//item print label clims shouldn't point to any of the storage locations of an warehouse until the storage location is created
						if (bo is TordeniaOseWarehouse)
						{
							(bo as TordeniaOseWarehouse).StorageLocationCodeLogisticCarriers = scLc;
							(bo as TordeniaOseWarehouse).StorageLocationCodeLostAndFound = scLf;
							(bo as TordeniaOseWarehouse).StorageLocationCodeReturnableItem = scRi;

							// This second write puts back the warehouse's storage location codes
							// now that its subtree has been copied.
							destBoProvider.UpdateBaseBO(bo, false, false);
						}
					}
					sourceRs.MoveNext();
				}
			}
		}

		/// <summary>
		/// Handles the Click event of the m_btnCopyCompanyStructure control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void m_btnCopyCompanyStructure_Click(object sender, EventArgs e)
		{
			// Set from AddPropertyParameterValues and reported to the user only after cleanup.
			bool isErrorConnection = false;
			try
			{
				SetStatusLabel(StatusType.Info, "Copying company structure ...");
				Application.DoEvents();

				// The source is read through a direct connection. The destination connection is
				// opened inside one transaction scope, so any exception skips ts.Complete and the
				// scope is not committed.
				using (var sourceConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(m_sboConnectionStringSource, true)))
				{
					sourceConnection.Open();

					using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (var targetConnection = GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
						{
							Fensanix.Sbo.Logex.Data.Providers.TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = true;

							var sourceDbVersionProvider = new TordeniaDbVersionProvider(sourceConnection);
							var destDbVersionProvider = new TordeniaDbVersionProvider(targetConnection);
							var sourceLogexDbVersion = sourceDbVersionProvider.GetBO("Logex");
							var destLogexDbVersion = destDbVersionProvider.GetBO("Logex");

							// When either database has no Logex version row, nothing is copied,
							// yet the scope is still completed and the status stays at 'Copying
							// company structure ...'.
							if (sourceLogexDbVersion != null && destLogexDbVersion != null)
							{
								// Matching versions copy without asking; a mismatch needs the user
								// to answer Yes.
								if (sourceLogexDbVersion.DbVersion == destLogexDbVersion.DbVersion
									|| MessageBox.Show(string.Format("The source's DB version (v.{0}) is different from the destination's DB version (v.{1}).\r\nDo you still want to perform the copy and overwrite the destination DB?", sourceLogexDbVersion.DbVersion, destLogexDbVersion.DbVersion), "DB version incompatible", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
								{

									// Supporting tables are copied in this order before the OSE
									// tree. Failed workflow scripts are listed to the user but do
									// not stop the copy.
									AddQualityStatuses(sourceConnection, targetConnection);
									AddPageSizes(sourceConnection, targetConnection);
									AddReports(sourceConnection, targetConnection);
									AddPrintReportEvents(sourceConnection, targetConnection);
									AddReasons(sourceConnection, targetConnection);
									var failedScripts = AddWorkflows(sourceConnection, targetConnection);
									if (failedScripts.Count > 0)
									{
										MessageBox.Show(string.Join(Environment.NewLine, failedScripts.ToArray()), "Failed scripts", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
									
									AddSSCC(sourceConnection, targetConnection);
									AddZoneTypes(sourceConnection, targetConnection);
									//add OSE objects following this hierarchy order: companies->warehouses and thin clients->bins and locations
									//this will be ok because by law, when inserting a warehouse, no locations will be inserted
									//when inserting a thinclient no bins and locations will be inserted
									var connSourceOseProvider = new TordeniaOseProvider(sourceConnection);
									var connTargetOseProvider = new TordeniaOseProvider(targetConnection);
									// The static production-line lists are cleared so that entries
									// from an earlier copy are not inserted again.
									s_productionLinesToAdd.Clear();
									s_productionLinesToAddWithParentProductionLine.Clear();
									//adding ose starts with null parentCode, this will take first the level Company
									addOseElements(null, connSourceOseProvider, connTargetOseProvider);
									//after companies were added, production lines can be added without parent production lines to satisfy the foreign key constraint
									//production lines have to be inserted separate and each onefrom s_productionLinesToAdd, after being inserted, all its children need to be recursively added
									foreach (var productionLine in s_productionLinesToAdd)
									{
										// Production lines without a parent line are inserted
										// first, each followed by its subtree.
										new TordeniaOseProductionLineProvider(targetConnection).AddBO(productionLine);
										addOseElements(productionLine.Code, connSourceOseProvider, connTargetOseProvider);
									}

									// An index loop that reads Count on every pass also reaches
									// production lines that the addOseElements calls inside it
									// append to this list.
									for (int i = 0; i < s_productionLinesToAddWithParentProductionLine.Count; i++)
									{
										var productionLine = s_productionLinesToAddWithParentProductionLine[i];
										new TordeniaOseProductionLineProvider(targetConnection).AddBO(productionLine);
										addOseElements(productionLine.Code, connSourceOseProvider, connTargetOseProvider);
									}

									AddProperties(sourceConnection, targetConnection);
									// Only this step's result feeds the warning shown after the
									// finally block.
									isErrorConnection = AddPropertyParameterValues(sourceConnection, targetConnection);
									AddThinClientWarehouses(sourceConnection, targetConnection);
									SetStatusLabel(StatusType.Info, "Company structure copied");
								}
								else
								{
									SetStatusLabel(StatusType.Info, "Copying company structure aborted");
								}
							}
						}
						ts.Complete();
					}
				}
			}
			catch (Exception ex)
			{
				s_log.Error("", ex);
				// Any exception ends the copy without ts.Complete being called.
				MessageBox.Show(ex.ToString(), "Error importing", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SetStatusLabel(StatusType.Error, "copying company structure.");
			}
			finally
			{
				// Cleared even after errors. The cache rebuild runs on a new destination
				// connection, and a failure there is only logged.
				Fensanix.Sbo.Logex.Data.Providers.TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = false;

				try
				{
					using (var destinationConnection = GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
					{
						var ozProvider = new TordeniaStartUpProvider(destinationConnection);
						ozProvider.CacheDisallowedLocationsForPicking();
					}
				}
				catch (Exception ex)
				{
					s_log.Error("", ex);
				}
			}

			// The warning appears after cleanup and does not undo the completed copy.
			if (isErrorConnection == true)
			{
				MessageBox.Show("Errors occured during the copy of OSE settings. Please review the log file", "Error copy settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
