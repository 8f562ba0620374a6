/*
 * Shows one pick list as a set of labels. Each property setter stores its value in a field and
 * then calls LoadLabelText, which rebuilds every label from all the stored fields, so properties
 * can be set in any order. The labels exist only after Init has run InitializeComponent, so the
 * setters must not run before Init.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.SlimScreen.Customization;
using System;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// PickListVisualizer class.
    /// </summary>
    public partial class PickListVisualizer : VisualizerBase
    {
        /// <summary>
        /// Typed as object so any kind of ID can be stored; it is shown in square brackets.
        /// </summary>
        object m_shippingID;
        int m_pickListNumber;
        string m_customerName;
        string m_customerDeliveryAddress;
        string m_moveToWarehouseName;
        string m_destinationStorageLocation;

        /// <summary>
        /// Constructor for PickListVisualizer class.
        /// </summary>
        public PickListVisualizer()
        {
        }

        /// <summary>
        /// Initialization of the PickListVisualizer.
        /// </summary>
        protected override void Init()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets and sets Customer name.
        /// </summary>
        public string CustomerName
        {
            set 
            {
                this.m_customerName = value;
                LoadLabelText();
            }

            get 
            {
                return this.m_customerName;
            }
        }

        /// <summary>
        /// Gets and sets the Customer delivery address.
        /// </summary>
        public string CustomerDeliveryAddress
        {
            set
            {
                this.m_customerDeliveryAddress = value;
                LoadLabelText();
            }

            get
            {
                return this.m_customerDeliveryAddress;
            }
        }

        public string MoveToWarehouseName
        {
            set
            {
                m_moveToWarehouseName = value;
                LoadLabelText();
            }

            get
            {
                return this.m_moveToWarehouseName;
            }
        }

        public string DestinationStorageLocation
        {
            set
            {
                m_destinationStorageLocation = value;
                LoadLabelText();
            }

            get
            {
                return this.m_destinationStorageLocation;
            }
        }

        /// <summary>
        /// Gets and sets the Pick list number.
        /// </summary>
        public int PickListNumber
        {
            set
            {
                this.m_pickListNumber = value;
                LoadLabelText();
            }

            get
            {
                return this.m_pickListNumber;
            }
        }

        /// <summary>
        /// Gets and sets the shipping ID.
        /// </summary>
        public object ShippingID
        {
            set
            {
                m_shippingID = value;
                LoadLabelText();
            }

            get
            {
                return this.m_shippingID;
            }
        }

        /// <summary>
        /// Loads and initialize the label texts from the PickListVisualizer.
        /// </summary>
        protected override void LoadLabelText()
        {
            // An ID of 42 shows as "[42]". When Tester.IsNullOrEmpty reports the ID as empty, the
            // label is cleared.
            m_lblShippingID.Text = Tester.IsNullOrEmpty(m_shippingID) ? null : String.Format("[{0}]", this.m_shippingID);

            // The number is an int, so it shows "0" when never set.
            this.m_lblPickListNumber.Text = this.m_pickListNumber.ToString();

            // The warehouse name decides the description form: when it is empty, the customer name
            // and delivery address are shown; otherwise the warehouse name is shown with an
            // optional customer name.
            if (String.IsNullOrEmpty(this.m_moveToWarehouseName))
            {
                // A null address counts as empty, so Replace is not called on null. Each "\r"
                // becomes ", ", and the second Replace merges the doubled separator that blank
                // lines leave: "A\r\rB" becomes "A, , B", then "A, B".
                m_lblPickListDescription.Text = this.m_customerName + " - " + (this.m_customerDeliveryAddress ?? String.Empty).Replace("\r", ", ").Replace(", , ", ", ");
            }
            else
            {
                // For example, "WH2 - Smith", or just "WH2" when the customer name is empty.
                m_lblPickListDescription.Text = this.m_moveToWarehouseName + (String.IsNullOrEmpty(this.m_customerName) ? "" : " - " + this.m_customerName);
            }
            
            m_lblDestinationLocation.Text = m_destinationStorageLocation;
            
            // Row 2 of the table holds the destination label. A height of 0 collapses that row
            // when there is no destination, and 15 restores the designer height.
            if (String.IsNullOrEmpty(DestinationStorageLocation))
            {
                tableLayoutPanel1.RowStyles[2].Height = 0;
            }
            else
            {
                tableLayoutPanel1.RowStyles[2].Height = 15;
            }
        }
    }
}
