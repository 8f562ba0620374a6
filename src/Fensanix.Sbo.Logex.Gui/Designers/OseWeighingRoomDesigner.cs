/*
 * Binds the weighing-room object held by the base designer to a two-tab editor: general settings
 * and a cycle-count control. ShowDesigner copies the object's values into the controls while
 * m_locked is set, so the change handlers those assignments fire neither write back nor report an
 * edit. It also reads the last count operation from the database for the cycle-count tab.
 * Afterwards each user edit writes straight into the object and calls ParentContainer.DataChanged.
 * The Active box is enabled only while both location codes are non-empty.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
    public partial class OseWeighingRoomDesigner : OseBaseDesigner
    {
        /// <summary>
        /// Set only while ShowDesigner fills the controls; handlers that check it ignore those
        /// programmatic changes.
        /// </summary>
        private bool m_locked;

        public OseWeighingRoomDesigner()
        {
            InitializeComponent();
        }

        public override void ShowDesigner()
        {
            m_locked = true;
            // The finally clears the lock even if the database read throws; otherwise every later
            // user edit would be silently ignored.
            try
            {
                m_chbActive.Checked = this.TordeniaOseWeighingRoom.IsActive;
                m_txtInputLocation.Text = this.TordeniaOseWeighingRoom.InputLocationCode;
                m_txtOutputLocation.Text = this.TordeniaOseWeighingRoom.OutputLocationCode;                

                FillComboboxWithWeighStrategy(this.TordeniaOseWeighingRoom.DefaultWeighStrategy);
                EnableActiveCheckBox();

                // The connection is opened only to read the last count operation and is disposed
                // once the cycle-count control has been set up.
                using (var dbConnection = Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
                {
                    var cycleCountProvider = new Data.Providers.TordeniaCycleCountProviderBase(dbConnection);
                    string userName = null;
                    DateTime? createDate = null;

                    using (var recordSet = cycleCountProvider.GetLastCountOperation(this.TordeniaOseWeighingRoom.Code))
                    {
                        // With no count operation found, userName and createDate stay null and are
                        // passed on as null.
                        if (!recordSet.EoF)
                        {
                            createDate = recordSet.GetTypedValue<DateTime>("CreateDateTime");
                            userName = recordSet.GetTypedValue<string>("U_NAME");
                        }
                    }

                    this.m_cycleCountingStorageLocationControl.SetLocalizedLastCountedText(this.ParentContainer.ScreenLocalizer, userName, createDate);
                    this.m_cycleCountingStorageLocationControl.OseBaseLocationObject = this.TordeniaOseWeighingRoom;
                }
            }
            finally
            {
                m_locked = false;
            }
        }

        /// <summary>
        /// Rebuilds the list with the codes "O" and "I", each shown with text localized under a key
        /// built from the code, e.g. "Logex.AddOn.WeighStrategy.O". The given strategy is converted
        /// to its column value and matched against the item codes; if nothing matches, no item is
        /// selected.
        /// </summary>
        private void FillComboboxWithWeighStrategy(TordeniaWeighStrategy weighStrategy)
        {
            m_cmbWeighStrategy.Items.Clear();
            m_cmbWeighStrategy.Items.Add(new ComboBoxItemCodeName(
                "O".ToString(),
                LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.WeighStrategy.{0}", "O".ToString())));

            m_cmbWeighStrategy.Items.Add(new ComboBoxItemCodeName(
                "I".ToString(),
                LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.WeighStrategy.{0}", "I".ToString())));

            var convertedValue = new TordeniaWeighStrategyConvertor().ConvertBOPropertyToColumn(weighStrategy).ToString();
            foreach (ComboBoxItemCodeName item in m_cmbWeighStrategy.Items)
            {
                if (convertedValue == item.Code)
                {
                    m_cmbWeighStrategy.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// If Input or Output location is missing, the Active check box should be disabled
        /// </summary>
        private void EnableActiveCheckBox()
        {         
            // Example: input "A" with output "" disables the box. Only Enabled changes here;
            // IsActive on the object keeps its value.
            if (string.IsNullOrEmpty(this.TordeniaOseWeighingRoom.OutputLocationCode) || 
                string.IsNullOrEmpty(this.TordeniaOseWeighingRoom.InputLocationCode))
            {
                this.m_chbActive.Enabled = false;
            }
            else
            {
                this.m_chbActive.Enabled = true;
            }
        }

        private void m_chbActive_CheckStateChanged(object sender, EventArgs e)
        {
            if (!m_locked)
            {
                this.TordeniaOseWeighingRoom.IsActive = m_chbActive.Checked;
                this.ParentContainer.DataChanged();
            }
        }

        /// <summary>
        /// Throws InvalidCastException if OseBaseObject is not a TordeniaOseWeighingRoom.
        /// </summary>
        private TordeniaOseWeighingRoom TordeniaOseWeighingRoom
        {
            get
            {
                return (TordeniaOseWeighingRoom)this.OseBaseObject;
            }
        }

        private void m_txtInputLocation_TextChanged(object sender, EventArgs e)
        {
            if (m_locked) { return; }
            this.TordeniaOseWeighingRoom.InputLocationCode = m_txtInputLocation.Text;
            this.ParentContainer.DataChanged();
            // Rechecked on every text change so the Active box unlocks as soon as both codes are
            // non-empty.
            EnableActiveCheckBox();
        }

        private void m_txtOutputLocation_TextChanged(object sender, EventArgs e)
        {
            if (m_locked) { return; }
            this.TordeniaOseWeighingRoom.OutputLocationCode = m_txtOutputLocation.Text;
            this.ParentContainer.DataChanged();
            EnableActiveCheckBox();
        }

        /// <summary>
        /// SelectionChangeCommitted fires for user selections, not when
        /// FillComboboxWithWeighStrategy sets SelectedItem, so this handler has no lock check.
        /// </summary>
        private void m_cmbProdManagerType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_cmbWeighStrategy.SelectedItem != null)
            {
                var strategyConvertor = new TordeniaWeighStrategyConvertor();
                // The selected item's code is turned back into the strategy value by the same
                // convertor used when filling the list.
                this.TordeniaOseWeighingRoom.DefaultWeighStrategy = (TordeniaWeighStrategy)strategyConvertor.ConvertColumnToBOProperty(((ComboBoxItemCodeName)m_cmbWeighStrategy.SelectedItem).Code);
                this.ParentContainer.DataChanged();
            }
        }


        private void OseWeighingRoomDesigner_BackColorChanged(object sender, EventArgs e)
        {
            // Only the direct children of the tab control, the tab pages, get the new colour;
            // controls on the pages keep theirs.
            foreach (Control ctrl in m_tcWeighingRoom.Controls)
            {
                ctrl.BackColor = this.BackColor;
            }
        }

        private void m_cycleCountingStorageLocationControl_UserControlChanged(object sender, EventArgs e)
        {
            // Changes raised while ShowDesigner assigns OseBaseLocationObject are not reported as
            // edits.
            if (!m_locked)
            {
                this.ParentContainer.DataChanged();
            }
        }
    }
}
