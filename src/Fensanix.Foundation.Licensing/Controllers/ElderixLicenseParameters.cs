/*
 * Holds the customer, system and usage figures for a license request and turns them into a query
 * URL on a license server whose base address comes from application settings. The constructor sets
 * each property once, and GenerateUrl reads them, appends the fixed parameters, then optional
 * module counts and a show flag.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Fensanix.Foundation.Licensing.Controllers
{
	public class ElderixLicenseParameters
	{
		/// <summary>
		/// Read per instance when the object is created; it is prefixed directly to "licensekey"
		/// with no separator added.
		/// </summary>
		private string elderixLicenseServer = ConfigMgr.GI.GetAppSetting("ElderixLicenseServer");
		public string SapInstallationNumber { get; }
		public string SapSystemNumber { get; }
		public string PortalProductIdentifer { get; }
		public string DatabaseName { get; }
		public int AssignedUsers { get; }
		public int SapUsers { get; }
		public string ServerName { get; }
		public Version ProductVersion { get; }
		public Dictionary<string, int> SubProductsAndTheirAssignmentCount { get; }
		public bool ShowLicenseInsteadOfDownload { get; }

		public ElderixLicenseParameters(string sapInstallationNumber, string sapSystemNumber, string portalProductIdentifer, string databaseName, int assignedUsers, int sapUsers, string serverName, Version productVersion, Dictionary<string, int> subProductsAndTheirAssignmentCount, bool showLicenseInsteadOfDownload)
		{
			SapInstallationNumber = sapInstallationNumber;
			SapSystemNumber = sapSystemNumber;
			PortalProductIdentifer = portalProductIdentifer;
			DatabaseName = databaseName;
			AssignedUsers = assignedUsers;
			SapUsers = sapUsers;
			ServerName = serverName;
			ProductVersion = productVersion;
			SubProductsAndTheirAssignmentCount = subProductsAndTheirAssignmentCount;
			ShowLicenseInsteadOfDownload = showLicenseInsteadOfDownload;
		}

		/// <summary>
		/// Generates url to the license server, where license file can be generated.
		/// </summary>
		public string GenerateUrl()
		{
			var url = new StringBuilder();
			// Values are inserted without URL encoding; the customer identifier joins both numbers
			// with "_BOY_", so "123" and "01" give "123_BOY_01".
			url.Append($"{elderixLicenseServer}licensekey?ProductIdentifier={PortalProductIdentifer}&CustomerIdentifier={SapInstallationNumber}_BOY_{SapSystemNumber}");
			// Only &, double quote and = are replaced with underscores, so "a&b=c" becomes
			// "a_b_c"; DatabaseName must not be null.
			url.Append($"&DbName={DatabaseName.Replace("&", "_").Replace("\"", "_").Replace("=", "_")}");
			url.Append($"&AssignedUsers={AssignedUsers}");
			url.Append($"&SapUsers={SapUsers}");
			url.Append($"&ServerName={ServerName}");
			url.Append($"&ProductVersion={ProductVersion}");

			// Logged before module counts and the show flag are added, so the logged URL leaves
			// them out.
			s_log.Debug($"Licence url is {url}");
			if (SubProductsAndTheirAssignmentCount != null && SubProductsAndTheirAssignmentCount.Count > 0)
			{
				// Keys and counts share one separator, so {A:2, B:5} yields "A;2;B;5".
				url.Append("&ProductModules=" + string.Join(";", SubProductsAndTheirAssignmentCount.Select(x => x.Key + ";" + x.Value)));
			}

			if (ShowLicenseInsteadOfDownload)
			{
				url.Append("&Show=true");
			}

			return url.ToString();
		}
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
