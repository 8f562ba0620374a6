namespace Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators
{
	using System;
	using System.Linq;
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

    
    /// <summary>
    /// Works out the best-before date at goods receipt from an item's expiry definition and keeps
    /// each result in a static cache that every instance shares.
    /// </summary>
    public class BestBeforeDateReceptionGenerator : SboProvider, IBestBeforeDateReceptionGenerator
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Groups
		public static class Grouping
		{
			public const string General = "General";
		}
		#endregion

		#region Constructors & Destructors
		public BestBeforeDateReceptionGenerator()
            : base()
		{

		}

		public BestBeforeDateReceptionGenerator(TordeniaDbConnection conn)
			: base()
		{
			Connection = conn;
        }
        #endregion

        #region Formula caching management

        //cache for the expiry definitions, because it could be slow, especially when they define the date in text fields or return empty parameters
        private static readonly TordeniaDictionary<string, DateTime?> m_cachedExpiryDefinition = new TordeniaDictionary<string, DateTime?>();

        /// <summary>
        /// Static, so the daily reset clock starts when the type is first used, not when each
        /// generator is created.
        /// </summary>
        private static DateTime cacheCreateTime = DateTime.Now;

        /// <summary>
        /// Deletes the cached best before dates if the cache was created more than 1 day ago.
        /// </summary>
        public void CheckResetCachedBestBeforeDate()
        {
            // Checks for expiry only; a cache newer than one day is left as it is.
            if (cacheCreateTime < DateTime.Now.AddDays(-1))
            {
                ResetCachedBestBeforeDate();
                cacheCreateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Deletes the items in the cache.
        /// </summary>
        public void ResetCachedBestBeforeDate()
        {
            m_cachedExpiryDefinition.Clear();
        }

        #endregion

        #region CalculateBestBeforeDateFormula
        /// <summary>
        /// Cache key is the item code plus "#" plus today's date as yyyyMMdd when there is no base
        /// date, or item code plus "*" plus the base date as yyyyMMdd,
        /// for example "A100*20240131", so the same item with another base date is worked out
        /// again.
        /// </summary>
        public DateTime? GenerateReceptionBestBeforeDate(TordeniaDictionary<string, TordeniaParameterValue> parameters, string itemCode, DateTime? baseDate, out bool isUserAllowedToChange)
		{
            string key;
            if (baseDate != null)
                key = itemCode + "*" + ((DateTime)baseDate).ToString("yyyyMMdd");
            else
                key = itemCode + "#" + DateTime.Now.Date.ToString("yyyyMMdd");

            // isUserAllowedToChange is read from the parameters before the cache lookup, so a
            // cached date still comes with the current setting; its default is true.
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBDR-CU", true);
            // With no base date the calculation starts from today at midnight.
            DateTime returnValue = DateTime.Now.Date;

            if (baseDate != null)
                returnValue = (DateTime)baseDate; // if we have been provided with a base date, use that.

            // The reset check runs before the lookup, so an entry older than a day is not returned.
            this.CheckResetCachedBestBeforeDate(); //refresh the cache if needed

            //see if the list contains the valuse and if yes, return it from there instead of calculating it
            if (m_cachedExpiryDefinition.ContainsKey(key))
            {
                return m_cachedExpiryDefinition[key];
            }

			string expiryDefinitionQuery = SboCommands.GetExpiryDefinitionForReception(itemCode, Connection.DbTool);

			using (ISboRecordset expiryDefinitionRecSet = SboRecordsetHelper.RunQuery(s_log, expiryDefinitionQuery, Connection))
			{
				// With no expiry definition, the start date (the base date or today) is returned
				// unchanged, and it is cached like any other result.
				if (expiryDefinitionRecSet.EoF)
				{
					s_log.WarnFormat("There was no expiry definition found for item '{0}', so returning the current datetime.", itemCode);
				}
				else
				{
					int numberOfDaysToAdd = expiryDefinitionRecSet.GetTypedValue<int>("U_TORDENIA_DAYS");
					int numberOfMonthsToAdd = expiryDefinitionRecSet.GetTypedValue<int>("U_TORDENIA_MONT");
					int numberOfYearsToAdd = expiryDefinitionRecSet.GetTypedValue<int>("U_TORDENIA_YEAR");
					bool endOfMonth = expiryDefinitionRecSet.GetTypedValue<string>("U_TORDENIA_ENDM") == "Y";

					// Days are added first, then months, then years. For example, 31 Jan plus 1
					// day and 1 month gives 1 Feb and then 1 Mar, whereas months first would give
					// 29 Feb and then 1 Mar in a leap year.
					returnValue = returnValue.AddDays(numberOfDaysToAdd).AddMonths(numberOfMonthsToAdd).AddYears(numberOfYearsToAdd);


					// Moves the date to the last day of its month, for example 10 Feb 2023 becomes
					// 28 Feb 2023.
					if (endOfMonth == true)
						returnValue = new DateTime(returnValue.Year, returnValue.Month, DateTime.DaysInMonth(returnValue.Year, returnValue.Month));
				}
			}
			// Add comes right after a failed ContainsKey on a shared static dictionary, so two
			// calls running at once for the same key can both reach this line.
			m_cachedExpiryDefinition.Add(key, returnValue);
			return returnValue;
		}
		#endregion

		#region BestBeforeDateGeneratorFormula
		/// <summary>
		/// Only reads BBDR-CU, defaulting to true, and always returns true.
		/// </summary>
		public bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange)
		{
			isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBDR-CU", true);
			return true;
		}
		#endregion

		#region CheckIfAllowtoCalculateBasedOnManufacturingDateFormula

		/// <summary>
		/// The default is false, so calculating from the manufacturing date is off unless the
		/// parameter turns it on.
		/// </summary>
		public bool CheckIfAllowToCalculateBasedOnManufacturingDate(TordeniaDictionary<string, TordeniaParameterValue> parameters)
		{
			return TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BBD-CBM", false);
		}

		#endregion

		#region IDs
		public static class IDs
		{
			/// <summary>
			/// External code for the BestBeforeDateReceptionGenerator controller
			/// </summary>
			public const string ExtCode = "BBDGENRP";

			public const string ExtParamChangeByUserDuringReception = ExtCode + ".BBDR-CU";
			public const string ExtParamAllowToCalculateBasedOnManufacturingDate = ExtCode + ".BBD-CBM";

		}
		#endregion
	}

}
