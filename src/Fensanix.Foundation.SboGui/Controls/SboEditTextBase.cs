/*
 * Holds the shared behaviour of edit-text controls: lazy access to the underlying edit-text
 * object, pass-through properties, data binding and choose-from-list setup. GenerateItemEvents
 * maps incoming item events to the Click, Validate, FocusLost, KeyDown and ChooseFromList events.
 * Only the key-down path can block an event, so MaxLength is enforced here in code and is not
 * passed to the underlying object.
 */
using System;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Data;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls
{
	public abstract class SboEditTextBase : SboControl
	{
		#region Private members

		private int? m_maxLength;
		private SAPbouiCOM.EditText m_internalObject;

		#endregion

		#region Constructors

		public SboEditTextBase():base()
		{
			m_maxLength = null;
		}

		public SboEditTextBase(SboControlCollection coll, string uid): base(coll, uid)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Fetched on first access and cached in m_internalObject.
		/// </summary>
		[CLSCompliant(false)]
		protected internal SAPbouiCOM.EditText InternalSboEditTextObject => m_internalObject ?? (m_internalObject = this.GetSpecificSboItemObject<SAPbouiCOM.EditText>());

		public string Value
		{
			get { return this.InternalSboEditTextObject.Value; }
			set { this.InternalSboEditTextObject.Value = value; }
		}

		public string DisplayText
		{
			get { return this.InternalSboEditTextObject.String; }
			set { this.InternalSboEditTextObject.String = value; }
		}

		/// <summary>
		/// Null means no limit; the value is checked only in OnKeyDown.
		/// </summary>
		public int? MaxLength
		{
			get { return m_maxLength; }
			set { m_maxLength = value; }
		}

		public bool SuppressZeros
		{
			get { return this.InternalSboEditTextObject.SuppressZeros; }
			set { this.InternalSboEditTextObject.SuppressZeros = value; }
		}

		public bool Active
		{
			get { return this.InternalSboEditTextObject.Active; }
			set { this.InternalSboEditTextObject.Active = value; }
		}

		#endregion


		#region Overriden methods

		/// <summary>
		/// CLICK, VALIDATE and LOST_FOCUS are raised for both before- and after-action events. Only
		/// KEY_DOWN can return false, which is taken from Cancel after handlers have run. If a
		/// handler throws, the error is logged and shown, and the result stays true.
		/// </summary>
		public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
		{
			var allow = true;
			try
			{
				switch (e.EventType)
				{
					case SboItemEventType.CLICK:
						this.OnClick(e);
						break;
					case SboItemEventType.VALIDATE:
						this.OnValidate(e);
						break;
					case SboItemEventType.LOST_FOCUS:
						this.OnFocusLost(e);
						break;
					case SboItemEventType.KEY_DOWN:
						var helper = new KeyDownEventArgs(e);
						this.OnKeyDown(helper);
						allow = !helper.Cancel;
						break;
					case SboItemEventType.CHOOSE_FROM_LIST:
						this.OnChooseFromList(new SboChooseFromListEventArgs(e.InternalSboItemEventObject));
						break;
				}
			}
			catch (FensanixException ex)
			{
				s_log.Error($"Error when processing event of type '{e.EventType.ToString()}' on EditTextBase '{this.UniqueID}'", ex);
				parent.Parent.SetStatusBarErrorMessageLocalized(ex.Error);
			}
			catch (Exception ex)
			{
				s_log.Error($"Error when processing event of type '{e.EventType.ToString()}' on EditTextBase '{this.UniqueID}'", ex);
				parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.EditTextBaseEvent", "Error when processing event of type '{0}' on EditTextBase '{1}'. Error: '{2}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.EventType.ToString(), this.UniqueID, ex.Message);
			}
			return allow;
		}

		#endregion

		#region Events

		public event EventHandler<ItemEventArgs> Click;

		public event EventHandler<ItemEventArgs> Validate;

		public event EventHandler<ItemEventArgs> FocusLost;

		public event EventHandler<KeyDownEventArgs> KeyDown;

		public event EventHandler<SboChooseFromListEventArgs> ChooseFromList;

		protected virtual void OnClick(ItemEventArgs e)
		{
			Click?.Invoke(this, e);
		}

		protected virtual void OnValidate(ItemEventArgs e)
		{
			this.Validate?.Invoke(this, e);
		}

		protected virtual void OnFocusLost(ItemEventArgs e)
		{
			FocusLost?.Invoke(this, e);
		}

		protected virtual void OnKeyDown(KeyDownEventArgs e)
		{
			// Key code 8 is exempt from the limit, and only before-action key presses are checked.
			if (m_maxLength.HasValue && e.Key != 8)
			{
				if (e.BeforeAction)
				{
					var curValueLength = this.Value.Length;
					// Example: with MaxLength 10 and a 10-character Value, Cancel is set and the
					// key press is blocked. With 9 characters, the press is allowed.
					if (curValueLength >= (int)this.MaxLength)
					{
						e.Cancel = true;
					}
				}
			}
			// Handlers run after the length check and can still reset Cancel.
			KeyDown?.Invoke(this, e);
		}

		protected virtual void OnChooseFromList(SboChooseFromListEventArgs e)
		{
			ChooseFromList?.Invoke(this, e);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// The empty table name with the unique ID as alias binds the field to a user data source.
		/// </summary>
		public void BindToUserDataSource(string uniqueID)
		{
			this.InternalSboEditTextObject.DataBind.SetBound(true, "", uniqueID);
		}

		public void BindToDataSource(string tableName, string alias)
		{
			this.InternalSboEditTextObject.DataBind.SetBound(true, tableName, alias);
		}

		public void SetChooseFromList(string uniqueID, string alias)
		{
			this.InternalSboEditTextObject.ChooseFromListUID = uniqueID;
			this.InternalSboEditTextObject.ChooseFromListAlias = alias;
		}

		#endregion
	}
}
