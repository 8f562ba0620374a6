/*
 * Shows a movable location in a designer and lets the user edit it. ShowDesigner copies the
 * location's IsActive flag into the checkbox. It then looks up the location's last cycle count
 * through a cycle-count provider and passes the user name and time to the cycle-counting control.
 * While loading, m_locked is true, so change events raised by these programmatic updates neither
 * write back nor report a change. After that, user edits write to the location object and call
 * ParentContainer.DataChanged.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
	public partial class OseMovableLocationDesigner : OseBaseDesigner
	{
		#region Private fields 

		/// <summary>
		/// True only while ShowDesigner fills the controls; each change handler tests it.
		/// </summary>
		private bool m_locked;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region C'tors

		public OseMovableLocationDesigner()
		{
			InitializeComponent();
		}

		#endregion

		#region Public methods 

		public override void ShowDesigner()
		{
			// Set before assigning Checked, because that assignment can raise CheckStateChanged.
			m_locked = true;
			try
			{
				this.m_chbActive.Checked = TordeniaOseMovableLocation.IsActive;
				
				// The connection is opened with the default type and two null arguments, and is
				// disposed at the end of the block.
				using (var webServiceConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
				{
					TordeniaCycleCountProviderBase provider = new TordeniaCycleCountProviderBase(webServiceConn);

					// Both values stay null when the location has no count operation, and they are
					// passed to the control as null.
					string userName = null;
					DateTime? createDateTime = null;

					using (ISboRecordset innerRset = provider.GetLastCountOperation(TordeniaOseMovableLocation.Code))
					{
						// Only the first row is read; at EoF nothing is read.
						if (innerRset.EoF == false)
						{
							createDateTime = innerRset.GetTypedValue<DateTime>("CreateDateTime");
							userName = innerRset.GetTypedValue<string>("U_NAME");
						}
					}
					this.m_cycleCountingStorageLocationControl.SetLocalizedLastCountedText(ParentContainer.ScreenLocalizer, userName, createDateTime);
					// Assigned while still locked, so a UserControlChanged raised here is ignored.
					this.m_cycleCountingStorageLocationControl.OseBaseLocationObject = TordeniaOseMovableLocation;
				}
			}
			finally
			{
				// Runs even if the query throws, so later user edits are not silently dropped.
				m_locked = false;
			}
		}
		#endregion

		#region Private properties

		private void m_chbActive_CheckStateChanged(object sender, EventArgs e)
		{
			if (!m_locked)
			{
				TordeniaOseMovableLocation.IsActive = m_chbActive.Checked;
				ParentContainer.DataChanged();
			}
		}

		/// <summary>
		/// Casts OseBaseObject and throws InvalidCastException if it holds another type.
		/// </summary>
		private TordeniaOseMovableLocation TordeniaOseMovableLocation
		{
			get { return (TordeniaOseMovableLocation)OseBaseObject; }
		}
		#endregion

		private void m_cycleCountingStorageLocationControl_UserControlChanged(object sender, EventArgs e)
		{
			if (!m_locked)
				this.ParentContainer.DataChanged();
		}

		/// <summary>
		/// The tab control's children are its tab pages, so each page gets the designer's new
		/// background colour.
		/// </summary>
		private void OseMovableLocationDesigner_BackColorChanged(object sender, EventArgs e)
		{
			foreach (var control in this.m_tcMovableLocation.Controls)
			{
				((Control)control).BackColor = this.BackColor;
			}
		}
	}
}
