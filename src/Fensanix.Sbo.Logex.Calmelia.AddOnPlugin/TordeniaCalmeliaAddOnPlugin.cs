/*
 * When the plugin is constructed, it configures the shared sales document line detail form with
 * the user fields for custom item code, description and second-unit price, the form types it
 * applies to, and a handler that builds the custom description. Initialization then registers the
 * item master data form with the add-on. The handler joins the item's foreign name with its
 * nonzero length, width and height, capped at 50 characters.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.AddOn.Forms;

namespace Fensanix.Sbo.Logex.Calmelia.AddOnPlugin
{
    /// <summary>
    /// Plugin to start SBO addon.
    /// </summary>
    public class TordeniaCalmeliaAddOnPlugin : SboAddOnPlugin
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="addOn"></param>
        public TordeniaCalmeliaAddOnPlugin(SboAddOn addOn)
            : base(addOn)
        {
            TordeniaSalesDocLineDetailForm.Config.CustomItemCodeField = "U_OrgArt";
            TordeniaSalesDocLineDetailForm.Config.CustomItemDescrField = "U_SecOms";
            TordeniaSalesDocLineDetailForm.Config.Uom2PriceField = "U_ppvkpe";
            TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes = new List<string> { "149", "139", "65300", "140", "133", "60090", "60091", "180", "179" };
            TordeniaSalesDocLineDetailForm.BuildCustomItemDescr += TordeniaSalesDocLineDetailForm_BuildCustomItemDescr;
        }

        public override void InitializePlugin()
        {
            base.InitializePlugin();
            AddOn.RegisterSboForm(typeof(Forms.TordeniaItemMasterDataFormCalmelia));
        }

        private bool TordeniaSalesDocLineDetailForm_BuildCustomItemDescr(TordeniaSalesDocLineDetailForm sboForm, ref string value)
        {
            // FrgnName + SLength1, SWidth1, SHeight1
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Holds a space only right after the foreign name. The first dimension written uses it
            // up, so later dimensions get no space.
            string separator = "";
            if (!string.IsNullOrEmpty(sboForm.ItemFieldValues["FrgnName"]))
            {
                sb.Append(sboForm.ItemFieldValues["FrgnName"]);
                separator = " ";
            }
            // Parsed with the database format provider and printed with two decimals in the GUI
            // format. A null value converts to 0 and is skipped, while text that does not parse
            // throws.
            double len = Convert.ToDouble(sboForm.ItemFieldValues["SLength1"], sboForm.FormatProviderDb);
            if (len != 0)
            {
                sb.Append(separator);
                separator = "";
                sb.Append(len.ToString("F2", sboForm.FormatProviderGui));
                sb.Append('x');
            }
            // Example: name "Beam", length 2.5, width 0.1 and height 0.2 give "Beam
            // 2.50x0.10x0.20" with a period decimal separator. With length 0 they give "Beam
            // 0.10x0.20".
            len = Convert.ToDouble(sboForm.ItemFieldValues["SWidth1"], sboForm.FormatProviderDb);
            if (len != 0)
            {
                sb.Append(separator);
                separator = "";
                sb.Append(len.ToString("F2", sboForm.FormatProviderGui));
            }
            len = Convert.ToDouble(sboForm.ItemFieldValues["SHeight1"], sboForm.FormatProviderDb);
            if (len != 0)
            {
                sb.Append(separator);
                separator = "";
                sb.Append('x');
                sb.Append(len.ToString("F2", sboForm.FormatProviderGui));
            }
            // Truncates at 50 characters, even in the middle of a number.
            if (sb.Length > 50) sb.Length = 50;
            // An empty result leaves the incoming value untouched, and the method returns true
            // either way.
            if (sb.Length > 0) value = sb.ToString();
            return true;
        }
        public override void SaveFeedbackDataToDatabase()
        {
        }
    }
}
