/*
 * Selects combo box entries by integer key or string code, reads the key or code of the current
 * selection, and builds key/name items with a localized caption.
 */
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Utilities;
using System.Globalization;
using Fensanix.Foundation.WinGui.Sbo;
using ComboBox = Fensanix.Foundation.WinGui.Sbo.ComboBox;

namespace Fensanix.Sbo.Logex.Gui
{
    public static class ComboBoxHelper
    {
        public static void SetSelectedIndexComboBoxItemKeyName(int key, ComboBox combobox)
        {
            // Clearing first means that no match leaves nothing selected. The loop does not stop
            // at a match, so with duplicate keys the last one wins: keys 3, 5, 3 searched for 3
            // select index 2.
            combobox.SelectedIndex = -1;

            ComboBox.ObjectCollection comboBoxItems = combobox.Items;
            for (int idx = 0; idx < comboBoxItems.Count; idx++)
            {
                // Every entry must be a ComboBoxItemKeyName, because the as-cast yields null for
                // any other type.
                var item = comboBoxItems[idx] as ComboBoxItemKeyName;
                if (item.Key == key)
                {
                    combobox.SelectedIndex = idx;
                }
            }
        }

        public static void SetSelectedIndexComboBoxItemCodeName(string code, ComboBox combobox)
        {
            combobox.SelectedIndex = -1;

            ComboBox.ObjectCollection comboBoxItems = combobox.Items;
            for (int idx = 0; idx < comboBoxItems.Count; idx++)
            {
                var item = comboBoxItems[idx] as ComboBoxItemCodeName;
                // The comparison is case-sensitive (ignoreCase is false) and uses
                // invariant-culture rules, so "a" and "A" do not match.
                if (string.Compare(item.Code, code, false, CultureInfo.InvariantCulture) == 0)
                {
                    combobox.SelectedIndex = idx;
                }
            }
        }

        public static void SetSelectedIndexComboBoxItemBatchAttribute(string code, ComboBox combobox)
        {
            combobox.SelectedIndex = -1;

            ComboBox.ObjectCollection comboBoxItems = combobox.Items;
            for (int idx = 0; idx < comboBoxItems.Count; idx++)
            {
                // This is the same scan as above, but entries must be ComboBoxItemBatchAttribute.
                // Their Code is the code passed to that class's constructor.
                var item = comboBoxItems[idx] as ComboBoxItemBatchAttribute;
                if (string.Compare(item.Code, code, false, CultureInfo.InvariantCulture) == 0)
                {
                    combobox.SelectedIndex = idx;
                }
            }
        }

        public static int? GetKeySelectedComboBoxItem(ComboBox combobox)
        {
            // Returns null when nothing is selected or the selection is not a ComboBoxItemKeyName,
            // so callers must handle a missing key.
            var selectedItem = combobox.SelectedItem as ComboBoxItemKeyName;
            if (selectedItem == null)
            {
                return null;
            }

            return selectedItem.Key;
        }

        public static string GetCodeSelectedComboBoxItem(ComboBox combobox)
        {
            // ComboBoxItemBatchAttribute entries also pass this cast, because that class derives
            // from ComboBoxItemCodeName.
            var selectedItem = combobox.SelectedItem as ComboBoxItemCodeName;
            if (selectedItem == null)
            {
                return null;
            }

            return selectedItem.Code;
        }

        public static ComboBoxItemKeyName GetLocalizedComboboxItemKeyName(Localizer localizer, int key, string localizationKey)
        {
            // The caption comes from the localization key, while the integer key is stored
            // unchanged.
            string name = LocalizerHelper.GetMessage(localizer, localizationKey);
            return new ComboBoxItemKeyName(key, name);
        }
    }
}
