/*
 * Shows a borderless, parent-sized list of key/value pairs in a grid whose rows are drawn by
 * ListVisualizer controls, with Key and Value mapped from the StringItem objects built when
 * ListItems is set. Row heights are measured lazily with a throwaway ListVisualizer and cached by
 * row index. When customization is enabled and both ids are present, the cog toggles customize
 * mode through CustomizationProvider, which is given Clicked so a chosen control opens a modal
 * CustomizationWindow. The title button closes the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SlimScreen.WinGui.Providers;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Extensions;
using Fensanix.Foundation.WinGui.PocketSize;

using IStringLocalizer = Fensanix.Foundation.Globalization.ILocalizable;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public partial class ListWindow : Form, IStringLocalizer, ILocalizableScreen
    {
        private CustomizationProvider m_customizationProvider;
        /// <summary>
        /// Cached row heights keyed by row index, filled by DataGridView_RowHeightInfoNeeded.
        /// </summary>
        private TordeniaDictionary<int, int> m_dgRowHeights;
        private Size m_parentSize;
        private List<KeyValuePair<string, string>> m_listItems;
        private Localizer m_localizer;
        private string m_localizationKey;
        public string WorkflowId { get; private set; }
        public string ScreenId { get; private set; }

        /// <summary>
        /// The setter hands this form and Clicked to the provider along with the new mode.
        /// </summary>
        protected bool CustomizeModeIsOn
        {
            get { return this.m_customizationProvider.GetCustomizeModeIsOn(); }
            set { this.m_customizationProvider.SetCustomizeModeIsOn(value, this, Clicked); }
        }

        public ListWindow()
        {
            m_customizationProvider = new CustomizationProvider();
            m_dgRowHeights = new TordeniaDictionary<int, int>();
            InitializeComponent();
        }

        public ListWindow(string workflowId, string screenId, Size parentSize)
        {
            m_customizationProvider = new CustomizationProvider();
            m_dgRowHeights = new TordeniaDictionary<int, int>();
            InitializeComponent();

            DataGridControlRowRenderer cr = new DataGridControlRowRenderer(typeof(ListVisualizer));
            cr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("Key", "Key"));
            cr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("Value", "Value"));
            m_dgItems.ControlRowRenderer = cr;

            WorkflowId = workflowId;
            // ScreenId stays null when screenId is null or empty, which keeps the cog hidden in
            // OnLoad; "Main" becomes "Main|ListWindow".
            if (!string.IsNullOrEmpty(screenId))
                ScreenId = screenId + "|" + this.GetType().Name;

            m_parentSize = parentSize;
            // The window takes the parent's full size, replacing the 240×240 from the designer.
            this.Size = new Size(m_parentSize.Width, m_parentSize.Height);

            // Heights are asked for per row, so measuring can wait until a row is needed.
            m_dgItems.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_pbCog.Visible = BaseScreen.IsCustomizable && !string.IsNullOrEmpty(this.WorkflowId) && !string.IsNullOrEmpty(this.ScreenId);
            m_pbCog.BringToFront();
            // Customize mode is always switched off on load, and the cog itself is never a
            // customization target.
            this.m_pbCog.Customizable = false;
            this.CustomizeModeIsOn = false;
        }

        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            int height;
            // Only the first request for a row index measures; later ones reuse the cached value.
            if (!m_dgRowHeights.TryGetValue(e.RowIndex, out height))
            {
                ListVisualizer lc = new ListVisualizer();
                // The third cell holds the text to measure.
                lc.Value = m_dgItems.DataGridView.Rows[e.RowIndex].Cells[2].Value.ToString();
                lc.Size = new Size(m_dgItems.ViewWidth(), 10);
                // A zero height lets the second child report the height its text needs at the
                // grid's view width.
                var status = lc.Controls[1].GetPreferredSize(new Size(lc.Width, 0));
                // For example, text needing 34 px plus a 20 px first child gives a 54 px row.
                height = status.Height + lc.Controls[0].Height;
                m_dgRowHeights[e.RowIndex] = height;
            }
            e.Height = height;
        }

        public string LocalizationKey
        {
            get { return m_localizationKey; }
            set { m_localizationKey = value; }
        }

        public Localizer ScreenLocalizer
        {
            get { return m_localizer; }
            set { m_localizer = value; }
        }

        public List<KeyValuePair<string, string>> ListItems
        {
            get => m_listItems;
            set 
            {
                m_listItems = value;
                // The grid gets a new list of StringItem objects, so later edits to the caller's
                // list show only after ListItems is set again.
                List<StringItem> items = m_listItems.Select(s => new StringItem { Key = s.Key, Value = s.Value }).ToList();
                m_dgItems.DataSource = items;
            }
        }

        public void SetTitle(string title)
        {
            btnAbout.Text = title;
        }

        private void m_pbCog_Click(object sender, EventArgs e)
        {
            // The image follows the mode after the flip: red when turning on, grey when turning
            // off.
            m_pbCog.Image = this.CustomizeModeIsOn ? Properties.Resources.cog_grey : Properties.Resources.cog_red;
            this.CustomizeModeIsOn = !this.CustomizeModeIsOn;
        }

        private void Clicked(object sender, EventArgs e)
        {
            // The sender's custom control id identifies which control to customize.
            NotifyCustomizationScreen(WorkflowId, ScreenId, this.GetCustomControlId(sender as Control), sender as Control);
        }

        private void NotifyCustomizationScreen(string workflowId, string screenId, string customControlId, Control sender)
        {
            var window = new CustomizationWindow(workflowId, screenId, customControlId, sender);
            // Localization is applied only when a ScreenLocalizer has been assigned.
            ScreenLocalizer?.LocalizeControl(window);

            // ShowDialog blocks until the customization window closes.
            window.ShowDialog();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
