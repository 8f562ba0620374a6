/*
 * Stores and validates container documents and their lines on top of the generic document
 * provider. It adjusts line quantities before saving, sets the container status on close and
 * checks base-document references against the database. It also resolves a controller type named
 * by configuration and creates a fresh controller on each call. Fill ratios for price, weight and
 * volume come from summing line totals returned by a query, converted with unit tables that
 * SetUomLists loads into static fields. Thresholds and colours for those ratios come from the
 * "CMCONTR" parameter set. CloseLineForBaseDocument finds a line through its base reference,
 * closes it, saves the container and closes the container when no line is left open, all inside
 * one transaction scope.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;

using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Generators.ContainerManagementController;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Document provider for containers, with container lines as the line type.
    /// </summary>
    public class TordeniaContainerProvider : TordeniaBasicDocumentProvider<TordeniaContainer, TordeniaContainerLine>
    {
        /// <summary>
        /// Length units keyed by unit code, each holding the display text and the size in
        /// millimetres, loaded from the length-measures query by SetUomLists.
        /// GetAllCalculationInfos cubes the size to convert volumes. It is shared by all instances,
        /// and null means not yet loaded or a failed load.
        /// </summary>
        static private TordeniaDictionary<int, KeyValuePair<string, double>> s_listOfVolumeMeasuresInMm;

        /// <summary>
        /// Weight units keyed by unit code, each holding the display text and the weight in
        /// milligrams, loaded together with the length table.
        /// </summary>
        static private TordeniaDictionary<int, KeyValuePair<string, double>> s_listOfWeightMeasuresInMg;

        /// <summary>
        /// Main currency from the admin info query, used as the unit label of the price ratio. It
        /// stays null when the query returns no row.
        /// </summary>
        static private string s_localCurrency;

        /// <summary>
        /// Controller type shared by all instances. While it is null,
        /// GetContainerManagementController repeats the lookup, so a failed resolution is retried
        /// on each call.
        /// </summary>
        static Type s_containerManagementControllerType = null;

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaContainerProvider()
            : base()
        {
        }

        /// <summary>
        /// The queries in this class all go through Connection, so it has to be set before any
        /// other member is used.
        /// </summary>
        public TordeniaContainerProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// New containers start with status Open.
        /// </summary>
        public override TordeniaContainer GetNewBO()
        {
            TordeniaContainer container = base.GetNewBO();
            container.ContainerStatus = TordeniaContainerStatus.Open; ;
            return container;
        }

        /// <summary>
        /// For every container type except Route, each line's Quantity is overwritten with its
        /// OpenQuantity before insert. A line with OpenQuantity 5 and Quantity 2 is stored with 5.
        /// Route lines keep their values.
        /// </summary>
        public override string AddBO(TordeniaContainer bo)
        {
            if (bo.ContainerType != TordeniaContainerType.Route)
            {
                foreach (TordeniaContainerLine line in bo.Lines)
                {
                    line.Quantity = line.OpenQuantity;
                }
            }
            return base.AddBO(bo);
        }

        /// <summary>
        /// For non-route containers, Quantity is raised to OpenQuantity but never lowered. Quantity
        /// 3 with open 5 becomes 5, while Quantity 7 with open 5 stays 7.
        /// </summary>
        public override void UpdateBO(TordeniaContainer bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            if (bo.ContainerType != TordeniaContainerType.Route)
            {
                foreach (TordeniaContainerLine line in bo.Lines)
                {
                    if (line.Quantity < line.OpenQuantity)
                    {
                        line.Quantity = line.OpenQuantity;
                    }
                }
            }
            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
        }

        protected override TordeniaContainerLine GetNewLine(TordeniaContainer bo, bool autoLineNum)
        {
            return base.GetNewLine(bo, autoLineNum);
        }

        /// <summary>
        /// The status is set to Closed before delegating to the base close.
        /// </summary>
        public override void CloseDocument(TordeniaContainer document)
        {
            document.ContainerStatus = TordeniaContainerStatus.Closed;
            base.CloseDocument(document);
        }

        /// <summary>
        /// OpenQuantity is zeroed after the base close, so a later UpdateBO finds Quantity no lower
        /// than 0 and leaves it unchanged.
        /// </summary>
        protected override void CloseLine(TordeniaContainerLine line)
        {
            base.CloseLine(line);
            line.OpenQuantity = 0;
        }

        /// <summary>
        /// Base checks run first. The checks below then run only for Open documents: duplicate base
        /// references, type-specific open-quantity and cross-container checks, and card-code
        /// consistency. Problems are added to errors rather than thrown.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaContainer bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            // CC-PRIA defaults to false. When true, purchase containers are also checked against
            // purchase invoices.
            bool CC_PRIA = TordeniaParameterValueProvider.GetParameterValue<bool>(GetParametersContainerManagementController(), "CC-PRIA", false);

            if (bo.DocStatus == TordeniaDocumentStatus.Open)
            {
                TordeniaDictionary<int, Collection<int>> listOfBaseEntries = new TordeniaDictionary<int, Collection<int>>();
                foreach (var line in bo.Lines)
                {
                    if (line.BaseEntry.HasValue && line.BaseLine.HasValue)
                    {
                        if (!listOfBaseEntries.ContainsKey(line.BaseEntry.Value))
                        {
                            listOfBaseEntries.Add(line.BaseEntry.Value, new Collection<int>());
                        }
                        if (!listOfBaseEntries[line.BaseEntry.Value].Contains(line.BaseLine.Value))
                        {
                            listOfBaseEntries[line.BaseEntry.Value].Add(line.BaseLine.Value);
                        }
                        else
                        {
                            errors.Add(FensanixErrors.BaseDocumentUsedMoreThanOnceInContainer(s_log, line.BaseEntry.Value, line.BaseLine.Value, line.BaseType));
                        }
                    }
                }

                // The database checks run only when at least one line has a full base reference.
                if (listOfBaseEntries.Count > 0)
                {
                    TordeniaContainerTypeConvertor CMCONTR_CONVERTOR = new TordeniaContainerTypeConvertor();
                    if (bo.ContainerType == TordeniaContainerType.Route)
                    {
                        // For Route containers, the query receives the container's own DocEntry,
                        // the collected base references and the type column. Any returned row
                        // reports that a base document is already used in another container.
                        string query1 = SboCommands.GetQueryGetContainersWithSameBaseEntry(
                            bo.DocEntry,
                            listOfBaseEntries,
                            (string)CMCONTR_CONVERTOR.ConvertBOPropertyToColumn(bo.ContainerType),
                            Connection.DbCultureInfo);

                        using (ISboRecordset query1Rs = SboRecordsetHelper.RunQuery(s_log, query1, Connection))
                        {
                            if (query1Rs.RecordCount > 0)
                            {
                                errors.Add(FensanixErrors.BaseDocumentUsedInOtherContainer(s_log));
                            }
                        }
                    }
                    else if (bo.ContainerType == TordeniaContainerType.Sales)
                    {
                        // Sales containers are checked against the sales order header and line
                        // tables.
                        CheckOpenQuantity(errors, bo, listOfBaseEntries, "ORDR", "RDR1", SboObjectTypes.SalesOrder);
                    }
                    else if (bo.ContainerType == TordeniaContainerType.Purchase)
                    {
                        // Purchase containers are checked against purchase orders, and against
                        // purchase invoices when CC-PRIA is set.
                        CheckOpenQuantity(errors, bo, listOfBaseEntries, "OPOR", "POR1", SboObjectTypes.PurchaseOrder);

                        if (CC_PRIA)
                        {
                            CheckOpenQuantity(errors, bo, listOfBaseEntries, "OPCH", "PCH1", SboObjectTypes.PurchaseInvoice);
                        }
                    }
                }

                //check documents and card code
                if (!String.IsNullOrEmpty(bo.CardCode))
                {
                    // Distinct base entries are grouped by base type and each group is queried
                    // against its own header table with the container's card code. Any row means a
                    // referenced document belongs to another business partner, and the order and
                    // invoice groups can each add that error.
                    if (bo.ContainerType == TordeniaContainerType.Purchase)
                    {
                        List<int> purchaseOrderLineDocEntries = bo.Lines.Where(w => w.BaseType == SboObjectTypes.PurchaseOrder && w.BaseEntry.HasValue).Select(x => x.BaseEntry.Value).Distinct().ToList();
                        List<int> invoiceLineDocEntries = bo.Lines.Where(w => w.BaseType == SboObjectTypes.PurchaseInvoice && w.BaseEntry.HasValue).Select(x => x.BaseEntry.Value).Distinct().ToList();
                        string queryDifferentCardCodes;
                        if (purchaseOrderLineDocEntries.Count > 0)
                        {
                            queryDifferentCardCodes = SboCommands.GetOrdersFromDifferentBusinessPartner(bo.CardCode, purchaseOrderLineDocEntries, "OPOR", Connection.DbTool);
                            using (ISboRecordset queryDifferentCardsRs = SboRecordsetHelper.RunQuery(s_log, queryDifferentCardCodes, Connection))
                            {
                                if (!queryDifferentCardsRs.EoF)
                                {
                                    // Unsaved containers have no DocEntry and are reported with
                                    // -1.
                                    errors.Add(FensanixErrors.ContainerHasOrdersFromDifferentBusinessPartners(s_log, bo.DocEntry ?? -1, bo.CardCode));
                                }
                            }
                        }
                        if (invoiceLineDocEntries.Count > 0)
                        {
                            queryDifferentCardCodes = SboCommands.GetOrdersFromDifferentBusinessPartner(bo.CardCode, invoiceLineDocEntries, "OPCH", Connection.DbTool);
                            using (ISboRecordset queryDifferentCardsRs = SboRecordsetHelper.RunQuery(s_log, queryDifferentCardCodes, Connection))
                            {
                                if (!queryDifferentCardsRs.EoF)
                                {
                                    errors.Add(FensanixErrors.ContainerHasOrdersFromDifferentBusinessPartners(s_log, bo.DocEntry ?? -1, bo.CardCode));
                                }
                            }
                        }
                    }

                    // Same card-code check for sales orders referenced by a sales container.
                    if (bo.ContainerType == TordeniaContainerType.Sales)
                    {
                        List<int> salesOrderLineDocEntries = bo.Lines.Where(w => w.BaseType == SboObjectTypes.SalesOrder && w.BaseEntry.HasValue).Select(x => x.BaseEntry.Value).Distinct().ToList();
                        if (salesOrderLineDocEntries.Count > 0)
                        {
                            string queryDifferentCardCodes = SboCommands.GetOrdersFromDifferentBusinessPartner(bo.CardCode, salesOrderLineDocEntries, "ORDR", Connection.DbTool);
                            using (ISboRecordset queryDifferentCardsRs = SboRecordsetHelper.RunQuery(s_log, queryDifferentCardCodes, Connection))
                            {
                                if (!queryDifferentCardsRs.EoF)
                                {
                                    errors.Add(FensanixErrors.ContainerHasOrdersFromDifferentBusinessPartners(s_log, bo.DocEntry ?? -1, bo.CardCode));
                                }
                            }
                        }
                    }

                    // A Route container with any non-empty card code is always rejected.
                    if (bo.ContainerType == TordeniaContainerType.Route)
                    {
                        errors.Add(FensanixErrors.ContainerCardCodeCannotBeEnteredForRoute(s_log, bo.DocEntry ?? -1, bo.CardCode));
                    }
                }
            }

        }

        /// <summary>
        /// Reads DocEntry, LineNum, ObjType, OpenQty and NumPerMsr for each referenced base line
        /// and compares each row with the first container line that has the same entry, line and
        /// type. A container line open for 12 against a base open quantity of 10 adds an exceeded
        /// error.
        /// </summary>
        private void CheckOpenQuantity(Collection<FensanixError> errors, TordeniaContainer bo, TordeniaDictionary<int, Collection<int>> listOfBaseEntries, string documentTableName, string documentLineTableName, string documentObjectType)
        {
            string quantityCommand = SboCommands.GetOpenQuantityPurchaseSalesContainers(bo.DocEntry, listOfBaseEntries, documentTableName, documentLineTableName, documentObjectType, Connection.DbTool);
            using (ISboRecordset queryRs = SboRecordsetHelper.RunQuery(s_log, quantityCommand, Connection))
            {
                while (!queryRs.EoF)
                {
                    int baseEntry = queryRs.GetTypedValue<int>("DocEntry");
                    int baseLine = queryRs.GetTypedValue<int>("LineNum");
                    string baseType = queryRs["ObjType"].ToString();
                    double openQty = queryRs.GetTypedValue<double>("OpenQty");
                    double numPerMsr = queryRs.GetTypedValue<double>("NumPerMsr");

                    // Duplicate references were already reported by CheckBO, so only the first
                    // match is compared.
                    List<TordeniaContainerLine> docLines = bo.Lines.Where(c => c.BaseEntry == baseEntry && c.BaseLine == baseLine && c.BaseType == baseType).ToList();
                    if (docLines.Count > 0)
                    {
                        // A null QuantityPerUom counts as 0, and the comparison is exact on
                        // doubles.
                        if (docLines[0].QuantityPerUom.GetValueOrDefault() != numPerMsr)
                        {
                            errors.Add(FensanixErrors.ContainerQuantityPerUomDifferent(s_log, bo.DocEntry, docLines[0].LineNum, baseEntry, baseLine, baseType, docLines[0].QuantityPerUom, numPerMsr));
                        }
                        if (docLines[0].OpenQuantity > openQty)
                        {
                            errors.Add(FensanixErrors.ContainerOpenQuantityExceeded(s_log, bo.DocEntry, docLines[0].LineNum, baseEntry, baseLine, baseType, openQty));
                        }
                    }
                    // Without this step the loop never reaches EoF.
                    queryRs.MoveNext();
                }
            }
        }


        /// <summary>
        /// Uses double-checked locking so the type is resolved once: property "CMCONTR" gives an
        /// extension code, and that extension's Type string is resolved with Type.GetType. A new
        /// controller bound to this provider's Connection is returned on each call, or null when no
        /// type could be resolved.
        /// </summary>
        public IContainerManagementController GetContainerManagementController()
        {
            if (s_containerManagementControllerType == null)
            {
                lock (this)
                {
                    if (s_containerManagementControllerType == null)
                    {
                        TordeniaPropertyProvider propPro = new TordeniaPropertyProvider(Connection);
                        TordeniaProperty propertyContainerManagementController = propPro.GetBO("CMCONTR");
                        // The extension object is disposed once its type name has been read.
                        using (TordeniaExtension extensionContainerManagementController = new TordeniaExtensionProvider(Connection).GetBO(propertyContainerManagementController.ExtensionCode))
                        {
                            if (extensionContainerManagementController != null)
                            {
                                string fullName = extensionContainerManagementController.Type;
                                // Type.GetType searches only the calling assembly and mscorlib
                                // unless the name is assembly-qualified, so the stored string has
                                // to resolve under those rules.
                                s_containerManagementControllerType = Type.GetType(fullName);
                                if (s_containerManagementControllerType == null)
                                {
                                    s_log.ErrorFormat("Container management controller - The Container management controller of type '{0}' can NOT be found.", fullName);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Container management controller - No Container management controller is set.");
                            }
                        }
                    }
                }
            }

            if (s_containerManagementControllerType != null)
            {
                // Activator needs a public parameterless constructor, and the cast throws if the
                // type does not implement the interface.
                IContainerManagementController controller = (IContainerManagementController)Activator.CreateInstance(s_containerManagementControllerType);
                controller.Connection = Connection;
                return controller;
            }

            return null;
        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersContainerManagementController()
        {
            // Builds a new parameter provider and reloads the "CMCONTR" values on every call. Each
            // ratio method calls this once.
            return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("CMCONTR", true, true, true, true);
        }

        /// <summary>
        /// Finds a container line referencing the given base document and loads its container by
        /// the first row's DocEntry. It returns null when no line matches or the container cannot
        /// be loaded.
        /// </summary>
        public ContainerAllCalculationInfos GetAllCalculationInfos(string baseType, int baseEntry, int? baseLine)
        {
            string containerLineCommand = SboCommands.GetContainerLineFromBaseLine(baseType, baseEntry, baseLine, Connection.DbCultureInfo);
            using (ISboRecordset containerLineRs = SboRecordsetHelper.RunQuery(s_log, containerLineCommand, Connection))
            {
                if (!containerLineRs.EoF)
                {
                    using (TordeniaContainer container = base.GetBO(containerLineRs.GetTypedValue<int>("DocEntry")))
                    {
                        if (container != null)
                        {
                            return GetAllCalculationInfos(container);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A container that cannot be loaded reaches the overload below as null and yields an empty
        /// result.
        /// </summary>
        public ContainerAllCalculationInfos GetAllCalculationInfos(int containerDocEntry)
        {
            using (TordeniaContainer container = base.GetBO(containerDocEntry))
            {
                return GetAllCalculationInfos(container);
            }
        }

        /// <summary>
        /// Loads the unit tables and currency only when the volume table is null. On any failure
        /// all three statics are reset to null and the exception is rethrown, so the next call
        /// starts over.
        /// </summary>
        public void SetUomLists()
        {
            if (s_listOfVolumeMeasuresInMm == null)
            {
                try
                {
                    s_listOfVolumeMeasuresInMm = new TordeniaDictionary<int, KeyValuePair<string, double>>();
                    s_listOfWeightMeasuresInMg = new TordeniaDictionary<int, KeyValuePair<string, double>>();

                    string query = SboCommands.GetAdminInfo();
                    using (ISboRecordset queryRs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        if (!queryRs.EoF)
                        {
                            s_localCurrency = queryRs.GetTypedValue<string>("MainCurncy");
                        }
                    }

                    query = SboCommands.GetLenghtMeasures();
                    using (var queryRs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!queryRs.EoF)
                        {
                            // A duplicate unit code makes Add throw, which resets all three
                            // statics through the catch.
                            s_listOfVolumeMeasuresInMm.Add(queryRs.GetTypedValue<int>("UnitCode"), new KeyValuePair<string, double>(queryRs.GetTypedValue<string>("VolDisply"), queryRs.GetTypedValue<double>("SizeInMM")));
                            queryRs.MoveNext();
                        }
                    }

                    query = SboCommands.GetWeightMeasures();
                    using (var queryRs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!queryRs.EoF)
                        {
                            s_listOfWeightMeasuresInMg.Add(queryRs.GetTypedValue<int>("UnitCode"), new KeyValuePair<string, double>(queryRs.GetTypedValue<string>("UnitDisply"), queryRs.GetTypedValue<double>("WightInMG")));
                            queryRs.MoveNext();
                        }
                    }
                }
                catch (Exception)
                {
                    s_listOfVolumeMeasuresInMm = null;
                    s_listOfWeightMeasuresInMg = null;
                    s_localCurrency = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// For a non-null container it loads the unit tables, then sums line totals from the
        /// database into the container's units. Volume is divided by the cube of the length-unit
        /// size: 2,000,000,000 mm³ with a 1000 mm unit gives 2. Weight is divided by the unit
        /// weight: 5,000,000 mg with a 1,000,000 mg unit gives 5. Price is summed as returned. A
        /// null container gives a result with default values.
        /// </summary>
        public ContainerAllCalculationInfos GetAllCalculationInfos(TordeniaContainer container)
        {
            ContainerAllCalculationInfos result = new ContainerAllCalculationInfos();
            if (container != null)
            {
                SetUomLists();

                result.Code = container.ContainerCode;
                result.DocEntry = container.DocEntry;

                double dWeight = 0.0;
                double dVolume = 0.0;
                double dPrice = 0.0;

                double lUOMm = s_listOfVolumeMeasuresInMm[container.UnitCode].Value;
                double lWUOMm = s_listOfWeightMeasuresInMg[container.WeightUnitCode].Value;

                string wUom = s_listOfWeightMeasuresInMg[container.WeightUnitCode].Key;
                string uom = s_listOfVolumeMeasuresInMm[container.UnitCode].Key;

                TordeniaContainerTypeConvertor CMCONTR_CONVERTOR = new TordeniaContainerTypeConvertor();
                // DocEntry.Value throws for an unsaved container, so only stored containers can be
                // measured.
                string query = SboCommands.GetAllContainerLines(container.DocEntry.Value, Convert.ToString(CMCONTR_CONVERTOR.ConvertBOPropertyToColumn(container.ContainerType)), Connection.DbTool);
                using (ISboRecordset queryRs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!queryRs.EoF)
                    {
                        dVolume += queryRs.GetTypedValue<double>("TotalVolumeInMM") / (lUOMm * lUOMm * lUOMm);
                        dWeight += queryRs.GetTypedValue<double>("TotalWeightInMG") / lWUOMm;
                        dPrice += queryRs.GetTypedValue<double>("TotalPrice");

                        queryRs.MoveNext();
                    }
                }

                // The current price is compared with MaxPrice and labelled with the main currency.
                result.PriceInfo = GetPriceRatio(dPrice, container.MaxPrice, s_localCurrency);
                result.WeightInfo = GetWeightRatio(dWeight, container.MaxWeight, wUom);
                result.VolumeInfo = GetVolumeRatio(dVolume, container.MaxVolume, uom);
            }

            return result;
        }

        /// <summary>
        /// Percentage is current × 100 / max. Below CC-TLW (default 80) it gets colour CC-CL
        /// (Yellow), above CC-TUW (default 95) it gets CC-CU (Red), and otherwise CC-CIR
        /// (YellowGreen). For example, 450 of 500 is 90 and takes the middle colour, and exactly 80
        /// or 95 also stays in the middle band.
        /// </summary>
        public ContainerCalculationInfo GetWeightRatio(double currentWeight, double maxWeight, string uom)
        {
            TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersContainerManagementController();
            int CC_TLW = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "CC-TLW", 80);
            int CC_TUW = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "CC-TUW", 95);

            ContainerCalculationInfo info = new ContainerCalculationInfo();
            info.CurrentQuantity = currentWeight;
            info.MaxQuantity = maxWeight;
            if (maxWeight > 0)
            {
                double percentage = currentWeight * 100 / maxWeight;
                info.Percentage = percentage;
                if (percentage < CC_TLW)
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CL", "Yellow"));
                else if (percentage > CC_TUW)
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CU", "Red"));
                else
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CIR", "YellowGreen"));
            }
            else
            {
                // With no positive maximum the percentage is 0 and the in-range colour is used,
                // which avoids dividing by zero.
                info.Percentage = 0;
                info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CIR", "YellowGreen"));
            }

            info.Uom = uom;

            return info;
        }

        /// <summary>
        /// Same banding as the weight ratio, using the CC-TLV and CC-TUV thresholds (defaults 80
        /// and 95).
        /// </summary>
        public ContainerCalculationInfo GetVolumeRatio(double currentVolume, double maxVolume, string uom)
        {
            TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersContainerManagementController();
            int CC_TLV = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "CC-TLV", 80);
            int CC_TUV = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "CC-TUV", 95);

            ContainerCalculationInfo info = new ContainerCalculationInfo();
            info.CurrentQuantity = currentVolume;
            info.MaxQuantity = maxVolume;
            if (maxVolume > 0)
            {
                double percentage = currentVolume * 100 / maxVolume;
                info.Percentage = percentage;
                if (percentage < CC_TLV)
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CL", "Yellow"));
                else if (percentage > CC_TUV)
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CU", "Red"));
                else
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CIR", "YellowGreen"));
            }
            else
            {
                info.Percentage = 0;
                info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CIR", "YellowGreen"));
            }

            info.Uom = uom;

            return info;
        }

        /// <summary>
        /// Same banding with CC-TLP and CC-TUP (defaults 90 and 100). Exactly 100 percent stays in
        /// the middle band, while 101 percent takes the upper colour.
        /// </summary>
        public ContainerCalculationInfo GetPriceRatio(double currentPrice, double maxPrice, string currency)
        {
            TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersContainerManagementController();
            int CC_TLP = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "CC-TLP", 90);
            int CC_TUP = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "CC-TUP", 100);

            ContainerCalculationInfo info = new ContainerCalculationInfo();
            info.CurrentQuantity = currentPrice;
            info.MaxQuantity = maxPrice;
            if (maxPrice > 0)
            {
                double percentage = currentPrice * 100 / maxPrice;
                info.Percentage = percentage;
                if (percentage < CC_TLP)
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CL", "Yellow"));
                else if (percentage > CC_TUP)
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CU", "Red"));
                else
                    info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CIR", "YellowGreen"));
            }
            else
            {
                info.Percentage = 0;
                info.Color = Color.FromName(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CC-CIR", "YellowGreen"));
            }

            info.Uom = currency;

            return info;
        }

        /// <summary>
        /// Runs inside one transaction scope. It finds the container line referencing the base
        /// document, closes the line whose LineNum matches, saves the container and closes it when
        /// no line is still open. If anything throws before Complete, disposing the scope rolls the
        /// work back. When no line matches, the scope completes without changes.
        /// </summary>
        public void CloseLineForBaseDocument(string baseType, int baseEntry, int? baseLine)
        {
            using (System.Transactions.TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                string command = SboCommands.GetContainerLineFromBaseLine(baseType, baseEntry, baseLine, Connection.DbCultureInfo);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, command, Connection))
                {
                    if (!rs.EoF)
                    {
                        using (TordeniaContainer container = base.GetBO(rs.GetTypedValue<int>("DocEntry")))
                        {
                            if (container != null)
                            {
                                int lineNum = rs.GetTypedValue<int>("LineNum");
                                bool allLinesClosed = true;
                                foreach (TordeniaContainerLine line in container.Lines)
                                {
                                    if (line.LineNum.HasValue && line.LineNum.Value == lineNum)
                                    {
                                        CloseLine(line);
                                    }
                                    // This is checked after CloseLine runs on the target line, so
                                    // that line's new status is what counts toward allLinesClosed.
                                    if (line.LineStatus == TordeniaDocumentLineStatus.Open)
                                    {
                                        allLinesClosed = false;
                                    }
                                }
                                // UpdateBO reapplies the quantity raise for non-route containers.
                                // The closed line's OpenQuantity is 0, so its Quantity is kept.
                                UpdateBO(container, false, false);
                                if (allLinesClosed)
                                {
                                    // The document is closed only after the line change has been
                                    // saved.
                                    CloseDocument(container);
                                }
                            }
                        }
                    }
                }
                transactionScope.Complete();
            }
        }
    }
}
