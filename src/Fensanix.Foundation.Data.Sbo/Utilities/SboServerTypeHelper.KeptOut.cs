/*
 * Converts between the SboServerType enum, its string names and the BoDataServerTypes enum. Names
 * are matched case-insensitively after trimming, and each switch covers MSSQL, DB_2, SYBASE and
 * the dated MSSQL values. HANA is not among the cases, so it gives null in
 * SboServerTypeEnumToString and an exception in the other two conversions.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Common.DataObjects;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
	public static class SboServerTypeHelper
	{
		/// <summary>
		/// Names match the literals in the switches below; HANA has a name here but no case in any
		/// switch.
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

		private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Unlisted values give null instead of throwing.
		/// </summary>
		public static string SboServerTypeEnumToString(SboServerType st)
		{
			switch (st)
			{
			case SboServerType.MSSQL:
				return "MSSQL";
			case SboServerType.DB_2:
				return "DB_2";
			case SboServerType.SYBASE:
				return "SYBASE";
			case SboServerType.MSSQL2005:
				return "MSSQL2005";
			case SboServerType.MSSQL2008:
				return "MSSQL2008";
			case SboServerType.MSSQL2012:
				return "MSSQL2012";
			case SboServerType.MSSQL2014:
				return "MSSQL2014";
			case SboServerType.MSSQL2016:
				return "MSSQL2016";
			case SboServerType.MSSQL2017:
				return "MSSQL2017";
			case SboServerType.MSSQL2019:
				return "MSSQL2019";
			case SboServerType.MSSQL2022:
				return "MSSQL2022";
			default:
				return null;
			}
		}

		public static SboServerType SboServerTypeStringToEnum(string serverType)
		{
			// Null or empty input is rejected before the switch.
			Validate.IsNotNullOrEmpty(serverType, "ServerType");
			// " mssql2019 " becomes "MSSQL2019" and maps to MSSQL2019; any name not listed, "HANA"
			// included, throws.
			switch (serverType.ToUpper(CultureInfo.InvariantCulture).Trim())
			{
			case "DB_2":
				return SboServerType.DB_2;
			case "MSSQL":
				return SboServerType.MSSQL;
			case "MSSQL2005":
				return SboServerType.MSSQL2005;
			case "MSSQL2008":
				return SboServerType.MSSQL2008;
			case "SYBASE":
				return SboServerType.SYBASE;
			case "MSSQL2012":
				return SboServerType.MSSQL2012;
			case "MSSQL2014":
				return SboServerType.MSSQL2014;
			case "MSSQL2016":
				return SboServerType.MSSQL2016;
			case "MSSQL2017":
				return SboServerType.MSSQL2017;
			case "MSSQL2019":
				return SboServerType.MSSQL2019;
			case "MSSQL2022":
				return SboServerType.MSSQL2022;
			default:
				throw new FensanixException(FensanixErrors.UnknownSboServerType(s_log, serverType));
			}
		}

		/// <summary>
		/// Each listed value maps one-to-one to the dst_ value of the same name.
		/// </summary>
		public static BoDataServerTypes SboServerTypeFensanixEnumToSboEnum(SboServerType st)
		{
			switch (st)
			{
			case SboServerType.MSSQL:
				return BoDataServerTypes.dst_MSSQL;
			case SboServerType.DB_2:
				return BoDataServerTypes.dst_DB_2;
			case SboServerType.SYBASE:
				return BoDataServerTypes.dst_SYBASE;
			case SboServerType.MSSQL2005:
				return BoDataServerTypes.dst_MSSQL2005;
			case SboServerType.MSSQL2008:
				return BoDataServerTypes.dst_MSSQL2008;
			case SboServerType.MSSQL2012:
				return BoDataServerTypes.dst_MSSQL2012;
			case SboServerType.MSSQL2014:
				return BoDataServerTypes.dst_MSSQL2014;
			case SboServerType.MSSQL2016:
				return BoDataServerTypes.dst_MSSQL2016;
			case SboServerType.MSSQL2017:
				return BoDataServerTypes.dst_MSSQL2017;
			case SboServerType.MSSQL2019:
				return BoDataServerTypes.dst_MSSQL2019;
			case SboServerType.MSSQL2022:
				return BoDataServerTypes.dst_MSSQL2022;
			default:
				// The unknown value is named through SboServerTypeEnumToString, which gives null
				// for it, so the error carries a null name.
				throw new FensanixException(FensanixErrors.UnknownSboServerType(s_log, SboServerTypeEnumToString(st)));
			}
		}
	}
}
