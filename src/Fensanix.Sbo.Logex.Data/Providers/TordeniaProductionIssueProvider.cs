namespace Fensanix.Sbo.Logex.Data.Providers {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Data.SqlTypes;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Transactions;

	using Fensanix.Foundation;
	using Fensanix.Foundation.Collections;
	using Fensanix.Foundation.Convertors;
	using Fensanix.Foundation.Data;
	using Fensanix.Foundation.Data.Sbo;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
	using Fensanix.Foundation.Data.Sbo.DataObjects;
	using Fensanix.Foundation.Data.Sbo.Providers;
	using Fensanix.Foundation.Data.Sbo.Providers.Generics;
	using Fensanix.Foundation.Data.Sbo.Utilities;
	using Fensanix.Foundation.Diagnostics;
	using Fensanix.Foundation.Utilities;
	using Fensanix.Sbo.Logex.Data.BusinessObjects;
	using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
	using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
	using Fensanix.Sbo.Logex.Data.DataObjects;
	using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
	using Fensanix.Sbo.Logex.Data.Utilities;
	using Validate = Fensanix.Foundation.Data.Sbo.Validate;
	using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;


	/// <summary>
	/// Production issue provider.
	/// </summary>
	public class TordeniaProductionIssueProvider : SboProductionIssueProvider<TordeniaProductionIssue, TordeniaProductionIssueLine> , ITordeniaProductionIssueProvider {
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>Type of the Sbo interface with goods issue methods.</summary>
		private static Type s_sboGoodsIssueInterface;

		/// <summary>Type of the Sbo interface with production issue methods.</summary>
		private static Type s_sboProductionIssueInterface;

		/// <summary>Initializes a new instance of the <see cref="TordeniaProductionIssueProvider" /> class.</summary>
		public TordeniaProductionIssueProvider() :
			base() {
		}
		
		/// <summary>Initializes a new instance of the <see cref="TordeniaProductionIssueProvider"/> class.</summary>
		/// <param name="conn">The connection.</param>
		public TordeniaProductionIssueProvider(TordeniaDbConnection conn) : 
			base() {
			this.Connection = conn;
		}

		/// <summary>Adds the Business object including its lines to the database not in a transaction</summary>
		/// <remarks>
		/// This method sets the document series based on the item code of the base production order
		/// or, when there is none, of the first line that is not a logistic carrier.
		/// </remarks>
		/// <param name="bo">The BO.</param>
		/// <returns>The key of the added BO.</returns>
		public override string AddBO(TordeniaProductionIssue bo) {
			TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
			TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
			string docObjectCodeEx = bo.DocObjectCodeEx;
			string ItemCodeToCheck = bo.Lines[0].ItemCode;
			bool itemSpecifiedOnBaseDoc = false;
			// An empty item code on the first line with base type 202 means the line was copied
			// from a production order, so that order's item code decides the series. Only the
			// first line is checked, and the method expects at least one line.
			if (string.IsNullOrEmpty(ItemCodeToCheck) && (int)bo.Lines[0].BaseType == (int)SboLinkDocumentType.ProductionOrder) {	
				int baseEntry = bo.Lines[0].BaseEntry;
				using (ISboRecordset getOrderOnBaseEntry = this.GetQueryGetProductionOrderOnBaseEntryAndBaseObjectType(baseEntry)) {
					if (!getOrderOnBaseEntry.EoF) {
						ItemCodeToCheck = getOrderOnBaseEntry.GetTypedValue<string>( "ItemCode" );
						itemSpecifiedOnBaseDoc = true;
					}
				}
			}

			// Falls back to the first line that is not a logistic carrier when the base order
			// gives no item code; the value found so far is passed in as a default.
			if ( !itemSpecifiedOnBaseDoc) {
				ItemCodeToCheck = GetFirstNonLogisticCarrierItemCode( bo, itemAllConnectionsProvider.IsLogisticCarrier,  ItemCodeToCheck );
			}

			// The series has to be set before the base class adds the document, because the series
			// cannot change after the document is added.
			SetDocumentSeriesIfNeeded( bo,	generalProvider.GetDocumentSeries, docObjectCodeEx, ItemCodeToCheck );
			return base.AddBO(bo);
		}

		/// <summary>Adds the production issue.</summary>
		/// <param name="prodIssue">The prod issue doc xml representation.</param>
		/// <param name="prodIssueDocRefs">The reference on the added production issue.</param>
		/// <returns><see cref="DocumentRef"/> for the newly added document.</returns>
		public DocumentRef AddProductionIssue( TordeniaXmlProductionIssue prodIssue, List<DocumentRef> prodIssueDocRefs ) {
			// "60" is the object type used for the production issue, and the same value is stored
			// in the returned DocumentRef.
			int prodIssueDocEntry = Convert.ToInt32( this.AddBOXml( prodIssue.BO.Head, prodIssue.BO.Document_Lines, SboObjectTypes.GoodsIssue, prodIssue.Serialize ) );

			DocumentRef prodIssueDocRef = new DocumentRef( SboObjectTypes.GoodsIssue, prodIssueDocEntry );

			// The caller may pass null when it does not need the references collected.
			prodIssueDocRefs?.Add( prodIssueDocRef );

			return prodIssueDocRef;
		}

		/// <summary>Adds the Business object xml representation including its lines to the database not in a transaction</summary>
		/// <remarks>
		/// This method sets the document series based on the item code of the base production order
		/// or, when there is none, of the first line that is not a logistic carrier.
		/// </remarks>
		/// <param name="document">The BO XML header.</param>
		/// <param name="documentLines">The BO XML document rows.</param>
		/// <param name="docObjectType">The document object type.</param>
		/// <param name="serializeBO">The method with which to serialize BO.</param>
		/// <returns>The key of the added BO.</returns>
		public override string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType, Func<string> serializeBO) {
			TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider( this.Connection );
			TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider( this.Connection );
			string ItemCodeToCheck = documentLines[0].ItemCode;
			bool itemSpecifiedOnBaseDoc = false;
			// Same series rule as AddBO, applied to the XML rows; BaseEntry is cast to int, so the
			// first row needs a base entry when its base type is 202.
			if ( string.IsNullOrEmpty( ItemCodeToCheck ) && ( int )documentLines[0].BaseType == (int)SboLinkDocumentType.ProductionOrder ) {
				int baseEntry = ( int )documentLines[0].BaseEntry;
				using ( ISboRecordset getOrderOnBaseEntry = this.GetQueryGetProductionOrderOnBaseEntryAndBaseObjectType( baseEntry ) ) {
					if ( !getOrderOnBaseEntry.EoF ) {
						ItemCodeToCheck = getOrderOnBaseEntry.GetTypedValue<string>( "ItemCode" );
						itemSpecifiedOnBaseDoc = true;
					}
				}
			}

			if ( !itemSpecifiedOnBaseDoc ) {
				ItemCodeToCheck = GetFirstNonLogisticCarrierItemCode( documentLines, itemAllConnectionsProvider.IsLogisticCarrier,  ItemCodeToCheck );
			}

			SetDocumentSeriesIfNeeded( document, generalProvider.GetDocumentSeries, docObjectType, ItemCodeToCheck );
			return base.AddBOXml( document, documentLines, docObjectType, serializeBO );
		}

		/// <summary>
		/// Gets a query that returns the production order item code to base document entry and base object type.
		/// </summary>
		/// <param name="baseEntry">The base entry.</param>
		/// <returns>The query.</returns>
		public ISboRecordset GetQueryGetProductionOrderOnBaseEntryAndBaseObjectType(int baseEntry) {
			string query = SboCommands.GetQueryGetProductionOrderOnBaseEntry(baseEntry, this.Connection.DbCultureInfo);
			return SboRecordsetHelper.RunQuery(s_log, query, this.Connection);
		}
		/// <summary>
		/// Converts the document information <paramref name="issueDocInfo"/> to the corresponding <see cref="TordeniaXmlProductionIssue"/> Business Object.
		/// </summary>
		/// <param name="issueDocInfo">The issue document information.</param>
		/// <returns>The corresponding BO  <see cref="TordeniaXmlProductionIssue"/>.</returns>
		public TordeniaXmlProductionIssue ConvertDocumentInfoToTordeniaBOM( DocumentInfo issueDocInfo ) {
			TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null;
			return this.ConvertDocumentInfoToTordeniaBOM( issueDocInfo, out listOfSerialNumbersByLineNum );
		}

		/// <summary>
		/// Converts the document information <paramref name="issueDocInfo"/> to the corresponding <see cref="TordeniaXmlProductionIssue"/> Business Object and returns the 
		/// list of serial numbers.
		/// </summary>
		/// <param name="issueDocInfo">The issue document information.</param>
		/// <param name="listOfSerialNumbersByLineNum">Return a the dictionary of  serial numbers using the line num of the BO as key and and itemcode of the line as key in the second dictionary as value.</param>
		/// <returns>The corresponding BO <see cref="TordeniaXmlProductionIssue"/>.</returns>
		public TordeniaXmlProductionIssue ConvertDocumentInfoToTordeniaBOM( DocumentInfo issueDocInfo, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum ) {
			TordeniaXmlProductionIssue prodIssue = new TordeniaXmlProductionIssue();

			TordeniaBOMBODocumentRow issueHead = prodIssue.GetNewAddedDocument();
			TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> reasonsByLineNum;

			// The serial numbers come back through the out parameter, while the reasons per line
			// are read here and then dropped.
			DocumentInfoHelper.ConvertDocumentInfoToNewStructure(issueDocInfo, issueHead, prodIssue.BO.Document_Lines, prodIssue.BO.BatchNumbers, prodIssue.BO.SerialNumbers, this.Connection, null, false, prodIssue.BO.AdmInfo.Object, out listOfSerialNumbersByLineNum, out reasonsByLineNum);
			return prodIssue;
		}

		/// <summary>
		/// Gets the SBO goods issue interface.
		/// </summary>
		/// <param name="conn">The connection.</param>
		/// <returns>The SboGoodsIssueInterface.</returns>
		private static ISboGoodsIssueInterface GetSboGoodsIssueInterface(TordeniaDbConnection conn) {
			// Double-checked locking: the resolved type is cached for the lifetime of the process,
			// so a later change to the extension setting needs a restart to take effect.
			if(s_sboGoodsIssueInterface == null) {
				lock(s_log) {
					if(s_sboGoodsIssueInterface == null) {
						TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(conn);
						TordeniaProperty property = propertyProvider.GetBO("ISBOGI");

						TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
						using(TordeniaExtension extension = extensionProvider.GetBO(property.ExtensionCode)) {
							if(extension != null) {
								string type = extension.Type;
								// When the type cannot be resolved, the field stays null, so the
								// lookup is repeated on the next call.
								s_sboGoodsIssueInterface = TypeResolver.GetType(type, false);
								if(s_sboGoodsIssueInterface == null) {
									s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", type);
								}
							} else {
								s_log.ErrorFormat("Interfacing extension - No extension is set");
							}
						}
					}
				}
			}
			// When no type was resolved there is no interface, and null is returned.
			return s_sboGoodsIssueInterface != null ? (ISboGoodsIssueInterface)Activator.CreateInstance(s_sboGoodsIssueInterface) : null;
		}

		/// <summary>
		/// Exports the specific document based on the interface extension  and creating an interface monitor record if specified.
		/// </summary>
		/// <param name="docEntry">The document entry.</param>
		/// <param name="intfLogDocEntry">The interface log document entry in case we want to retry exporting.</param>
		/// <param name="conn">The connection.</param>
		public void Export(int docEntry, int? intfLogDocEntry, TordeniaDbConnection conn) {
			TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
			TordeniaInterfaceMonitor intfMon = null;
			// A new monitor record is committed in its own transaction before the export runs, so
			// the log entry survives even when the export step fails and rolls back.
			conn.InvokeMethodInTransactionWithRetries((c, e) => {
				if (intfLogDocEntry == null) {
					intfMon = intfMonProv.GetNewBO();
					intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
					intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
					intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.GOODS_ISSUE;
					intfMon.LinkedDocEntry = docEntry;
					intfMonProv.AddBO(intfMon);
				} else {
					intfMon = intfMonProv.GetBO((int)intfLogDocEntry);
					intfMon.NumberOfRetries++;
				}
				return true;
			});
			
			//Export the document
			bool doExportDocument = true;
			conn.InvokeMethodInTransactionWithRetries((connInDelegate, parameters) => {
				try {
					TordeniaConfigProvider configProvider = new TordeniaConfigProvider(connInDelegate);
					TordeniaConfig config = configProvider.GetBO("IM_O_PTH");
					TordeniaConvertorProvider convProv = new TordeniaConvertorProvider(connInDelegate);
					string tempFilePath = Convert.ToString(convProv.GetConvertor(config.ConvertorCode).ConvertStringToObject(config.ConfigValue));
					ISboGoodsIssueInterface intf = GetSboGoodsIssueInterface(connInDelegate);
					byte[] exportBuffer;
					string exportFileName;
					if(intf != null && intf.Export(docEntry, out exportBuffer, out exportFileName, connInDelegate) == true) {
						// On a retry the file name stored on the monitor record wins over the one
						// the extension proposes, so every attempt writes to the same file name.
						if(String.IsNullOrEmpty(intfMon.FileName) == true) {
							intfMon.FileName = exportFileName;
						} else {
							exportFileName = intfMon.FileName;
						}
						Directory.CreateDirectory(tempFilePath);
						string tempFullFileName = Path.Combine(tempFilePath, exportFileName);
						// An existing file with this name is left untouched, so a retry after an
						// earlier successful write does not overwrite it.
						if(System.IO.File.Exists(tempFullFileName) == false) {
							// Writing to a ".tmp" file and then renaming it means a reader of the
							// output folder only ever sees a completely written file under the
							// final name.
							System.IO.File.WriteAllBytes(tempFullFileName + ".tmp", exportBuffer);
							System.IO.File.Move(tempFullFileName + ".tmp", tempFullFileName);
						}
					} else {
						// The extension returning false, or no extension instance, means the
						// document is not exported at all; the monitor record is then deleted in
						// the last transaction instead of being updated.
						doExportDocument = false;
					}					
					// This line runs for both branches, so a skipped export is also marked OK
					// here; it is discarded anyway because the record is deleted afterwards.
					intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
					TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
					intfMonLine.CreateDateTime = DateTime.Now;
					intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
				} catch(Exception ex) {
					s_log.Error("", ex);
					intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
					TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
					intfMonLine.CreateDateTime = DateTime.Now;
					intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
					intfMonLine.Message = ex.Message;
				}
				return true;
			});
			// The monitor is saved in a separate transaction from the export, so the status and
			// the added line are persisted even when the export transaction rolled back.
			conn.InvokeMethodInTransactionWithRetries((c, e) => {
				if (doExportDocument) {
					intfMonProv.UpdateBO(intfMon, false);	// when exception, no changes since we're in a transaction
				} else {
					intfMonProv.DeleteBO(intfMon);
				}
				return true;
			});
		}

		/// <summary>
		/// Gets the SBO production issue interface.
		/// </summary>
		/// <param name="conn">The connection.</param>
		/// <returns>The SboProductionIssueInterface extension.</returns>
		private static ISboProductionIssueInterface GetSboProductionIssueInterface(TordeniaDbConnection conn) {
			// Same caching scheme as for the goods issue interface, but for the production issue
			// extension, read from its own property code.
			if(s_sboProductionIssueInterface == null) {
				lock (s_log) {
					if(s_sboProductionIssueInterface == null) {
						TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(conn);
						TordeniaProperty property = propertyProvider.GetBO("ISBOPRDI");

						TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
						using(TordeniaExtension extension = extensionProvider.GetBO(property.ExtensionCode)) {
							if(extension != null) {
								string type = extension.Type;
								s_sboProductionIssueInterface = TypeResolver.GetType(type, false);
								if(s_sboProductionIssueInterface == null) {
									s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", type);
								}
							} else {
								s_log.ErrorFormat("Interfacing extension - No extension is set");
							}
						}
					}
				}
			}
			return (ISboProductionIssueInterface)Activator.CreateInstance(s_sboProductionIssueInterface);
		}

		/// <summary>Process all available production issues in incoming files directory.</summary>		
		/// <param name="intfLogDocEntry">The interface log document entry in case we want to retry importing.</param>
		public void ImportProductionIssue(int? intfLogDocEntry) {
			string errorPath;
			ISboProductionIssueInterface intf;
			try {
				TordeniaConfigProvider configProvider = new TordeniaConfigProvider( this.Connection );
				TordeniaConfig config = configProvider.GetBO( "IM_I_PTH" );
				IConvertor convertor = new TordeniaConvertorProvider( this.Connection ).GetConvertor( config.ConvertorCode );
				string tempFilePath = Convert.ToString( convertor.ConvertStringToObject( config.ConfigValue ) );

				config = configProvider.GetBO( "IM_I_A_P" );
				string archivePath = Convert.ToString( convertor.ConvertStringToObject( config.ConfigValue ) );

				config = configProvider.GetBO( "IM_I_E_P" );
				errorPath = Convert.ToString( convertor.ConvertStringToObject( config.ConfigValue ) );

				Directory.CreateDirectory( tempFilePath );
				Directory.CreateDirectory( archivePath );
				Directory.CreateDirectory( errorPath );

				intf = GetSboProductionIssueInterface( this.Connection );

				if ( !intf.CustomFileProcessing ) {
					// In reprocessing mode the real file name is unknown until the monitor record
					// is read, so a single placeholder entry drives exactly one pass of the loop.
					IList<string> files =  intfLogDocEntry != null ? new [] { "REPROCESSING" } : intf.GetFiles( tempFilePath );

					foreach ( string file in files ) {
						TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider( this.Connection );
						TordeniaInterfaceMonitor intfMon = null;
						FileInfo fi = new FileInfo( file );
						// The monitor record is created or loaded in its own transaction, so it
						// exists even when the import transaction below rolls back.
						this.Connection.InvokeMethodInTransactionWithRetries( ( c, e ) => {
							if ( intfLogDocEntry == null ) {
								intfMon = intfMonProv.GetNewBO();
								intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
								intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
								intfMon.InterfaceTypeCode = "202.60";
								intfMon.FileName = fi.Name;
								intfMonProv.AddBO( intfMon );
							} else {
								intfMon = intfMonProv.GetBO( intfLogDocEntry.Value );
								// the file is taken from the error path when in re-processing mode
								fi = new FileInfo( Path.Combine( errorPath, intfMon.FileName ) ); 
								intfMon.NumberOfRetries++;
							}
							return true;
						} );
						bool imported = false;
						try {
							int? linkedDocEntry = null;
							// The import runs in its own transaction; when it fails, no goods
							// issue is kept and linkedDocEntry stays null.
							this.Connection.InvokeMethodInTransactionWithRetries( ( connInDelegate, parameters ) => {
								Validate.IsOfType( connInDelegate, "Connection", typeof( SboConnection ) );
								SboConnection connection = ( SboConnection )connInDelegate;
								linkedDocEntry = intf.ImportProductionIssue( fi.FullName, connection, null );
								return true;
							} );
							imported = true;
							intfMon.LinkedDocEntry = linkedDocEntry;

							intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
							TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine( intfMon, true );
							intfMonLine.CreateDateTime = DateTime.Now;
							intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
							string archiveFullFileName = Path.Combine( archivePath, fi.Name );
							// The file is moved to the archive only after the import has
							// committed; a missing file at this point sends the entry to the
							// error branch, where it stays Processed because the issue exists.
							if ( File.Exists( fi.FullName ) ) {
								File.Move( fi.FullName, archiveFullFileName );
							} else {
								throw new FensanixException( FensanixErrors.FileNotFound( s_log, fi.FullName ) );
							}
						} catch ( Exception ex ) {
							s_log.Error( "", ex );
							// Moving the file to the error path can itself fail, for example when
							// a file with that name already exists there; the nested handler still
							// records the error, and the file stays where it was.
							try {
								intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
								TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine( intfMon, true );
								intfMonLine.CreateDateTime = DateTime.Now;
								intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
								intfMonLine.Message = SboProvider.GetErrorMessage( ex );

								string errorFullFileName = Path.Combine( errorPath, fi.Name );
								if ( File.Exists( fi.FullName ) ) {
									File.Move( fi.FullName, errorFullFileName );
								} else {
									throw new FensanixException( FensanixErrors.FileNotFound( s_log, fi.FullName ) );
								}
							} catch ( Exception ex1 ) {
								s_log.Error( "", ex1 );

								intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
								TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine( intfMon, true );
								intfMonLine.CreateDateTime = DateTime.Now;
								intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
								intfMonLine.Message = ex1.Message;
							}
						}
						// The final update runs after success or failure alike, and looks up the
						// document number of the created goods issue so the monitor shows it
						// alongside the entry.
						this.Connection.InvokeMethodInTransactionWithRetries( ( connInDelegate, parameters ) => {
							if ( intfMon.LinkedDocEntry != null ) {
								string query = SboCommands.GetDocNumFromSboDocument( "OIGE", intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo );
								using ( ISboRecordset rset = SboRecordsetHelper.RunQuery( s_log, query, connInDelegate ) ) {
									if ( !rset.EoF ) {
										intfMon.LinkedDocNum = rset.GetTypedValue<int>( "DocNum" );
									}
								}
							}
							intfMonProv.UpdateBO( intfMon,false );
							return true;
						} );
					}
				} else {
					// With custom file processing the extension enumerates and reads the files
					// itself and reports progress through ImportState, which owns the monitor
					// records.
					intf.ImportProductionIssue( null, ( SboConnection )this.Connection, new ImportState( this, intfLogDocEntry ) );
				}
			} catch ( Exception ex ) {
				s_log.Error( "", ex );
			}
		}

		/// <summary>Import state for production issue.</summary>
		public class ImportState : ISboProductionIssueInterfaceImportState {
			/// <summary>Gets the provider for which is this object created.</summary>
			/// <value>The provider.</value>
			public TordeniaProductionIssueProvider Provider { get; }

			/// <summary>Gets the interface monitor log for recording the import result.</summary>
			/// <value>The interface monitor log.</value>
			public TordeniaInterfaceMonitor IntfMon { get; private set; }

			/// <summary>Gets the interface log document entry in case we want to retry importing.</summary>
			/// <value>The interface log document entry in case we want to retry importing.</value>
			public int? IntfLogDocEntry { get; }

			/// <summary>Creates a new instance of the <see cref="ImportState"/> class.</summary>
			/// <param name="provider">The provider.</param>
			/// <param name="intfLogDocEntry">The interface log document entry in case we want to retry importing.</param>
			public ImportState( TordeniaProductionIssueProvider provider, int? intfLogDocEntry ) {
				this.Provider = provider;
				this.IntfLogDocEntry = intfLogDocEntry;
			}

			/// <summary>Starts processing of the interfaced file describing production issue document.</summary>
			/// <remarks>Creates or retrieves import interface monitor log entry.</remarks>
			/// <param name="fileName">Name of the file with interfaced data.</param>
			public void StartProcessing( string fileName ) {
				// The monitor record is committed in its own transaction before processing, so
				// StopProcessing can later update it even when the import itself rolled back.
				this.IntfMon = this.Provider.Connection.InvokeMethodInTransactionWithRetries( ( connInDelegate, parameters ) => {
					TordeniaInterfaceMonitorProvider interfMonitorProvider = new TordeniaInterfaceMonitorProvider( connInDelegate );
					TordeniaInterfaceMonitor intfMon;
					// A new record is created only when no earlier entry is given; otherwise the
					// existing entry is reused and its retry count is raised.
					if ( this.IntfLogDocEntry == null ) {
						intfMon = interfMonitorProvider.GetNewBO();
						intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
						intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
						intfMon.InterfaceTypeCode = "202.60";
						intfMon.FileName = fileName;
						interfMonitorProvider.AddBO( intfMon );
					} else {
						intfMon = interfMonitorProvider.GetBO( this.IntfLogDocEntry.Value );
						intfMon.NumberOfRetries++;
					}
					return intfMon;
				} );
			}

			/// <summary>Stops processing of the interfaced file describing production issue document.</summary>
			/// <param name="processType">Type of the process. OK when successfully imported, permanently broken when it can not be imported, otherwise it is waiting for a solution.</param>
			/// <param name="message">The message with which is to be added the interface monitor line.</param>
			/// <param name="linkedDocEntry">The document entry of the goods issue if it has been created, otherwise <c>null</c>.</param>
			public void StopProcessing( TordeniaInterfaceMonitorProcessType processType, string message, int? linkedDocEntry ) {
				// StartProcessing must run first, because this method updates the IntfMon it
				// stores.
				this.Provider.Connection.InvokeMethodInTransactionWithRetries( ( connInDelegate, parameters ) => {
					TordeniaInterfaceMonitorProvider interfMonitorProvider = new TordeniaInterfaceMonitorProvider( connInDelegate );
					// Any process type other than OK or PermanentlyBroken leaves the entry waiting
					// for a solution.
					switch ( processType ) {
						case TordeniaInterfaceMonitorProcessType.Processed:
							this.IntfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
							break;
						case TordeniaInterfaceMonitorProcessType.Error:
							this.IntfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
							break;
						default:
							this.IntfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
							break;
					}
					this.IntfMon.LinkedDocEntry = linkedDocEntry;
					if ( this.IntfMon.LinkedDocEntry != null ) {
						string query = SboCommands.GetDocNumFromSboDocument( "OIGE", this.IntfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo );
						// A null scalar, when no goods issue with that entry is found, gives a
						// null document number rather than an error.
						this.IntfMon.LinkedDocNum = Convertor.ConvertToInt32Nullable( connInDelegate.CreateCommand( query ).ExecuteScalar() );
					}
					TordeniaInterfaceMonitorLine intfMonLine = interfMonitorProvider.GetNewAddedLine( this.IntfMon, true );
					intfMonLine.CreateDateTime = DateTime.Now;
					intfMonLine.ProcessType = processType;
					intfMonLine.Message = message;
					interfMonitorProvider.UpdateBO( this.IntfMon, false );
					return true;
				} );
			}
		}
	}
}
