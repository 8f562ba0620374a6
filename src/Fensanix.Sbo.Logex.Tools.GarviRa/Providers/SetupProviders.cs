/*
 * Holds the file and config-file operations that setup providers share, plus a registry lookup of
 * a service's executable path. InstallFiles mirrors a component's source tree into the install
 * directory. It keeps existing .config files, redirects their default log4net destinations, and
 * expands each fileList.txt into copies from an InstallerCache folder next to the source.
 * RemoveFiles deletes what was copied except .config files and named files to keep.
 * UpdateConnectionStrings builds connection strings for the component's environment from the
 * general configuration, writes them into every .config under the install directory, and locks
 * entries it does not supply. These members read Configuration, so it must be set before they run;
 * subclasses provide their task list through GetSetupTasks.
 */
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Foundation.Data.Sbo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    public abstract class BaseSetupProvider
    {
        /// <summary>
        /// Logger shared by this class and its subclasses, named after BaseSetupProvider; used for
        /// debug logging of exceptions that are swallowed.
        /// </summary>
        internal static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public abstract IList<SetupTaskProvider> GetSetupTasks();


        public ComponentManager Manager { get; set; }
        public FensanixComponentConfiguration Configuration { get; set; }


        public void InstallFiles(string sourceDirectory, string targetDirectory)
        {
            // The cache folder is a sibling of the source folder: for source D:\pkg\Comp it is
            // D:\pkg\InstallerCache.
            var installerCacheDir_Path = Path.Combine(new DirectoryInfo(sourceDirectory).Parent.FullName, "InstallerCache");


            string[] files;
            string[] directories;
            Directory.CreateDirectory(targetDirectory);
            files = Directory.GetFiles(sourceDirectory, "*");
            for (int iterIdx = 0; iterIdx < files.Length; iterIdx++)
            {
                string sourceFile = files[iterIdx];
                string targetFile = Path.Combine(targetDirectory, Path.GetFileName(sourceFile));

                // At the top level, an existing target .config is kept and only its log4net file
                // path is updated. fileList.txt is never copied but drives copies from the cache,
                // and every other file overwrites its target.
                if (sourceFile.EndsWith(".config") && File.Exists(targetFile))
                { // dont override config file
                    UpdateLogDestinationToProgramDataDir(targetFile);
                } else if (!sourceFile.EndsWith("fileList.txt"))
                {
                    File.Copy(sourceFile, targetFile, true);
                }

                if (sourceFile.EndsWith("fileList.txt"))
                {
                    ProcessFilesFromCache(installerCacheDir_Path, targetDirectory, sourceFile);
                }

            }
            // Nested folders at any depth are recreated under the target.
            directories = Directory.GetDirectories(sourceDirectory, "*", SearchOption.AllDirectories);
            for (int iterIdx = 0; iterIdx < directories.Length; iterIdx++)
            {
                string sourceDir = directories[iterIdx];
                // The relative path is the part after the source folder and its separator:
                // D:\pkg\Comp\bin\x gives bin\x.
                string path = sourceDir.Substring(sourceDirectory.Length + 1);
                string targetDir = Path.Combine(targetDirectory, path);
                Directory.CreateDirectory(targetDir);
                files = Directory.GetFiles(sourceDir, "*");
                for (int iterFileIdx = 0; iterFileIdx < files.Length; iterFileIdx++)
                {
                    var sourceFile = files[iterFileIdx];
                    var targetFile = Path.Combine(targetDir, Path.GetFileName(sourceFile));
                    // In subfolders an existing .config is skipped entirely, without the log4net
                    // update done at the top level.
                    if (sourceFile.EndsWith(".config") && File.Exists(targetFile))
                    { // dont override config file
                        continue;
                    }
                    if (!sourceFile.EndsWith("fileList.txt"))
                    {
                        File.Copy(sourceFile, targetFile, true);
                    }
                    if (sourceFile.EndsWith("fileList.txt"))
                    {
                        ProcessFilesFromCache(installerCacheDir_Path, targetDir, sourceFile);
                    }
                }

            }
        }
        /// <summary>
        /// copy all files from cache from w/e reason.
        /// </summary>
        private void ProcessFilesFromCache(string cacheDir, string targetDirectory, string cacheListfile)
        {
            // Each line is a path relative to the cache folder and is reused unchanged under the
            // target folder. Existing targets are overwritten, and no folders are created here, so
            // a line whose target folder is missing makes File.Copy throw.
            var filesInCache = File.ReadAllLines(cacheListfile);
            foreach (var fileFromCache_Arg_in in filesInCache)
            {
                var fileFromCache_Path = Path.Combine(cacheDir, fileFromCache_Arg_in);
                var destionationFile_Path = Path.Combine(targetDirectory, fileFromCache_Arg_in);
                File.Copy(fileFromCache_Path, destionationFile_Path, true);

            }
        }
        /// <summary>
        /// Points the log4net file destination to the ProgramData directory when it still uses a default location.
        /// </summary>
        private void UpdateLogDestinationToProgramDataDir(string configFilePath)
        {
            XmlDocument xmlConfig = new XmlDocument();
            xmlConfig.Load(configFilePath);
            // Only the first file element of a RollingFileAppender is examined; without one the
            // document is neither changed nor saved.
            var log4NETNode = xmlConfig.SelectSingleNode("configuration/log4net/appender[@type='log4net.Appender.RollingFileAppender']/file");
            if (log4NETNode != null)
            {
                // Exact file values that count as defaults and get moved.
                var excludePathArg = new[]
                                                               {
                                                              @"Log\Fensanix.Licensing.Manager.log",
                                                              @".\Log\AddOnLoader.${USERDOMAIN}.${USERNAME}.${SESSIONNAME}.txt",
                                                                @".\Log\AddOnMaster.${USERDOMAIN}.${USERNAME}.${SESSIONNAME}.txt",
                                                                @"${TMP}\Fensanix\Log\Log_WARN.txt"
                };
                var excludeBaseDir = @"C:\Fensanix\Log";
                var sourcePath = @"${ProgramData}\Elderix IT\WMS";
                // Only the file name survives into the new path: a value C:\A\B\x.log splits into
                // directory C:\A\B and file name x.log.
                var pathValue = log4NETNode.Attributes["value"].Value;
                string fileName = Path.GetFileName(pathValue);
                string directoryName = Path.GetDirectoryName(pathValue);

                // if in default log destination .. move log4net file to programdata diree
                if (excludeBaseDir.Equals(directoryName) || excludePathArg.Contains(pathValue))
                {
                    // Comparisons are exact, case included: a value whose directory equals
                    // excludeBaseDir, or one of the listed defaults, is replaced by sourcePath
                    // joined with its file name.
                    log4NETNode.Attributes["value"].Value = Path.Combine(sourcePath, fileName);
                }

                // Saved whenever the file element exists, even if the value was left unchanged.
                xmlConfig.Save(configFilePath);
            }
        }

        /// <summary>
        /// Deletes files at any depth except .config files and names in filesToKeep (compared by
        /// file name, case-insensitive; null keeps none), then tries to remove the emptied folders;
        /// targetDirectory itself stays.
        /// </summary>
        public void RemoveFiles(string targetDirectory, params string[] filesToKeep)
        {
            try
            {
                string[] files = Directory.GetFiles(targetDirectory, "*", SearchOption.AllDirectories);
                foreach (string file in files)
                {
                    if (file.EndsWith(".config"))
                        continue;
                    if (filesToKeep != null && filesToKeep.Contains(Path.GetFileName(file), StringComparer.InvariantCultureIgnoreCase))
                        continue;
                    File.Delete(file);
                }

                string[] directories = Directory.GetDirectories(targetDirectory, "*", SearchOption.AllDirectories);
                // Folders are tried in reverse listing order so nested ones are attempted before
                // their parents; the non-recursive delete fails on any folder that still holds
                // kept files, and those failures are only logged.
                for (int ii = directories.Length - 1; ii >= 0; ii--)
                {
                    try
                    {
                        Directory.Delete(directories[ii], false);
                    }
                    catch (Exception exception)
                    {
                        s_log.DebugFormat("Exception: {0}", exception.ToString());
                    }
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // A missing target directory is logged, and nothing is deleted.
                s_log.DebugFormat("Exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Hook called for each config file after connection strings are applied; it may edit the
        /// document and set save to force or cancel writing.
        /// </summary>
        protected delegate void ConfigFileBeforeSaveDelegate(string configFilePath, XmlDocument xmlDoc, ref bool save);

        /// <summary>
        /// A null singleConnectionAlias writes every connection of the component's environment
        /// under its own alias; a non-empty alias writes only that connection, under the fixed name
        /// SboConnectionString.
        /// </summary>
        protected void UpdateConnectionStrings(string singleConnectionAlias, bool includeDirectConnectionInfo, ConfigFileBeforeSaveDelegate beforeSave)
        {
            GeneralConfiguration general = Configuration.Parent.Parent.GeneralConfiguration;
            var sboConnectionStrings = new TordeniaDictionary<string, SboConnectionString>();
            foreach (SboConnectionConfiguration sboConnectionConfiguration in general.SboConnectionConfigurations)
            {
                if (sboConnectionConfiguration.Environment != Configuration.Environment)
                    continue;
                if ((singleConnectionAlias != null) && (sboConnectionConfiguration.Alias != singleConnectionAlias))
                    continue;
                // Server-level values come from the general configuration and company values from
                // each connection; an empty DbCultureInfo falls back to en-US.
                var sboConnectionString = new SboConnectionString
                {
                    LicenseServer = general.SAPLicenseServerAddress,
                    Server = general.DatabaseServer,
                    ServerType = general.SAPDbServerType,
                    CompanyDB = sboConnectionConfiguration.CompanyDb,
                    UserName = sboConnectionConfiguration.SAPUserName,
                    Password = sboConnectionConfiguration.SAPPassword,
                    DbCultureInfo = new System.Globalization.CultureInfo(string.IsNullOrEmpty(general.DbCultureInfo) ? "en-US" : general.DbCultureInfo)
                };
                // With direct info, an empty database user name selects trusted authentication,
                // and otherwise the database credentials are stored; without it, trusted mode is
                // turned off and no database credentials are set.
                if (includeDirectConnectionInfo)
                {
                    if (string.IsNullOrEmpty(general.DbUserName))
                    {
                        sboConnectionString.UseTrusted = true;
                    }
                    else
                    {
                        sboConnectionString.UseTrusted = false;
                        sboConnectionString.DbUserName = general.DbUserName;
                        sboConnectionString.DbPassword = general.DbPassword;
                    }
                }
                else
                {
                    sboConnectionString.UseTrusted = false;
                }
                sboConnectionStrings.Add(string.IsNullOrEmpty(singleConnectionAlias) ? sboConnectionConfiguration.Alias : "SboConnectionString", sboConnectionString);
            }

            // Every .config at any depth under the install directory is processed, not only the
            // component's main one.
            string[] configFiles = Directory.GetFiles(Configuration.InstallDirectory, "*.config", SearchOption.AllDirectories);
            foreach (string configFile in configFiles)
            {
                // Each file gets a fresh copy, because matched entries are removed from it and the
                // rest are appended.
                var cs = new TordeniaDictionary<string, SboConnectionString>(sboConnectionStrings);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(configFile);
                bool save = false;
                XmlNode connectionStringsSectionNode = xmlDoc.SelectSingleNode("configuration/connectionStrings");
                if (connectionStringsSectionNode != null)
                {
                    foreach (XmlNode addNode in connectionStringsSectionNode.SelectNodes("add"))
                    {
                        string key = addNode.Attributes["name"].Value;
                        SboConnectionString sboConnectionString;
                        // Example: with strings A and B and a file holding entries A and Other,
                        // A's connectionString is replaced and unlocked, Other gets
                        // lockItem="true", and B is appended as a new add element.
                        if (cs.TryGetValue(key, out sboConnectionString))
                        {
                            cs.Remove(key);
                            addNode.Attributes["connectionString"].Value = sboConnectionString.ToString(true, true);
                            addNode.Attributes.RemoveNamedItem("lockItem");
                        }
                        else
                        {
                            if (addNode.Attributes["lockItem"] == null)
                                addNode.Attributes.Append(xmlDoc.CreateAttribute("lockItem")).Value = "true";
                            else
                                addNode.Attributes["lockItem"].Value = "true";
                        }
                    }
                    foreach (KeyValuePair<string, SboConnectionString> cs_one in cs)
                    {
                        XmlNode addNode = xmlDoc.CreateElement("add");
                        addNode.Attributes.Append(xmlDoc.CreateAttribute("name")).Value = cs_one.Key;
                        addNode.Attributes.Append(xmlDoc.CreateAttribute("connectionString")).Value = cs_one.Value.ToString(true, true);
                        connectionStringsSectionNode.AppendChild(addNode);
                    }
                    // Any file with a connectionStrings section is saved; files without one are
                    // saved only if beforeSave sets save.
                    save = true;
                }
                if (beforeSave != null)
                {
                    beforeSave(configFile, xmlDoc, ref save);
                }
                if (save)
                {
                    xmlDoc.Save(configFile);
                }
            }
        }

        /// <summary>
        /// Appends an appSettings entry with the given key and value.
        /// </summary>
        protected static void AddNode(GeneralConfiguration generalConfig, XmlDocument xmlDoc, XmlNode csNode, string nodeName, string nodeValue)
        {
            // The key is not checked against existing entries, so repeated calls append duplicates
            // at the end of csNode.
            var addNode = xmlDoc.CreateElement("add");

            addNode.Attributes.Append(xmlDoc.CreateAttribute("key")).Value = nodeName;
            addNode.Attributes.Append(xmlDoc.CreateAttribute("value")).Value = nodeValue;

            csNode.AppendChild(addNode);
        }

        /// <summary>
        /// Sets the value of an existing appSettings entry, adding the value attribute if it is missing.
        /// </summary>
        protected static void UpdateNode(GeneralConfiguration generalConfig, XmlDocument xmlDoc, XmlNode addNode, string nodeValue)
        {
            // The node is changed in place, and the document is not saved here.
            if (addNode.Attributes["value"] == null)
                addNode.Attributes.Append(xmlDoc.CreateAttribute("value")).Value = nodeValue;
            else
                addNode.Attributes["value"].Value = nodeValue;
        }
    }

    public static class ExtendedServiceController
    {
        /// <summary>
        /// Reads the service's entry under HKLM; both the key and its ImagePath value must exist,
        /// or the call throws.
        /// </summary>
        public static string GetImagePath(this ServiceController ctrl)
        {
            string keyPath = @"SYSTEM\CurrentControlSet\Services\" + ctrl.ServiceName;
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(keyPath);
            string imagePath = regKey.GetValue("ImagePath").ToString();
            regKey.Close();
            // may contain environment variables
            return Environment.ExpandEnvironmentVariables(imagePath);
        }
    }
}
