/*
 * Translates between three forms of a database server type: the SboServerType enum, its upper-case
 * text name, and the SAPbobsCOM.BoDataServerTypes value used by the DI API. All three switches
 * cover the same twelve members, and the Definitions constants are the shared text names, so an
 * enum value can go to text and back unchanged. Text parsing ignores case and surrounding spaces.
 * An enum member without a case becomes null as text and an exception in the other two directions,
 * so a new member needs a case in all three switches.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Stateless apart from the logger; every member is static, and the class is visible only
    /// inside this assembly.
    /// </summary>
    internal static class SboServerTypeHelper
    {
        #region Private Fields

        /// <summary>
        /// Passed to FensanixErrors.UnknownSboServerType when a type can't be converted.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Private Defenitions

        /// <summary>
        /// Every constant is upper case and spelled like its enum member, because the parsed input
        /// is upper-cased before matching; a constant containing a lower-case letter could never
        /// match.
        /// </summary>
        private static class Definitions
        {
            public const string MSSQL = "MSSQL";
            public const string DB_2 = "DB_2";
            public const string SYBASE = "SYBASE";
            public const string MSSQL2005 = "MSSQL2005";
            public const string MSSQL2008 = "MSSQL2008";
            public const string MSSQL2012 = "MSSQL2012";
            public const string MSSQL2014 = "MSSQL2014";
            public const string MSSQL2016 = "MSSQL2016";
            public const string MSSQL2017 = "MSSQL2017";
            public const string MSSQL2019 = "MSSQL2019";
            public const string MSSQL2022 = "MSSQL2022";
            public const string HANA = "HANA";
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null for any value without a case here. Callers that build messages from the
        /// result must allow for null.
        /// </summary>
        public static string SboServerTypeEnumToString(SboServerType st)
        {
            // The result is the same text that SboServerTypeStringToEnum accepts back.
            switch (st)
            {
                case SboServerType.MSSQL:
                    return Definitions.MSSQL;

                case SboServerType.DB_2:
                    return Definitions.DB_2;

                case SboServerType.SYBASE:
                    return Definitions.SYBASE;

                case SboServerType.MSSQL2005:
                    return Definitions.MSSQL2005;

                case SboServerType.MSSQL2008:
                    return Definitions.MSSQL2008;

                case SboServerType.MSSQL2012:
                    return Definitions.MSSQL2012;

                case SboServerType.MSSQL2014:
                    return Definitions.MSSQL2014;

                case SboServerType.MSSQL2016:
                    return Definitions.MSSQL2016;

                case SboServerType.MSSQL2017:
                    return Definitions.MSSQL2017;
                
                case SboServerType.MSSQL2019:
                    return Definitions.MSSQL2019;
                
                case SboServerType.MSSQL2022:
                    return Definitions.MSSQL2022; 

                case SboServerType.HANA:
                    return Definitions.HANA;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts the value in <paramref name="serverType"/> into a strongly typed enum value <see cref="SboServerType"/>. Conversion is <b>not</b> case sensitive.
        /// </summary>
        /// <param name="serverType"></param>
        /// <returns></returns>
        public static SboServerType SboServerTypeStringToEnum(string serverType)
        {
            // Null or empty input is rejected here, before ToUpper is called on it.
            Validate.IsNotNullOrEmpty(serverType, "ServerType");

            // Upper-casing uses the invariant culture, so parsing does not depend on the machine's
            // culture; e.g. " mssql2017 " becomes "MSSQL2017" and maps to MSSQL2017.
            switch (serverType.ToUpper(CultureInfo.InvariantCulture).Trim())
            {
                case Definitions.DB_2:
                    return SboServerType.DB_2;

                case Definitions.MSSQL:
                    return SboServerType.MSSQL;

                case Definitions.MSSQL2005:
                    return SboServerType.MSSQL2005;

                case Definitions.MSSQL2008:
                    return SboServerType.MSSQL2008;

                case Definitions.SYBASE:
                    return SboServerType.SYBASE;

                case Definitions.MSSQL2012:
                    return SboServerType.MSSQL2012;

                case Definitions.MSSQL2014:
                    return SboServerType.MSSQL2014;

                case Definitions.MSSQL2016:
                    return SboServerType.MSSQL2016;

                case Definitions.MSSQL2017:
                    return SboServerType.MSSQL2017;
                
                case Definitions.MSSQL2019:
                    return SboServerType.MSSQL2019;
                
                case Definitions.MSSQL2022:
                    return SboServerType.MSSQL2022;

                case Definitions.HANA:
                    return SboServerType.HANA;
                
                default:
                    // Any text that matches no constant after trimming throws, and the error is
                    // built from the input as given, not from the trimmed form.
                    throw new FensanixException(FensanixErrors.UnknownSboServerType(s_log, serverType));
            }
        }

        /// <summary>
        /// Converts the value in <paramref name="st"/> into a SAP enum <see cref="SAPbobsCOM.BoDataServerTypes"/>.
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static SAPbobsCOM.BoDataServerTypes SboServerTypeFensanixEnumToSboEnum(SboServerType st)
        {
            // The SAP names differ from ours only by their dst_ prefix, except HANA, which maps to
            // dst_HANADB.
            switch (st)
            {
                case SboServerType.MSSQL:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL;

                case SboServerType.DB_2:
                    return SAPbobsCOM.BoDataServerTypes.dst_DB_2;

                case SboServerType.SYBASE:
                    return SAPbobsCOM.BoDataServerTypes.dst_SYBASE;

                case SboServerType.MSSQL2005:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2005;

                case SboServerType.MSSQL2008:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2008;

                case SboServerType.MSSQL2012:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2012;

                case SboServerType.MSSQL2014:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2014;

                case SboServerType.MSSQL2016:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2016;

                case SboServerType.MSSQL2017:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2017;
                
                case SboServerType.MSSQL2019:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2019;
                
                case SboServerType.MSSQL2022:
                    return SAPbobsCOM.BoDataServerTypes.dst_MSSQL2022;

                case SboServerType.HANA:
                    return SAPbobsCOM.BoDataServerTypes.dst_HANADB;
                
                default:
                    // The type name for the error comes from SboServerTypeEnumToString, so for a
                    // value that no switch covers, that call returns null and the error is built
                    // with null.
                    throw new FensanixException(FensanixErrors.UnknownSboServerType(s_log, SboServerTypeEnumToString(st)));
            }
        }

        #endregion
    }
}
