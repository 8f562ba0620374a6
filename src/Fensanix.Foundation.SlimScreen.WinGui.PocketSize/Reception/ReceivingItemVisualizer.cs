/*
 * Holds the values of one received line and turns them into the text of five labels stacked from
 * the top. Every property setter stores its value and then calls LoadLabelText. That call rebuilds
 * all label texts and the visibility of the batch and second user info labels from the current
 * fields. Setting all eleven properties therefore runs the rebuild eleven times, and each pass
 * sees only the values set so far.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    /// <summary>
    /// Shows one received item of the reception: document and line with the product, the received
    /// quantity, the batch/best-before line and the two user info lines. The screen shortens the
    /// row when the batch line or the second user info line is empty; those labels are then hidden
    /// and the labels, docked to the top, close up.
    /// </summary>
    public class ReceivingItemVisualizer : VisualizerBase
    {
        /// <summary>
        /// Fields start at 0 and null, so any value not yet set shows as 0 or as empty text in the
        /// labels.
        /// </summary>
        private int m_docNum;
        private int m_lineNr;
        private string m_itemCode;
        private string m_itemName;
        private double m_quantity;
        private string m_uom;
        private string m_batch1;
        private string m_batch2;
        private string m_bestBeforeDate;
        private string m_userInfo;
        private string m_userInfo2;

        private IContainer components;
        [ControlCustomization("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription;
        [ControlCustomization("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;
        [ControlCustomization("lblUserInfo", false)]
        private TransparentStyledLabel m_lblUserInfo;
        [ControlCustomization("lblUserInfo2", false)]
        private TransparentStyledLabel m_lblUserInfo2;
        [ControlCustomization("lblItriDescription", false)]
        private TransparentStyledLabel m_lblItriDescription;

        /// <summary>
        /// The child controls are created in Init, which the base constructor calls.
        /// </summary>
        protected override void Init()
        {
            this.InitializeComponent();
        }

        public int DocNum
        {
            get { return m_docNum; }
            set { m_docNum = value; LoadLabelText(); }
        }

        public int LineNr
        {
            get { return m_lineNr; }
            set { m_lineNr = value; LoadLabelText(); }
        }

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; LoadLabelText(); }
        }

        public string ItemName
        {
            get { return m_itemName; }
            set { m_itemName = value; LoadLabelText(); }
        }

        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; LoadLabelText(); }
        }

        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; LoadLabelText(); }
        }

        public string Batch1
        {
            get { return m_batch1; }
            set { m_batch1 = value; LoadLabelText(); }
        }

        public string Batch2
        {
            get { return m_batch2; }
            set { m_batch2 = value; LoadLabelText(); }
        }

        public string BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set { m_bestBeforeDate = value; LoadLabelText(); }
        }

        public string UserInfo
        {
            get { return m_userInfo; }
            set { m_userInfo = value; LoadLabelText(); }
        }

        public string UserInfo2
        {
            get { return m_userInfo2; }
            set { m_userInfo2 = value; LoadLabelText(); }
        }

        /// <summary>
        /// "DocNum/LineNr: ItemCode - ItemName", "#quantity uom", the user info lines, and the batch
        /// line with only the parts that are set.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Before DocNum and LineNr are set, the line starts with "0/0: ". With DocNum 1042 and
            // LineNr 3 it starts with "1042/3: ".
            m_lblProductDescription.Text = String.Format("{0}/{1}: {2}", m_docNum, m_lineNr, Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemName, null));
            m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantity(m_quantity, m_uom, false);
            m_lblUserInfo.Text = m_userInfo;
            m_lblUserInfo2.Text = m_userInfo2;
            // The fixed order is batch 1, batch 2, then best-before date.
            string[] parts = new[] { m_batch1, m_batch2, m_bestBeforeDate };
            // FindAll drops null and empty parts, so no separator is left dangling. For example,
            // "B17", "" and "X9" give "B17 - X9", and three empty parts give "".
            m_lblItriDescription.Text = String.Join(" - ", Array.FindAll(parts, p => !String.IsNullOrEmpty(p)));
            // The label is hidden only when all three parts are null or empty, and a hidden
            // top-docked label takes no space.
            m_lblItriDescription.Visible = m_lblItriDescription.Text.Length > 0;
            // The first user info label is never hidden, so it keeps its 15 px row even when its
            // text is empty.
            m_lblUserInfo2.Visible = !String.IsNullOrEmpty(m_userInfo2);
        }

        /// <summary>
        /// The designer container is disposed when present, then the base dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label heights 35, 22, 15, 48 and 15 add up to 135, which is the height of the
        /// control. Change them together so the stacked labels still fill the row.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblUserInfo = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblUserInfo2 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItriDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            this.m_lblProductDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(171, 35);
            this.m_lblProductDescription.UseMnemonic = false;
            this.m_lblQuantity.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(171, 22);
            this.m_lblQuantity.UseMnemonic = false;
            this.m_lblUserInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblUserInfo.Name = "m_lblUserInfo";
            this.m_lblUserInfo.Size = new System.Drawing.Size(171, 15);
            this.m_lblUserInfo.UseMnemonic = false;
            this.m_lblItriDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblItriDescription.Name = "m_lblItriDescription";
            this.m_lblItriDescription.Size = new System.Drawing.Size(171, 48);
            this.m_lblItriDescription.UseMnemonic = false;
            this.m_lblUserInfo2.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblUserInfo2.Name = "m_lblUserInfo2";
            this.m_lblUserInfo2.Size = new System.Drawing.Size(171, 15);
            this.m_lblUserInfo2.UseMnemonic = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // Docked to the top in reverse order, so the product line ends up first.
            this.Controls.Add(this.m_lblItriDescription);
            this.Controls.Add(this.m_lblUserInfo2);
            this.Controls.Add(this.m_lblUserInfo);
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_lblProductDescription);
            this.Name = "ReceivingItemVisualizer";
            this.Size = new System.Drawing.Size(177, 135);
            this.ResumeLayout(false);
        }
    }
}
