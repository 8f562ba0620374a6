/*
 * Computes best-before dates for production orders, disassembly lines and production posting, and
 * reads the generator's user-change and saving flags from a parameter dictionary. Each of the
 * three public Generate methods first checks the cached item info's HasBestBeforeDate and returns
 * null when it is false. Only then does it call GetBestBeforeDateForProduction, which queries the
 * item's expiry definition through Connection and adds its offsets to today's date. Connection
 * must be set, by the connection constructor or by assignment, before any of these methods run.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators
{
	using System;
	using System.Reflection;
	using Foundation.Diagnostics;
	using Foundation.Collections;
	using Foundation.Data;
	using Foundation.Data.Sbo.BusinessObjects;
	using Foundation.Data.Sbo.Providers;
	using Foundation.Data.Sbo.Utilities;
	using Foundation;
	
	using Foundation.Data.Sbo;
	using Fensanix.Sbo.Logex.Data.Utilities;
	using Fensanix.Sbo.Logex.Data.Providers;

    
    public class DefaultBestBeforeDateGenerator : SboProvider, IBestBeforeDateGenerator
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Groups
		public static class Grouping
		{
			public const string General = "General";
		}
		#endregion

		#region Constructors & Destructors
		public DefaultBestBeforeDateGenerator()
            : base()
		{

		}

		public DefaultBestBeforeDateGenerator(TordeniaDbConnection conn)
			: base()
		{
			Connection = conn;
		}
		#endregion

		#region BestBeforeDateGeneratorProductionFormula
		/// <summary>
		/// Looks up the production order by DocEntry and returns null if the query gives no rows or
		/// the order's item has no best-before date. The out flag is set before any query, so
		/// callers get it even when the result is null.
		/// </summary>
		public DateTime? GenerateBestBeforeDateForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange)
		{
			isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBDP-CU", false);

			DateTime? expiryDate = null;

			string infoQuery = SboCommands.GetQueryGetProdOrderInfoForGenerators(productionOrderDocEntry, Connection.DbCultureInfo, Connection.DbTool);
			using (ISboRecordset recSet = SboRecordsetHelper.RunQuery(s_log, infoQuery, Connection))
			{
				if (recSet.RecordCount > 0)
				{
					// No MoveNext is called, so ItemCode comes from whichever row the recordset is
					// on after the query.
					string itemCode = recSet.GetTypedValue<string>("ItemCode");
					TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
					if (itemProvider.GetCachedItemInfo(itemCode).HasBestBeforeDate)
					{
						expiryDate = GetBestBeforeDateForProduction(itemCode);
					}
				}
			}
			return expiryDate;
		}
		#endregion

		#region BestBeforeDateGeneratorDisassemblyFormula
		public DateTime? GenerateBestBeforeDateForDisassembly(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, string itemCode, out bool isUserAllowedToChange)
		{
			isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBDP-CU", false);

			DateTime? expiryDate = null;

			string infoQuery = SboCommands.GetQueryGetDisassemblyInfoForGenerators(productionOrderDocEntry, Connection.DbCultureInfo, Connection.DbTool);
			using (ISboRecordset recSet = SboRecordsetHelper.RunQuery(s_log, infoQuery, Connection))
			{
				if (recSet.RecordCount > 0)
				{
					// Moves forward until the current row holds itemCode or the rows run out. The
					// string comparison is ordinal, so it is exact and case-sensitive.
					while (recSet.GetTypedValue<string>("ItemCode") != itemCode && !recSet.EoF)
						recSet.MoveNext();

					// The ItemCode test is repeated because the loop also stops at the end of the
					// rows, and reaching the end must not produce a date.
					if (recSet.GetTypedValue<string>("ItemCode") == itemCode && new TordeniaItemAllConnectionsProvider(Connection).GetCachedItemInfo(itemCode).HasBestBeforeDate)
					{
						expiryDate = GetBestBeforeDateForProduction(itemCode);
					}
				}
			}
			return expiryDate;
		}
		#endregion

		#region BestBeforeDateGeneratorPostingFormula
        public DateTime? GenerateProductionBestBeforeDate(string itemCode, out bool isUserAllowedToChange)
		{
			// Always true on this path, while the other generators read BBDP-CU with false as the
			// default.
			isUserAllowedToChange = true;

			DateTime? expiryDate = null;
			// Uses SboConnection here, while the other methods use Connection.
			TordeniaItemAllConnectionsProvider provider = new TordeniaItemAllConnectionsProvider(SboConnection);
			if (provider.GetCachedItemInfo(itemCode).HasBestBeforeDate)
			{
				expiryDate = GetBestBeforeDateForProduction(itemCode);
			}
			return expiryDate;
		}
		#endregion

		#region BestBeforeDateGeneratorParametersGetterFormula
		/// <summary>
		/// Passes false as the default for each of the four keys. It always returns true, so the
		/// result does not show which keys were present.
		/// </summary>
		public bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange, out bool isUserAllowedToChangeDuringProduction, out bool saveOnProductionOrder, out bool generateBBDOnEveryReceipt)
		{
			isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBDP-CU", false);
			isUserAllowedToChangeDuringProduction = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBD-CUPG", false);
			saveOnProductionOrder = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBD-SCOP", false);
			generateBBDOnEveryReceipt = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBD-GER", false);
			return true;
		}
		#endregion

		#region Helper functions
		/// <summary>
		/// Starts from today's date without the time part. If no definition row exists, it logs a
		/// warning and returns today, never null.
		/// </summary>
		private DateTime GetBestBeforeDateForProduction(string itemCode)
		{
			DateTime returnValue = DateTime.Now.Date;
			string expiryDefinitionQuery = SboCommands.GetQueryGetExpiryDefinitionForProduction(itemCode, Connection.DbTool);
			using (ISboRecordset expiryDefinitionRecSet = SboRecordsetHelper.RunQuery(s_log, expiryDefinitionQuery, Connection))
			{
				if (expiryDefinitionRecSet.EoF)
				{
                    s_log.WarnFormat("There was no expiry definition found for item '{0}', so returning the current datetime.", itemCode);
				}

				if (!expiryDefinitionRecSet.EoF)
				{
					int numberOfDaysToAdd = expiryDefinitionRecSet.GetTypedValue<int>("U_TORDENIA_DAYS");
					int numberOfMonthsToAdd = expiryDefinitionRecSet.GetTypedValue<int>("U_TORDENIA_MONT");
					int numberOfYearsToAdd = expiryDefinitionRecSet.GetTypedValue<int>("U_TORDENIA_YEAR");
					bool endOfMonth = expiryDefinitionRecSet.GetTypedValue<string>("U_TORDENIA_ENDM") == "Y";

					// The order matters because AddMonths clamps to the month's last day. From the
					// 25th of a 30-day month, adding 6 days and then 1 month gives the 1st of the
					// month after next; adding the month first would give the 25th of the next
					// month plus 6 days.
					returnValue = returnValue.AddDays(numberOfDaysToAdd).AddMonths(numberOfMonthsToAdd).AddYears(numberOfYearsToAdd);

					// Moves the date to the last day of its own month. For example, 10 days from
					// the 15th of a 31-day month gives the 25th, and this step turns it into the
					// 31st.
					if (endOfMonth == true)
						returnValue = new DateTime(returnValue.Year, returnValue.Month, DateTime.DaysInMonth(returnValue.Year, returnValue.Month));
				}
			}
			return returnValue;
		}
		#endregion

		#region IDs
		/// <summary>
		/// Each key is ExtCode, a dot and the suffix, e.g. DEBBDGEN.BBD-SCOP. The suffixes match
		/// the keys that GetGeneratorParameters reads.
		/// </summary>
		public static class IDs
		{
			/// <summary>
			/// External code for the DefaultBestBeforeDateGenerator controller
			/// </summary>
			public const string ExtCode = "DEBBDGEN";

			public const string ExtParamOnChangeSaveOnProductionOrder = ExtCode + ".BBD-SCOP";
			public const string ExtParamChangeByUserDuringProduction = ExtCode + ".BBD-CUPG";
			public const string ExtParamGenerateOnEveryReceipt = ExtCode + ".BBD-GER";
		}
		#endregion
	}

}
