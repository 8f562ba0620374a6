/*
 * Decommissions the serial numbers of a goods issue through a configurable track-and-trace
 * controller, behind a license check, and records the run in the interface monitor. Each instance
 * starts a license server client when constructed and learns the outcome through events that set
 * m_isLicensed and m_lastException. DecommissionSerialNumbers runs three separate transactions: it
 * creates or reloads the monitor record, runs the controller and appends a result line, then
 * updates or deletes the record. The controller type is resolved from the "TATCTRL" property's
 * extension and cached statically, and the controller's parameters come from "ITAT_C".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.TrackAndTraceController;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaTrackAndTraceProvider : SboProvider
   {
      /// <summary>
      /// The license type requested from the server; it is also searched for in failure details.
      /// </summary>
      const string m_mainLicenseType = "Mod_TNT";

      readonly TordeniaLicenseServerClient m_licenseServerClient = new TordeniaLicenseServerClient();
      /// <summary>
      /// Null until the server reports success or a final failure. DecommissionSerialNumbers waits
      /// while it is null.
      /// </summary>
      bool? m_isLicensed;
      /// <summary>
      /// Set on a final license failure and thrown when a decommission is refused. Cleared again on
      /// success.
      /// </summary>
      FensanixException m_lastException;

      static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      /// <summary>
      /// The resolved controller type, shared by all instances; a new controller instance is still
      /// created per call.
      /// </summary>
      static Type s_trackAndTraceController;

      public TordeniaTrackAndTraceProvider()
      {
         // Opens a direct connection only to read license settings; this constructor does not set
         // Connection.
         TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false);
         InitializeLicensing(conn);
      }

      public TordeniaTrackAndTraceProvider(TordeniaDbConnection conn)
      {
         Connection = conn;
         InitializeLicensing(conn);
      }

      void InitializeLicensing(TordeniaDbConnection conn)
      {
         // Loopback fallback, used when the company info has no address or cannot be read.
         var licenseServerAddress = "127.0.0.1";
         try
         {
            TordeniaOseCompanyInfo company = (new TordeniaOseCompanyProvider(conn)).GetCompanyInfo();
            if (!string.IsNullOrEmpty(company.SboLicenseServerAddress))
            {
               licenseServerAddress = company.SboLicenseServerAddress;
            }
         }
         catch (Exception ex)
         {
            // A failure to read company info is only logged, so construction still succeeds with
            // the fallback address.
            s_log.Warn("Exception trying to get SboLicenseServerAddress from TordeniaOseCompanyInfo", ex);
         }

         // The port is appended to the host; for example, "srv" becomes "srv:9997".
         m_licenseServerClient.LicenseServerAddress = licenseServerAddress + ":9997";

         // Only the main license type is requested.
         m_licenseServerClient.Start(new List<string> { m_mainLicenseType }, null);

         m_licenseServerClient.OnLicenseReceived += OnLicenseReceived;
         m_licenseServerClient.OnLicenseFailed += OnLicenseFailed;
      }

      private void OnLicenseReceived(object sender, EventArgs e)
      {
         m_isLicensed = true;
         m_lastException = null;
      }

      private void OnLicenseFailed(object sender, TordeniaLicenseServerClient.LicenseFailedEventArgs e)
      {
         List<KeyValuePair<int, string[]>> licenseInformation;
         // A failure counts as final only when the client still holds no main license and no
         // retries remain. Earlier failures leave m_isLicensed unchanged.
         if (!m_licenseServerClient.ClientIsLicensed(m_mainLicenseType, out licenseInformation) && e.RetriesLeft < 1)
         {
            m_isLicensed = false;

            // Takes the last failure entry whose strings mention the main license type. If there
            // is none, the result is the default pair, whose Key is 0.
            var lastErrorWithMainLicense = licenseInformation.LastOrDefault(x => x.Value != null && x.Value.Contains(m_mainLicenseType));

            List<object> parameters = new List<object>();
            parameters.Add(m_mainLicenseType);
            parameters.Add(m_licenseServerClient.LicenseServerAddress);

            FensanixError error;
            // A nonzero key becomes the error code, and its strings are appended as extra format
            // parameters. Otherwise code 52999 is used with only the license type and the server
            // address.
            if (lastErrorWithMainLicense.Key != 0)
            {
               parameters.AddRange(lastErrorWithMainLicense.Value);
               error = new FensanixError(lastErrorWithMainLicense.Key, "No '{0}' license available! {1}", parameters.ToArray());
            }
            else
            {
               error = new FensanixError(52999, "No '{0}' license available! {1}", parameters.ToArray());
            }

            m_lastException = new FensanixException(error);
         }
      }

      public void DecommissionSerialNumbers(int goodsissueDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
      {
         TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
         TordeniaInterfaceMonitor intfMon = null;

         // First transaction. If there is no log entry, a new Processed export record of type
         // TT_DECS is created and linked to the goods issue. Otherwise the existing record is
         // loaded and its retry count is raised; that change is not saved here but in the last
         // transaction.
         conn.InvokeMethodInTransactionWithRetries(
            (TordeniaDbConnection c, object[] parameters) =>
               {
                  if (intfLogDocEntry == null)
                  {
                     intfMon = intfMonProv.GetNewBO();
                     intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                     intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                     intfMon.InterfaceTypeCode = "TT_DECS";
                     intfMon.LinkedDocEntry = goodsissueDocEntry;
                     intfMonProv.AddBO(intfMon);
                  }
                  else
                  {
                     intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                     intfMon.NumberOfRetries += 1;
                  }
                  return true;
               },
            new object[0]);

         bool doExportDocument = true;

         conn.InvokeMethodInTransactionWithRetries(
             (TordeniaDbConnection connInDelegate, object[] parameters) =>
             {
                try
                {
                   // Polls at most 10 times at 200 ms, about two seconds in total, waiting for the
                   // license events.
                   int retries = 0;
                  //Wait until license check has been done
                  while (m_isLicensed == null && retries++ < 10)
                   {
                      Thread.Sleep(200);
                   }

                  // A result that is still unknown, or negative, counts as unlicensed. The stored
                  // failure is thrown if there is one; otherwise a generic exception naming the
                  // server address is thrown.
                  if (m_isLicensed == null || !(bool)m_isLicensed)
                  {
                     throw m_lastException ?? new Exception("No 'Mod_TNT' license available! " + m_licenseServerClient.LicenseServerAddress);
                  }

                   ITrackAndTraceController trackAndTraceController = GetTrackAndTraceController(connInDelegate);
                   TordeniaDictionary<string, TordeniaParameterValue> parameterValues = GetParametersTrackAndTraceController(connInDelegate);

                   // A missing controller or a false result sets doExportDocument to false, and
                   // the last transaction then deletes the monitor record instead of saving it.
                   if (trackAndTraceController != null && trackAndTraceController.DecommisionSerialNumbers(parameterValues, goodsissueDocEntry, connInDelegate))
                   {
                      doExportDocument = true;
                   }
                   else
                   {
                      doExportDocument = false;
                   }

                   intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                   TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                   intfMonLine.CreateDateTime = DateTime.Now;
                   intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                   // Every exception, including a license refusal, is logged and written as an
                   // Error line on the monitor record. The delegate still returns true, and
                   // doExportDocument keeps its value, so the record with its error line is saved.
                   s_log.Error(string.Empty, ex);
                   intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                   TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                   intfMonLine.CreateDateTime = DateTime.Now;
                   intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                   intfMonLine.Message = ex.Message;
                }

                return true;
             },
            new object[0]);

         conn.InvokeMethodInTransactionWithRetries(
            (TordeniaDbConnection c, object[] parameters) =>
               {
                  // When exporting, the record is saved with its new status and line; otherwise it
                  // is removed.
                  if (doExportDocument)
                  {
                     intfMonProv.UpdateBO(intfMon, false, false);
                  }
                  else
                  {
                     intfMonProv.DeleteBO(intfMon);
                  }
                  return true;
               },
            new object[0]);
      }

      private static ITrackAndTraceController GetTrackAndTraceController(TordeniaDbConnection conn)
      {
         if (s_trackAndTraceController == null)
         {
            // The method is static, so it locks on the static logger as a shared object.
            lock (s_log)
            {
               if (s_trackAndTraceController == null)
               {
                  TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(conn);
                  TordeniaProperty tordeniaProperty = propertyProvider.GetBO("TATCTRL");

                  TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
                  using (TordeniaExtension tordeniaExtension = extensionProvider.GetBO(tordeniaProperty.ExtensionCode))
                  {
                     if (tordeniaExtension != null)
                     {
                        string typeName = tordeniaExtension.Type;

                        // Resolve type
                        s_trackAndTraceController = TypeResolver.GetType(typeName, false);

                        // An unresolved type stays null, so the lookup runs again on the next
                        // call.
                        if (s_trackAndTraceController == null)
                        {
                           s_log.ErrorFormat("Track and trace extension - The extension of type '{0}' can NOT be found.", typeName);
                        }
                     }
                     else
                     {
                        s_log.ErrorFormat("Track and trace extension - No extension is set");
                     }
                  }
               }
            }
         }

         // A new instance is created per call. With a null type, Activator.CreateInstance throws
         // ArgumentNullException rather than returning null.
         return (ITrackAndTraceController)Activator.CreateInstance(s_trackAndTraceController);
      }

      public TordeniaDictionary<string, TordeniaParameterValue> GetParametersTrackAndTraceController(TordeniaDbConnection conn)
      {
         // Read on every call using the connection passed in, not the provider's Connection.
         return new TordeniaParameterValueProvider(conn).GetParameterValuesAsDictionary("ITAT_C", true);
      }
   }
}
