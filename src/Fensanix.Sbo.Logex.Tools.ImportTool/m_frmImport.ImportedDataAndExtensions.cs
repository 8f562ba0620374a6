/*
 * Imports configuration settings from an XML reader into the database and copies settings between
 * a source and a destination database. UpdateImportedData reads one section per call, chosen by
 * the name of the reader's current element: property-to-extension links, 3PL invoicing configs,
 * extension parameter values, or otherwise the company-wide flags. It walks the reader forward
 * with Read, MoveToContent and NextContent and writes through providers on an open connection
 * inside a transaction scope. When an imported entry points to an extension or extension parameter
 * that doesn't exist, it is rebuilt from fixed definitions through the CreateOrUpdate helpers. The
 * copy button handler checks the "Logex" DB version on both sides before copying, and afterwards
 * refreshes the destination's cache of disallowed picking locations.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
	public partial class m_frmImport : Fensanix.Foundation.WinGui.Sbo.Form
	{
		/// <summary>
		/// The reader must be on a section's start element. Each branch reads entries until the
		/// reader lands on one of the four section names, so the caller can call again with the
		/// reader already on the next section. A branch stops only on those names, so the caller
		/// must supply input where one follows.
		/// </summary>
		private void UpdateImportedData(XmlReader reader)
		{
			if (reader.LocalName == "Properties")
			{
				reader.Read();
				reader.MoveToContent();
				while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties" && reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
				{
					// The property code is the element name without its first five characters,
					// with "----" turned into "->". For example, an element named XXXXXFOO----BAR
					// gives the code FOO->BAR.
					string text = reader.LocalName.Substring(5).Replace("----", "->");
					reader.Read();
					reader.MoveToContent();
					// The reader is now on the element's text node. The extension code is that
					// text without its first five characters.
					string text2 = reader.Value.Substring(5);
					// Moves past the closing tag onto the next entry or section element.
					this.NextContent(reader);
					// Each entry gets its own scope and connection. Complete runs only after the
					// property has been added or updated.
					using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (TordeniaDbConnection openTordeniaDbConnection = this.GetOpenTordeniaDbConnection())
						{
							TordeniaPropertyProvider tordeniaPropertyProvider = new TordeniaPropertyProvider(openTordeniaDbConnection);
							TordeniaProperty businessObject = tordeniaPropertyProvider.GetBO(text);
							TordeniaExtension tordeniaExtension = new TordeniaExtensionProvider(openTordeniaDbConnection).GetBO(text2);
							// The missing code is recorded, then the extension is rebuilt. Codes
							// other than the two known ones throw, which ends the whole import.
							if (tordeniaExtension == null)
							{
								this.s_missingExtensions.Add(text2);
								tordeniaExtension = this.CreateMissingObsoleteExtensions(openTordeniaDbConnection, text2);
							}
							// A new property gets Code and Name both set to the imported code, and
							// takes its extension and type codes from the extension.
							if (businessObject == null)
							{
								this.s_missingControllers.Add(text);
								businessObject = tordeniaPropertyProvider.GetNewBO();
								businessObject.Code = (businessObject.Name = text);
								businessObject.ExtensionCode = tordeniaExtension.Code;
								businessObject.ExtensionTypeCode = tordeniaExtension.ExtensionTypeCode;
								tordeniaPropertyProvider.AddBO(businessObject);
							}
							else
							{
								// An existing property has only its ExtensionCode overwritten and
								// keeps its current ExtensionTypeCode.
								businessObject.ExtensionCode = text2;
								tordeniaPropertyProvider.UpdateBO(businessObject, false, false);
							}
						}
						transactionScope.Complete();
					}
				}
			}
			else if (reader.LocalName == "ThreePLInvoicingTab")
			{
				reader.Read();
				reader.MoveToContent();
				while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties" && reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
				{
					using (TransactionScope transactionScope2 = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (TordeniaDbConnection openTordeniaDbConnection2 = this.GetOpenTordeniaDbConnection())
						{
							TordeniaThreePLInvoicingProvider tordeniaThreePLInvoicingProvider = new TordeniaThreePLInvoicingProvider(openTordeniaDbConnection2);
							// The config element's name is its Code. The inner loop reads child
							// elements until the reader reaches the element with that same name
							// again, which is the config's closing tag.
							string localName = reader.LocalName;
							reader.Read();
							reader.MoveToContent();
							TordeniaThreePLInvoicingConfig tordeniaThreePLInvoicingConfig = tordeniaThreePLInvoicingProvider.GetBO(localName);
							string[] array = new string[9];
							string[] array2 = new string[9];
							int i = 0;
							// Each child's name and text go into the next slot. A config with more
							// than nine children throws IndexOutOfRangeException.
							while (reader.LocalName != localName)
							{
								array[i] = reader.LocalName;
								reader.Read();
								reader.MoveToContent();
								array2[i] = reader.Value;
								this.NextContent(reader);
								i++;
							}
							bool isNewConfig = tordeniaThreePLInvoicingConfig == null;
							if (isNewConfig)
							{
								tordeniaThreePLInvoicingConfig = new TordeniaThreePLInvoicingConfig();
								tordeniaThreePLInvoicingConfig.Code = localName;
							}
							// Fields are taken by position: slot 1 is Name, slot 2 is Canceled,
							// slot 7 is ItemCode and slot 8 is IsActive. Only the exact string "Y"
							// counts as true; "y" or "N" give false.
							tordeniaThreePLInvoicingConfig.Name = array2[1];
							tordeniaThreePLInvoicingConfig.Canceled = (array2[2].Equals("Y") ? true : false);
							// The literal NULL, in any case, leaves ItemCode as it was, or unset
							// on a new config.
							if (array2[7].ToUpper() != "NULL")
							{
								tordeniaThreePLInvoicingConfig.ItemCode = array2[7];
							}
							tordeniaThreePLInvoicingConfig.IsActive = (array2[8].Equals("Y") ? true : false);
							if (isNewConfig)
							{
								tordeniaThreePLInvoicingProvider.AddBO(tordeniaThreePLInvoicingConfig);
							}
							else
							{
								tordeniaThreePLInvoicingProvider.UpdateBO(tordeniaThreePLInvoicingConfig, false, false);
							}
							// Steps past the config's closing tag onto the next config or section
							// element.
							reader.Read();
							reader.MoveToContent();
						}
						transactionScope2.Complete();
					}
				}
			}
			else if (reader.LocalName == "ExtensionTab")
			{
				reader.Read();
				reader.MoveToContent();
				while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties" && reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
				{
					using (TransactionScope transactionScope3 = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (TordeniaDbConnection openTordeniaDbConnection3 = this.GetOpenTordeniaDbConnection())
						{
							TordeniaParameterValueProvider tordeniaParameterValueProvider = new TordeniaParameterValueProvider(openTordeniaDbConnection3);
							// The property code is decoded from the element name the same way as
							// in the Properties section: strip five characters, then turn "----"
							// into "->".
							string text3 = reader.LocalName.Substring(5).Replace("----", "->");
							reader.Read();
							reader.MoveToContent();
							// The child element's name, minus five characters, is the general
							// parameter code. Its first attribute's name, minus five characters,
							// is the parameter code, and the attribute's value is the setting.
							string text4 = reader.LocalName.Substring(5);
							reader.MoveToAttribute(0);
							string text5 = reader.LocalName.Substring(5);
							string value = reader.Value;
							// The loop updates the first existing value for this property whose
							// ParameterCode matches, then breaks. If there is no match,
							// tordeniaParameterValue stays null and a new value is added below.
							Collection<TordeniaParameterValue> parameterValues = tordeniaParameterValueProvider.GetParameterValues(text3, false);
							TordeniaParameterValue tordeniaParameterValue = null;
							using (Collection<TordeniaParameterValue>.Enumerator enumerator = parameterValues.GetEnumerator())
							{
								while (enumerator.MoveNext())
								{
									TordeniaParameterValue tordeniaParameterValue2 = enumerator.Current;
									if (text5 == tordeniaParameterValue2.ParameterCode)
									{
										tordeniaParameterValue = tordeniaParameterValue2;
										tordeniaParameterValue.ParameterCode = text5;
										tordeniaParameterValue.GeneralParameterCode = text4;
										tordeniaParameterValue.ParameterValue = value;
										tordeniaParameterValueProvider.UpdateBO(tordeniaParameterValue, false, false);
										break;
									}
								}
							}
							if (tordeniaParameterValue == null)
							{
								// The parameter definition must exist before a value can refer to
								// it. A known obsolete code is recreated; any other code throws
								// and ends the import.
								if (new TordeniaExtensionParameterProvider(openTordeniaDbConnection3).GetBO(text5) == null)
								{
									this.CreateMissingObsoleteExtensionParameter(openTordeniaDbConnection3, text5);
								}
								tordeniaParameterValue = new TordeniaParameterValue();
								tordeniaParameterValue.PropertyCode = text3;
								tordeniaParameterValue.ParameterCode = text5;
								tordeniaParameterValue.GeneralParameterCode = text4;
								tordeniaParameterValue.ParameterValue = value;
								tordeniaParameterValueProvider.AddBO(tordeniaParameterValue);
							}
							// Moves from the attribute position to the next entry or section
							// element.
							this.NextContent(reader);
						}
						transactionScope3.Complete();
					}
				}
			}
			else
			{
				// The general tab is read in document order into 26 slots, and each slot index
				// maps to a fixed company field below. More than 26 entries throw
				// IndexOutOfRangeException. Fewer entries leave null slots, and calling Equals on
				// those throws NullReferenceException.
				reader.Read();
				reader.MoveToContent();
				string[] array3 = new string[26];
				string[] array4 = new string[26];
				int num = 0;
				while (reader.LocalName != "GeneralTab" && reader.LocalName != "Properties" && reader.LocalName != "ThreePLInvoicingTab" && reader.LocalName != "ExtensionTab")
				{
					array3[num] = reader.LocalName;
					reader.Read();
					reader.MoveToContent();
					array4[num] = reader.Value;
					this.NextContent(reader);
					num++;
				}
				using (TransactionScope transactionScope4 = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection openTordeniaDbConnection4 = this.GetOpenTordeniaDbConnection())
					{
						TordeniaOseCompanyProvider tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(openTordeniaDbConnection4);
						// Only the single company record is read and updated, so this section
						// never adds rows.
						TordeniaOseCompany company = tordeniaOseCompanyProvider.GetCompany();
						company.LogisticCarriersStoredOnOneStorageLocation = (array4[0].Equals("Y") ? true : false);
						company.MoveAllLogisticCarriersToStorLocOnReception = (array4[1].Equals("Y") ? true : false);
						company.QualityStatusCodeForLogisticCarriersOnStorageLocation = array4[2];
						company.SelectDriverOnLoading = (array4[3].Equals("Y") ? true : false);
						company.SelectLicensePlateOnLoading = (array4[4].Equals("Y") ? true : false);
						company.SelectTrailerNumberOnLoading = (array4[5].Equals("Y") ? true : false);
						company.GoodsReceiptRequiresSupplierRef = (array4[6].Equals("Y") ? true : false);
						company.GoodsReceiptAutoPrintItemLabels = (array4[7].Equals("Y") ? true : false);
						company.UseInventoryReturnableItems = (array4[8].Equals("Y") ? true : false);
						company.SetVatGroupReturnableItems = (array4[9].Equals("Y") ? true : false);
						company.CheckToAddReturnableItems = (array4[10].Equals("Y") ? true : false);
						company.DisableItemSelectionInFlows = (array4[11].Equals("Y") ? true : false);
						company.AllowPickListProposalExceedOrderedQuantity = (array4[12].Equals("Y") ? true : false);
						company.DoNotLockStockOnPicking = (array4[13].Equals("Y") ? true : false);
						company.AllowOverPicking = (array4[14].Equals("Y") ? true : false);
						company.AfterPickingCountColli = (array4[15].Equals("Y") ? true : false);
						company.EmbedNETFormsInSBOForms = (array4[16].Equals("Y") ? true : false);
						company.UseFensanixQuality = (array4[17].Equals("Y") ? true : false);
						company.PutAwayOrderGeneratorCode = array4[18];
						// As in the 3PL section, the literal NULL keeps the existing additional
						// expenses generator code.
						if (array4[19].ToUpper() != "NULL")
						{
							company.AdditionalExpensesGeneratorCode = array4[19];
						}
						company.DefaultQuarantinedQualityStatusCodeReception = array4[20];
						company.DefaultReleasedQualityStatusCodeReception = array4[21];
						company.DefaultQualityStatusCodeSalesReturn = array4[22];
						company.DefaultQualityStatusCodeCycleCounting = array4[23];
						company.QualityStatusCodeForReturnableItem = array4[24];
						company.DefaultQualityStatusCodeProduction = array4[25];
						tordeniaOseCompanyProvider.UpdateBO(company, false, false);
					}
					transactionScope4.Complete();
				}
			}
		}

		/// <summary>
		/// Either known code recreates both sales delivery note generator extensions, then the
		/// requested one is reloaded and returned. Any other code throws.
		/// </summary>
		private TordeniaExtension CreateMissingObsoleteExtensions(TordeniaDbConnection conn, string exteCode)
		{
			if (exteCode == "PSSMSOGE" || exteCode == "SDNMSOGE")
			{
				this.CreateOrUpdateExtension(conn, "PSSMSOGE", "SalesDeliveryNote Generator - Generates TORDENIA sales shipping delivery", typeof(OneTordeniaSalesShippingForMultipleSalesOrdersGenerator), "SDN_GEN");
				this.CreateOrUpdateExtension(conn, "SDNMSOGE", "SalesDeliveryNote Generator - Generates sales delivery notes", typeof(OneSalesDeliveryNoteForMultipleSalesOrdersGenerator), "SDN_GEN");
				return new TordeniaExtensionProvider(conn).GetBO(exteCode);
			}
			throw new Exception(string.Format("Unknown (obsolete) extension code: {0}", exteCode));
		}

		/// <summary>
		/// Each code is the extension code, a dot, and the general parameter code. Both extensions
		/// share the same definitions except SDG-CTL, which exists only for SDNMSOGE. Every
		/// definition uses sequence 0 and a group of either General or Grouping. Unknown codes
		/// throw.
		/// </summary>
		private void CreateMissingObsoleteExtensionParameter(TordeniaDbConnection conn, string expaCode)
		{
			if (expaCode == "SDNMSOGE.SDG-LLPP")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-LLPP", "Allow loading of ready logistic units on not fully packed picklists? (Y/N)", "SDNMSOGE", "CONVBOOL", "False", "SDG-LLPP", 0, "General");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-GSP")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-GSP", "Group similar picklists? (Y/N)", "SDNMSOGE", "CONVBOOL", "True", "SDG-GSP", 0, "General");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-CTL")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-CTL", "Copy text lines from order to delivery? (Y/N)", "SDNMSOGE", "CONVBOOL", "False", "SDG-CTL", 0, "General");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-APSL")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-APSL", "Allow shipping of partial LUID? (Y/N)", "SDNMSOGE", "CONVBOOL", "False", "SDG-APSL", 0, "General");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-FPI")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-FPI", "Fill packing info in delivery? (Y/N)", "SDNMSOGE", "CONVBOOL", "False", "SDG-FPI", 0, "General");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-G1D")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-G1D", "Group sales orders for the same customer to 1 delivery? (Y/N)", "SDNMSOGE", "CONVBOOL", "True", "SDG-G1D", 0, "Grouping");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-GFC")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-GFC", "Grouping filter columns", "SDNMSOGE", "CONVSTR", "", "SDG-GFC", 0, "Grouping");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-JC")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-JC", "Join clause for grouping filter", "SDNMSOGE", "CONVSTR", "", "SDG-JC", 0, "Grouping");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-GFHL")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-GFHL", "Add grouping filter to header level?", "SDNMSOGE", "CONVBOOL", "True", "SDG-GFHL", 0, "Grouping");
				return;
			}
			if (expaCode == "SDNMSOGE.SDG-GFOB")
			{
				this.CreateOrUpdateExtensionParameter(conn, "SDNMSOGE.SDG-GFOB", "Order by for grouping filter", "SDNMSOGE", "CONVSTR", "", "SDG-GFOB", 0, "Grouping");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-LLPP")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-LLPP", "Allow loading of ready logistic units on not fully packed picklists? (Y/N)", "PSSMSOGE", "CONVBOOL", "False", "SDG-LLPP", 0, "General");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-GSP")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-GSP", "Group similar picklists? (Y/N)", "PSSMSOGE", "CONVBOOL", "True", "SDG-GSP", 0, "General");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-APSL")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-APSL", "Allow shipping of partial LUID? (Y/N)", "PSSMSOGE", "CONVBOOL", "False", "SDG-APSL", 0, "General");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-FPI")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-FPI", "Fill packing info in delivery? (Y/N)", "PSSMSOGE", "CONVBOOL", "False", "SDG-FPI", 0, "General");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-G1D")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-G1D", "Group sales orders for the same customer to 1 delivery? (Y/N)", "PSSMSOGE", "CONVBOOL", "True", "SDG-G1D", 0, "Grouping");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-GFC")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-GFC", "Grouping filter columns", "PSSMSOGE", "CONVSTR", "", "SDG-GFC", 0, "Grouping");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-JC")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-JC", "Join clause for grouping filter", "PSSMSOGE", "CONVSTR", "", "SDG-JC", 0, "Grouping");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-GFHL")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-GFHL", "Add grouping filter to header level?", "PSSMSOGE", "CONVBOOL", "True", "SDG-GFHL", 0, "Grouping");
				return;
			}
			if (expaCode == "PSSMSOGE.SDG-GFOB")
			{
				this.CreateOrUpdateExtensionParameter(conn, "PSSMSOGE.SDG-GFOB", "Order by for grouping filter", "PSSMSOGE", "CONVSTR", "", "SDG-GFOB", 0, "Grouping");
				return;
			}
			throw new Exception(string.Format("Unknown (obsolete) extension parameter code: {0}", expaCode));
		}

		/// <summary>
		/// Loads the extension by code or creates a new one, overwrites Name, ExtensionTypeCode and
		/// Type, then adds or updates it. Type is stored as the type-and-assembly name string from
		/// ReflectionHelper. The object is disposed in finally whether or not the save succeeds.
		/// </summary>
		private void CreateOrUpdateExtension(TordeniaDbConnection conn, string code, string name, Type type, string extensionTypeCode)
		{
			TordeniaExtensionProvider tordeniaExtensionProvider = new TordeniaExtensionProvider(conn);
			TordeniaExtension tordeniaExtension = null;
			try
			{
				bool flag = false;
				tordeniaExtension = tordeniaExtensionProvider.GetBO(code);
				if (tordeniaExtension == null)
				{
					flag = true;
					tordeniaExtension = tordeniaExtensionProvider.GetNewBO();
					tordeniaExtension.Code = code;
				}
				tordeniaExtension.Name = name;
				tordeniaExtension.ExtensionTypeCode = extensionTypeCode;
				tordeniaExtension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
				if (flag)
				{
					tordeniaExtensionProvider.AddBO(tordeniaExtension);
				}
				else
				{
					tordeniaExtensionProvider.UpdateBO(tordeniaExtension, false, false);
				}
			}
			finally
			{
				tordeniaExtension?.Dispose();
			}
		}

		/// <summary>
		/// Uses the same load-or-create pattern as CreateOrUpdateExtension. Every field except Code
		/// is overwritten, so an existing parameter is reset to these fixed definitions.
		/// </summary>
		private void CreateOrUpdateExtensionParameter(TordeniaDbConnection conn, string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, int sequence, string grouping)
		{
			TordeniaExtensionParameterProvider tordeniaExtensionParameterProvider = new TordeniaExtensionParameterProvider(conn);
			TordeniaExtensionParameter tordeniaExtensionParameter = null;
			try
			{
				bool flag = false;
				tordeniaExtensionParameter = tordeniaExtensionParameterProvider.GetBO(code);
				if (tordeniaExtensionParameter == null)
				{
					flag = true;
					tordeniaExtensionParameter = tordeniaExtensionParameterProvider.GetNewBO();
					tordeniaExtensionParameter.Code = code;
				}
				tordeniaExtensionParameter.Name = name;
				tordeniaExtensionParameter.ExtensionCode = extensionCode;
				tordeniaExtensionParameter.ConvertorCode = convertorCode;
				tordeniaExtensionParameter.GeneralParameterCode = generalParameterCode;
				tordeniaExtensionParameter.DefaultValue = defaultValue;
				tordeniaExtensionParameter.Sequence = sequence;
				tordeniaExtensionParameter.Grouping = grouping;
				if (flag)
				{
					tordeniaExtensionParameterProvider.AddBO(tordeniaExtensionParameter);
				}
				else
				{
					tordeniaExtensionParameterProvider.UpdateBO(tordeniaExtensionParameter, false, false);
				}
			}
			finally
			{
				tordeniaExtensionParameter?.Dispose();
			}
		}

		/// <summary>
		/// Runs a SQL statement that returns no rows, inside its own transaction scope. A failure
		/// doesn't reach the caller: it is logged, shown in a message box, and the status label is
		/// set to Error. After that, Complete is still called.
		/// </summary>
		private void RunQuery(string stringbuilder)
		{
			using (TransactionScope newTransactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				try
				{
					using (TordeniaDbConnection openTordeniaDbConnection = this.GetOpenTordeniaDbConnection())
					{
						SboRecordsetHelper.RunQueryNoReturn(m_frmImport.s_log, stringbuilder.ToString(), openTordeniaDbConnection);
					}
				}
				catch (Exception e)
				{
					m_frmImport.s_log.Error("", e);
					MessageBox.Show(this, e.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.m_statusLabel.Text = "Error";
				}
				newTransactionScope.Complete();
			}
		}

		/// <summary>
		/// Starting on an element's text node, the first step lands on its closing tag and the
		/// second on the next element. For example, with &lt;a&gt;v&lt;/a&gt;&lt;b&gt;, starting on
		/// v, the reader ends on &lt;b&gt;.
		/// </summary>
		private void NextContent(XmlReader reader)
		{
			reader.Read();
			reader.MoveToContent();
			reader.Read();
			reader.MoveToContent();
		}

		/// <summary>
		/// The source is opened through a direct connection built from the source connection
		/// string, and the destination through GetOpenTordeniaDbConnection. Both are used inside
		/// one transaction scope. If either database has no "Logex" version record, nothing is
		/// copied and the status stays "Copying settings ...".
		/// </summary>
		private void m_btnCopySettings_Click(object sender, EventArgs e)
		{
			bool flag = false;
			try
			{
				m_statusLabel.Text = "Copying settings ...";
				Application.DoEvents();
				using (TordeniaDbConnectionDirect directConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(m_sboConnectionStringSource, true)))
				{
					directConnection.Open();
					using (TransactionScope newTransactionScope = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (TordeniaDbConnection openTordeniaDbConnection = GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
						{
							// This static flag stays set while settings are copied. The finally
							// block clears it, so an exception can't leave it on.
							TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = true;
							TordeniaDbVersionProvider tordeniaDbVersionProvider = new TordeniaDbVersionProvider(directConnection);
							TordeniaDbVersionProvider tordeniaDbVersionProvider2 = new TordeniaDbVersionProvider(openTordeniaDbConnection);
							TordeniaDbVersion bO = tordeniaDbVersionProvider.GetBO("Logex");
							TordeniaDbVersion bO2 = tordeniaDbVersionProvider2.GetBO("Logex");
							if (bO != null && bO2 != null)
							{
								// Equal versions copy without asking. Different versions copy only
								// if the user answers Yes; No aborts with a status message and
								// copies nothing.
								if (bO.DbVersion == bO2.DbVersion || MessageBox.Show(string.Format("The source's DB version (v.{0}) is different from the destination's DB version (v.{1}).\r\nDo you still want to perform the copy and overwrite the destination DB?", bO.DbVersion, bO2.DbVersion), "DB version incompatible", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
								{
									this.AddProperties(directConnection, openTordeniaDbConnection);
									// The returned flag is true when errors occurred while copying
									// parameter values. It triggers the warning shown after
									// cleanup.
									flag = this.AddPropertyParameterValues(directConnection, openTordeniaDbConnection);
									this.m_statusLabel.Text = "Settings copied";
								}
								else
								{
									this.m_statusLabel.Text = "Copying settings aborted";
								}
							}
						}
						newTransactionScope.Complete();
					}
				}
			}
			catch (Exception e2)
			{
				m_frmImport.s_log.Error("", e2);
				MessageBox.Show(e2.ToString(), "Error importing", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.m_statusLabel.Text = "Error copying settings.";
			}
			finally
			{
				TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = false;
				try
				{
					// The disallowed-location cache is rebuilt on a fresh destination connection
					// even after a failed or aborted copy. Errors here are logged only, so they
					// can't hide the original error.
					using (TordeniaDbConnection openTordeniaDbConnection2 = this.GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
					{
						TordeniaStartUpProvider tordeniaStartUpProvider = new TordeniaStartUpProvider(openTordeniaDbConnection2);
						tordeniaStartUpProvider.CacheDisallowedLocationsForPicking();
					}
				}
				catch (Exception e3)
				{
					m_frmImport.s_log.Error("", e3);
				}
			}
			if (flag)
			{
				MessageBox.Show("Errors occured during the copy of OSE settings. Please review the log file", "Error copy settings", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Disposes the designer's component container when disposing is true, then runs the base
		/// form's disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
