/*
 * Compiles a C# script file at run time and runs it against the configured SAP Business One
 * database. The constructor keeps the connection string in two forms. The raw form opens an
 * SboConnection whose signed-in user name is copied into the shared static SboHelper.SboUsername.
 * The parsed form is written into the script's CONNECTION_STRING field before the script's Main is
 * called by reflection. Failures in either step are logged and not rethrown.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;


using Fensanix.Sbo.Logex.Data.Providers;
using System.IO;

namespace Fensanix.Sbo.Logex.Tools.Robot {
    public class CSScriptRobot {
        private string m_connectionString;
        /// <summary>
        /// Parsed form; its ToString(true, false) output is the value the script receives.
        /// </summary>
        private SboConnectionString m_connectionStringObject;
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        public CSScriptRobot(string connectionString) {
            m_connectionString = connectionString;
            m_connectionStringObject = SboConnectionString.ParseStringToObject(connectionString, true);
        }

        /// <summary>
        /// Opens a connection only to copy its SboUserName into the static SboHelper.SboUsername,
        /// and the using block closes it again. Any failure is logged and swallowed, which leaves
        /// the previous static value in place.
        /// </summary>
        public void SetSboUsername() {
            try {
                using (SboConnection sboConnection = GetOpenSboConnection()) {
                    SboHelper.SboUsername = sboConnection.SboUserName;
                }
            }
            catch (Exception exc) {
                s_log.Error("Error setting SboUsername", exc);
            }
        }

        /// <summary>
        /// The caller owns the returned open connection and must dispose it.
        /// </summary>
        private SboConnection GetOpenSboConnection() {
            SboConnection sboConnection = new SboConnection(m_connectionString);
            sboConnection.Open();
            return sboConnection;
        }

        public void PerformCSScript(string filePath, string arg) {
            // Runs before the script so SboHelper.SboUsername is set. A failure here is only
            // logged, and the script still runs.
            SetSboUsername();
            try {
                s_log.DebugFormat("Executing script '{0}'", Path.GetFileName(filePath));
                string fileContent = File.ReadAllText(filePath);
                System.Reflection.Assembly scriptAssy = TordeniaGeneralProvider.CompileCode(filePath, fileContent);
                Type program = null;
                // The first type whose simple name is Program is used, whatever its namespace, and
                // all other types are ignored.
                foreach (Type t in scriptAssy.GetTypes()) {
                    if (t.Name == "Program") {
                        program = t;
                        break;
                    }
                }
                if (program != null) {
                    // Both public and non-public static fields are accepted, but the field must
                    // take a string value.
                    FieldInfo field = program.GetField("CONNECTION_STRING", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                    if (field != null) {
                        // update connection string
                        field.SetValue(null, m_connectionStringObject.ToString(true, false));
                        MethodInfo method = program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                        if (method != null) {
                            s_log.Debug("Start executing...");
                            // Main gets exactly one string[] argument, so the script's Main must
                            // take a single string array. That array is empty when arg is null or
                            // empty, and holds one element otherwise. Exceptions thrown inside the
                            // script come wrapped in a TargetInvocationException and reach the
                            // catch below.
                            method.Invoke(null, new object[] { string.IsNullOrEmpty(arg) ? new string[] { } : new string[] { arg } });
                        }
                        else {
                            s_log.Warn("'static void Main' not found, script skipped");
                        }
                    }
                    else {
                        s_log.Warn("'static string CONNECTION_STRING' not found, script skipped");
                    }
                }
                else {
                    s_log.Warn("'class Program' not found, script skipped");
                }
            }
            catch (Exception exc) {
                s_log.Error("Error performing CS script", exc);
            }
        }
    }
}
