/*
 * Wraps SBO DI API calls and small value conversions as static helpers. The currency, date-format
 * and permission methods each get an SBObob bridge object from the connection's Company through
 * GetSBOBusinessObject. Each reads the first field of the returned Recordset and releases both COM
 * objects in a finally block. Permission checks all go through GetSystemPermission, which maps the
 * numeric result to SboPermission. The DI API log readers share three static path properties that
 * GetLastDIAPILogFile fills on first use, and GetLastDIAPILogFileMessage formats the first entry
 * of the latest matching log.
 */
using System;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using System.Data.Common;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Globalization;
using SAPbobsCOM;
using System.Xml;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// A helper with shortcut functions to the SBO;
    /// </summary>
    public class SboHelper : SboHelperBase
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The main UI window
        /// </summary>
        public static Object UiControl;

        /// <summary>
        /// This method handles all the reference types that are marked as nullable.
        /// Usefull for LINQ selects
        /// </summary>
        /// <param name="value">accecpt a referance type</param>
        /// <returns>a referance type that can be null</returns>
        public static DateTime? GetValueCanBeNull(DateTime value)
        {
            // A value counts as empty only when it equals the sentinel date exactly, time of day
            // included; the same day with a nonzero time is returned unchanged.
            DateTime emptyDate = new DateTime(1899, 12, 30);
            if (value.Equals(emptyDate))
                return null;
            return value;
        }

        /// <summary>
        /// This method handles all the reference types that are marked as nullable.
        /// Usefull for LINQ selects
        /// </summary>
        /// <param name="value">accecpt a referance type</param>
        /// <returns>a referance type that can be null</returns>
        public static int? GetValueCanBeNull(int value)
        {
            // Zero stands for "no value", so a real zero cannot be told apart from a missing one
            // and also becomes null.
            if (value == 0)
                return null;
            return value;
        }

        /// <summary>
        /// This method handles all the reference types that are marked as nullable.
        /// Usefull for LINQ selects
        /// </summary>
        /// <param name="value">accecpt a referance type</param>
        /// <returns>a referance type that can be null</returns>
        public static string GetValueCanBeNull(string value)
        {
            // Null and empty strings both become null; whitespace-only strings are returned
            // unchanged.
            if (!String.IsNullOrEmpty(value))
                return value;
            return null;
        }

        /// <summary>
        /// Converts the SBO implementation of Yes/No enum into a bool value. Helper function to give non-SBO
        /// processes the ability to use SBO BoYesNoEnum.
        /// </summary>
        /// <param name="yesNoEnum">value to convert (BoYesNoEnum_Yes or BoYesNoEnum_No)</param>
        /// <returns>true (yesNoEnum == BoYesNoEnum_Yes) else false (yesNoEnum == BoYesNoEnum_No)</returns>
        [System.CLSCompliant(false)]
        public static bool YesNoEnumToBooleanConvertor(BoYesNoEnum yesNoEnum)
        {
            // Any value other than tYES yields false, including numeric values outside the two
            // named members.
            return (yesNoEnum == BoYesNoEnum.tYES);
        }

        /// <summary>
        /// Converts a bool value into SBO implementation of Yes/No enum. Helper function to give non-SBO
        /// processes the ability to use SBO BoYesNoEnum.
        /// </summary>
        /// <param name="value">value to convert (true or false)</param>
        /// <returns>
        /// BoYesNoEnum.tYES (value = true)
        /// BoYesNoEnum.tNo (value = false)
        /// </returns>
        [System.CLSCompliant(false)]
        public static BoYesNoEnum BooleanToYesNoEnumConvertor(bool value)
        {
            return (value == false) ? BoYesNoEnum.tNO : BoYesNoEnum.tYES;
        }

        /// <summary>
        /// Creates an instance of an object used for communication with SBO - service
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="serviceType"></param>
        /// <returns>SBO - service instance</returns>
        internal static T GetSBOService<T>(SboConnection connection, SAPbobsCOM.ServiceTypes serviceType)
        {
            Validate.IsNotNull(connection, "SboConnection");
            // The cast to T is checked only at run time; if the returned service object does not
            // support T, an InvalidCastException is thrown.
            return (T)connection.Company.GetCompanyService().GetBusinessService(serviceType);
        }

        /// <summary>
        /// Same pattern as GetSBOService, but for DI API business objects; the helpers below get
        /// their SBObob bridge from here with BoObjectTypes.BoBridge.
        /// </summary>
        internal static T GetSBOBusinessObject<T>(SboConnection connection, SAPbobsCOM.BoObjectTypes objectType)
        {
            Validate.IsNotNull(connection, "SboConnection");
            return (T)connection.Company.GetBusinessObject(objectType);
        }

        /// <summary>
        /// Creates an instance of an object used for communication with SBO - service
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="serviceType"></param>
        /// <returns>SBO - service instance</returns>
        internal static T GetSBOCompanyService<T>(SboConnection connection, SAPbobsCOM.ServiceTypes serviceType)
        {
            Validate.IsNotNull(connection, "SboConnection");
            return (T)connection.Company.GetCompanyService().GetBusinessService(serviceType);
        }

        /// <summary>
        /// The date goes through SboHelperBase.ConvertDateToSboDate before it reaches the bridge,
        /// and the rate is read from the first field of the returned recordset.
        /// </summary>
        public static double GetCurrencyRate(string currency, System.DateTime date, SboConnection connection)
        {
            SAPbobsCOM.SBObob sboBob = null;
            SAPbobsCOM.Recordset rs = null;
            try
            {
                sboBob = GetSBOBusinessObject<SAPbobsCOM.SBObob>(connection, SAPbobsCOM.BoObjectTypes.BoBridge);
                rs = sboBob.GetCurrencyRate(currency, SboHelperBase.ConvertDateToSboDate(date));
                SAPbobsCOM.Field f = rs.Fields.Item(0);
                // Unboxing requires the field to hold a boxed double; a value of any other type
                // here throws InvalidCastException.
                return (double)f.Value;
            }
            finally
            {
                // Runs on success and on failure; if the bridge call throws, rs is still null, and
                // the null checks cover that case.
                if (sboBob != null)
                    Marshal.ReleaseComObject(sboBob);

                if (rs != null)
                    Marshal.ReleaseComObject(rs);
            }
        }

        public static System.DateTime ConvertStringToDate(string date, SboConnection connection)
        {
            SAPbobsCOM.SBObob sboBob = null;
            SAPbobsCOM.Recordset rs = null;
            try
            {
                sboBob = GetSBOBusinessObject<SAPbobsCOM.SBObob>(connection, SAPbobsCOM.BoObjectTypes.BoBridge);
                // The bridge object parses the string, not .NET culture settings.
                rs = sboBob.Format_StringToDate(date);
                SAPbobsCOM.Field field = rs.Fields.Item(0);
                DateTime dateValue = (DateTime)field.Value;
                return dateValue;
            }
            finally
            {
                if (sboBob != null)
                    Marshal.ReleaseComObject(sboBob);

                if (rs != null)
                    Marshal.ReleaseComObject(rs);
            }
        }

        /// <summary>
        /// Accepts exactly eight digits in year, month, day order and throws FormatException for
        /// any other layout; the null provider means the current culture is used.
        /// </summary>
        public static DateTime ConvertBoundEditTextValueToDate(string value)
        {
            return DateTime.ParseExact(value, "yyyyMMdd", null);
        }

        public static string ConvertDateToString(System.DateTime date, SboConnection connection)
        {
            SAPbobsCOM.SBObob sboBob = null;
            SAPbobsCOM.Recordset rs = null;
            try
            {
                sboBob = GetSBOBusinessObject<SAPbobsCOM.SBObob>(connection, SAPbobsCOM.BoObjectTypes.BoBridge);
                rs = sboBob.Format_DateToString(date);
                SAPbobsCOM.Field f = rs.Fields.Item(0);
                // Convert.ToString with the invariant culture turns a null field value into an
                // empty string.
                return Convert.ToString(f.Value, CultureInfo.InvariantCulture);
            }
            finally
            {
                if (sboBob != null)
                    Marshal.ReleaseComObject(sboBob);

                if (rs != null)
                    Marshal.ReleaseComObject(rs);
            }
        }

        public static string ConvertDateToBoundEditTextValue(DateTime date)
        {
            // Produces the same eight-digit layout that ConvertBoundEditTextValueToDate parses
            // back.
            return date.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Read access is granted for AllowAll and ReadOnly; every other SboPermission value,
        /// DenyWrite included, gives false.
        /// </summary>
        public static bool HasReadPermission(string permissionID, SboConnection connection)
        {
            SboPermission permission = SboHelper.GetSystemPermission(permissionID, connection);
            switch (permission)
            {
                case SboPermission.AllowAll:
                case SboPermission.ReadOnly:
                    return true;
            }
            return false;
        }

        public static bool HasWritePermission(string permissionID, SboConnection connection)
        {
            SboPermission permission = SboHelper.GetSystemPermission(permissionID, connection);
            // Only AllowAll counts as write access; ReadOnly and DenyWrite both return false.
            if (permission == SboPermission.AllowAll)
                return true;
            return false;
        }

        /// <summary>
        /// Looks up the permission for permissionID that belongs to the connection's SBO user, as
        /// given by SboUserName.
        /// </summary>
        public static SboPermission GetSystemPermission(string permissionID, SboConnection connection)
        {
            SAPbobsCOM.SBObob sboBob = null;
            SAPbobsCOM.Recordset rs = null;
            try
            {
                sboBob = GetSBOBusinessObject<SAPbobsCOM.SBObob>(connection, SAPbobsCOM.BoObjectTypes.BoBridge);
                rs = sboBob.GetSystemPermission(connection.SboUserName, permissionID);
                SAPbobsCOM.Field f = rs.Fields.Item(0);
                // For example, a result of 2 becomes ReadOnly, which HasReadPermission accepts and
                // HasWritePermission rejects; any unlisted value, such as 3, falls through to
                // DenyAll.
                switch (Convert.ToInt32(f.Value))
                {
                    case 1:
                        return SboPermission.AllowAll;
                    case 2:
                        return SboPermission.ReadOnly;
                    case 4:
                        return SboPermission.DenyRead;
                    case 6:
                        return SboPermission.DenyWrite;
                    default:
                        return SboPermission.DenyAll;
                }
            }
            finally
            {
                if (sboBob != null)
                    Marshal.ReleaseComObject(sboBob);

                if (rs != null)
                    Marshal.ReleaseComObject(rs);
            }
        }

        /// <summary>
        /// These are set only inside GetLastDIAPILogFile, on its first run or whenever one of the
        /// three is still null.
        /// </summary>
        public static string LocalAppDataSBO { get; private set; }
        public static string DIAPILogDir { get; private set; }
        public static string DIAPILogFileSearchPattern { get; private set; }

        public static XmlDocument GetLastDIAPILogFile()
        {
            try
            {
                // All three are rebuilt together if any one is missing, so they always describe
                // the same location and pattern.
                if(LocalAppDataSBO == null ||
                   DIAPILogDir == null ||
                   DIAPILogFileSearchPattern == null)
                {
                    LocalAppDataSBO = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"SAP\SAP Business One");
                    DIAPILogDir = System.IO.Path.Combine(LocalAppDataSBO, @"Log\DIAPI");
                    // The pattern limits the search to logs named after the executing assembly's
                    // file name and the current process id, so logs written by other processes are
                    // not matched.
                    DIAPILogFileSearchPattern = System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + "DILoggerPid" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_*.txt";
                }
                // A missing log directory throws here and ends in the catch, which returns null.
                string[] logFiles = System.IO.Directory.GetFiles(DIAPILogDir, DIAPILogFileSearchPattern);
                if (logFiles.Length == 0)
                {
                    return null;
                }
                // After the sort, the file whose name sorts last is treated as the latest log.
                Array.Sort(logFiles);
                XmlDocument logFileContents = new XmlDocument();
                // With no resolver set, loading does not fetch external resources that the file
                // refers to.
                logFileContents.XmlResolver = null;
                logFileContents.Load(logFiles[logFiles.Length - 1]);
                return logFileContents;
            }
            catch (Exception e)
            {
                // Any failure, such as an unreadable or malformed file, is only logged at debug
                // level, and the method then returns null.
                s_log.DebugFormat("Exception: {0}", e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Returns an empty builder when there is no log file, no LogMessage element, or a failure
        /// before anything was appended.
        /// </summary>
        public static StringBuilder GetLastDIAPILogFileMessage()
        {
            StringBuilder msg = new StringBuilder();
            try
            {
                XmlDocument logFileXml = SboHelper.GetLastDIAPILogFile();
                if (logFileXml != null)
                {
                    XmlNodeList logMessages = logFileXml.GetElementsByTagName("LogMessage");
                    if (logMessages.Count > 0)
                    {
                        // Only the first LogMessage element in document order is reported.
                        XmlAttributeCollection attrLogMessage = logMessages[0].Attributes;
                        msg.AppendFormat("[{0}] {1} {2}", attrLogMessage["TimeStamp"], attrLogMessage["Component"], attrLogMessage["Severity"]);
                        // Iterating as XmlElement throws if a child node is text or a comment; the
                        // catch then returns whatever was appended up to that point.
                        foreach (XmlElement element in logMessages[0])
                        {
                            if (string.Compare(element.LocalName, "Operation", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                msg.AppendFormat(" Method '{0}'", attrLogMessage["Method"]);
                                // This loop walks the children of the LogMessage rather than those
                                // of the Operation element, so each Output child is appended once
                                // for every Operation child found.
                                foreach (XmlElement output in logMessages[0])
                                {
                                    if (string.Compare(output.LocalName, "Output", StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        msg.AppendFormat(" : {0}", output.InnerText);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged at debug level only, and the caller still gets the partial
                // message.
                s_log.DebugFormat("Exception: {0}", e.ToString());
            }
            return msg;
        }
    }
}
