/*
 * Moves usage feedback between the running add-on, a feedback table and the Controller.
 * FillDataCache gathers system, company and user facts from a query and from the connection into
 * FeedbackDataCache, then hands them to Controller.CacheData. SaveFeedbackDataToDatabase turns the
 * collected feedback into XML and stores it as a row when the first configuration row allows it,
 * and SendFeedbackDataFromDatabaseAndDeleteRecords later sends each stored row and removes it.
 * CollectGeneralSystemData adds process and machine facts to a given module. The first three
 * methods log and swallow every exception, so a feedback failure never reaches their caller.
 */
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Feedback;
using Fensanix.Foundation.Feedback.Control;
using Fensanix.Foundation.Feedback.Model;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// The <b>TordeniaFeedbackProvider</b> is the repository implementation for the TORDENIA_FEEDBACK table.
    /// </summary>
    public class TordeniaFeedbackProvider : TordeniaDataInternalKeyProvider<TordeniaFeedback>
    {
        /// <summary>
        /// One logger shared by all instances; the catch blocks and the query helper write to it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Populates a new instance of the <b>TordeniaFeedbackProvider</b> class with an empty <b>Connection</b> object.
        /// </summary>
        public TordeniaFeedbackProvider() : base()
        {
        }

        /// <summary>
        /// Populates a new instance of the <b>TordeniaFeedbackProvider</b> class with the <paramref name="conn"/> as cache's connection object.
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaFeedbackProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// FeedbackDataCache is filled before Controller.CacheData runs, so the controller sees
        /// this call's values; if any step throws, the error is only logged and the cache keeps
        /// whatever was set up to that point.
        /// </summary>
        public void FillDataCache(bool connectedToUI, string productIdentifier, string addonHumanName, bool sboCompanyConnected, string sboCompanyName, string sboCompanyDB)
        {
            try
            {
                if (s_log.IsInfoEnabled)
                {
                    s_log.Info("Product Identifier: " + productIdentifier);
                    s_log.Info("Product Name: " + addonHumanName);
                    s_log.Info($"Product Version: {Assembly.GetExecutingAssembly().GetName().Version}");
                }

                DbQueryBuilder feedbackQuery = SboCommands.GetFeedbackSystemCacheData(SboHelper.SboUsernameWithoutSingleSignOn, Connection.DbTool);
                using (ISboRecordset queryResult = SboRecordsetHelper.RunQuery(s_log, feedbackQuery, Connection))
                {
                    // Only the first row is read; with no row, the five query-backed values keep
                    // their earlier values.
                    if (!queryResult.EoF)
                    {
                        FeedbackDataCache.InstallationId = queryResult.GetTypedValue<string>("InstallNo");
                        FeedbackDataCache.Localization = queryResult.GetTypedValue<string>("LawsSet");
                        FeedbackDataCache.SapVersionRaw = queryResult.GetTypedValue<int>("Version");
                        FeedbackDataCache.HasCockpitEnabled = queryResult.GetTypedValue<string>("PrsWkCntEb") == "Y";
                        FeedbackDataCache.IsSuperUser = queryResult.GetTypedValue<string>("SUPERUSER") == "Y";
                    }
                }

                FeedbackDataCache.ProductIdentifier = productIdentifier;
                FeedbackDataCache.AddonHumanName = addonHumanName;
                FeedbackDataCache.CurrentDatabaseType = Connection.ConnectionStringObject.ServerType.ToString();
                FeedbackDataCache.Username = Connection.ConnectionStringObject.UserName;
                FeedbackDataCache.ConnectedToDi = sboCompanyConnected;
                // CompanyName is set only when connected to DI, and DatabaseName only for a
                // non-blank name; otherwise both keep their earlier values.
                if (FeedbackDataCache.ConnectedToDi)
                    FeedbackDataCache.CompanyName = sboCompanyName;
                if (!string.IsNullOrWhiteSpace(sboCompanyDB))
                    FeedbackDataCache.DatabaseName = sboCompanyDB;
                FeedbackDataCache.ConnectedToUi = connectedToUI;
                // GetValueOrDefault turns a missing raw version into 0 before the major version is
                // derived.
                FeedbackDataCache.SapVersionMajor = SboVersionMajor.GetSboMajorVersion(FeedbackDataCache.SapVersionRaw.GetValueOrDefault());
                FeedbackDataCache.CurrentRunningLanguage = Connection.DbCultureInfo.Name;
                Controller.CacheData(sboCompanyDB);
            }
            catch (System.Exception e)
            {
                s_log.Error(e);
            }
        }

        public void SendFeedbackDataFromDatabaseAndDeleteRecords()
        {
            try
            {
                var allFeedbacks = new System.Collections.Generic.List<TordeniaFeedback>();
                // Loads the stored feedback rows into the list before any of them is sent.
                GetBOsByWhereClause(s_log, null, null, 0, false, allFeedbacks, false);

                foreach (var tordeniaFeedback in allFeedbacks)
                {
                    // Each row is deleted only after its send returns. If a send throws, the loop
                    // stops: rows sent before it stay deleted, and this row and later ones stay
                    // stored for the next run.
                    Controller.SendData(tordeniaFeedback.XmlData);
                    DeleteBO(tordeniaFeedback);
                }
            }
            catch (System.Exception e)
            {
                s_log.Error(e);
            }
        }

        public void SaveFeedbackDataToDatabase(string lastStartupDurationSecs, string companyDb = null)
        {
            try
            {
                var feedbackConfigProvider = new TordeniaFeedbackConfigurationProvider(this.Connection);
                TordeniaFeedbackConfiguration feedbackConfig = feedbackConfigProvider.GetFirstBO();

                // Nothing is stored when the usability program is off or when only errors are to
                // be sent.
                if (feedbackConfig.UsabilityImprovementProgram == false || feedbackConfig.SendErrorsOnly)
                    return;

                TordeniaFeedback feedback = GetNewBO();
                feedback.XmlData = Controller.GetXmlFromCurrentFeedbackData(lastStartupDurationSecs, companyDb);

                // Modules are cleared only after the row is added, so a failed insert leaves the
                // collected data in the controller.
                AddBO(feedback);
                Controller.ClearModules(companyDb);
            }
            catch (System.Exception e)
            {
                s_log.Error(e);
            }
        }

        /// <summary>
        /// Unlike the other methods, this one has no try block, so errors from the memory or
        /// start-up value reads reach the caller.
        /// </summary>
        public void CollectGeneralSystemData(FeedbackModule generalModule)
        {
            // An 8-byte pointer means a 64-bit process.
            var newModulEntry = new ModuleEntry("32/64 bit type application", System.IntPtr.Size == 8 ? 64 : 32,
                                    Operation.EQUALS);
            generalModule.AddEntry(newModulEntry);

            // Passing true lets a collection run before the byte count is read; 52,428,800 bytes
            // becomes 50 MB.
            var usedMemory = System.GC.GetTotalMemory(true);
            newModulEntry = new ModuleEntry("Memory used by the app (MB)", System.Math.Round(usedMemory / 1024.0 / 1024.0, 2), Operation.EQUALS);
            generalModule.AddEntry(newModulEntry);

            // Bytes are divided by 1024 cubed and rounded to two places, e.g. 17,179,869,184 bytes
            // gives 16 GB.
            var machineMemory = System.Math.Round(System.Convert.ToDouble(new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory / System.Math.Pow(1024, 3)), 2);
            newModulEntry = new ModuleEntry("Memory size of the machine (GB)", machineMemory, Operation.EQUALS);
            generalModule.AddEntry(newModulEntry);

            // The start-up values are fetched separately for each of the two entries.
            newModulEntry = new ModuleEntry("Is BEAS installed?", StartUpValues.GetStartUpValues(Connection).IsBeasInstalled ? "True" : "False", Operation.EQUALS);
            generalModule.AddEntry(newModulEntry);
            newModulEntry = new ModuleEntry("BEAS version supported by WMS?", StartUpValues.GetStartUpValues(Connection).IsBeasVersionSupportedByWMS ? "True" : "False", Operation.EQUALS);
            generalModule.AddEntry(newModulEntry);
        }
    }
}
