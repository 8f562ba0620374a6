/*
 * Holds an SSCC, a storage location code and a warehouse code and name, and shows them in three
 * styled labels: the SSCC along the bottom, the location at top left and the warehouse at top
 * right. Each property setter stores the value and updates its label immediately, so the setters
 * assume Init has already created the labels. The two warehouse properties share one label and
 * both rebuild its combined text.
 */
#region - NameSpaces

using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Customization;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class SSCCVisualizer : VisualizerBase
   {
       #region - Private Members
      /// <summary>
      /// Backing values returned by the getters; the labels only display them.
      /// </summary>
      private string m_sscc;
      private string m_storageLocationCode;
      private string m_warehouseCode;
      private string m_warehouseName;

      #endregion

        #region - Controls

        /// <summary>
        /// Links each label field to a customization key, which differs from the field name.
        /// </summary>
        [ControlCustomizationAttribute("lblSSCCDescription", false)]
        private TransparentStyledLabel m_lblSSCCDescription;
        [ControlCustomizationAttribute("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;
        [ControlCustomizationAttribute("lblWhs", false)]
        private TransparentStyledLabel m_lblWhs;

        #endregion

        #region - Constructor
        public SSCCVisualizer()
    : base() {}
        #endregion

        #region - Helper Methods
        /// <summary>
        /// Builds the labels; the property setters below rely on them existing.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }
        #endregion

        #region - Public Properties
        public string SSCC
        {
            get
            {
               return m_sscc;
            }
            set
            {
               m_sscc = value;
               // A null SSCC is stored and passed to the label unchanged.
               m_lblSSCCDescription.Text = value;
            }
        }

        public string StorageLocationCode
        {
            get
            {
               return m_storageLocationCode;
            }
            set
            {
               m_storageLocationCode = value;
               m_lblLocation.Text = value;
            }
        }

        public string WarehouseCode
        {
            get
            {
               return m_warehouseCode;
            }
            set
            {
               m_warehouseCode = value;
               // Name and code are combined as "Name(Code)", e.g. name "Main" and code "W1" give
               // "Main(W1)"; when the name is still null it formats as empty, giving "(W1)".
               m_lblWhs.Text = string.Format("{0}({1})", m_warehouseName, m_warehouseCode);
            }
        }

        public string WarehouseName
        {
            get
            {
               return m_warehouseName;
            }
            set
            {
               m_warehouseName = value;
               // Repeats the WarehouseCode format, so either property can be set first and the
               // label reflects both once both are set.
               m_lblWhs.Text = string.Format("{0}({1})", m_warehouseName, m_warehouseCode);
            }
        }

        #endregion
    }
}
