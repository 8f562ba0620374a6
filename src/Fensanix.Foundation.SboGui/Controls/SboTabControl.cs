using System;
using SAPbouiCOM;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls
{
	/// <summary>
	/// SBO Tab control wrapper class. Contains basic properties and methods. 
	/// </summary>
	[SboControl(SboControlType.TabControl)]
	public class SboTabControl : SboControl
	{
		/// <summary>
		/// One attribute instance is shared by all tab controls and is returned by
		/// GetSboControlAttribute.
		/// </summary>
		private static SboControlAttribute s_sboControlAttr = new SboControlAttribute(SboControlType.TabControl);

		private SAPbouiCOM.Folder m_internalSboFolderObject = null;

		#region Events

		/// <summary>
		/// The click event
		/// </summary>
		public event EventHandler<ItemEventArgs> Click;

		#endregion Events

		#region Constructors

		/// <summary>
		/// Creates the blank instance of the control representation.
		/// </summary>
		public SboTabControl()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SboTabControl"/> class.
		/// </summary>
		/// <param name="coll">The coll.</param>
		/// <param name="uid">The UID.</param>
		public SboTabControl(SboControlCollection coll, string uid)
			: base(coll, uid)
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the internal SBO object wrapped by this class.
		/// </summary>
		/// <value>The internal SBO folder object.</value>
		[CLSCompliant(false)]
		public Folder InternalSboFolderObject
		{
			get
			{
				// The folder object is fetched on first use and cached, so later calls reuse the
				// same object.
				if (m_internalSboFolderObject == null)
				{
					m_internalSboFolderObject = GetSpecificSboItemObject<SAPbouiCOM.Folder>();
				}

				return m_internalSboFolderObject;
			}
		}

		#endregion Properties

		#region Methods
		/// <summary>
		/// Generates the events.
		/// </summary>
		/// <param name="e">The <see cref="ItemEventArgs"/> instance containing the event data.</param>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
		{
			// Never set to false, so this handler never cancels the SBO event, even after an
			// error.
			bool bubbleEvent = true;

			try
			{
				switch (e.EventType)
				{
					case SboItemEventType.CLICK:
						{
							// Click is raised only after the action. The before-action pass goes
							// through without raising anything.
							if (!e.BeforeAction)
							{
								OnClick(e);
							}
							break;
						}
				}
			}
			catch (FensanixException ex)
			{
				SboControl.s_log.Error(string.Format("Error when processing event of type '{0}' on TabControl '{1}'", e.EventType.ToString(), this.UniqueID), ex);
				parent.Parent.SetStatusBarErrorMessageLocalized(ex.Error);
			}
			catch (System.Exception ex)
			{
				// Any other exception shows a generic localized message naming the event type, the
				// UID and the exception message.
				SboControl.s_log.Error(string.Format("Error when processing event of type '{0}' on TabControl '{1}'", e.EventType.ToString(), this.UniqueID), ex);
				parent.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.TabControlEvent", "Error when processing event of type '{0}' on TabControl '{1}'. Error: '{2}'",
					SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error, e.EventType.ToString(), this.UniqueID, ex.Message);
			}

			return bubbleEvent;
		}

		/// <summary>
		/// Gets or sets the text shown on the control.
		/// </summary>
		/// <value>The caption.</value>
		public string Caption
		{
			get { return InternalSboFolderObject.Caption; }
			// Reads and writes go straight to the SBO folder each time and are not cached here.
			set { InternalSboFolderObject.Caption = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="SboTabControl"/> is selected.
		/// </summary>
		/// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
		public bool Selected
		{
			get
			{
				return InternalSboFolderObject.Selected;
			}
		}

		/// <summary>
		/// Groups the control with the tab control having the specified unique ID.
		/// </summary>
		/// <param name="uniqueID">The unique ID.</param>
		public void GroupWith(string uniqueID)
		{
			InternalSboFolderObject.GroupWith(uniqueID);
		}

		/// <summary>
		/// Groups the control with internal SboTabControl object of the specified control.
		/// </summary>
		/// <param name="control">The control.</param>
		public void GroupWith(SboTabControl control)
		{
			// The control must not be null; grouping uses only its UniqueID.
			InternalSboFolderObject.GroupWith(control.UniqueID);
		}

		/// <summary>
		/// Sets this <see cref="SboTabControl"/> with identifier UniqueID selected.
		/// </summary>
		public void Select()
		{
			InternalSboFolderObject.Select();
		}

		/// <summary>
		/// Called when [click].
		/// </summary>
		/// <param name="e">The <see cref="ItemEventArgs"/> instance containing the event data.</param>
		protected virtual void OnClick(ItemEventArgs e)
		{
			if (Click != null)
			{
				Click(this, e);
			}
		}

		/// <summary>
		/// Gets the SBO control defining attribute.
		/// </summary>
		/// <returns></returns>
		public override SboControlAttribute GetSboControlAttribute()
		{
			return s_sboControlAttr;
		}

		/// <summary>
		/// Sets the data binding of the object.
		/// </summary>
		/// <param name="bound">Indication whether the control object is data bound or unbound.</param>
		/// <param name="tableName">Name of the table to which a database field is attached.</param>
		/// <param name="alias">Database field name.</param>
		public void SetDataBound(bool bound, string tableName, string alias)
		{
			InternalSboFolderObject.DataBind.SetBound(bound, tableName, alias);
		}

		#endregion Methods
	}
}
