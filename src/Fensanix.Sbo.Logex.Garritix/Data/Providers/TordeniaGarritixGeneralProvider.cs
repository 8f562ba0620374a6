/*
 * Garritix-specific data access on the provider's Connection. Controller parameters are loaded
 * once into a static dictionary, and three boolean settings are read from it by key. Dock and
 * container lists come back as recordset-backed views built from SboCommands queries, and a
 * carrier is written with a query that returns nothing. Serial numbers for a production order line
 * are kept in a user-defined object through the DI API GeneralService, either updating the
 * existing record or creating a new one.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Sbo.Logex.Garritix.Data.ViewObjects;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.Garritix.Data.Providers
{
    public class TordeniaGarritixGeneralProvider : SboProvider
    {
        private readonly static ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static cache shared by every instance. It is filled on first use and is not reset
        /// anywhere here, so later calls get the first load whatever connection they use.
        /// </summary>
        private static Dictionary<String, TordeniaParameterValue> s_parametersGarritixController = null;

        public TordeniaGarritixGeneralProvider()
        {
        }

        public TordeniaGarritixGeneralProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Double-checked load: only the first caller queries the parameter provider, using its own
        /// connection, and every later call returns that same dictionary.
        /// </summary>
        public Dictionary<String, TordeniaParameterValue> GetParametersGarritixController()
        {
            if (s_parametersGarritixController == null)
            {
                lock (this)
                {
                    if (s_parametersGarritixController == null)
                    {
                        TordeniaParameterValueProvider tordeniaParameterValueProvider = new TordeniaParameterValueProvider(base.Connection);
                        s_parametersGarritixController = tordeniaParameterValueProvider.GetParameterValuesAsDictionary("WEGCTRL", true, true, true, true);
                    }
                }
            }
            return s_parametersGarritixController;
        }

        /// <summary>
        /// The three settings read from the same cached parameters and differ only in key and in
        /// the boolean passed last (false here, true for CNSP, false for PACR).
        /// </summary>
        public bool Config_UpdateInventoryTransferRequestsForFullPalletRefill()
        {
            var parameters = GetParametersGarritixController();

            return TordeniaParameterValueProvider.GetParameterValue(parameters, "GARRITIX-UITR", false);
        }

        public bool Config_ContainerReceptionSplitMixedPallets()
        {
            var parameters = GetParametersGarritixController();

            return TordeniaParameterValueProvider.GetParameterValue(parameters, "GARRITIX-CNSP", true);
        }

        public bool Config_CreatePutAwayOrdersForContainerReception()
        {
            var parameters = GetParametersGarritixController();

            return TordeniaParameterValueProvider.GetParameterValue(parameters, "GARRITIX-PACR", false);
        }

        public GarritixGetAllSelectableDocksView GetAllDocks()
        {
            s_log.DebugFormat("Getting all docks", new object[0]);
            TordeniaCommandProviderInternal tordeniaCommandProviderInternal = new TordeniaCommandProviderInternal(base.Connection);
            String query = SboCommands.GetQueryGetAllSelectableDocks(base.Connection.DbCultureInfo);
            // The result is a recordset wrapper. Each row's values are read through the view's
            // properties as the caller moves through it.
            return tordeniaCommandProviderInternal.RunQuery<GarritixGetAllSelectableDocksView>(query);
        }

        public GarritixGetAllSelectableContainersView GetAllContainers(string shipmentNumber, bool onlyNotReceived)
        {
            s_log.DebugFormat("Getting all selectable containers", new object[0]);
            TordeniaCommandProviderInternal tordeniaCommandProviderInternal = new TordeniaCommandProviderInternal(base.Connection);
            String query = SboCommands.GetQueryGetSelectableContainers(shipmentNumber, onlyNotReceived, base.Connection.DbCultureInfo);
            return tordeniaCommandProviderInternal.RunQuery<GarritixGetAllSelectableContainersView>(query);
        }

        public void InsertSelectedCarrier(int docEntry, String carrier)
        {
            String query = SboCommands.InsertSelectedCarrier(docEntry, carrier, base.Connection.DbCultureInfo);
            // Runs as a command with no result set, so nothing is checked about how many rows
            // changed.
            SboRecordsetHelper.RunQueryNoReturn(s_log, query, base.Connection);
        }

        /// <summary>
        /// Needs an SboConnection. It looks up the serial-number record for the production order.
        /// If one is found, it adds only the serials not yet stored for that order and line. If
        /// none is found, it creates a record tagged with the order number and source type "59"
        /// holding every given serial.
        /// </summary>
        public void AddUpdateSerialNumbersUDO(int prodOrderDocNum, int lineNum, String itemCode, Collection<String> serialNumbers)
        {
            Validate.IsOfType(base.Connection, "Connection", typeof(SboConnection));

            serialNumbers = new Collection<string>(serialNumbers);

            // -1 marks "no record". Only the first row's DocEntry is used.
            int docEntry = -1;
            String query = SboCommands.GetSerialNumberDocEntry(prodOrderDocNum);
            using (ISboRecordset retVal = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (!retVal.EoF)
                {
                    docEntry = retVal.GetTypedValue<int>("DocEntry");
                }
            }

            if (docEntry > 0)
            {
                // update existing, however first filter out existing serial numbers
                query = SboCommands.GetExistingSerialNumbers(prodOrderDocNum, lineNum, serialNumbers);
                using (ISboRecordset retVal = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!retVal.EoF)
                    {
                        String sernumber = retVal.GetTypedValue<String>("U_SerNo");
                        serialNumbers.Remove(sernumber);
                        retVal.MoveNext();
                    }
                }

                // When every serial already exists, no update call is made at all.
                if (serialNumbers != null && serialNumbers.Count > 0)
                {
                    GeneralService generalService = this.SboConnection.Company.GetCompanyService().GetGeneralService("LIFSNO");
                    GeneralDataParams generalParams = (GeneralDataParams)generalService.GetDataInterface(GeneralServiceDataInterfaces.gsGeneralDataParams);
                    generalParams.SetProperty("DocEntry", docEntry);
                    GeneralData generalData = generalService.GetByParams(generalParams);
                    GeneralDataCollection serialLines = generalData.Child("SERIALNOLINES");
                    // Each new serial becomes its own child line with quantity 1, linked to the
                    // given source line and item.
                    for (int i = 0; i < serialNumbers.Count; i++)
                    {
                        String sernumber = serialNumbers[i];
                        GeneralData srcData = serialLines.Add();
                        srcData.SetProperty("U_SrcLine", lineNum);
                        srcData.SetProperty("U_ItemCode", itemCode);
                        srcData.SetProperty("U_Quantity", 1);
                        srcData.SetProperty("U_SerNo", sernumber);
                    }
                    generalService.Update(generalData);
                }
            }
            else
            {
                // add new
                GeneralService generalService = this.SboConnection.Company.GetCompanyService().GetGeneralService("LIFSNO");
                // This path does no duplicate filtering, so a serial given twice becomes two
                // lines.
                GeneralData generalData = (GeneralData)generalService.GetDataInterface(GeneralServiceDataInterfaces.gsGeneralData);
                generalData.SetProperty("U_SrcNum", prodOrderDocNum);
                generalData.SetProperty("U_SrcType", "59");
                GeneralDataCollection serialLines = generalData.Child("SERIALNOLINES");
                foreach (String sernumber in serialNumbers)
                {
                    GeneralData srcData = serialLines.Add();
                    srcData.SetProperty("U_SrcLine", lineNum);
                    srcData.SetProperty("U_ItemCode", itemCode);
                    srcData.SetProperty("U_Quantity", 1);
                    srcData.SetProperty("U_SerNo", sernumber);
                }
                generalService.Add(generalData);
            }
        }
    }
}
