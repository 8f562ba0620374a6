/*
 * Shows a packing line in a designer and lets the user edit its Active and
 * BlockStockFromBeingUsedOnProposal flags. ShowDesigner loads both flags into checkboxes and shows
 * a wait cursor while it queries the line's last cycle count. It passes the user name and time of
 * that count to the cycle-counting control. m_locked stays true during loading, so the checkbox
 * and control events raised by these assignments are ignored. Later user changes write to the
 * packing line object and call ParentContainer.DataChanged.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
	public partial class OsePackingLineDesigner : OseBaseDesigner
	{
		#region Private fields 

		/// <summary>
		/// True only during ShowDesigner; the change handlers skip work while it is set.
		/// </summary>
		private bool m_locked;
		private System.ComponentModel.IContainer components = null;
		
		#endregion

		#region C'tors

		public OsePackingLineDesigner()
		{
			InitializeComponent();
		}

		#endregion

		#region Public methods 

		public override void ShowDesigner()
		{
			m_locked = true;
			// The previous cursor is kept so that finally can restore it.
			Cursor cur = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// These assignments can raise CheckedChanged, which the lock suppresses.
				m_chbActive.Checked = TordeniaOsePackingLine.IsActive;
				this.m_chbBlockStockFromBeingUsedOnProposal.Checked = TordeniaOsePackingLine.BlockStockFromBeingUsedOnProposal;

				using (var webServiceConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
				{
					TordeniaCycleCountProviderBase provider = new TordeniaCycleCountProviderBase(webServiceConn);

					// These stay null when the recordset is at EoF, meaning no count operation
					// exists for this line.
					string userName = null;
					DateTime? createDateTime = null;

					// Queried by the packing line's Code; the recordset is disposed before the
					// control is updated.
					using (ISboRecordset innerRset = provider.GetLastCountOperation(TordeniaOsePackingLine.Code))
					{
						if (innerRset.EoF == false)
						{
							createDateTime = innerRset.GetTypedValue<DateTime>("CreateDateTime");
							userName = innerRset.GetTypedValue<string>("U_NAME");
						}
					}
					this.m_cycleCountingStorageLocationControl.SetLocalizedLastCountedText(ParentContainer.ScreenLocalizer, userName, createDateTime);
					// Set under the lock, so a UserControlChanged raised here does not mark the
					// data changed.
					this.m_cycleCountingStorageLocationControl.OseBaseLocationObject = TordeniaOsePackingLine;
				}
			}
			finally
			{
				// Restores the cursor and releases the lock even if the connection or query
				// throws.
				Cursor.Current = cur;
				m_locked = false;
			}
		}
		#endregion

		#region Private properties

		/// <summary>
		/// Casts OseBaseObject and throws InvalidCastException if it is not a packing line.
		/// </summary>
		private TordeniaOsePackingLine TordeniaOsePackingLine
		{
			get { return (TordeniaOsePackingLine)OseBaseObject; }
		}
		#endregion

		#region GUI EventHandlers

		/// <summary>
		/// Copies a user toggle into IsActive and notifies the parent container; while loading, it
		/// does nothing.
		/// </summary>
		private void m_chbActive_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_locked)
			{
				TordeniaOsePackingLine.IsActive = m_chbActive.Checked;
				ParentContainer.DataChanged();
			}
		}

		private void OsePackingLineDesigner_BackColorChanged(object sender, EventArgs e)
		{
			// Each tab page takes the designer's background colour.
			foreach (var control in this.m_tcPackingLine.Controls)
			{
				((Control)control).BackColor = this.BackColor;
			}
		}

		private void m_cycleCountingStorageLocationControl_UserControlChanged(object sender, EventArgs e)
		{
			if (!m_locked)
				this.ParentContainer.DataChanged();
		}

		/// <summary>
		/// Like the Active handler, but for BlockStockFromBeingUsedOnProposal.
		/// </summary>
		private void m_chbBlockStockFromBeingUsedOnProposal_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_locked)
			{
				TordeniaOsePackingLine.BlockStockFromBeingUsedOnProposal = this.m_chbBlockStockFromBeingUsedOnProposal.Checked;
				ParentContainer.DataChanged();
			}
		}
		#endregion
	}
}
