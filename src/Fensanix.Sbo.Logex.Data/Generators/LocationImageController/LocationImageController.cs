/*
 * Builds a scaled list of location images for a plant layout and reports what each location
 * currently holds. GetCurrentState reads every stored location image and rescales its rectangle
 * from the original picture size to the requested size. It then marks each image active through
 * IsLocationImageActive, which checks for started production orders or silo fill levels. Fill
 * percentages are cached per location code and cleared at the start of each GetCurrentState call,
 * so silo images sharing a location run one inventory query per call. GetLocationInfo is called
 * separately for one image and gathers its location name plus either the started order or stock
 * summed per item.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Generators.LocationImageController
{
    public class LocationImageController : SboProvider, ILocationImageController
    {
        public static class Grouping
        {
            public const string General = "General";
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Fill percentage (0 to 100, or above when stock exceeds capacity) keyed by location code,
        /// filled lazily by IsLocationImageActive and reset by GetCurrentState.
        /// </summary>
        private readonly TordeniaDictionary<string, double> listOfLocationPercentage = new TordeniaDictionary<string, double>();

        #region Constructors

        public LocationImageController()
        {
        }

        public LocationImageController(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns one LocationImage per recordset row, with Range scaled into a width by height
        /// canvas and IsActive worked out from live data.
        /// </summary>
        public Collection<LocationImage> GetCurrentState(int width, int height)
        {
            // Clearing here makes each call read current stock rather than percentages cached by
            // an earlier call.
            listOfLocationPercentage.Clear();

            TordeniaLocationImageProvider imgProvider = new TordeniaLocationImageProvider(Connection);

            Collection<LocationImage>              result             = new Collection<LocationImage>();
            SboBooleanConvertor                    boolConv           = new SboBooleanConvertor();
            TordeniaLocationImageTypeConvertor          imgTypeConv        = new TordeniaLocationImageTypeConvertor();

            using (ISboRecordset rst = imgProvider.GetAllLocationImages())
            {
                while (!rst.EoF)
                {
                    LocationImage img = new LocationImage();
                    img.Key = rst.GetTypedValue<int>("InternalKey");
                    img.LocationCode = rst.GetTypedValue<string>("LocationCode");
                    img.ImagePath = rst.GetTypedValue<string>("ImagePath");
                    img.IsBackGround = (bool)boolConv.ConvertColumnToBOProperty(rst.GetTypedValue<string>("IsBackground"));
                    img.LocationImageType = (TordeniaLocationImageTypes)imgTypeConv.ConvertColumnToBOProperty(rst.GetTypedValue<string>("LocationImageType"));

                    int originalWidth = rst.GetTypedValue<int>("OriginalWidth");
                    int originalHeight = rst.GetTypedValue<int>("OriginalHeight");

                    // Ratios map stored pixels to the target canvas, e.g. original width 2000
                    // drawn at 1000 gives ratio 2.0, so a stored X of 500 becomes 250 and a Width
                    // of 300 becomes 150.
                    double ratioWidth = (double)originalWidth / width;
                    double ratioHeight = (double)originalHeight / height;
                    // Convert.ToInt32 rounds a double to the nearest integer with ties to even, so
                    // 2.5 becomes 2 and 3.5 becomes 4.
                    int resizedX = Convert.ToInt32(rst.GetTypedValue<int>("X") / ratioWidth);
                    int resizedY = Convert.ToInt32(rst.GetTypedValue<int>("Y") / ratioHeight);
                    int resizedWidth = Convert.ToInt32(rst.GetTypedValue<int>("Width") / ratioWidth);
                    int resizedHeight = Convert.ToInt32(rst.GetTypedValue<int>("Height") / ratioHeight);

                    img.Range = new Rectangle(resizedX, resizedY, resizedWidth, resizedHeight);
                    // This can run a database query for each image, so the cost of the loop grows
                    // with the number of production line and silo images.
                    img.IsActive = IsLocationImageActive(img);

                    result.Add(img);
                    // Advancing is what ends the loop; without it EoF never becomes true.
                    rst.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Builds details for a single image; the content of ListOfItemInfoQuantity depends on the
        /// image type, and other types get only the code and name.
        /// </summary>
        public LocationImageInfo GetLocationInfo(LocationImage img)
        {
            LocationImageInfo info = new LocationImageInfo();

            info.LocationCode = img.LocationCode;
            info.LocImage = img;

            TordeniaItemAllConnectionsProvider paProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(Connection);
            TordeniaOseGeneral tordeniaLoc = new TordeniaOseGeneralProvider(Connection).GetBO(img.LocationCode);

            // When no location record matches the code, LocationName is left at its default.
            if (tordeniaLoc != null)
            {
                info.LocationName = tordeniaLoc.Name;
            }

            switch (img.LocationImageType)
            {
                case TordeniaLocationImageTypes.ProductionLine:
                {
                    string sqlOrder = SboCommands.GetStartedProductionOrders(img.LocationCode);

                    using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, sqlOrder, Connection))
                    {
                        // Only the first started order row is read, so one order and its planned
                        // quantity are reported even if several are started.
                        if (!rst.EoF)
                        {
                            info.DocEntry = rst.GetTypedValue<int>("DocEntry");
                            info.DocNum = rst.GetTypedValue<int>("DocNum");
                            var key = paProvider.GetItemInfo(rst.GetTypedValue<string>("ItemCode"));
                            info.ListOfItemInfoQuantity.Add(key, rst.GetTypedValue<double>("PlannedQty"));
                        }
                    }

                    break;
                }

                case TordeniaLocationImageTypes.Silo25:
                case TordeniaLocationImageTypes.Silo50:
                case TordeniaLocationImageTypes.Silo75:
                case TordeniaLocationImageTypes.Silo100:
                {
                    InventoryReportParams filter = new InventoryReportParams();
                    filter.StorageLocationFrom = img.LocationCode;

                    using (var rst = invProvider.GetInventoryReport(filter))
                    {
                        // First pass collects distinct item codes so item info can be fetched in
                        // one batched call instead of once per row.
                        Collection<string> lst = new Collection<string>();

                        while (!rst.EoF)
                        {
                            if (!lst.Contains(rst.ItemCode))
                            {
                                lst.Add(rst.ItemCode);
                            }

                            rst.MoveNext();
                        }

                        var itemInfos = paProvider.GetCachedItemInfoInDictionary(lst);
                        // Rewinds the same recordset for the second pass that sums quantities.
                        rst.MoveFirst();

                        while (!rst.EoF)
                        {
                            // Rows whose item code the lookup did not return are left out of the
                            // totals.
                            if (itemInfos.ContainsKey(rst.ItemCode))
                            {
                                // Several inventory rows for one item, such as different batches,
                                // add into one entry that starts at 0.
                                if (!info.ListOfItemInfoQuantity.ContainsKey(itemInfos[rst.ItemCode]))
                                {
                                    info.ListOfItemInfoQuantity.Add(itemInfos[rst.ItemCode], 0);
                                }

                                info.ListOfItemInfoQuantity[itemInfos[rst.ItemCode]] += rst.Quantity;
                            }

                            rst.MoveNext();
                        }
                    }

                    break;
                }
            }

            return info;
        }

        /// <summary>
        /// Decides whether an image should show as active: background always, production lines when
        /// a started order exists, and silo levels by fill percentage; a null image or any other
        /// type is inactive.
        /// </summary>
        private bool IsLocationImageActive(LocationImage img)
        {
            if (img != null)
            {
                switch (img.LocationImageType)
                {
                    case TordeniaLocationImageTypes.Background:
                        return true;
                    case TordeniaLocationImageTypes.ProductionLine:
                        string sql = SboCommands.GetStartedProductionOrders(img.LocationCode);

                        using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                        {
                            return !rst.EoF;
                        }
                    case TordeniaLocationImageTypes.Silo25:
                    case TordeniaLocationImageTypes.Silo50:
                    case TordeniaLocationImageTypes.Silo75:
                    case TordeniaLocationImageTypes.Silo100:
                        if (!listOfLocationPercentage.ContainsKey(img.LocationCode))
                        {
                            double? max;

                            var occupiedAmount = new TordeniaInventoryProvider(Connection).GetCurrentQuantityForLocation(img.LocationCode, out max);

                            // Percentage is occupied divided by capacity, e.g. 30 of 120 gives 25,
                            // which activates Silo25 but not Silo50. With no capacity or a
                            // capacity of 0 or less, any stock counts as full (100) and no stock
                            // as empty (0).
                            if ((max != null) && max > 0)
                            {
                                listOfLocationPercentage.Add(img.LocationCode, occupiedAmount / (double)max * 100);
                            }
                            else if (occupiedAmount > 0)
                            {
                                listOfLocationPercentage.Add(img.LocationCode, 100);
                            }
                            else
                            {
                                listOfLocationPercentage.Add(img.LocationCode, 0);
                            }
                        }

                        // Thresholds are inclusive, so exactly 50 percent lights both the Silo25
                        // and Silo50 images for that location.
                        switch (img.LocationImageType)
                        {
                            case TordeniaLocationImageTypes.Silo25:
                                return listOfLocationPercentage[img.LocationCode] >= 25;
                            case TordeniaLocationImageTypes.Silo50:
                                return listOfLocationPercentage[img.LocationCode] >= 50;
                            case TordeniaLocationImageTypes.Silo75:
                                return listOfLocationPercentage[img.LocationCode] >= 75;
                            case TordeniaLocationImageTypes.Silo100:
                                return listOfLocationPercentage[img.LocationCode] >= 100;
                        }

                        return false;
                    default:
                        return false;
                }
            }

            return false;
        }
        #endregion
    }
}
