/*
 * Reconciles an item's allergen and packaging-type rows against the codes currently checked for
 * that item, then saves the result. Each method seeds a container from the passed table and reads
 * the checked codes per item code. For each code that is not checked, it reloads that code's rows
 * for the item and adds them to the container. For each checked code, rows still in Add status are
 * switched to Unchanged. SaveAll then persists the container through the form's data context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.Sbo;


using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Data.SqlTypes;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class m_frmImport : Fensanix.Foundation.WinGui.Sbo.Form
    {
        #region Private fields
        /// <summary>
        /// Logger keyed by the declaring type, found through reflection at type initialisation.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private fields

        public void FillAlergensIntoGrid(TordeniaDataTable itemAllergens, String itemCode)
        {
            // The container starts with every row of the passed table, so both passes below act on
            // rows already loaded.
            TordeniaItemAllergenContainer container = new TordeniaItemAllergenContainer();
            container.Fill(itemAllergens);
            container.IsFilteredByAllergenCode = true;

            // Dictionary keyed by item code; each value lists the allergen codes checked for that
            // item.
            TordeniaDictionary<string, List<string>> allergensTypesNotToDelete = m_GetCheckedItemAllergens();

            // Example: if the table holds codes A, B and C and the item's checked list is [B],
            // then A and C are chosen here.
            TordeniaList<TordeniaItemAllergen> allergensToDelete = itemAllergens.AsBusinessObjectList().Where(p => !allergensTypesNotToDelete[itemCode].Contains(p.AllergenCode)).ToTordeniaList();
            foreach (TordeniaItemAllergen packType in allergensToDelete)
            {
                // Reloads the rows for this item and unchecked code, and each one is added to the
                // container before saving.
                TordeniaDataTable packToDeleteDataTable = TordeniaItemAllergenContainer.SelectByAllergenCode(this.ConnectionContext, itemCode, packType.AllergenCode);
                foreach (TordeniaItemAllergenRow staticPackaging in packToDeleteDataTable.Rows)
                {
                    container.Add(staticPackaging);
                }
            }

            // Second pass over the checked codes only, so an unchecked code never reaches the
            // status change below.
            foreach (string allergenToExclude in allergensTypesNotToDelete[itemCode])
            {
                TordeniaDataTable packToDeleteDataTable = TordeniaItemAllergenContainer.SelectByAllergenCode(this.ConnectionContext, itemCode, allergenToExclude);
                foreach (TordeniaItemAllergenRow staticPackaging in packToDeleteDataTable.Rows)
                {
                    // Only Add rows change; rows in any other status keep it.
                    if (staticPackaging.LineStatus == TordeniaItemPackagingTypeLineStatus.Add)
                    {
                        container.ChangeRowLineStatus(staticPackaging.ItemCode, staticPackaging.AllergenCode, TordeniaItemPackagingTypeLineStatus.Unchanged);
                    }
                    
                }
            }

            // Runs after both passes so the save sees the added rows and the changed statuses
            // together.
            TordeniaItemAllergenContainer.SaveAll(container, base.DataContext);
        }



        /// <summary>
        /// Same two passes as the allergen method, keyed on packaging-type codes instead of
        /// allergen codes.
        /// </summary>
        public void FillPackagingTypesIntoGrid(TordeniaDataTable itemPackaging, String itemCode)
        {
            TordeniaItemPackagingTypeContainer container = new TordeniaItemPackagingTypeContainer();
            container.Fill(itemPackaging);
            container.IsFilteredByPackagingTypeCode = true;

            TordeniaDictionary<string, List<string>> packagingTypesNotToDelete = m_GetCheckedPackagingTypes();

            // Packaging-type codes in the table that are absent from this item's checked list.
            TordeniaList<TordeniaItemPackagingType> packagingTypesToDelete = itemPackaging.AsBusinessObjectList().Where(p => !packagingTypesNotToDelete[itemCode].Contains(p.PackagingTypeCode)).ToTordeniaList();
            foreach (TordeniaItemPackagingType packType in packagingTypesToDelete)
            {
                TordeniaDataTable packToDeleteDataTable = TordeniaItemPackagingTypeContainer.SelectByPackagingTypeCode(this.ConnectionContext, itemCode, packType.PackagingTypeCode);
                foreach (TordeniaItemPackagingTypeRow staticPackaging in packToDeleteDataTable.Rows)
                {
                    container.Add(staticPackaging);
                }
            }

            // Checked packaging-type codes, handled after the unchecked ones have been added.
            foreach (string packagingTypeToExclude in packagingTypesNotToDelete[itemCode])
            {
                TordeniaDataTable packToDeleteDataTable = TordeniaItemPackagingTypeContainer.SelectByPackagingTypeCode(this.ConnectionContext, itemCode, packagingTypeToExclude);
                foreach (TordeniaItemPackagingTypeRow staticPackaging in packToDeleteDataTable.Rows)
                {
                    // A checked row in Add status is set to Unchanged in the container by item
                    // code and packaging-type code.
                    if (staticPackaging.LineStatus == TordeniaItemPackagingTypeLineStatus.Add)
                    {
                        container.ChangeRowLineStatus(staticPackaging.ItemCode, staticPackaging.PackagingTypeCode, TordeniaItemPackagingTypeLineStatus.Unchanged);
                    }
                    
                }
            }

            // Persists the container once, after both passes.
            TordeniaItemPackagingTypeContainer.SaveAll(container, base.DataContext);
        }
    }
}
