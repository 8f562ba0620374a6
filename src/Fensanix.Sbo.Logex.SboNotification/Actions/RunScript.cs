using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using System.Text;
using System.Xml.Linq;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    /// <summary>
    /// Notification action that invokes a script file running the script and parsinhg the object type, action type and key columns and values of the notification message that was sent to the SBO notification engine.
    /// Usage: Use it to post process the document changes in SAP B1.
    /// </summary>
    /// <example>
    /// <ident>
    /// <ObjectType>*</ObjectType>
    /// <TransactionType>*</TransactionType>
    /// </ident>
    /// <parameters>
    /// <parameter>
    /// <name>robotPath</name>
    /// <value>D:\SBORobot.bat</value>
    /// </parameter>
    /// <parameter>
    /// <name>switchName</name>
    /// <value>ObjectType:Action:Key:Column</value>
    /// </parameter>
    /// <parameter>
    /// <name>switchValue</name>
    /// <value>ObjectType Action Key Column</value>
    /// </parameter>
    /// </parameters>
    /// <!--in case of SBORobot.bat as robotPath, switchName and switchValue are mapped to the following command-->
    /// robot.exe => msg.KeyColumns[0].KeyValue, msg.KeyColumns[0].KeyName, action.ObjectType, msg.TransactionType 
    /// </example>
    internal class RunScript : INotificationAction
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts the configured script with the message details as switches. The script runs only
        /// when both the script file and its .config file exist and the config holds a connection
        /// string for the same CompanyDB.
        /// </summary>
        public void Execute(NotificationAction action, Foundation.SboNotification.Messages.QueueMessage msg, string connStrSbo)
        {
            var robotPathValue = action.GetParameterValue("robotPath");
            if (File.Exists(robotPathValue))
            {
                var switchesBuilder = new StringBuilder();
                switchesBuilder.Append("/t:csscript ");
                // Parameters are read by position, not by name. Index 1 must be switchName and
                // index 2 must be switchValue, and at least one key column must be present.
                switchesBuilder.Append("/a1:" + action.Parameters[1].Value + " ");
                // Tokens are replaced in the order Key, Column, ObjectType and then Action. Each
                // token with a trailing space becomes its value plus "|". "Action" has no trailing
                // space, so every occurrence of it is replaced, even inside a value inserted
                // earlier.
                var switchesValue = action.Parameters[2].Value.Replace("Key ", QuoteArgument(msg.KeyColumns[0].KeyValue) + "|").Replace("Column ", QuoteArgument(msg.KeyColumns[0].KeyName) + "|").Replace("ObjectType ", action.ObjectType + "|").Replace("Action", QuoteArgument(msg.TransactionType) + " ");
                switchesBuilder.Append("/a2:" + switchesValue + " ");
                var robotConfigFilePath = robotPathValue + ".config";
                var connectionStringValue = "";
                if (File.Exists(robotConfigFilePath))
                {
                    XDocument robotConfigFileMap = XDocument.Load(robotConfigFilePath);
                    var connectionStrings = robotConfigFileMap
                        .Descendants("add")
                        .Where(x => x.Attribute("connectionString") != null)
                        .Select(x => x.Attribute("connectionString").Value)
                        .Select(cs => GetCompanyDBValue(cs))
                        .ToList();

                    string actionStrSboCompanyDBValue = GetCompanyDBValue(connStrSbo);

                    // If several entries match the CompanyDB, the last match is used.
                    foreach (var connectionStringName in connectionStrings)
                    {
                        if (connectionStringName == actionStrSboCompanyDBValue)
                        {
                            connectionStringValue = GetConnectionStringNameByCompanyDB(robotConfigFileMap, connectionStringName);
                        }
                    }
                }
                else
                {
                    s_log.Error("The robot config file does not exist");
                }

                // An empty value means the config file is missing or has no entry for this
                // company. In that case the script is not started.
                if (!string.IsNullOrEmpty(connectionStringValue))
                {
                    switchesBuilder.Append("/cs:" + connectionStringValue);
                    // The process is started without a shell or window, and this method does not
                    // wait for it to finish.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = robotPathValue,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        Arguments = switchesBuilder.ToString(),
                        UseShellExecute = false
                    });
                }
                else
                {
                    s_log.Error("The robot config file does not contains the requested connectionstring, see: " + robotConfigFilePath);
                }
            }
            else
            {
                s_log.Error("Cannot start the robot, the requested app does not exists on path: " + robotPathValue);
            }
        }

        /// <summary>
        /// Escapes the value so it reaches the process as a single argument. Backslashes before a
        /// quote or before the closing quote are doubled. For example, a\"b becomes "a\\\"b".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                quoted.Append(c);
            }
            // Trailing backslashes are doubled so they do not escape the closing quote.
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        /// <summary>
        /// Returns the first CompanyDB value, or null when there is none. A null connection string
        /// throws. The match is case-sensitive and does not trim spaces.
        /// </summary>
        private static string GetCompanyDBValue(string connectionString)
        {
            string[] connectionParams = connectionString.Split(';');
            foreach (var param in connectionParams)
            {
                if (param.StartsWith("CompanyDB="))
                {
                    // Extract the CompanyDB Value
                    return param.Substring("CompanyDB=".Length);
                }
            }
            return null;
        }

        /// <summary>
        /// The first entry whose CompanyDB value equals the given value is used, and only entries
        /// under connectionStrings are searched. The comparison is exact, so a name that another
        /// name starts with does not match the other entry.
        /// </summary>
        private static string GetConnectionStringNameByCompanyDB(XDocument configFile, string companyDBValue)
        {
            // Find the <add> element within the <connectionStrings> that has the specified CompanyDB value
            XElement connectionStringElement = configFile
                .Descendants("connectionStrings").Descendants("add")
                .FirstOrDefault(e => e.Attribute("connectionString") != null && GetCompanyDBValue(e.Attribute("connectionString").Value) == companyDBValue);

            // Return the value of the "name" attribute if the <add> element is found
            return connectionStringElement?.Attribute("name")?.Value;
        }
    }
}
