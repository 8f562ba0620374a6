/*
 * Manages usage feedback data. It fills the shared FeedbackDataCache from a system query and from
 * the caller's arguments, saves the controller's current feedback XML as a database record when
 * the configuration allows it, and later sends every stored record and deletes each one after it
 * is sent. It also adds process and machine figures to a general feedback module. The three public
 * workflow methods log exceptions instead of throwing them, so a feedback failure does not reach
 * the caller. FillDataCache writes static cache state that the Controller calls rely on.
 */
#region UsedNamespaces

using System;
using System.Runtime;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.VisualBasic.Devices;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Feedback;
using Fensanix.Foundation.Feedback.Model;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for TordeniaFeedback BO.
    /// </summary>
    public class TordeniaFeedbackProvider : TordeniaDataInternalKeyProvider<TordeniaFeedback>
    {
        #region logging
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TordeniaFeedbackProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with TordeniaFeedback object.</param>
        public TordeniaFeedbackProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Fills cache data for the feedback controller.
        /// </summary>
        /// <param name="connectedToUI">if connected to UI</param>
        /// <param name="productIdentifier">Indentifier of product</param>
        /// <param name="addonHumanName">Human readable product name</param>
        /// <param name="sboCompanyConnected">User is connected to SBO company</param>
        /// <param name="sboCompanyName">Name of SBO company</param>
        /// <param name="sboCompanyDB">Name of SBO company database</param>
        public void FillDataCache(
            bool connectedToUI,
            string productIdentifier,
            string addonHumanName,
            bool sboCompanyConnected,
            string sboCompanyName,
            string sboCompanyDB)
        {
            try
            {
                // Identity and version lines are written only when info logging is on, which
                // avoids building the strings otherwise.
                if (s_log.IsInfoEnabled)
                {
                    s_log.Info("Product Identifier: " + productIdentifier);
                    s_log.Info("Product Name: " + addonHumanName);
                    s_log.Info(string.Format("Product Version: {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version));
                }

                // The system query is built for the user name without single sign-on and returns
                // one row of installation, localization, version and user fields.
                var query = SboCommands.GetFeedbackSystemCacheData(SboHelper.SboUsernameWithoutSingleSignOn, Connection.DbTool);
                using (var systemResultRs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    // When the query returns no row, the system fields in the cache keep whatever
                    // values they held before.
                    if (!systemResultRs.EoF)
                    {
                        FeedbackDataCache.InstallationId = systemResultRs.GetTypedValue<string>("InstallNo");
                        FeedbackDataCache.Localization = systemResultRs.GetTypedValue<string>("LawsSet");
                        FeedbackDataCache.SapVersionRaw = systemResultRs.GetTypedValue<int>("Version");
                        // The flag columns hold "Y" for true. Any other value, including an empty
                        // one, is stored as false.
                        FeedbackDataCache.HasCockpitEnabled = systemResultRs.GetTypedValue<string>("PrsWkCntEb") == "Y" ? true : false;
                        FeedbackDataCache.IsSuperUser = systemResultRs.GetTypedValue<string>("SUPERUSER") == "Y" ? true : false;
                    }
                }

                FeedbackDataCache.ProductIdentifier = productIdentifier;
                FeedbackDataCache.AddonHumanName = addonHumanName;
                FeedbackDataCache.CurrentDatabaseType = Connection.ConnectionStringObject.ServerType.ToString();
                FeedbackDataCache.Username = Connection.ConnectionStringObject.UserName;
                FeedbackDataCache.ConnectedToDi = sboCompanyConnected;
                // The company name is written only when connected. When not connected, the earlier
                // company name stays in the cache.
                if (FeedbackDataCache.ConnectedToDi)
                {
                    FeedbackDataCache.CompanyName = sboCompanyName;
                }
                // A blank or whitespace database name leaves the cached database name unchanged
                // instead of clearing it.
                if (!string.IsNullOrWhiteSpace(sboCompanyDB))
                {
                    FeedbackDataCache.DatabaseName = sboCompanyDB;
                }

                FeedbackDataCache.ConnectedToUi = connectedToUI;
                // A missing raw version is passed on as 0 through GetValueOrDefault.
                FeedbackDataCache.SapVersionMajor = SboVersionMajor.GetSboMajorVersion(FeedbackDataCache.SapVersionRaw.GetValueOrDefault());
                FeedbackDataCache.CurrentRunningLanguage = this.Connection.DbCultureInfo.Name;

                // Runs after every cache field has been set, so the controller caches complete
                // data for this database.
                Controller.CacheData(sboCompanyDB);
            }
            catch (Exception exception)
            {
                // Any failure above is logged and swallowed, which can leave the cache partly
                // filled.
                s_log.Error(exception);
            }
        }

        /// <summary>
        /// Gets feedback data from database and sends them. Deletes each record after it is sent.
        /// </summary>
        public void SendFeedbackDataFromDatabaseAndDeleteRecords()
        {
            try
            {
                var allFeedbacks = new List<TordeniaFeedback>();

                // The null where-clause arguments load every stored feedback record into
                // allFeedbacks.
                this.GetBOsByWhereClause(s_log, null, null, 0, false, allFeedbacks, false);

                foreach (var feedback in allFeedbacks)
                {
                    // A record is deleted only after its data was sent. If a send throws, the loop
                    // stops and that record and every later one stay in the table for the next
                    // run.
                    Controller.SendData(feedback.XmlData);
                    this.DeleteBO(feedback);
                }
            }
            catch (Exception exception)
            {
                s_log.Error(exception);
            }
        }

        /// <summary>
        /// Gets the current feedback data and saves them to database, if enabled by the feedback configuration.
        /// </summary>
        /// <param name="lastStartupDurationSecs">Last duration after application startup</param>
        /// <param name="companyDb">Name of current DB</param>
        public void SaveFeedbackDataToDatabase(string lastStartupDurationSecs, string companyDb = null)
        {
            try
            {
                var configuration = new TordeniaFeedbackConfigurationProvider(Connection).GetFirstBO();

                // Nothing is saved when the program is disabled or when only errors are to be
                // sent. Both flags come from the first configuration record.
                if (!configuration.UsabilityImprovementProgram
                    || configuration.SendErrorsOnly)
                {
                    return;
                }

                var feedbackBo = GetNewBO();
                feedbackBo.XmlData = Controller.GetXmlFromCurrentFeedbackData(lastStartupDurationSecs, companyDb);
                AddBO(feedbackBo);

                // The controller's modules for this database are cleared only after the XML was
                // taken and the record added. A failure before that point keeps the modules.
                Controller.ClearModules(companyDb);
            }
            catch (Exception exception)
            {
                s_log.Error(exception);
            }
        }

        /// <summary>
        /// Adds process and machine figures to the given module. Each entry uses
        /// Operation.Overwrite.
        /// </summary>
        public void CollectGeneralSystemData(FeedbackModule generalModule)
        {
            // A pointer size of 8 bytes means a 64-bit process, and any other size is recorded as
            // 32.
            if (IntPtr.Size == 8)
            {
                ModuleEntry entry = new ModuleEntry("32/64 bit type application", 64, Operation.Overwrite);
                generalModule.AddEntry(entry);
            }
            else
            {
                ModuleEntry entry = new ModuleEntry("32/64 bit type application", 32, Operation.Overwrite);
                generalModule.AddEntry(entry);
            }

            // Passing true forces a collection before the managed heap is measured. For example,
            // 52428800 bytes gives 52428800 / 1024 / 1024 = 50 MB, rounded to two decimals.
            long bytes = System.GC.GetTotalMemory(true);
            ModuleEntry appMemoryUsedEntry = new ModuleEntry("Memory used by the app (MB)", Math.Round((bytes / 1024d) / 1024d, 2), Operation.Overwrite);
            generalModule.AddEntry(appMemoryUsedEntry);

            // Total physical memory in bytes is divided by 1024 cubed. For example, 17179869184
            // bytes gives 16 GB, rounded to two decimals.
            double installedMemory = Math.Round(Convert.ToDouble(new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory / Math.Pow(1024, 3)), 2);
            ModuleEntry ramInstalledEntry = new ModuleEntry("Memory size of the machine (GB)", installedMemory, Operation.Overwrite);
            generalModule.AddEntry(ramInstalledEntry);

            // The two start-up flags are read from StartUpValues for this connection and stored as
            // the strings "True" or "False" rather than as booleans.
            bool isBeansInstalled = DataObjects.StartUpValues.GetStartUpValues(Connection).IsBeasInstalled;
            ModuleEntry isBeasInstalledEntry = new ModuleEntry(
                "Is BEAS installed?",
                isBeansInstalled ? "True" : "False",
                Operation.Overwrite);
            generalModule.AddEntry(isBeasInstalledEntry);

            bool isBeasVersionSupported = DataObjects.StartUpValues.GetStartUpValues(Connection).IsBeasVersionSupportedByWMS;
            ModuleEntry isBeasVersionSupportedEntry = new ModuleEntry(
                "BEAS version supported by WMS?",
                isBeasVersionSupported ? "True" : "False",
                Operation.Overwrite);
            generalModule.AddEntry(isBeasVersionSupportedEntry);
        }
        #endregion
    }
}
