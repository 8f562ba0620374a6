/*
 * Imports business data into an SBO-backed database through a Windows Forms dialog. The
 * constructor registers each import type as an ImportTypeElement with a label, a handler that
 * takes a file path and an import type, and an XML flag. It then binds these to the import-type
 * combo, and the browse button uses the flag to pick an .xml or .csv file filter. The XML handlers
 * stream the file with XmlTextReader and deserialize each matching element with XmlSerializer.
 * Each element is written through a provider inside one TransactionScope, so the batch commits
 * only when the whole file has gone through. The status label helpers report progress and
 * counters, and SetValues maps CSV columns onto business object properties by reflection.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
	public partial class ImportForm : Fensanix.Foundation.WinGui.Sbo.Form
	{
		#region Class constants and variables

		// System
		private string m_sboConnectionName;
		/// <summary>
		/// The constructor fills this string, and the parameterless connection helpers open their
		/// connections from it.
		/// </summary>
		private string m_sboConnectionString;
		private string m_sboConnectionNameSource;
		private string m_sboConnectionStringSource;
		private string m_sboConnectionNameDestination;
		private string m_sboConnectionStringDestination;

		// file dialogs
		private System.Windows.Forms.OpenFileDialog m_openFileDialogToChooseXmlFile;
		private System.Windows.Forms.SaveFileDialog m_saveFileDialogToChooseCsvMap;
		private System.Windows.Forms.SaveFileDialog m_saveFileDialogToChooseXmlMap;
		private System.Windows.Forms.OpenFileDialog m_openFileDialogToChooseCsvFile;

		private TordeniaDictionary<int, int> s_reportMapping = new TordeniaDictionary<int, int>();
		private TordeniaDictionary<int, int> s_workflowMapping = new TordeniaDictionary<int, int>();
		private TordeniaDictionary<int, int> s_reportEventsMapping = new TordeniaDictionary<int, int>();

		private List<TordeniaOseProductionLine> s_productionLinesToAdd = new List<TordeniaOseProductionLine>();
		private List<TordeniaOseProductionLine> s_productionLinesToAddWithParentProductionLine = new List<TordeniaOseProductionLine>();

		// list of missing controllers
		private List<string> s_missingControllers = new List<string>();
		private List<string> s_missingExtensions = new List<string>();

		private XMLConverter m_xmlConverter = new XMLConverter();

		// converting labels of combo boxes
		private const string CONVERT_XML_TO_CSV_TEXT = "XML -> CSV";
		private const string CONVERT_CSV_TO_XML_TEXT = "CSV -> XML (New)";
		private const string UPDATE_CSV_TO_XML_TEXT = "CSV -> XML (Update)";

		// import types bidning list
		private List<ImportTypeElement> m_importTypeElementList = new List<ImportTypeElement>();

		#endregion Class constants and variables

		#region Class constructor, destructor

		//==============================================================================
		// constructor
		//==============================================================================
		public ImportForm(string sboConnectionName)
		{
			// This must run first, because the calls below read and fill designer controls that
			// exist only after it.
			InitializeComponent();

			// Name and connection string are filled by reference, and the database-name label is
			// passed in alongside them.
			SetConnectionValues(sboConnectionName, ref this.m_sboConnectionName, ref this.m_sboConnectionString, m_lblDatabaseName);

			// Only the main connection combo gets the current connection as its preselected value;
			// the source and destination combos start with none.
			FillComboBoxValues(this.m_cmbConnection, this.m_sboConnectionName);
			FillComboBoxValues(this.m_cmbConnectionSourceDb, null);
			FillComboBoxValues(this.m_cmbConnectionDestinationDb, null);

			// BoxType By Item for WAS part
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.BoxTypeByItemForWas, "BoxType by Item for WAS (.csv)", ImportType<TordeniaBoxTypeByItem>, false));
			// The handler's parameters are a path and an ImportTypes value. Several OSE CSV
			// entries share ImportOseElements, and the import type it receives is what tells them
			// apart. The last argument becomes IsXml, which btnBrowse reads to choose the file
			// filter.
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.BoxForWas, "Box for WAS (.csv)", ImportType<TordeniaBoxesForWarehouseAutomation>, false));

			// EDI - ITEM - ALLERGENS
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.ItemAllergens, "Item - Allergens (.csv)",
										ImportAllergens, false));
			// EDI - ITEM - BATCH ATTRIBUTE
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.ItemBatchAttributes, "Item - Batch Attributes (.csv)",
										ImportItemBatchAttributes, false));

			// EDI - ITEM - CARDCODE - SHELFLIFE
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.ItemCardCodeShelfLife, "Item - CardCode/Shelf Life (.csv)",
					this.ImportItemShelfLifeCardCode, false));
			// EDI - ITEM - CARDCODE - QUALITY STATUS
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.ItemCardCodeQualityStatus, "Item - CardCode/Quality status (.csv)",
					this.ImportItemQualityCardCode, false));

			// EDI - ITEM - PACKAGING TYPES
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.ItemPackagingTypes, "Item - Packaging Types (.csv)",
					this.ImportPackagingTypes, false));

			// EDI - ITEM - ZONE TYPES
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.ItemZoneTypes, "Item - Zone Types (.csv)",
					this.ImportItemZoneTypes, false));
			// EDI - ITEM - WAREHOUSE - LOCATION OR ZONE
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.ItemWarehouseLocationOrZone, "Item - Warehouse - Location or Zone (.csv)",
					this.ImportItemWarehouseLocationOrZone, false));

			// LOCALIZATION
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.Localization, "Localization (.xml)",
					this.ImportLocalization, true));

			//OSE OBJECTS
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseObjects, "OSE objects (.xml)",
					this.ImportOseObjects, true));
			// OSE SETTINGS
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseSettings, "OSE settings (.xml)",
					this.ImportOseSettings, true));
			// OSE - BIN
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseBin, "OSE - Bin (.csv)",
					this.ImportOseElements, false));
			// OSE - BIN ITEM
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseBinItem, "OSE - Bin Item (.csv)",
					this.ImportOseElements, false));
			// OSE - BIN ITEM WAREHOUSE AUTOMATION SYSTEM
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseBinItemWas, "OSE - Bin Item WAS (.csv)",
					this.ImportOseElements, false));
			// OSE - LOCATION PUT AWAY ZONES
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseLocationPutAwayZones, "OSE - Location Put Away Zones (.csv)",
					this.ImportLinkStorageLocationPutAwayZone, false));
			// OSE - LOCATION ATTRIBUTES
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseLocationAttributes, "OSE - Location Attributes (.csv)",
					this.ImportOseElements, false));
			// OSE - MOVEABLE LOCATION
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseMoveableLocation, "OSE - Moveable Location (.csv)",
					this.ImportOseElements, false));
			// OSE - ZONE
			this.m_importTypeElementList.Add(
				new ImportTypeElement(ImportForm.ImportTypes.OseZone, "OSE - Zone (.csv)",
					this.ImportOseElements, false));

			// Fill combo boxes
			m_cmbImportType.DataSource = m_importTypeElementList;
			// Items are shown through their Description property.
			m_cmbImportType.DisplayMember = "Description";
			// Binding a non-empty DataSource selects the first item. Resetting to -1 afterwards
			// leaves nothing selected, so browsing asks the user to choose an import type first.
			m_cmbImportType.SelectedIndex = -1;
		}

		#endregion Class constructor, destructor

		#region Reading files to import

		/// <summary>
		/// Writes the message to the log first, then shows it in a blocking message box with an
		/// "ERROR: " prefix.
		/// </summary>
		private static void ShowError(string message)
		{
			s_log.Error(message);
			MessageBox.Show(string.Format("ERROR: {0}", message), "Error");
		}

		/// <summary>
		/// Returns an open sbo data connection (remember to do "using" block).
		/// </summary>
		/// <returns></returns>
		private SboConnection GetOpenSboConnection()
		{
			// The caller owns the returned open connection and must dispose it.
			SboConnection ret = new SboConnection(this.m_sboConnectionString);
			ret.Open();

			return ret;
		}

		/// <summary>
		/// Returns an open sbo data connection (remember to do "using" block).
		/// </summary>
		/// <returns></returns>
		private SboConnection GetOpenSboConnection(string connectionString)
		{
			SboConnection ret = new SboConnection(connectionString);
			ret.Open();

			return ret;
		}

		/// <summary>
		/// Returns an open tordenia data connection (remember to do "using" block).
		/// </summary>
		/// <returns></returns>
		private TordeniaDbConnection GetOpenTordeniaDbConnection()
		{
			// Builds a direct connection from the parsed form of the form's own connection string,
			// opens it, and hands ownership to the caller.
			TordeniaDbConnectionDirect ret = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(this.m_sboConnectionString, true));
			ret.Open();

			return ret;
		}

		/// <summary>
		/// Same as the overload above, but for an explicitly given connection string, such as a
		/// source or destination database.
		/// </summary>
		private TordeniaDbConnection GetOpenTordeniaDbConnection(string connectionString)
		{
			TordeniaDbConnectionDirect ret = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connectionString, true));
			ret.Open();

			return ret;
		}

		/// <summary>
		/// Sets the status label
		/// </summary>
		/// <param name="statusType"></param>
		/// <param name="message"></param>
		private void SetStatusLabel(StatusType statusType, string message = null)
		{
			// Info and any other type not listed below start empty, so only the message appears.
			// AppendInfo starts from the label's current text so that later messages accumulate.
			StringBuilder text = new StringBuilder();
			switch (statusType)
			{
				case StatusType.Finished:
					text.Append("Import finished");
					break;
				case StatusType.Error:
					text.Append("Error");
					break;
				case StatusType.Abort:
					text.Append("Import aborted");
					break;
				case StatusType.AppendInfo:
					text.Append(this.m_statusLabel.Text);
					break;
			}
			if (!String.IsNullOrEmpty(message))
			{
				// A " - " separator is added only between a fixed prefix and a message that lacks
				// one. Finished with " - Inserted objects: 3" gives "Import finished - Inserted
				// objects: 3". Info with "Please select an import type" gives just that text.
				if (text.Length > 0 && statusType != StatusType.AppendInfo && !message.StartsWith(" - "))
				{
					text.Append(" - ");
				}

				text.Append(message);
			}

			this.m_statusLabel.Text = text.ToString();
			// Imports run on the UI thread, so this lets the label repaint mid-import. It also
			// processes other pending UI events.
			Application.DoEvents();
		}

		/// <summary>
		/// Only non-zero counters are listed, and each entry starts with " - ". With 3 inserted and
		/// 0 of the rest, the text is " - Inserted objects: 3". When every counter is zero, the
		/// message is empty and only the status prefix shows.
		/// </summary>
		private void SetStatusLabel(StatusType statusType, ImportCounters counters)
		{
			StringBuilder text = new StringBuilder();
			if (counters.InsertedBOs > 0)
			{
				text.Append(String.Format(" - Inserted objects: {0}", counters.InsertedBOs));
			}
			if (counters.UpdatedBOs > 0)
			{
				text.Append(String.Format(" - Updated objects: {0}", counters.UpdatedBOs));
			}
			if (counters.SkippedBOs > 0)
			{
				text.Append(String.Format(" - Skipped objects: {0}", counters.SkippedBOs));
			}
			if (counters.IgnoredBOs > 0)
			{
				text.Append(String.Format(" - Ignored objects: {0}", counters.IgnoredBOs));
			}

			SetStatusLabel(statusType, text.ToString());
		}

		#region Import button functions
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// SelectedIndex stays -1 from the constructor until the user chooses an entry.
			if (this.m_cmbImportType.SelectedIndex > -1)
			{
				if (((ImportTypeElement)this.m_cmbImportType.SelectedItem).IsXml)
				{
					OpenFileDialogForXML(this.m_txtPath);
				}
				else
				{
					OpenFileDialogForCSV(this.m_txtPath);
				}
			}
			else
			{
				// Info has no prefix, so the label shows exactly this text.
				this.SetStatusLabel(StatusType.Info, "Please select an import type");
			}

		}

		/// <summary>
		/// After a previous pick the text box holds a file path, and that path is used as the
		/// initial directory. The chosen file name is written back only when the dialog returns OK.
		/// </summary>
		private void OpenFileDialogForXML(Fensanix.Foundation.WinGui.Sbo.TextBox xmlFilePathTextBox)
		{
			if (!String.IsNullOrEmpty(xmlFilePathTextBox.Text))
			{
				this.openFileDialog1.InitialDirectory = xmlFilePathTextBox.Text;
			}
			this.openFileDialog1.Filter = "XML Files|*.xml";
			if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				xmlFilePathTextBox.Text = this.openFileDialog1.FileName;
			}
		}

		/// <summary>
		/// Streams localization keys from the file and replaces each stored key that matches on key
		/// and application type code. Nothing is committed unless every key succeeds.
		/// </summary>
		private void ImportLocalization(string path, ImportTypes importType)
		{
			using (new CursorHelper(Cursors.WaitCursor))
			{
				try
				{
					// get the file info
					FileInfo fileInfo = new FileInfo(path);

					Application.DoEvents();

					// assume string content and read all xml content (file is not too big)
					XmlTextReader reader = new System.Xml.XmlTextReader(fileInfo.FullName);
					// A null resolver stops the reader from fetching external resources such as
					// DTDs or external entities.
					reader.XmlResolver = null;

					// The connection is opened inside the scope so that it can take part in the
					// ambient transaction the scope creates.
					using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (TordeniaDbConnection conn = this.GetOpenTordeniaDbConnection())
						{
							// prepare a provider
							TordeniaLocalizationKeyProvider provider = new TordeniaLocalizationKeyProvider(conn);

							try
							{
								// read the document
								while (!reader.EOF)
								{
									// MoveToContent skips whitespace, comments and processing
									// instructions. Every element whose local name is
									// TordeniaLocalizationKey is read as one key, wherever it is
									// nested.
									if ((reader.MoveToContent() == XmlNodeType.Element) &&
										(reader.LocalName == "TordeniaLocalizationKey"))
									{
										// Deserialize consumes the whole element and leaves the
										// reader on the node after it.
										XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(TordeniaLocalizationKey));

										// deserialize the item
										using (TordeniaLocalizationKey newLocalizationKey = (TordeniaLocalizationKey)serializer.Deserialize(reader))
										{
											// inform
											StringBuilder sb = new StringBuilder();
											sb.Append("Importing localization with code '");
											sb.Append(newLocalizationKey.LocalizationKey);
											sb.Append("' for application type with code '");
											sb.Append(newLocalizationKey.ApplicationTypeCode);
											sb.Append("'");

											this.SetStatusLabel(StatusType.Info, sb.ToString());
											// do some repaintment
											Application.DoEvents();

											// first, retrieve existing bo, to check if bo with the same name exists
											using (TordeniaLocalizationKey existingLocalizationKey = provider.GetLocalizationKeyByLocalizationKey(newLocalizationKey.LocalizationKey, newLocalizationKey.ApplicationTypeCode, null))
											{
												// if the bo with the same localizationKey exists, delete it
												if (existingLocalizationKey != null)
												{
													// An existing key is deleted and the new one added,
													// rather than being updated in place. Fields absent
													// from the XML therefore do not survive from the old
													// row.
													provider.DeleteBO(existingLocalizationKey);
												}
												// add the BO
												provider.AddBO(newLocalizationKey);
											}
										}
										// The reader already sits past the element after
										// Deserialize, so calling Read here would skip the
										// following node.
										continue;
									}

									// read the next XML node
									reader.Read();
								}

								// The reader is closed only after the loop has seen EOF.
								reader.Close();

								// update UI
								this.SetStatusLabel(StatusType.Finished, null);
								// Each missing controller name is appended on its own line after
								// the "Import finished" text.
								if (this.s_missingControllers.Count > 0)
								{
									this.SetStatusLabel(StatusType.AppendInfo, "\r\nMissing controllers: ");
									foreach (string missingController in this.s_missingControllers)
									{
										this.SetStatusLabel(StatusType.AppendInfo, "\r\n" + missingController);
									}
								}
							}
							catch (Exception ex)
							{
								// The method returns before Complete is called, so disposing the
								// scope rolls back every key already written in this run.
								MessageBox.Show(ex.ToString());
								this.SetStatusLabel(StatusType.Error, null);
								reader.Close();
								return;
							}
						}

						// This runs only when every key was read and saved, so the scope
						// completes and all imported keys are committed together.
						transaction.Complete();
					}
				}
				catch (Exception ex)
				{
					// This catches failures that happen outside the inner try, such as opening the
					// file, creating the scope or opening the connection.
					s_log.Error("", ex);

					MessageBox.Show(ex.ToString());
					this.SetStatusLabel(StatusType.Error, null);
				}
			}
		}

		/// <summary>
		/// Generic deserialize function for all OSE objects.
		/// </summary>
		private void DeserializeOSE<T, P>(TordeniaDbConnection conn, XmlTextReader reader, string text)
			where T : TordeniaOseBase, new()
			where P : TordeniaOseBaseProvider<T>, new()
		{
			// prepare a provider
			P provider = new P();
			provider.Connection = conn;

			// deserialize item
			XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
			T newBO = (T)serializer.Deserialize(reader);
			try
			{
				// inform
				StringBuilder sb = new StringBuilder();
				// The text argument is only used in this progress message.
				sb.Append("Importing OSE " + text + " with code '");
				sb.Append(newBO.Code);
				sb.Append("'");

				this.SetStatusLabel(StatusType.Info, sb.ToString());
				// do some repaintment
				Application.DoEvents();

				// first, retrieve existing bo, to check if bo with the same name exists
				using (T existingBO = provider.GetBO(newBO.Code))
				{
					// if the bo with the same ID exists, copy to this BO, otherwise create a new instance
					if (existingBO != null)
					{
						// Matching is by Code. Copy receives the deserialized object first and the
						// target second. An existing row is updated, and otherwise a fresh
						// provider-created object is filled and added.
						provider.Copy(newBO, existingBO);
						provider.UpdateBO(existingBO, false, false);
					}
					else
					{
						using (T neewExistingBO = provider.GetNewBO())
						{
							provider.Copy(newBO, neewExistingBO);
							provider.AddBO(neewExistingBO);
						}
					}
				}
			}
			finally
			{
				// The deserialized object is disposed even when the lookup, copy or save throws.
				if (newBO != null)
					newBO.Dispose();
			}
		}

		/// <summary>
		/// Walks the XML file and upserts each recognised OSE element by its Code, all in one
		/// transaction. The static BlockUpdateOfDisallowedLocations flag is set for the whole run.
		/// The finally block resets it and reloads the disallowed-location cache.
		/// </summary>
		private void ImportOseObjects(string path, ImportTypes importType)
		{
			using (new CursorHelper(Cursors.WaitCursor))
			{
				try
				{
					// to be able to add objects
					TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = true;

					// get the file info
					FileInfo fileInfo = new FileInfo(path);

					Application.DoEvents();

					// read all text
					XmlTextReader reader = new System.Xml.XmlTextReader(fileInfo.FullName);
					reader.XmlResolver = null;

					// wrap in a transaction
					using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
					{
						try
						{
							using (TordeniaDbConnection conn = this.GetOpenTordeniaDbConnection())
							{
								// wrap all into one transaction
								while (!reader.EOF)
								{
									// A known element name is deserialized in full, which advances
									// the reader past it. An unknown element is stepped into with
									// Read, so OSE elements nested inside wrapper elements are
									// still found.
									if (reader.MoveToContent() == XmlNodeType.Element)
									{
										switch (reader.LocalName)
										{
											case "TordeniaOseBin":
												this.DeserializeOSE<TordeniaOseBin, TordeniaOseBinProvider>(conn, reader, "Bin");
												break;
											case "TordeniaOseCompany":
												this.DeserializeOSE<TordeniaOseCompany, TordeniaOseCompanyProvider>(conn, reader, "Company");
												break;
											case "TordeniaOseWarehouse":
												this.DeserializeOSE<TordeniaOseWarehouse, TordeniaOseWarehouseProvider>(conn, reader, "Warehouse");
												break;
											case "TordeniaOseZone":
												this.DeserializeOSE<TordeniaOseZone, TordeniaOseZoneProvider>(conn, reader, "Zone");
												break;
											case "TordeniaOseDock":
												this.DeserializeOSE<TordeniaOseDock, TordeniaOseDockProvider>(conn, reader, "Dock");
												break;
											case "TordeniaOsePrinter":
												this.DeserializeOSE<TordeniaOsePrinter, TordeniaOsePrinterProvider>(conn, reader, "Printer");
												break;
											case "TordeniaOseProductionLine":
												this.DeserializeOSE<TordeniaOseProductionLine, TordeniaOseProductionLineProvider>(conn, reader, "Production Line");
												break;
											case "TordeniaOseThinClient":
												this.DeserializeOSE<TordeniaOseThinClient, TordeniaOseThinClientProvider>(conn, reader, "Thin Client");
												break;
											default:
												// read the next XML node
												reader.Read();
												break;
										}
									}
									else
									{
										// read the next XML node
										reader.Read();
									}
								}

								// close reader
								reader.Close();
							}

							// commit scope
							transaction.Complete();

							// done
							SetStatusLabel(StatusType.Finished);
						}
						catch (Exception ex)
						{
							// The scope is disposed without Complete, so none of this file's
							// objects are saved.
							MessageBox.Show(ex.ToString());
							reader.Close();
							SetStatusLabel(StatusType.Error, null);
						}
					}
				}
				catch (Exception ex)
				{
					s_log.Error("", ex);

					MessageBox.Show(ex.ToString());
					this.SetStatusLabel(StatusType.Error, null);
				}
				finally
				{
					// reset
					TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = false;

					// it is necessary to update all updated BOs in cache
					using (TordeniaDbConnection conn = this.GetOpenTordeniaDbConnection())
					{
						// This runs after every attempt, successful or not, on a fresh connection
						// outside the transaction scope. If opening that connection throws, the
						// exception leaves the method, because nothing here catches it.
						TordeniaStartUpProvider provider = new TordeniaStartUpProvider(conn);
						provider.CacheDisallowedLocationsForPicking();
					}
				}
			}
		}

		//===============================================================================
		// gets the data from the values and sets it in the specified object
		//===============================================================================
		private void SetValues(SboBusinessObject bo, string[] colNames, string[] values)
		{
			// Column i names a public instance property of the object, and values[i] is its text.
			// The values array needs at least as many entries as colNames.
			Type type = bo.GetType();

			for (int i = 0; i < colNames.Length; i++)
			{
				// Get the object for the field
				PropertyInfo prop = type.GetProperty(colNames[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

				// Check if exists
				if (prop == null)
				{
					throw new Exception(string.Format("Field {0} unknown for type {1} !", colNames[i], type.Name));
				}

				// Get the value
				try
				{
					// Assign the values
					if (prop.PropertyType == typeof(System.Boolean))
					{
						// Only an exact "Y" gives true. "y", "N" or an empty field all give false.
						prop.SetValue(bo, (values[i] == "Y"), null);
					}
					else if (prop.PropertyType == typeof(System.Int32))
					{
						// Convert.ToInt32 returns 0 for null but throws on an empty or non-numeric
						// string. The Double branch uses the current culture, so "1,5" and "1.5"
						// can parse differently.
						prop.SetValue(bo, System.Convert.ToInt32(values[i]), null);
					}
					else if (prop.PropertyType == typeof(System.Double))
					{
						prop.SetValue(bo, System.Convert.ToDouble(values[i]), null);
					}
					else if (prop.PropertyType == typeof(System.Nullable<Int32>))
					{
						// An unparseable or empty value leaves the property unchanged instead of
						// setting it to null. For example, "12" sets 12 and "" keeps the previous
						// value.
						int value = 0;
						if (int.TryParse(values[i], out value))
						{
							prop.SetValue(bo, System.Convert.ToInt32(value), null);
						}
					}
					else if (prop.PropertyType == typeof(TordeniaBarcodeTypes))
					{
						// a barcode type
						TordeniaBarcodeTypes txt = (TordeniaBarcodeTypes)new TordeniaBarcodeTypeConvertor().ConvertColumnToBOProperty(values[i]);
						prop.SetValue(bo, txt, null);
					}
					else if (prop.PropertyType == typeof(TordeniaValueEntryOption))
					{
						// a value entry option
						TordeniaValueEntryOption txt = (TordeniaValueEntryOption)new TordeniaValueEntryOptionConvertor().ConvertColumnToBOProperty(values[i]);
						prop.SetValue(bo, txt, null);
					}
					else if (prop.PropertyType == typeof(TordeniaBlockOnDifferentItemOrBatch))
					{
						// a block on different item or batch type
						TordeniaBlockOnDifferentItemOrBatch txt = (TordeniaBlockOnDifferentItemOrBatch)new TordeniaBlockOnDifferentItemOrBatchTypeConverter().ConvertColumnToBOProperty(values[i]);
						prop.SetValue(bo, txt, null);
					}
					else if (prop.PropertyType == typeof(System.Nullable<Int16>))
					{
						// Follows the same rule as the nullable int branch: unparseable input
						// leaves the property unchanged.
						short value = 0;
						if (short.TryParse(values[i], out value))
						{
							prop.SetValue(bo, System.Convert.ToInt16(value), null);
						}
					}
					else
					{
						// Any other type gets the raw string. A property that is not a string
						// makes SetValue throw, and the catch below wraps that exception.
						prop.SetValue(bo, values[i], null);
					}
				}
				catch (Exception ex)
				{
					// The original exception is kept as the inner exception, and the message adds
					// the offending value and column.
					throw new Exception(String.Format("Error while assigning value '{0}' to field {1}", values[i], colNames[i]), ex);
				}
			}
		}
		#endregion Import button functions
		#endregion Reading files to import

		#region Imported Controls
		private System.ComponentModel.IContainer components;
		private Fensanix.Foundation.WinGui.Sbo.Button btnBrowse;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtPath;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblFileLocation;
		/// <summary>
		/// The XML browse path reuses this dialog and resets its filter on each use.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// SetStatusLabel writes its text to this label, and AppendInfo reads the text back from
		/// it.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel m_statusLabel;
		private Fensanix.Foundation.WinGui.Sbo.Label label4;
		private Fensanix.Foundation.WinGui.Sbo.Label label5;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnCopyCompanyStructure;
		private System.Windows.Forms.GroupBox groupBox1;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnCopyStock;
		private System.Windows.Forms.GroupBox groupBox2;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbQualityStatus;
		private Fensanix.Foundation.WinGui.Sbo.Label label6;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnGetQualityStatus;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbPriceList;
		private Fensanix.Foundation.WinGui.Sbo.Label label7;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnXML;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtXML;
		private Fensanix.Foundation.WinGui.Sbo.Label label8;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnCSV;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtCSV;
		private Fensanix.Foundation.WinGui.Sbo.Label label9;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox m_ComboBoxConvert;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnConvert;
		private Fensanix.Foundation.WinGui.Sbo.Label label13;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLanguageCode;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnBrowseImportRouteHeader;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtFileLocationImportRouteHeader;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblFileLocationImportRouteTemplateHeader;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnImportRoute;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnBrowseImportRouteLine;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtFileLocationImportRouteLine;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblFileLocationImportRouteemplateLine;
		private System.Windows.Forms.ComboBox m_cmbConnection;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblConnection;
		private System.Windows.Forms.Label m_lblDatabaseName;
		private System.Windows.Forms.Label m_lblDatabaseNameDestination;
		private System.Windows.Forms.Label m_lblDatabaseNameSource;
		private System.Windows.Forms.ComboBox m_cmbConnectionDestinationDb;
		private System.Windows.Forms.ComboBox m_cmbConnectionSourceDb;
		/// <summary>
		/// The constructor binds this combo to the import-type list, and btnBrowse reads its
		/// selected item.
		/// </summary>
		private System.Windows.Forms.ComboBox m_cmbImportType;
		private Fensanix.Foundation.WinGui.Sbo.GroupBox m_lblGeneralImport;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnGeneralImport;
		private Fensanix.Foundation.WinGui.Sbo.Label label1;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnCopySettings;
		private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbRouteTemplates;
		#endregion
	}
}
