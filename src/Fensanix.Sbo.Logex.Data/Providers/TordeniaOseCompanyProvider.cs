/*
 * Reads and maintains the single company record of the logistics module. It supplies defaults for
 * new records, checks them before saving, and normalises the report path on update.
 * GetCompanyInfo, AreAllLogisticCarriersStoredOnOneStorageLocation, UseInventoryReturnableItems
 * and SetVatGroupReturnableItems each query the company settings on their first call. Each keeps
 * its answer in a static field shared by every instance and connection, so later calls skip the
 * database until ClearCache resets all four fields. The settings readers throw when the query
 * returns no company row.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	using System;
	using System.Data.Common;
	using System.Globalization;
	using System.Reflection;

	public class TordeniaOseCompanyProvider : TordeniaOseBaseProvider<TordeniaOseCompany>
	{
        private const string DEFAULT_POI_FOR_ARGENTINA = "001";
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Cached company settings; null means not loaded yet. Because the field is static, a value
		/// loaded through one connection is returned to callers using any other connection.
		/// </summary>
		private static TordeniaOseCompanyInfo s_tordeniaCompanyInfo;
		/// <summary>
		/// Three-state cache: null means not queried yet, true or false is the cached answer. The
		/// two fields below follow the same rule.
		/// </summary>
		private static bool? s_areAllLogisticCarriersStoredOnOneStorageLocation;
        private static bool? s_useInventoryReturnableItems;
        private static bool? s_setVatGroupReturnableItems;

		public TordeniaOseCompanyProvider()
		{
		}

		public TordeniaOseCompanyProvider(TordeniaDbConnection conn)
		{
			this.Connection = conn;
		}

		public override TordeniaOseCompany GetNewBO()
		{
			TordeniaOseCompany seCompany = base.GetNewBO();
			// An empty string rather than null, so a new record passes the null check on
			// ReportPath in CheckBO unless a caller clears it.
			seCompany.ReportPath = "";
			seCompany.NumberOfCopiesGoodsReceiptLabel = 1;
			seCompany.NumberOfCopiesItemLabel = 1;
			seCompany.NumberOfCopiesShippingLabel = 1;
			seCompany.EmbedNETFormsInSBOForms = true;
			seCompany.CheckToAddReturnableItems = false;
			seCompany.DefaultQualityStatusCodeProduction = "RELEASED";
			seCompany.DefaultQualityStatusCodeCycleCounting = "RELEASED";
			seCompany.DefaultQualityStatusCodeSalesReturn = "RELEASED";
			seCompany.DefaultReleasedQualityStatusCodeReception = "RELEASED";
			seCompany.AdditionalExpensesGeneratorCode = "DEAEXGEN";
			seCompany.PutAwayOrderGeneratorCode = "DFPPAOG";
			return seCompany;
		}

		protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseCompany bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);
			// Allows at most one company record. Saving the existing record passes because its
			// code matches; any record with another code is rejected while a company exists.
			using (TordeniaOseCompany company = this.GetCompany())
			{
				if(company != null)
				{
					if (company.Code != bo.Code)
					{
						errors.Add(FensanixErrors.OnlyOneCompanyAllowed(s_log));
					}
				}
			}
			
			DbQueryBuilder queryBuilder = this.Connection.DbTool.GetQueryBuilder(false);
			// Looks up the language code in the OLNG table; if the reader yields no row, the code
			// does not exist and a validation error is added.
			queryBuilder.Append("SELECT ", queryBuilder.AsIdentifier("Code"), " FROM ", queryBuilder.AsIdentifier("OLNG"), " WHERE ", queryBuilder.AsIdentifier("Code"), " = ", bo.LanguageCode);
			using (DbDataReader reader = this.Connection.CreateCommand(queryBuilder).ExecuteReader())
			{
				if (!reader.Read())
				{
					errors.Add(Foundation.Data.Sbo.FensanixErrors.LanguageNotFoundWithCode(s_log, bo.LanguageCode));
				}
			}

			// Only null is rejected; an empty path passes here.
			if (bo.ReportPath == null)
			{
				errors.Add(FensanixErrors.ReportPathOfCompanyIsNotFilledIn(s_log, bo.Code));
			}
		}

		public override void UpdateBO(TordeniaOseCompany bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			// Makes sure the stored path ends with a separator before the base update writes it.
			// For example, "C:\Reports" becomes "C:\Reports\", "reports/" is left unchanged, and
			// an empty string becomes "\".
			if (bo.ReportPath != null && !bo.ReportPath.EndsWith("\\") && !bo.ReportPath.EndsWith("/"))
			{
				bo.ReportPath += "\\";
			}
			base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
		}

		/// <summary>
		/// Returns whatever the base GetFirstBO yields. CheckBO relies on it to detect an existing
		/// company and disposes the result.
		/// </summary>
		public TordeniaOseCompany GetCompany()
		{
			return this.GetFirstBO();
		}

		public bool AreAllLogisticCarriersStoredOnOneStorageLocation(string storageLocationCode, out string storageLocationCodeLogisticCarriers)
		{
			// Cleared first so the out value is null whenever the method returns false.
			storageLocationCodeLogisticCarriers = null;
			if (this.AreAllLogisticCarriersStoredOnOneStorageLocation())
			{
				TordeniaOseProvider oseProvider = new TordeniaOseProvider(Connection);
				// Resolves the warehouse of the given storage location. The carrier location
				// configured on that warehouse becomes the out value.
				TordeniaOseWarehouseInfo warehouse = oseProvider.GetTordeniaWarehouseInfo(storageLocationCode);

				storageLocationCodeLogisticCarriers = warehouse.StorageLocationCodeLogisticCarriers;
				if (storageLocationCodeLogisticCarriers == null)
				{
					// The company setting requires one carrier location, but this warehouse has
					// none, so the call fails rather than returning true with a null location.
					throw new FensanixException(FensanixErrors.StorageLocationCodeLogisticCarriersNotFilledInOnWarehouse(s_log, warehouse.TordeniaWarehouseCode));
				}
				s_log.DebugFormat("The storage location to store all logistic carriers on is '{0}'", storageLocationCodeLogisticCarriers);
				return true;
			}

			return false;
		}

		public bool AreAllLogisticCarriersStoredOnOneStorageLocation()
		{
			if (s_areAllLogisticCarriersStoredOnOneStorageLocation == null)
			{
				string query = SboCommands.GetQueryAreLogisticCarriersStoredOnOneStorageLocation();
				using(ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
				{
					if (rs.RecordCount == 0)
					{
						throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
					}
					// Case-sensitive comparison: only an exact "N" gives false; any other string,
					// including a lowercase "n", is treated as true.
					if (string.Compare("N", (string)rs["LogCarOn1Loc"], false, CultureInfo.InvariantCulture) == 0)
					{
						s_log.Debug("The logistic carriers must NOT be stored on one storage location for this company.");
						s_areAllLogisticCarriersStoredOnOneStorageLocation = false;
					}
					else
					{
						s_log.Debug("All logistic carriers must be stored on one storage location for this company.");
						s_areAllLogisticCarriersStoredOnOneStorageLocation = true;
					}
				}
			}
			
			return s_areAllLogisticCarriersStoredOnOneStorageLocation.Value;
		}

		public TordeniaOseCompanyInfo GetCompanyInfo()
		{
			if (s_tordeniaCompanyInfo == null)
			{
				SboBooleanConvertor boolConvertor = new SboBooleanConvertor();
				string query = SboCommands.GetQueryGetCompanyInfo();
				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
				{
					// Exactly one company row is expected. Zero rows throws "company not found",
					// two or more throws "only one company allowed", and neither case fills the
					// cache, so the next call queries again.
					switch (rs.RecordCount)
					{
						case 0:
							throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
						case 1:
							// Boolean settings are converted from their stored column values by
							// SboBooleanConvertor and then cast to bool. Every other column is
							// read with its typed getter.
							s_tordeniaCompanyInfo = new TordeniaOseCompanyInfo
							{
								CompanyName = rs.GetTypedValue<string>("Name"),
								GoodsReceiptLabelCode = rs.GetTypedValue<int?>("GRLblCode"),
								NumberOfCopiesGoodsReceiptLabel = rs.GetTypedValue<int>("NumberOfCopiesGRLbl"),
								NumberOfCopiesShippingLabel = rs.GetTypedValue<int>("NumberOfCopiesSHLbl"),
								ShippingLabelCode = rs.GetTypedValue<int?>("SHLblCode"),
								ReportPath = rs.GetTypedValue<string>("ReportPath"),
								DefaultQualityStatusCodeProduction = rs.GetTypedValue<string>("DefaultQSCodeProduction"),
								DefaultQuarantinedQualityStatusCodeReception = rs.GetTypedValue<string>("DefaultQSCodeReception"),
								DefaultReleasedQualityStatusCodeReception = rs.GetTypedValue<string>("DefaultReleasedQSCodeReception"),
								DefaultQualityStatusCodeSalesReturn = rs.GetTypedValue<string>("DefaultQSCodeSalesReturn"),
								PutAwayOrderGenerator = rs.GetTypedValue<string>("PutAwayOrderGeneratorCode"),
								QualityStatusCodeForLogisticCarriers = rs.GetTypedValue<string>("QSCodeForLogisticCarriers"),
								PickForProductionController = rs.GetTypedValue<string>("PickingForProductionControllerCode"),
								BestBeforeDateGeneratorCodeProduction = rs.GetTypedValue<string>("BestBeforeDateGeneratorCode"),
								AreLogisticCarriersStoredOnOneLocation = (bool)boolConvertor.ConvertColumnToBOProperty(rs["LogCarOn1Loc"]),
								MoveAllLogisticCarriersToStorLocOnReception = (bool)boolConvertor.ConvertColumnToBOProperty(rs["MoveAllLogCarOnReception"]),
								ItemLabelCode = rs.GetTypedValue<int?>("ITMLblCode"),
								AdditionalExpensesGeneratorCode = rs.GetTypedValue<string>("AdditionalExpensesGeneratorCode"),
								LocationCodeWrongCountColli = rs.GetTypedValue<string>("LocationCodeWrongCountColli"),
								SboLicenseServerAddress = rs.GetTypedValue<string>("SboLicenseServerAddress"),
								AllowOverPicking = (bool)boolConvertor.ConvertColumnToBOProperty(rs["AllowOverPicking"]),
                                AllowPickListProposalExceedOrderedQuantity = (bool)boolConvertor.ConvertColumnToBOProperty(rs["AllowPickListProposalExceedOrderedQuantity"]),
                                QualityStatusCodeForReturnableItems = rs.GetTypedValue<string>("QSCodeForReturnableItems"),
                                DoNotLockStockOnPicking = (bool)boolConvertor.ConvertColumnToBOProperty(rs["DoNotLockStockOnPicking"]),
								QualityStatusCodeForCycleCounting = rs.GetTypedValue<string>("DefaultQSCodeCycleCounting"),
								EmbedNETFormsInSBOForms = (bool)boolConvertor.ConvertColumnToBOProperty(rs["EmbedNETFormsInSBOForms"]),
								CheckToAddReturnableItems = (bool)boolConvertor.ConvertColumnToBOProperty(rs["CheckToAddReturnableItems"]),
								EnableIsFensanixManagedForItems = (bool)boolConvertor.ConvertColumnToBOProperty(rs["EnableIsFensanixManagedForItems"]),
								EnableTimeLoggingToTable = (bool)boolConvertor.ConvertColumnToBOProperty(rs["EnableTimeLoggingToTable"]),
								AutoSelectCompany = (bool)boolConvertor.ConvertColumnToBOProperty(rs["AutoSelectCompany"]),
								AutoExpandCompany = (bool)boolConvertor.ConvertColumnToBOProperty(rs["AutoExpandCompany"]),
							};
							break;
						default:
							throw new FensanixException(FensanixErrors.OnlyOneCompanyAllowed(s_log));
					}
				}				
			}
			// Every caller gets the same cached object, so a change made to it by one caller is
			// seen by all later callers until ClearCache.
			return s_tordeniaCompanyInfo;
		}

		public override void Copy(TordeniaOseCompany source, TordeniaOseCompany destination)
		{
			// The base copy runs first; the report path, the carrier-location flag and the
			// language code are then copied on top of it.
			base.Copy(source, destination);
			destination.ReportPath = source.ReportPath;
			destination.LogisticCarriersStoredOnOneStorageLocation = source.LogisticCarriersStoredOnOneStorageLocation;
			destination.LanguageCode = source.LanguageCode;
		}

		/// <summary>
		/// Resets all four static caches so the next call to each reader queries the database
		/// again. Without this, changed company settings keep returning their old values for the
		/// life of the process.
		/// </summary>
		public static void ClearCache()
		{
			s_tordeniaCompanyInfo = null;
			s_areAllLogisticCarriersStoredOnOneStorageLocation = null;
            s_useInventoryReturnableItems = null;
            s_setVatGroupReturnableItems = null;
		}

        public bool UseInventoryReturnableItems()
        {
            if (s_useInventoryReturnableItems == null)
            {
                string query = SboCommands.GetUseInventoryReturnableItems();
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    if (rs.RecordCount == 0)
                    {
                        throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
                    }
                    // Same rule as the carrier setting: only an exact "N" turns the feature off,
                    // and any other value turns it on.
                    s_useInventoryReturnableItems = (string.Compare("N", (string)rs["UseInventoryReturnableItems"], false, CultureInfo.InvariantCulture) != 0);
                }
            }

            return s_useInventoryReturnableItems.Value;
        }

        public bool SetVatGroupReturnableItems()
        {
            if (s_setVatGroupReturnableItems == null)
            {
                string query = SboCommands.GetSetVatGroupReturnableItems();
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    if (rs.RecordCount == 0)
                    {
                        throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
                    }
                    // Opposite default to the other flags: only an exact, case-sensitive "Y"
                    // enables it, and any other value, including "y", gives false.
                    if (string.Compare("Y", (string)rs["SetVatGroupReturnableItems"], false, CultureInfo.InvariantCulture) == 0)
                    {
                        s_setVatGroupReturnableItems = true;
                    }
                    else
                    {
                        s_setVatGroupReturnableItems = false;
                    }
                }
            }

            return s_setVatGroupReturnableItems.Value;
        }
    }
}
