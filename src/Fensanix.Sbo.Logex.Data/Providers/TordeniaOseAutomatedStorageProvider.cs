/*
 * Manages automated storage master data, which carries item lines and input/output location lines.
 * New storages start inactive. GetBO fills the input/output location lists after loading, and
 * AddBO and UpdateBO call FillLocationsBeforeSave before the base save. CheckBO validates the four
 * exchange folders, the locations and the item lines: some rules throw a FensanixException only
 * for active storages, and the rest add entries to the error collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{

    public class TordeniaOseAutomatedStorageProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseAutomatedStorage>
    {
      
        #region logger
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors

        public TordeniaOseAutomatedStorageProvider() : base() { }

        public TordeniaOseAutomatedStorageProvider(TordeniaDbConnection conn) : base()
        {
            this.Connection = conn;
        }
        #endregion

        public override TordeniaOseAutomatedStorage GetNewBO()
        {
            TordeniaOseAutomatedStorage bo = base.GetNewBO();
            // Starting inactive lets an incomplete storage pass the folder and location rules in
            // CheckBO that throw only for active storages.
            bo.IsActive = false;
            return bo;
        }

        public TordeniaOseStorageItem GetNewASItem(TordeniaOseAutomatedStorage sa)
        {
            TordeniaOseStorageItem newLine = base.GetNewMasterDataLine<TordeniaOseStorageItem>(sa);
            newLine.IsChanged = true;

            return newLine;
        }

        public TordeniaOseAutomatedInOutLocation GetNewASLocation(TordeniaOseAutomatedStorage sa)
        {
            TordeniaOseAutomatedInOutLocation newLine = base.GetNewMasterDataLine<TordeniaOseAutomatedInOutLocation>(sa);
            newLine.IsChanged = true;

            return newLine;
        }

        protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseAutomatedStorage bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // tags holds the folders accepted so far, so each folder must be non-empty and differ
            // from every earlier one. For example, WMSExportFolder and ASRSImportFolder set to the
            // same path mark the folders as incorrect. ASRSExportFolder is checked last and is
            // never added.
            List<string> tags = new List<string>();
            
            bool areFoldersCorrect = true;

            if(string.IsNullOrEmpty(bo.WMSExportFolder))
            {
                areFoldersCorrect = false;
            }
            else
            {
                tags.Add(bo.WMSExportFolder);
            }

            if(string.IsNullOrEmpty(bo.WMSImportFolder) || tags.Contains(bo.WMSImportFolder))
            {
                areFoldersCorrect = false;
            }
            else
            {
                tags.Add(bo.WMSImportFolder);
            }

            if (string.IsNullOrEmpty(bo.ASRSImportFolder) || tags.Contains(bo.ASRSImportFolder))
            {
                areFoldersCorrect = false;
            }
            else
            {
                tags.Add(bo.ASRSImportFolder);
            }

            if (string.IsNullOrEmpty(bo.ASRSExportFolder) || tags.Contains(bo.ASRSExportFolder))
            {
                areFoldersCorrect = false;
            }

            // Folder problems on an inactive storage are not reported at all; on an active one
            // they throw before any location or item check runs.
            if (!areFoldersCorrect && bo.IsActive)
            {
                throw new FensanixException(FensanixErrors.FoldersAreNotCorrectlySet(s_log,bo.Code));
            }


            TordeniaItemAllConnectionsProvider tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);

            List<string> locationCodes = new List<string>();
            int numberOfDefaultInLocations = 0;
            // Location codes are gathered for the uniqueness check here and for the item
            // input-location check below; a repeated code adds an error but stays a single entry.
            foreach (TordeniaOseAutomatedInOutLocation stLine in bo.InputLocations)
            {
                if (!locationCodes.Contains(stLine.LocationCode))
                {
                    locationCodes.Add(stLine.LocationCode);
                }
                else
                {
                    errors.Add(FensanixErrors.LocationIsAlreadyAdded(s_log, bo.Code, stLine.LocationCode));
                }

                if (stLine.IsDefault == true)
                {
                    numberOfDefaultInLocations++;
                }
            }

            // For an active storage this throws only when both counts differ from one. A single
            // input location passes whatever its flag, and two locations with one default pass.
            // Two locations with no default, or with two defaults, throw.
            if(bo.InputLocations.Count != 1 && numberOfDefaultInLocations != 1 && bo.IsActive)
            {
                throw new FensanixException(FensanixErrors.DefaultInputLocationIsNotCorrect(s_log));
            }

            // An active storage needs at least one output location, and a missing one throws
            // instead of adding an error.
            if(bo.OutputLocations.Count == 0 && bo.IsActive)
            {
                throw new FensanixException(FensanixErrors.InOrOutputLocationNotSet(s_log, bo.Code));
            }

            List<string> itemCodes = new List<string>();
            // Each item is looked up in the item cache only on its first occurrence; a repeat adds
            // a duplicate error instead.
            foreach (TordeniaOseStorageItem stLine in bo.Items)
            {
                if (!itemCodes.Contains(stLine.ItemCode))
                {
                    itemCodes.Add(stLine.ItemCode);

                    if(tordeniaItemAllConnectionsProvider.GetCachedItemInfo(stLine.ItemCode) == null)
                    {
                        errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, stLine.ItemCode));
                    }
                }
                else
                {
                    errors.Add(FensanixErrors.BinItemAlreadyAdded(s_log, bo.Code, stLine.ItemCode));
                }

                if (stLine.MinimumNumberOfItems > stLine.MaximumNumberOfItems)
                {
                    errors.Add(FensanixErrors.MinimumQuantityLargerThanMaximumQuantity(s_log, stLine.ItemCode));
                }

                // The maximum must leave room for the minimum plus the replenish quantity. For
                // example, minimum 5, replenish 10 and maximum 12 fail, since 12 < 15.
                if(stLine.MaximumNumberOfItems < stLine.MinimumNumberOfItems + stLine.NumberOfItemsToReplenish)
                {
                    errors.Add(FensanixErrors.MinimumAndReplenishQuantityLargerThanMaximumQuantity(s_log, stLine.ItemCode));
                }

                if (string.IsNullOrEmpty(stLine.InputLocation))
                {
                    errors.Add(FensanixErrors.InputLocationMustBeDefined(s_log, stLine.ItemCode));
                }

                // The item's input location must be one of this storage's input location codes
                // collected above.
                if (!locationCodes.Contains(stLine.InputLocation))
                {
                    errors.Add(FensanixErrors.InputLocationMustBeDefined(s_log, stLine.ItemCode));
                }
            }
        }

        /// <summary>
        /// Location lists are filled only when the base returns an object; a null from the base is
        /// returned as is.
        /// </summary>
        public override TordeniaOseAutomatedStorage GetBO(string key, bool updateLock)
        {
            TordeniaOseAutomatedStorage bo = base.GetBO(key, updateLock);
            if(bo != null)
            {
                bo.FillInputOutputLocations();
            }
            return bo;
        }

        public override string AddBO(TordeniaOseAutomatedStorage bo)
        {
            // The object prepares its location data before base.AddBO writes it, the counterpart
            // of the fill done in GetBO.
            bo.FillLocationsBeforeSave();
            return base.AddBO(bo);
        }

        public override void UpdateBO(TordeniaOseAutomatedStorage bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            bo.FillLocationsBeforeSave();
            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
        }
    }


}
