/*
 * Imports incoming payments from files into SAP Business One and records each attempt in an
 * interface monitor. It also hands single payments to a configurable generator. The generator and
 * the file importer are plug-in types: each type name is read from an extension linked to a
 * property record, resolved, cached in a static field and then instantiated on each call.
 * ImportIncomingPayment reads three folder paths from configuration. For each file it runs three
 * separately retried transactions: create or load the monitor entry, import the payment, then save
 * the monitor outcome. Files move to the archive folder on success or to the error folder on
 * failure.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Generators.IncomingPaymentGenerators;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class TordeniaIncomingPaymentProvider : SboIncomingPaymentProvider<TordeniaIncomingPayment>
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Generator type resolved from the INPAYGE property's extension. It stays null until a
		/// lookup finds the type, so a failed lookup is tried again on the next call.
		/// </summary>
		private static Type s_incomingPaymentGeneratorType = null;
		/// <summary>
		/// Importer type resolved from the ISBOIPAY property's extension and shared by all
		/// instances once set.
		/// </summary>
		private static Type s_sboIncomingPaymentInterface = null;

		/// <summary>
		/// Constructor using connection saved in base class.
		/// </summary>
		public TordeniaIncomingPaymentProvider() : base()
		{ }

		/// <summary>
		/// Constructor using specified connection.
		/// </summary>
		public TordeniaIncomingPaymentProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

		#region Client methods

		/// <summary>
		/// Convert <see cref="SAPbobsCOM.IPayments"/> to <see cref="TordeniaIncomingPayment"/> Business Object.
		/// </summary>
		/// <remarks>
		/// Tries to convert object to <see cref="SAPbobsCOM.IPayments"/> object.
		/// </remarks>
		/// <param name="obj">Object representing <see cref="SAPbobsCOM.IPayments"/> SAP Business Object.</param>
		/// <param name="isNewObject">Flag indicating whether BO should be new.</param>
		/// <returns><see cref="TordeniaIncomingPayment"/> Business Object created out of specified SAP Business Object.</returns>
		protected override TordeniaIncomingPayment ConvertSboObjectToBO(object obj, bool isNewObject)
		{
			// A null SAP object yields a null business object rather than an error, and anything
			// else must implement IPayments or validation rejects it.
			if (obj == null)
				return null;

			Validate.IsNotNull(obj, "SboObject");
			Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IPayments));

			return new TordeniaIncomingPayment((SAPbobsCOM.IPayments)obj, isNewObject);
		}

		/// <summary>
		/// Convert <see cref="SAPbobsCOM.IPayments"/> to <see cref="TordeniaIncomingPayment"/> Business Object.
		/// </summary>
		/// <remarks>
		/// Tries to convert object to <see cref="SAPbobsCOM.IPayments"/> object.
		/// </remarks>
		/// <param name="obj">Object representing <see cref="SAPbobsCOM.IPayments"/> SAP Business Object.</param>
		/// <returns><see cref="TordeniaIncomingPayment"/> Business Object created out of specified SAP Business Object.</returns>
		protected override TordeniaIncomingPayment ConvertSboObjectToBO(object obj)
		{
			if (obj == null)
				return null;

			Validate.IsNotNull(obj, "SboObject");
			Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IPayments));

			// Without the flag, the wrapped object is always treated as new.
			return new TordeniaIncomingPayment((SAPbobsCOM.IPayments)obj, true);
		}

		/// <summary>
		/// Returns null when no generator type can be resolved or no INPAYGE parameters come back.
		/// Otherwise it passes the parameter dictionary and the base document reference to the
		/// generator and returns the generator's result.
		/// </summary>
		public int? AddIncomingPayment(int baseEntry, int? baseLine, string baseType)
		{
			int? retVal = null;
			IIncomingPaymentGenerator generator = GetIncomingPaymentGenerator();
			TordeniaDictionary<string, TordeniaParameterValue> lIncomingPaymentGeneratorParams = GetParametersIncomingPaymentGenerator();
			if (lIncomingPaymentGeneratorParams != null && generator != null)
			{
				retVal = generator.AddIncomingPayment(lIncomingPaymentGeneratorParams, baseEntry, baseLine, baseType);
			}

			return retVal;
		}

		public IIncomingPaymentGenerator GetIncomingPaymentGenerator()
		{
			// The resolved type is cached in a static field, so the property and extension lookup
			// runs only while that field is still null.
			if (s_incomingPaymentGeneratorType == null)
			{
				lock (this)
				{
					if (s_incomingPaymentGeneratorType == null)
					{
						TordeniaPropertyProvider lPropertyProvider = new TordeniaPropertyProvider(Connection);
						TordeniaProperty lProperty = lPropertyProvider.GetBO("INPAYGE");

						// The property's ExtensionCode selects the extension, whose Type string is
						// the name handed to TypeResolver. The extension is disposed as soon as it
						// has been read.
						using (TordeniaExtension lExtension = new TordeniaExtensionProvider(Connection).GetBO(lProperty.ExtensionCode))
						{
							if (lExtension != null)
							{
								string lType = lExtension.Type;

								s_incomingPaymentGeneratorType = TypeResolver.GetType(lType);

								if (s_incomingPaymentGeneratorType == null)
								{
									s_log.ErrorFormat("Incoming payment generator - The generator of type '{0}' can NOT be found.", lType);
								}
							}
							else
							{
								s_log.ErrorFormat("Incoming payment generator - No generator is set.");
							}
						}
					}
				}
			}

			// A fresh generator is created on every call from the cached type, so that type needs
			// a public parameterless constructor. The generator is given this provider's
			// connection.
			if (s_incomingPaymentGeneratorType != null)
			{
				// Create generator
				IIncomingPaymentGenerator oIIncomingPaymentGenerator = (IIncomingPaymentGenerator)Activator.CreateInstance(s_incomingPaymentGeneratorType);

				// Set connection
				oIIncomingPaymentGenerator.Connection = Connection;

				// Return generator
				return oIIncomingPaymentGenerator;
			}

			return null;
		}

		public TordeniaDictionary<string, TordeniaParameterValue> GetParametersIncomingPaymentGenerator()
		{
			TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(Connection);
			// Parameters are read under the same INPAYGE code that names the generator property.
			return parameterValueProvider.GetParameterValuesAsDictionary("INPAYGE", true, true, true, true);
		}

		/// <summary>
		/// Returns the incoming payment interface
		/// </summary>
		private static ISboIncomingPaymentInterface GetSboIncomingPaymentInterface(TordeniaDbConnection conn)
		{
			// Load for the first time and keep in memory
			if (s_sboIncomingPaymentInterface == null)
			{
				// The lock is the static logger object, so every instance shares one lock for this
				// lookup.
				lock (s_log)
				{
					if (s_sboIncomingPaymentInterface == null)
					{
						TordeniaPropertyProvider lPropertyProvider = new TordeniaPropertyProvider(conn);
						TordeniaProperty lProperty = lPropertyProvider.GetBO("ISBOIPAY");

						using (TordeniaExtension lExtension = new TordeniaExtensionProvider(conn).GetBO(lProperty.ExtensionCode))
						{
							if (lExtension != null)
							{
								string lType = lExtension.Type;

								s_sboIncomingPaymentInterface = TypeResolver.GetType(lType);

								if (s_sboIncomingPaymentInterface == null)
								{
									s_log.ErrorFormat("The controller of type '{0}' can NOT be found.", lType);
								}
							}
							else
							{
								s_log.ErrorFormat("Incoming payment interface: No controller is set.");
							}
						}
					}
				}
			}

			// Each call returns a new importer instance created from the cached type.
			return (ISboIncomingPaymentInterface)Activator.CreateInstance(s_sboIncomingPaymentInterface);
		}

		/// <summary>
		/// Reads new incoming payments and inserts them into SAP B1
		/// </summary>
		public void ImportIncomingPayment(int? intfLogDocEntry)
		{
			string errorPath = "";
			ISboIncomingPaymentInterface intf;
			try
			{
				TordeniaDbConnection lConnection = Connection;

				TordeniaConfigProvider cfgProvider = new TordeniaConfigProvider(lConnection);
				// All three paths (input, archive, error) are converted with the convertor named
				// by the input path's config entry.
				TordeniaConfig cfg = cfgProvider.GetBO("IM_I_PTH");
				IConvertor convertor = new TordeniaConvertorProvider(lConnection).GetConvertor(cfg.ConvertorCode);
				string intfPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

				cfg = cfgProvider.GetBO("IM_I_A_P");
				string archivePath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

				cfg = cfgProvider.GetBO("IM_I_E_P");
				errorPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

				intf = GetSboIncomingPaymentInterface(lConnection);

				// Make sure directories exist
				Directory.CreateDirectory(intfPath);
				// CreateDirectory leaves existing folders as they are, so repeated runs do not
				// fail here.
				Directory.CreateDirectory(archivePath);
				Directory.CreateDirectory(errorPath);

				// Get all incoming payment files
				foreach (var fileName in (intfLogDocEntry == null ? intf.GetFiles(intfPath) : new string[] { "REPROCESSING" }))
				{
					TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(lConnection);

					TordeniaInterfaceMonitor intfMon = null;
					FileInfo fi = new FileInfo(fileName);

					#region KPIHK-1019 - Multiple entries in the interface monitor when processing a file with errors
					// First transaction: registers a new monitor entry with status New for this
					// file, or loads the existing entry for reprocessing and counts one more
					// retry. Because it commits on its own, the entry exists even if the import
					// below fails.
					lConnection.InvokeMethodInTransactionWithRetries(
						delegate (TordeniaDbConnection connInDelegate, object[] parameters)
						{
							if (intfLogDocEntry == null)
							{
								intfMon = intfMonProv.GetNewBO();

								intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
								intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
								intfMon.InterfaceTypeCode = "24"; //Incoming Payment
								intfMon.FileName = fi.Name;
								intfMonProv.AddBO(intfMon);
							}
							else
							{
								intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
								fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
								// The raised retry count is written by the final update after the
								// import attempt.
								intfMon.NumberOfRetries += 1;
							}
							return true;
						});
					#endregion KPIHK-1019 - Multiple entries in the interface monitor when processing a file with errors

					// Set once the import transaction has returned, so a later failure while
					// moving the file still leaves the entry Processed.
					bool imported = false;
					try
					{
						int? returnVal = null;
						#region KPIHK-1019 - Multiple entries in the interface monitor when processing a file with errors
						// Second transaction: the importer reads the file and creates the payment
						// on the connection, which must be an SboConnection. The returned document
						// entry becomes the monitor entry's link.
						base.Connection.InvokeMethodInTransactionWithRetries(
						delegate (TordeniaDbConnection connInDelegate, object[] parameters)
						{
							Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
							SboConnection sboConnection = (SboConnection)connInDelegate;

							returnVal = intf.ImportIncomingPayment(fi.FullName, sboConnection);
							return true;
						}
						);
						#endregion KPIHK-1019 - Multiple entries in the interface monitor when processing a file with errors
						intfMon.LinkedDocEntry = returnVal;
						imported = true;

						intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

						TordeniaInterfaceMonitorLine iml = intfMonProv.GetNewAddedLine(intfMon, true);
						iml.CreateDateTime = DateTime.Now;
						iml.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

						string destFile = Path.Combine(archivePath, fi.Name);

						// The file is moved only after the import has committed. A missing file
						// throws and goes down the error path, where the entry stays Processed
						// because the payment was created.
						if (File.Exists(fi.FullName))
						{
							File.Move(fi.FullName, destFile);
						}
						else
						{
							throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
						}
					}
					catch (Exception ex)
					{
						// Walks the inner exception chain. If any level came from the SAP DI API
						// interop assembly, the logged message is taken from the DI API's last log
						// file; otherwise it stays empty.
						string _msg = "";
						Exception _tmp = ex;
						while (_tmp != null)
						{
							if (_tmp.Source == "Interop.SAPbobsCOM")
							{
								_msg = SboHelper.GetLastDIAPILogFileMessage().ToString();
								break;
							}
							_tmp = _tmp.InnerException;
						}
						s_log.Error(_msg, ex);
						try
						{
							// This is reached with imported true when only the archive move
							// failed. The status then stays Processed, and an Error line records
							// the failure.
							intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
							TordeniaInterfaceMonitorLine iml = intfMonProv.GetNewAddedLine(intfMon, true);
							iml.CreateDateTime = DateTime.Now;
							iml.ProcessType = TordeniaInterfaceMonitorProcessType.Error;

							iml.Message = SboProvider.GetErrorMessage(ex);

							string destFile = Path.Combine(errorPath, fi.Name);

							// Moving the file to the error folder takes it out of the input
							// folder. A reprocessed file can later be found there again through
							// the monitor entry's file name.
							if (File.Exists(fi.FullName))
							{
								File.Move(fi.FullName, destFile);
							}
							else
							{
								throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
							}

						}
						catch (Exception ex2)
						{
							// If recording or moving fails on this error path too, a second Error
							// line carries that exception's message. Nothing is rethrown, so the
							// loop goes on to the next file.
							s_log.Error("", ex2);
							intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
							TordeniaInterfaceMonitorLine iml = intfMonProv.GetNewAddedLine(intfMon, true);
							iml.CreateDateTime = DateTime.Now;
							iml.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
							iml.Message = ex2.Message;
						}
					}

					#region KPIHK-1019 - Multiple entries in the interface monitor when processing a file with errors
					// Third transaction, run after success and failure alike: copies the linked
					// document's DocNum when the import returned an entry, then writes the monitor
					// entry back. If this throws, the outer catch ends the whole run.
					base.Connection.InvokeMethodInTransactionWithRetries(
					delegate (TordeniaDbConnection connInDelegate, object[] parameters)
					{
						if (intfMon.LinkedDocEntry.HasValue)
						{
							string sqlq = SboCommands.GetQueryGetPurchaseOrder(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);

							using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sqlq, connInDelegate))
							{
								if (!rs.EoF)
								{
									intfMon.LinkedDocNum = rs.GetTypedValue<int>("DocNum");
								}
							}
						}

						intfMonProv.UpdateBO(intfMon, false, false);
						return true;
					}
					);
					#endregion KPIHK-1019 - Multiple entries in the interface monitor when processing a file with errors

				}
			}
			catch (Exception ex)
			{
				// Any failure outside the per-file import, such as missing configuration or a
				// failing monitor transaction, is logged here and stops processing of the
				// remaining files.
				s_log.Error("", ex);
			}

		}

		#endregion Client methods
	}
}
