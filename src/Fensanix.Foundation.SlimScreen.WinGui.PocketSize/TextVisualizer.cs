/*
 * A visualizer control shows one text value in a single label that is anchored to all four edges,
 * so it stretches with the control, and that centers its text. TextValue reads and writes that
 * label's text directly, without keeping a separate copy, and the label exists only once Init has
 * run.
 */
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Visualizer that displays a text value.
    /// </summary>
    public class TextVisualizer : VisualizerBase
    {
        #region Construction

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public TextVisualizer()
            : base()
        {
        }

        /// <summary>
        /// The controls are created here rather than in the constructor, so m_lblDescription is
        /// null until Init runs, and TextValue must not be read or written before then.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        #endregion


        #region Public

        #region Properties

        /// <summary>
        /// Gets or sets the text value.
        /// </summary>
        /// <value>The text value.</value>
        public string TextValue
        {
            get
            {
                return m_lblDescription.Text;
            }
            set
            {
                m_lblDescription.Text = value;
            }
        }

        #endregion
        #endregion

        #region Private



        #region Components

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        [ControlCustomization("lblDescription")]
        private TransparentStyledLabel m_lblDescription;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            this.m_lblDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDescription.LocalizationKey = null;
            this.m_lblDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(177, 35);
            this.m_lblDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelMediumLight;
            this.m_lblDescription.TabIndex = 0;
            this.m_lblDescription.Text = "Jan Met De Pet";
            this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblDescription.UseMnemonic = false;
            // 
            // TextVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblDescription);
            this.Name = "GeneralVisualizer";
            this.Size = new System.Drawing.Size(177, 35);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #endregion
    }
}
