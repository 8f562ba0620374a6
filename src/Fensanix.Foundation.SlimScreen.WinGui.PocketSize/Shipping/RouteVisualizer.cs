/*
 * Shows one route in three labels: the date and document entry on the top row, with the
 * description and its template below. Each property setter stores its value and calls
 * LoadLabelText, which rebuilds every label from the stored fields. The labels are created in the
 * Init override, not in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using TransparentStyledLabel=Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Shipping
{
    public class RouteVisualizer : VisualizerBase
    {
        private string m_routeDescription;
        private string m_routeTemplate;
        private string m_routeDate;
        private int m_routeDocEntry;

        private System.ComponentModel.IContainer components = null;

        public RouteVisualizer()
            : base()
        {
        }

        /// <summary>
        /// The labels exist only after this runs, and every setter redraws them, so the setters
        /// depend on Init having run first.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();           
        }
        public string RouteDescription
        {
            get
            {
                return m_routeDescription;
            }
            set
            {
                m_routeDescription = value;
                LoadLabelText();
            }
        }

        public string RouteTemplate
        {
            get
            {
                return m_routeTemplate;
            }
            set
            {
                m_routeTemplate = value;
                LoadLabelText();
            }
        }
        public int RouteDocEntry
        {
            get
            {
                return m_routeDocEntry;
            }
            set
            {
                m_routeDocEntry = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Write-only; the date is stored as a short-date string in the current culture, so the
        /// time part is dropped.
        /// </summary>
        public DateTime RouteDate
        {
            set
            {
                m_routeDate = value.ToShortDateString();
                LoadLabelText();
            }
        }

        #region overriden abstract
        /// <summary>
        /// Loads the text into the labels
        /// </summary>
        protected override void LoadLabelText()
        {
            // An unset document entry shows as "0".
            m_lblRouteDocEntry.Text = m_routeDocEntry.ToString();
            m_lblRouteDate.Text = m_routeDate;
            m_lblRouteDescription.Text = m_routeDescription;
            // With description "North" and template "Weekly" the label reads "North (Weekly)"; an
            // empty or null template leaves the description alone.
            if (!string.IsNullOrEmpty(m_routeTemplate))
            {
                m_lblRouteDescription.Text += " (" + m_routeTemplate + ")";
            }
        }
        #endregion
   
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            m_lblRouteDescription = new TransparentStyledLabel();
            m_lblRouteDate = new TransparentStyledLabel();
            m_lblRouteDocEntry = new TransparentStyledLabel();
            SuspendLayout();
            // 
            // m_lblRouteDescription
            // 
            m_lblRouteDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right));
            m_lblRouteDescription.LocalizationKey = null;
            m_lblRouteDescription.Location = new Point(0, 16);
            m_lblRouteDescription.Name = "m_lblRouteDescription";
            m_lblRouteDescription.Size = new Size(150, 48);
            m_lblRouteDescription.Style = TransparentLabelStyle.TitleStyle1;
            m_lblRouteDescription.TabIndex = 1;
            m_lblRouteDescription.Text = "Customer name - Customer address";
            m_lblRouteDescription.UseMnemonic = false;
            // 
            // m_lblRouteDate
            // 
            m_lblRouteDate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            m_lblRouteDate.LocalizationKey = null;
            m_lblRouteDate.Location = new Point(0, 0);
            m_lblRouteDate.Name = "m_lblRouteDate";
            m_lblRouteDate.Size = new Size(75, 16);
            m_lblRouteDate.Style = TransparentLabelStyle.TitleStyle1;
            m_lblRouteDate.TabIndex = 2;
            m_lblRouteDate.Text = "Customer name - Customer address";
            m_lblRouteDate.UseMnemonic = false;
            // 
            // m_lblRouteDocEntry
            // 
            m_lblRouteDocEntry.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            m_lblRouteDocEntry.LocalizationKey = null;
            m_lblRouteDocEntry.Location = new Point(75, 0);
            m_lblRouteDocEntry.Name = "m_lblRouteDocEntry";
            m_lblRouteDocEntry.Size = new Size(75, 16);
            m_lblRouteDocEntry.Style = TransparentLabelStyle.TitleStyle3;
            m_lblRouteDocEntry.TabIndex = 3;
            m_lblRouteDocEntry.Text = "Customer name - Customer address";
            m_lblRouteDocEntry.TextAlign = ContentAlignment.TopRight;
            m_lblRouteDocEntry.UseMnemonic = false;
            // 
            // RouteVisualizer
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lblRouteDocEntry);
            Controls.Add(m_lblRouteDescription);
            Controls.Add(m_lblRouteDate);
            Name = "RouteVisualizer";
            Size = new Size(150, 64);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// These customization keys identify the three labels to the screen customization system.
        /// </summary>
        [ControlCustomization("lblRouteDescription", false)]
        private TransparentStyledLabel m_lblRouteDescription;
        [ControlCustomization("lblRouteDate", false)]
        private TransparentStyledLabel m_lblRouteDate;
        [ControlCustomization("lblRouteDocEntry", false)]
        private TransparentStyledLabel m_lblRouteDocEntry;
    }
}
