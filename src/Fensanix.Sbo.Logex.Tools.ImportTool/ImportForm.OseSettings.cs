/*
 * Imports settings from an XML export file into the database, and copies settings from a source
 * database to a destination database. ImportOseSettings walks the file with a forward-only
 * XmlTextReader. When it reaches one of four section elements, it passes the reader to
 * UpdateImportedData, which hands it to the matching section method. Each section method reads
 * child elements until the reader's name is a section name again, writes records through providers
 * inside transaction scopes, and leaves the reader on the section's end tag for the caller to step
 * past. The Properties section fills the shared lists s_missingControllers and
 * s_missingExtensions, which ImportOseSettings reports and then clears. The copy-settings click
 * handler compares database versions, copies properties and parameter values, and in its finally
 * block resets the disallowed-locations flag and recaches.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.IO;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
	public partial class ImportForm : Fensanix.Foundation.WinGui.Sbo.Form
	{
		#region constructor, destructor, dispose, initialization

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call passes true, so the designer's components are released
			// only then; the base class is disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion constructor, destructor, dispose, initialization

		#region VG importing

		private void ImportOseSettings(string path, ImportTypes importType)
		{
			
			using (new CursorHelper(Cursors.WaitCursor))
			{
				FileInfo fileInfo = new FileInfo(path);

				// flush messages
				Application.DoEvents();

				// new reader
				XmlTextReader xtr = new XmlTextReader(fileInfo.FullName);
				// A null resolver stops the reader from fetching external DTDs or entities that
				// the file refers to.
				xtr.XmlResolver = null;
				// The loop normally ends at the </Root> end tag and otherwise at end of file.
				while (!xtr.EOF)
				{
					//Moves the reader to the next content node, skipping all the whitespace (Significant and Insignificant), ProcessingInstruction, DocumentType, Comment, EndElement, EndEntity nodes.
					XmlNodeType nTypeEnd = xtr.MoveToContent();
					if (nTypeEnd == XmlNodeType.Element)
					{
						switch (xtr.LocalName)
						{
							case "GeneralTab":
							case "Properties":
							case "ThreePLInvoicingTab":
							case "ExtensionTab":
								// Any exception from the section is caught inside
								// UpdateImportedData, so the loop carries on from wherever the
								// reader was left.
								UpdateImportedData(xtr);
								// The section method leaves the reader on the section's own end
								// tag (its name matches a section name), so one Read plus
								// MoveToContent moves past it.
								xtr.Read();
								xtr.MoveToContent();
								break;
							default:
								// Other start tags, such as Root, are stepped into so that their
								// children are visited.
								xtr.Read();
								break;
						}
					}
					// nTypeEnd was taken before the switch moved the reader, so this is true only
					// when the loop started on an end tag named Root.
					if (nTypeEnd == XmlNodeType.EndElement && xtr.LocalName == "Root")
					{
						break;
					}
					else if (nTypeEnd != XmlNodeType.Element)
					{
						// Text and end tags are skipped one node at a time; elements have already
						// been advanced past by the switch.
						xtr.Read();
					}
				}

				// close the reader
				xtr.Close();

				SetStatusLabel(StatusType.Finished, null);
				// For example, three missing controllers and one missing extension append " -
				// Missing controllers 3" and then ", Missing extensions 1" to the finished status.
				if (s_missingControllers.Count > 0)
				{
					SetStatusLabel(StatusType.AppendInfo, " - Missing controllers " + s_missingControllers.Count);

					foreach (var controller in s_missingControllers)
					{
						s_log.Warn("Missing controller: " + controller);
					}
				}
				if (s_missingExtensions.Count > 0)
				{
					SetStatusLabel(StatusType.AppendInfo, ", Missing extensions " + s_missingExtensions.Count);

					foreach (var extension in s_missingExtensions)
					{
						s_log.Warn("Missing extension: " + extension);
					}
				}
				// The lists are shared and only filled by UpdateImportedData_Properties, so they
				// are cleared here so that the next import counts from zero.
				s_missingControllers.Clear();
				s_missingExtensions.Clear();
			}
		}

		private void UpdateImportedData(XmlReader reader)
		{
			try
			{
				// find the correct element
				if (reader.LocalName == "Properties")
					UpdateImportedData_Properties(reader);
				else if (reader.LocalName == "ThreePLInvoicingTab")
					UpdateImportedData_ThreePLInvoicingTab(reader);
				else if (reader.LocalName == "ExtensionTab")
					UpdateImportedData_ExtensionTab(reader);
				else if (reader.LocalName == "GeneralTab")
					UpdateImportedData_GeneralTab(reader);
			}

			catch (Exception ex)
			{
				// Logs the failure, shows it, and sets an error status; the remaining sections of
				// the file are still processed.
				s_log.Error(String.Empty, ex);
				MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				SetStatusLabel(StatusType.Error, null);
			}
		}

		/// <summary>
		/// Values are applied by position, not by element name, so the file must list at least 25
		/// settings in exactly this order; fewer settings cause an out-of-range exception, which
		/// the caller catches before anything is written. Each setting must hold a text value,
		/// because the reader steps from the value past exactly one end tag.
		/// </summary>
		private void UpdateImportedData_GeneralTab(System.Xml.XmlReader reader)
		{
			// move to first setting element
			reader.Read();
			reader.MoveToContent();

			// The loop stops on the closing </GeneralTab>, because an end tag's LocalName equals
			// its element name.
			List<string> settingNames = new List<string>();
			List<string> settingValues = new List<string>();

			// read all general Settings
			while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties"
				&& reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
			{
				// store setting name
				settingNames.Add(reader.LocalName);

				// move to value
				reader.Read();
				reader.MoveToContent();

				// store setting value
				settingValues.Add(reader.Value);

				NextContent(reader);
			}

			// transaction scope
			using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// get connections
				using (TordeniaDbConnection dbConnection = GetOpenTordeniaDbConnection())
				{
					// The company row is read and updated in one transaction; if anything throws
					// before Complete, disposing the scope rolls the update back.
					TordeniaOseCompanyProvider provider = new TordeniaOseCompanyProvider(dbConnection);
					TordeniaOseCompany company = provider.GetCompany();

					// general tab boolean settings 
					company.LogisticCarriersStoredOnOneStorageLocation = settingValues[0].Equals("Y");
					company.MoveAllLogisticCarriersToStorLocOnReception = settingValues[1].Equals("Y");
					company.QualityStatusCodeForLogisticCarriersOnStorageLocation = settingValues[2];
					company.SelectDriverOnLoading = settingValues[3].Equals("Y");
					company.SelectLicensePlateOnLoading = settingValues[4].Equals("Y");
					company.SelectTrailerNumberOnLoading = settingValues[5].Equals("Y");
					company.GoodsReceiptRequiresSupplierRef = settingValues[6].Equals("Y");
					company.GoodsReceiptAutoPrintItemLabels = settingValues[7].Equals("Y");
					company.UseInventoryReturnableItems = settingValues[8].Equals("Y");
					company.SetVatGroupReturnableItems = settingValues[9].Equals("Y");
					company.CheckToAddReturnableItems = settingValues[10].Equals("Y");
					company.DisableItemSelectionInFlows = settingValues[11].Equals("Y");
					company.AllowPickListProposalExceedOrderedQuantity = settingValues[12].Equals("Y");
					company.DoNotLockStockOnPicking = settingValues[13].Equals("Y");
					company.AllowOverPicking = settingValues[14].Equals("Y");
					company.AfterPickingCountColli = settingValues[15].Equals("Y");
					company.EmbedNETFormsInSBOForms = settingValues[16].Equals("Y");

					// general tab string settings 
					if (settingValues[17].ToUpper() != "NULL")
					{
						// A value of "NULL" in any letter case keeps the current generator code
						// instead of overwriting it.
						company.PutAwayOrderGeneratorCode = settingValues[17];
					}

					if (settingValues[18].ToUpper() != "NULL")
					{
						company.AdditionalExpensesGeneratorCode = settingValues[18];
					}

					// These quality status codes are copied as they are, so a literal "NULL" is
					// stored as text.
					company.DefaultQuarantinedQualityStatusCodeReception = settingValues[19];
					company.DefaultReleasedQualityStatusCodeReception = settingValues[20];
					company.DefaultQualityStatusCodeSalesReturn = settingValues[21];
					company.DefaultQualityStatusCodeCycleCounting = settingValues[22];
					company.QualityStatusCodeForReturnableItem = settingValues[23];
					company.DefaultQualityStatusCodeProduction = settingValues[24];
					provider.UpdateBO(company, false, false);
				}

				transactionScope.Complete();
			}
		}

		/// <summary>
		/// Each parameter element carries its data in attributes and gets its own transaction, so
		/// parameters that are already written stay committed if a later one fails.
		/// </summary>
		private void UpdateImportedData_ExtensionTab(System.Xml.XmlReader reader)
		{
			// move to first parameter element
			reader.Read();
			reader.MoveToContent();

			// read all parameters
			while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties"
				&& reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
			{
				// transaction scope
				using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					// get connections
					using (TordeniaDbConnection dbConnection = GetOpenTordeniaDbConnection())
					{
						TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(dbConnection);
						string propertyCode = reader.GetAttribute("Property");
						string paramGroupCode = reader.GetAttribute("GeneralParameterCode");
						string parameterCode = reader.GetAttribute("ParameterCode");
						string parameterValue = reader.GetAttribute("ParameterValue");

						// The attributes are read before this step, because Read leaves the
						// element; for an empty element, the step lands on the next parameter or
						// on </ExtensionTab>, which ends the loop.
						reader.Read();
						reader.MoveToContent();

						// The first existing value with the same ParameterCode under this property
						// is overwritten. If there is none, a new value is added only when a
						// parameter definition with that code exists.
						Collection<TordeniaParameterValue> parameters = provider.GetParameterValues(propertyCode, false, false);
						TordeniaParameterValue parameter = null;
						foreach (TordeniaParameterValue param in parameters)
						{
							if (parameterCode == param.ParameterCode)
							{
								parameter = param;
								parameter.ParameterCode = parameterCode;
								parameter.GeneralParameterCode = paramGroupCode;
								parameter.ParameterValue = parameterValue;
								provider.UpdateBO(parameter, false, false);
								break;
							}
						}
						if (parameter == null)
						{
							TordeniaExtensionParameter bo = new TordeniaExtensionParameterProvider(dbConnection).GetBO(parameterCode);
							if (bo != null)
							{
								parameter = new TordeniaParameterValue();
								parameter.PropertyCode = propertyCode;
								parameter.ParameterCode = parameterCode;
								parameter.GeneralParameterCode = paramGroupCode;
								parameter.ParameterValue = parameterValue;
								provider.AddBO(parameter);
							}
							else
							{
								s_log.Warn("Extension Parameter " + parameterCode + " doesn't exist, probably obsolete or custom.");
							}
						}
					}
					transactionScope.Complete();
				}
			}
		}

		/// <summary>
		/// Each child element is named after a config code and holds up to nine parameter elements,
		/// read by position: index 1 is the name, 2 is canceled, 7 is the item code and 8 is
		/// active. A tenth parameter would overflow the arrays and throw, and that exception is
		/// caught by the caller.
		/// </summary>
		private void UpdateImportedData_ThreePLInvoicingTab(System.Xml.XmlReader reader)
		{
			// move to first parameter element
			reader.Read();
			reader.MoveToContent();

			// read all invoicing types configs
			while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties"
				&& reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
			{
				// transaction scope
				using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					// get connections
					using (TordeniaDbConnection dbConnection = GetOpenTordeniaDbConnection())
					{
						TordeniaThreePLInvoicingProvider provider = new TordeniaThreePLInvoicingProvider(dbConnection);
						string code = reader.LocalName;

						// navigate to first parameter node
						reader.Read();
						reader.MoveToContent();

						// get bo for reset to have new code
						TordeniaThreePLInvoicingConfig bo = provider.GetBO(code);

						// read all parameters
						string[] parameterNames = new string[9];
						string[] parameterValues = new string[9];
						int index = 0;
						// The inner loop ends on the config's own end tag, whose LocalName equals
						// code.
						while (reader.LocalName != code)
						{
							// store parameter name
							parameterNames[index] = reader.LocalName;

							// move to value
							reader.Read();
							reader.MoveToContent();

							// store parameter value
							parameterValues[index] = reader.Value;
							NextContent(reader);
							index++;
						}
						// Without a stored config, a new one is created under the element's name
						// and added rather than updated.
						bool isNewConfig = bo == null;
						if (isNewConfig)
						{
							bo = new TordeniaThreePLInvoicingConfig();
							bo.Code = code;
						}
						bo.Name = parameterValues[1];
						bo.Canceled = parameterValues[2].Equals("Y");
						// "NULL" in any letter case keeps the current item code.
						if (parameterValues[7].ToUpper() != "NULL")
						{
							bo.ItemCode = parameterValues[7];
						}
						bo.IsActive = parameterValues[8].Equals("Y");
						if (isNewConfig)
						{
							provider.AddBO(bo);
						}
						else
						{
							provider.UpdateBO(bo, false, false);
						}
						// Steps past the config's end tag to the next config element or to
						// </ThreePLInvoicingTab>.
						reader.Read();
						reader.MoveToContent();
					}
					transactionScope.Complete();
				}
			}
		}

		/// <summary>
		/// Each property element supplies Code and ExtensionCode attributes. Both are read before
		/// Read moves off the element.
		/// </summary>
		private void UpdateImportedData_Properties(System.Xml.XmlReader reader)
		{
			// move to first property element
			reader.Read();
			reader.MoveToContent();

			// read all properties
			while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties"
				&& reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
			{
				string code = reader.GetAttribute("Code");
				string extCode = reader.GetAttribute("ExtensionCode");

				reader.Read();
				reader.MoveToContent();

				// transaction scope
				using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					// get connections
					using (TordeniaDbConnection dbConnection = GetOpenTordeniaDbConnection())
					{

						TordeniaPropertyProvider provider = new TordeniaPropertyProvider(dbConnection);
						TordeniaProperty property = provider.GetBO(code);

						TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(dbConnection);
						TordeniaExtension extension = extProvider.GetBO(extCode);

						// Nothing is written for a property whose extension is unknown; that
						// extension code is recorded instead. For example, with Code="X" and an
						// existing extension E1, an unknown X is created with X as both its code
						// and name, and it is counted as a missing controller.
						if (extension != null)
						{
							if (property == null)
							{
								s_missingControllers.Add(code);
								property = provider.GetNewBO();
								property.Code = property.Name = code;
								property.ExtensionCode = extension.Code;
								property.ExtensionTypeCode = extension.ExtensionTypeCode;
								provider.AddBO(property);
							}
							else
							{
								// An existing property is only re-pointed to the extension; its
								// type code is left as it was.
								property.ExtensionCode = extCode;
								provider.UpdateBO(property, false, false);
							}
						}
						else
						{
							s_log.Warn("Extension " + extCode + " doesn't exist, probably obsolete or custom.");
							s_missingExtensions.Add(extCode);
						}
					}
					transactionScope.Complete();
				}
			}
		}

		#endregion Info data

		#region utils

		/// <summary>
		/// Navigates the reader to the next content node after the current end element
		/// </summary>
		/// <param name="reader"></param>
		private void NextContent(XmlReader reader)
		{
			// navigates to nexr endelement
			reader.Read();
			// When called with the reader on a text value, the first step lands on the element's
			// end tag and the second on the following sibling or on the parent's end tag.
			reader.MoveToContent();

			// move reader one node more (new content)
			reader.Read();
			reader.MoveToContent();
		}

		#endregion utils

		#region Event Handlers

		/// <summary>
		/// Copies settings from the source database to the destination database in one transaction
		/// on the destination connection. While the copy runs, the shared
		/// BlockUpdateOfDisallowedLocations flag is set.
		/// </summary>
		private void m_btnCopySettings_Click(object sender, EventArgs e)
		{
			bool errors = false;
			
			try
			{	
				SetStatusLabel(StatusType.Info, "Copying settings ...");	
            	Application.DoEvents();
				
				using (TordeniaDbConnectionDirect dbConnectionSource = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(m_sboConnectionStringSource, true)))
				{
					dbConnectionSource.Open();
	
					using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
					{			
						// get connections
						using (TordeniaDbConnection dbConnectionDestination = this.GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
						{
							TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = true;

							TordeniaDbVersionProvider provSource = new TordeniaDbVersionProvider(dbConnectionSource);
							TordeniaDbVersionProvider provDestination = new TordeniaDbVersionProvider(dbConnectionDestination);
							var dbVerSource = provSource.GetBO("Logex");
							var dbVerDestination = provDestination.GetBO("Logex");
							// If either database lacks its "Logex" version row, nothing is copied
							// and the status stays at "Copying settings ...".
							if (dbVerSource != null && dbVerDestination != null)
							{
								// The user is asked only when the versions differ; answering No
								// leaves the destination untouched.
								if (dbVerSource.DbVersion == dbVerDestination.DbVersion 
									|| MessageBox.Show(String.Format("The source's DB version (v.{0}) is different from the destination's DB version (v.{1}).\r\nDo you still want to perform the copy and overwrite the destination DB?", dbVerSource.DbVersion, dbVerDestination.DbVersion), "DB version incompatible", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
								{
									AddProperties(dbConnectionSource, dbConnectionDestination);
									
									// AddProperties has no return value; only parameter-value
									// copying reports errors through this flag.
									errors = AddPropertyParameterValues(dbConnectionSource, dbConnectionDestination);

									SetStatusLabel(StatusType.Info, "Settings copied");
								}
								else
								{
									// abort
									SetStatusLabel(StatusType.Info, "Copying settings aborted");
								}
							}
						}
						// Complete is also reached when the copy was skipped or aborted; in that
						// case no changes were made.
						transactionScope.Complete();
					}
				}
			}
			catch (Exception ex)
			{
				s_log.Error(String.Empty, ex);
				MessageBox.Show(ex.ToString(), "Error importing", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SetStatusLabel(StatusType.Error, "copying settings.");
			}
			finally
			{
				// Runs even after a failure, so the flag never stays set. The destination's
				// disallowed locations are recached on a fresh connection, and failures here are
				// only logged.
				TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = false;
				try
				{
					using (TordeniaDbConnection dbConnectionDestination = this.GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
					{
						new TordeniaStartUpProvider(dbConnectionDestination).CacheDisallowedLocationsForPicking();
					}
				}
				catch (Exception ex)
				{
					s_log.Error(String.Empty, ex);
				}
			}
			// The flag can be true only if parameter values were copied without an exception being
			// thrown.
			if (errors)
			{
				MessageBox.Show("Errors occured during the copy of OSE settings. Please review the log file", "Error copy settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
	}

}
