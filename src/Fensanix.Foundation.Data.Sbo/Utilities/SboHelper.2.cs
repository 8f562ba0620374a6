using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public static class SboHelper
    {
        /// <summary>
        /// this variable is the main form of the application
        /// </summary>
        public static object UiControl;

        #region DateTime conversion

        /// <summary>
        /// Converts SBO time to time.
        /// </summary>
        /// <param name="hour">The hour.</param>
        /// <param name="minute">The minute.</param>
        /// <returns>Integer representing time</returns>
        public static int ConvertTimeToSboTime(int hour, int minute)
        {
            // SBO time is HHMM as an integer, e.g. 14:05 becomes 1405. Seconds are dropped.
            return hour * 100 + minute;
        }

        /// <summary>
        /// Converts time to SBO time.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>Integer representing time</returns>
        public static int ConvertTimeToSboTime(this DateTime time)
        {
            return ConvertTimeToSboTime(time.Hour, time.Minute);
        }

        /// <summary>
        /// Converts the date to SBO date.
        /// </summary>
        /// <param name="dt">The date.</param>
        /// <returns>DateTime converted to SBO date</returns>
        public static DateTime ConvertDateToSboDate(this DateTime dt)
        {
            // Strips the time part. Kind is reset to Unspecified.
            return new DateTime(dt.Year, dt.Month, dt.Day);
        }

        /// <summary>
        /// Gets the date time with SBO time.
        /// </summary>
        /// <param name="dt">The date and time.</param>
        /// <param name="sboTime">The SBO time.</param>
        /// <returns>DateTime object</returns>
        public static DateTime GetDateTimeWithSboTime(this DateTime dt, int sboTime)
        {
            // Reverses HHMM, e.g. 1405 gives 14:05:00. A value like 2460 makes the DateTime
            // constructor throw.
            return new DateTime(dt.Year, dt.Month, dt.Day, sboTime / 100, sboTime % 100, 0);
        }

        /// <summary>
        /// Gets the date time with SBO date.
        /// </summary>
        /// <param name="dt">The date with time.</param>
        /// <param name="sboDate">The SBO date.</param>
        /// <returns>DateTime object where teh date part is replaced by the sboDate and the time part is taken from the dt param</returns>
        public static DateTime GetDateTimeWithSboDate(this DateTime dt, DateTime sboDate)
        {
            // Milliseconds from dt are not kept.
            return new DateTime(sboDate.Year, sboDate.Month, sboDate.Day, dt.Hour, dt.Minute, dt.Second);
        }

        #endregion

        #region Value Converting

        /// <summary>
        /// Gets the value which can be null.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Nullable date time</returns>
        public static DateTime? GetValueCanBeNull(DateTime value)
        {
            // The DI API returns 1899-12-30 for an empty date. That exact value, with no time
            // part, maps to null.
            DateTime minDate = new DateTime(1899, 12, 30); // Minimum SAP's date format

            if (value.Equals(minDate))
                return null;
            else
                return value;
        }

        /// <summary>
        /// Gets the value which can be null.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static int? GetValueCanBeNull(int value)
        {
            // Zero is treated as "no value", so a genuine 0 cannot be told apart from missing.
            if (value == 0)
                return null;
            else
                return value;
        }

        /// <summary>
        /// Gets the value which can be null.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetValueCanBeNull(string value)
        {
            if (String.IsNullOrEmpty(value))
                return null;
            else
                return value;
        }

        /// <summary>
        /// Yeses the no enum to boolean convertor.
        /// </summary>
        /// <param name="yesNoEnum">The yesno enum value</param>
        /// <returns>if yesNoEnum is equal to Yes then true is returned, false otherwise</returns>
        [System.CLSCompliant(false)]
        public static bool YesNoEnumToBooleanConvertor(BoYesNoEnum yesNoEnum)
        {
            return (yesNoEnum == BoYesNoEnum.tYES);
        }

        /// <summary>
        /// Booleans to yes no enum convertor.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <returns>
        ///   <c>BoYesNoEnum.tYES</c> if value is true, otherwise returns <c>BoYesNoEnum.tNO</c>
        /// </returns>
        [System.CLSCompliant(false)]
        public static BoYesNoEnum BooleanToYesNoEnumConvertor(bool value)
        {
            return value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
        }
        #endregion

        /// <summary>
        /// Gets the SBO service.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>  
        /// Implementation of an object that supports the SBO service
        /// </returns>
        static internal T GetSBOService<T>(SboConnection connection, ServiceTypes serviceType)
        {
            Validate.IsNotNull(connection, "SboConnection");

            // Identical to GetSBOCompanyService; both resolve through the company service. The
            // cast throws InvalidCastException if T does not match the returned service.
            return (T)connection.Company.GetCompanyService().GetBusinessService(serviceType);
        }

        /// <summary>
        /// Gets the SBO business object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>
        /// Implementation of an object that supports the SBO Business Objcet.
        /// </returns>
        static internal T GetSBOBusinessObject<T>(SboConnection connection, BoObjectTypes objectType)
        {
            Validate.IsNotNull(connection, "SboConnection");

            return (T)connection.Company.GetBusinessObject(objectType);
        }

        /// <summary>
        /// Gets the SBO company service.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>
        /// Implementation of an object that supports the SBO Company service.
        /// </returns>
        static internal T GetSBOCompanyService<T>(SboConnection connection, ServiceTypes serviceType)
        {
            Validate.IsNotNull(connection, "SboConnection");

            return (T)connection.Company.GetCompanyService().GetBusinessService(serviceType);
        }

        /// <summary>
        /// Gets the currency rate.
        /// </summary>
        /// <param name="currency"></param>
        /// <param name="date"></param>
        /// <returns>double</returns>
        public static double GetCurrencyRate(string currency, DateTime date, SboConnection connection)
        {
            // Every COM object obtained is released in finally so the DI API does not keep them
            // alive until GC. Release is guarded because either call may fail first.
            SBObob boBObj = null;
            Recordset boRecordSet = null;

            try
            {
                boBObj = GetSBOBusinessObject<SBObob>(connection, BoObjectTypes.oBridge);
                boRecordSet = boBObj.GetCurrencyRate(currency, ConvertDateToSboDate(date));

                // The rate is the first field of the returned recordset. A non-double value throws
                // on the cast.
                return (double)boRecordSet.Fields.Item(0).Value;
            }
            finally
            {
                if (boBObj != null)
                {
                    Marshal.ReleaseComObject(boBObj);
                }

                if (boRecordSet != null)
                {
                    Marshal.ReleaseComObject(boRecordSet);
                }
            }
        }

        /// <summary>
        /// Converts string to date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns>DateTime</returns>
        public static DateTime ConvertStringToDate(string date, SboConnection connection)
        {
            SBObob boBObj = null;
            Recordset boRecordSet = null;

            try
            {
                boBObj = GetSBOBusinessObject<SBObob>(connection, BoObjectTypes.oBridge);
                boRecordSet = boBObj.Format_StringToDate(date);
                // The return value is the date converted by the DI API.
                DateTime tempDate = (DateTime)boRecordSet.Fields.Item(0).Value;

                return tempDate;
            }
            finally
            {
                if (boBObj != null)
                {
                    Marshal.ReleaseComObject(boBObj);
                }

                if (boRecordSet != null)
                {
                    Marshal.ReleaseComObject(boRecordSet);
                }
            }
        }

        /// <summary>
        /// Converts the BoundEditText's Value to a date.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>DateTime</returns>
        public static DateTime ConvertBoundEditTextValueToDate(this string value)
        {
            // Edit text values bound to date fields use the yyyyMMdd form, e.g. "20240131".
            // ParseExact with a null provider uses the current culture.
            return DateTime.ParseExact(value, "yyyyMMdd", null);
        }

        /// <summary>
        /// Converts date to string.
        /// </summary>
        /// <param name="date"></param>
        /// <returns>string</returns>
        public static string ConvertDateToString(DateTime date, SboConnection connection)
        {
            SBObob boBObj = null;
            Recordset boRecordSet = null;

            try
            {
                boBObj = GetSBOBusinessObject<SBObob>(connection, BoObjectTypes.oBridge);
                boRecordSet = boBObj.Format_DateToString(date);

                // The string format comes from the DI API company settings, not from .NET culture.
                return Convert.ToString(boRecordSet.Fields.Item(0).Value, CultureInfo.InvariantCulture);
            }
            finally
            {
                if (boBObj != null)
                {
                    Marshal.ReleaseComObject(boBObj);
                }

                if (boRecordSet != null)
                {
                    Marshal.ReleaseComObject(boRecordSet);
                }
            }
        }

        /// <summary>
        /// Converts date to BoundEditText's value.
        /// </summary>
        /// <param name="date"></param>
        /// <returns>string</returns>
        public static string ConvertDateToBoundEditTextValue(DateTime date)
        {
            return date.ToString("yyyyMMdd");
        }

        #region ObjectType
        /// <summary>
        /// Checks whether given object types are the same.
        /// </summary>
        /// <param name="sourceObjType"></param>
        /// <param name="objTypeToCheck"></param>
        /// <returns></returns>
        public static bool IsSameObjectType(SboObjectType sourceObjType, string objTypeToCheck)
        {
            return String.Compare(ConvertObjectTypeToString(sourceObjType), objTypeToCheck, StringComparison.InvariantCulture) == 0;
        }
        
        /// <summary>
        /// Returns the string representation of the Object Type Enum.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public static string ConvertObjectTypeToString(SboObjectType objectType)
        {
            // Object types compare as their numeric enum value in text, e.g. a value of 17 becomes
            // "17".
            return ((int)objectType).ToString(CultureInfo.InvariantCulture);
        }

        public static bool IsSameObjectType(string sourceObjType, string objTypeToCheck)
        {
            return String.Compare(sourceObjType, objTypeToCheck, StringComparison.InvariantCulture) == 0;
        }
        #endregion

        #region Permission

        /// <summary>
        /// Determines whether user has read permission of a given function.
        /// </summary>
        /// <param name="permissionID">Use the MenuUID property</param>
        /// <returns></returns>
        public static bool HasReadPermission(string permissionID, SboConnection connection)
        {
            SboPermission permission = GetSystemPermission(permissionID, connection);

            // Read access is granted for read-only or full. Write-only does not count as read.
            if ((permission == SboPermission.utReadOnly) || (permission == SboPermission.utReadWrite))
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether user has write permission of a given function.
        /// </summary>
        /// <param name="permissionID">Use the MenuUID property</param>
        /// <returns></returns>
        public static bool HasWritePermission(string permissionID, SboConnection connection)
        {
            SboPermission permission = GetSystemPermission(permissionID, connection);

            if (permission == SboPermission.utReadWrite)
                return true;

            return false;
        }

        public static SboPermission GetSystemPermission(string permissionID, SboConnection connection)
        {
            SBObob boObj = null;
            Recordset boRecordSet = null;

            try
            {
                boObj = GetSBOBusinessObject<SBObob>(connection, BoObjectTypes.oBridge);
                boRecordSet = boObj.GetSystemPermission(connection.SboUserName, permissionID);

                // The DI API returns permission as a numeric code. Unlisted codes map to
                // utInvalid, which neither read nor write check accepts.
                int tempResult = Convert.ToInt32(boRecordSet.Fields.Item(0).Value);

                switch (tempResult)
                {
                    case 1:
                        return SboPermission.utReadWrite;

                    case 2:
                        return SboPermission.utReadOnly;

                    case 4:
                        return SboPermission.utWriteOnly;

                    case 6:
                        return SboPermission.utNone;

                    default:
                        return SboPermission.utInvalid;
                }
            }
            finally
            {
                if (boObj != null)
                {
                    Marshal.ReleaseComObject(boObj);
                }

                if (boRecordSet != null)
                {
                    Marshal.ReleaseComObject(boRecordSet);
                }
            }
        }
        #endregion

        #region DI API Log Management

        /// <summary>
        /// The SAP Business One (local installed types) they are hardcoded since are OS/language independant.
        /// </summary>
        public static string LocalAppDataSBO { get; private set; }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); // for helper methods like GetLastDIAPILogFileMessage

        public static string DIAPILogDir { get; private set; }

        public static string DIAPILogFileSearchPattern { get; private set; }

        /// <summary>
        /// Get the last log file created by the DI API.
        /// </summary>
        /// <returns></returns>
        public static XmlDocument GetLastDIAPILogFile()
        {
            try
            {
                // Paths are built once on first use and cached in static properties, which are not
                // thread-synchronised.
                if (LocalAppDataSBO == null || DIAPILogDir == null || DIAPILogFileSearchPattern == null)
                {
                    LocalAppDataSBO = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "SAP\\SAP Business One");
                    DIAPILogDir = Path.Combine(LocalAppDataSBO, "Log\\DIAPI");
                    // The pattern includes the current process id, so only this process's DI API
                    // logs are considered.
                    DIAPILogFileSearchPattern = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + "DILoggerPid" + Process.GetCurrentProcess().Id.ToString() + "_*.txt";
                }

                string[] logFiles = Directory.GetFiles(DIAPILogDir, DIAPILogFileSearchPattern);

                if (logFiles.Length == 0)
                {
                    return null;
                }

                // Find last created DI API log file
                Array.Sort(logFiles);

                // Get last created DIAPI log file
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver stops the parser fetching external DTDs or entities referenced
                // by the log file.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(logFiles[logFiles.Length - 1]);

                return xmlDocument;
            }
            catch (Exception ex)
            {
                // Failures are logged at Debug and yield null, so callers cannot tell a missing
                // log from a read error.
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Get the last log file message created by the DI API.
        /// </summary>
        /// <returns></returns>
        public static StringBuilder GetLastDIAPILogFileMessage()
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                XmlDocument xmlDocument = GetLastDIAPILogFile();

                if (xmlDocument != null)
                {
                    // Get log message
                    XmlNodeList logMessageNodes = xmlDocument.GetElementsByTagName("LogMessage");

                    if (logMessageNodes.Count > 0)
                    {
                        XmlAttributeCollection logMessageAttributes = logMessageNodes[0].Attributes;
                        // Only the first LogMessage element is reported. A missing attribute
                        // formats as empty.
                        sb.AppendFormat("[{0}] {1} {2}", logMessageAttributes["TimeStamp"], logMessageAttributes["Component"], logMessageAttributes["Severity"]);

                        foreach (XmlElement logMessageNode in (XmlNode)(logMessageNodes[0]))
                        {
                            if (String.Compare(logMessageNode.LocalName, "Operation", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Method is read from the LogMessage attributes, not from the
                                // Operation element.
                                sb.AppendFormat(" Method '{0}'", logMessageAttributes["Method"]);

                                // This scans the LogMessage's children again, not the Operation's
                                // children. Output is therefore found only as a sibling of
                                // Operation.
                                foreach (XmlElement child2 in (XmlNode)(logMessageNodes[0]))
                                {
                                    if (String.Compare(child2.LocalName, "Output", StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        sb.AppendFormat(" : {0}", child2.InnerText);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }

            return sb;
        }
        #endregion

        #region User Instance

        public static string SboUsername { get; set; }

        private static string m_sboUsernameWithoutSingleSignOn;
        /// <summary>
        /// Property des for accessing the SBO username used for NOT using SingleSignOn
        /// </summary>
        public static string SboUsernameWithoutSingleSignOn
        {
            get
            {
                // Falls back to SboUsername when no separate non-SSO name has been set.
                return (m_sboUsernameWithoutSingleSignOn ?? SboUsername);
            }
            set
            {
                m_sboUsernameWithoutSingleSignOn = value;
            }
        }

        public static string SboPassword { get; set; }
        #endregion
    }
}
