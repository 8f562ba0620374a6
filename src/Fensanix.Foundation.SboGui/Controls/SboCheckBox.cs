/*
 * Wraps a form checkbox item: the underlying checkbox object is fetched once on first use and
 * cached, and properties and data binding pass straight through to it. GenerateItemEvents gets
 * each item event for this control, turns only the after-action click into the Click event, and
 * reports any handler failure on the status bar of the form's parent instead of letting it escape.
 */
using System;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls
{
	[SboControl(SboControlType.CheckBox)]
	public class SboCheckBox : SboControl
	{
		#region Private members

		private SAPbouiCOM.CheckBox m_checkBox;

		#endregion

		#region Properties

		/// <summary>
		/// Fetched on first access and cached in m_checkBox, so later reads reuse the same object.
		/// </summary>
		[CLSCompliant(false)]
		protected internal SAPbouiCOM.CheckBox InternalSboCheckBoxObject => m_checkBox ?? (m_checkBox = this.GetSpecificSboItemObject<SAPbouiCOM.CheckBox>());

		public bool Checked
		{
			get
			{
				return this.InternalSboCheckBoxObject.Checked;
			}
			set
			{
				this.InternalSboCheckBoxObject.Checked = value;
			}
		}

		public string Caption
		{
			get
			{
				return this.InternalSboCheckBoxObject.Caption;
			}
			set
			{
				this.InternalSboCheckBoxObject.Caption = value;
			}
		}

		#endregion

		#region Constructors

		public SboCheckBox()
		{
		}

		public SboCheckBox(SboControlCollection coll, string uid): base(coll, uid)
		{
		}

		#endregion

		public void BindToDataSource(string tableName, string alias)
		{
			this.InternalSboCheckBoxObject.DataBind.SetBound(true, tableName, alias);
		}

		/// <summary>
		/// The empty table name with the unique ID as alias binds the checkbox to a user data
		/// source rather than a table column.
		/// </summary>
		public void BindToUserDataSource(string uniqueID)
		{
			this.InternalSboCheckBoxObject.DataBind.SetBound(true, "", uniqueID);
		}

		#region Overriden methods

		/// <summary>
		/// Only the after-action CLICK raises Click; the before-action click and every other event
		/// type are ignored. The result is always true, so this control never blocks an event.
		/// </summary>
		public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
		{
			var allow = true;
			try
			{
				if (e.EventType == SboItemEventType.CLICK && !e.BeforeAction)
				{
					this.OnClick(e);
				}
			}
			catch (FensanixException ex)
			{
				s_log.Error($"Error when processing event of type '{e.EventType.ToString()}' on CheckBox '{this.UniqueID}'", ex);
				// A FensanixException carries its own error, which is shown as given.
				parent.Parent.SetStatusBarErrorMessageLocalized(ex.Error);
			}
			catch (Exception ex)
			{
				s_log.Error($"Error when processing event of type '{e.EventType.ToString()}' on CheckBox '{this.UniqueID}'", ex);
				parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.CheckBoxEvent", "Error when processing event of type '{0}' on CheckBox '{1}'. Error: '{2}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.EventType.ToString(), this.UniqueID, ex.Message);
			}
			return allow;
		}

		#endregion

		#region Events

		public event EventHandler<ItemEventArgs> Click;

		protected virtual void OnClick(ItemEventArgs e)
		{
			if (Click != null)
			{
				Click(this, e);
			}
		}

		#endregion
	}
}
