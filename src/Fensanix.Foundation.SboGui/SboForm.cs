using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Controls.Grid;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
	/// <summary>
	/// Summary description for <see cref="SboForm"/>.
	/// Represents a system form.
	/// 
	/// This class represents the most common visible and hidden items on the form.
	/// </summary>
	public class SboForm : ILocalizable, IDisposable
	{
		#region Fields
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ItemEventArgs m_lastItemEvent;
		private SboControl m_controlToActivate;
		/// <summary>
		/// Set after a changed item event and cleared after any after-action menu event.
		/// </summary>
		private bool m_itemChanged;
		private SboForm m_parentFormForModal;
		private SboForm m_modalChildForm;
		/// <summary>
		/// Derived forms set this to turn on the prompt in CanLoseChanges. It is false by default.
		/// </summary>
		protected bool ShouldAskForChangesMayBeLost;

		private const string UDF_FORM_CROSS_ITEM_ID = "4";

		private const string AUTOMESSAGEBOX_PAIRSEPARATOR = "|";
		private const string AUTOMESSAGEBOX_KEYVALUESEPARATOR = ";";
		private const int AUTOMESSAGEBOX_TIMEOUT_MILLISECONDS = 5000;

		private BoLanguages? m_language;
		#endregion

		/// <summary>
		/// The OK button id which is a known constant.
		/// </summary>
		public const string OK_BUTTON_ID = "1";

		/// <summary>
		/// The Cancel button id which is a known constant.
		/// </summary>
		public const string CANCEL_BUTTON_ID = "2";

		/// <summary>
		/// The pixel spacing between buttons when they are found next to each other.
		/// </summary>
		public const int SPACING_BUTTONS = 5;

		/// <summary>
		/// Creates an instance of <see cref="SboForm"/>.
		/// </summary>
		/// <param name="parent">The add-on that is creating this form.</param>
		/// <param name="parentForm">SboForm that creates this form.</param>
		public SboForm(SboAddOn parent, SboForm parentForm)
			: this(parent, SboApplicationHelper.GetUniqueID(), parentForm)
		{ }

		/// <summary>
		/// Creates an instance of <see cref="SboForm"/>.
		/// </summary>
		/// <param name="parent">The add-on that is creating this form.</param>
		/// <param name="formUID">The unique id of this system form.</param>
		/// <param name="parentForm">SboForm that creates this form.</param>
		public SboForm(SboAddOn parent, string formUID, SboForm parentForm)
		{
			try
			{
				Parent = parent;
				UniqueID = formUID;

				Controls = new SboControlCollection(this);
				DataTables = new SboDataTableCollection(this);
				DBDataSources = new SboDBDataSourceCollection(this);
				ChooseFromLists = new SboChooseFromListCollection(this);
				UserDataSources = new SboUserDataSourceCollection(this);

				ParentForm = parentForm;

				// Counts constructions only. Nothing shown decrements it, and it is not raised if
				// an earlier step threw.
				++Count;

				s_log.DebugFormat("SboForm with unique id '{0}' created on addOn '{1}'", formUID, parent.AddOnName);
			}
			catch (Exception ex)
			{
				// Construction errors are swallowed, so the caller still gets an object that may
				// be only partly initialised.
				s_log.Debug("SboForm could not be created on addOn " + parent.AddOnName, ex);
				Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.FormConstructor", "Error when constructing form '{0}'. Error: '{1}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, UniqueID, ex.Message);
			}
		}

		#region forms
		/// <summary>
		/// The add-on that creates this form.
		/// </summary>
		public SboAddOn Parent { get; internal set; }

		/// <summary>
		/// The unique identifier of this form.
		/// </summary>
		public string UniqueID { get; internal set; }

		/// <summary>
		/// The pane level of the form.
		/// </summary>
		public int PaneLevel
		{
			get { return InternalSboFormObject.PaneLevel; }
			set { InternalSboFormObject.PaneLevel = value; }
		}

		/// <summary>
		/// Determines whether the form’s settings are enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public bool SettingsEnabled
		{
			get { return InternalSboFormObject.Settings.Enabled; }
			set { InternalSboFormObject.Settings.Enabled = value; }
		}

		/// <summary>
		/// Determines whether the window is system managed.
		/// </summary>
		/// <value><c>true</c> if auto managed; otherwise, <c>false</c>.</value>
		public bool AutoManaged
		{
			get { return InternalSboFormObject.AutoManaged; }
			set { InternalSboFormObject.AutoManaged = value; }
		}

		/// <summary>
		/// Gets or sets the form mode.
		/// </summary>
		/// <value>The form mode.</value>
		public SboFormMode FormMode
		{
			get { return (SboFormMode)InternalSboFormObject.Mode; }
			set { InternalSboFormObject.Mode = (BoFormMode)value; }
		}

		/// <summary>
		/// Sets the id of the default button.
		/// </summary>
		/// <value>The id of the default button.</value>
		public string DefButton
		{
			get { return InternalSboFormObject.DefButton; }
			set { InternalSboFormObject.DefButton = value; }
		}

		/// <summary>
		/// Gets or sets the form title.
		/// </summary>
		/// <value>The form title.</value>
		public string Title
		{
			get { return InternalSboFormObject.Title; }
			set { InternalSboFormObject.Title = value; }
		}

		/// <summary>
		/// Gets or sets the window size.
		/// </summary>
		/// <value>The window size.</value>
		public Size Size
		{
			get { return new Size(InternalSboFormObject.Width, InternalSboFormObject.Height); }
			set
			{ 
				Resize(value);
			}
		}

		/// <summary>
		/// Gets or sets the window width.
		/// </summary>
		/// <value>The window width.</value>
		public int Width
		{
			get { return InternalSboFormObject.Width; }
			set { InternalSboFormObject.Width = value; }
		}

		/// <summary>
		/// Gets or sets the window height.
		/// </summary>
		/// <value>The window height.</value>
		public int Height
		{
			get { return InternalSboFormObject.Height; }
			set { InternalSboFormObject.Height = value; }
		}

		/// <summary>
		/// Gets or sets the range in pixels, with no scroll bars.
		/// </summary>
		/// <value>The size of the window’s content area.</value>
		public Size ClientSize
		{
			// Derived from the outer size: for 600 x 400 this returns 585 x 365. The setter writes
			// the client size directly instead.
			get { return new Size(InternalSboFormObject.Width - 15, InternalSboFormObject.Height - 35); }
			set
			{
				InternalSboFormObject.ClientHeight = value.Height;
				InternalSboFormObject.ClientWidth = value.Width;
			}
		}

		/// <summary>
		/// Resizes the form according to the specified size.
		/// </summary>
		/// <param name="value"></param>
		public void Resize(Size value)
		{
			InternalSboFormObject.Resize(value.Width, value.Height);
		}

		/// <summary>
		/// Sets the active control.
		/// </summary>
		/// <param name="control">The control.</param>
		public void SetActiveControl(SboControl control)
		{
			try
			{
				ActiveControl = control;

				// The setter defers the control when this is not the active form, and the getter
				// then returns that deferred control. A null here means nothing was stored, so the
				// control is kept for FORM_VISIBLE or FORM_ACTIVATE.
				if (ActiveControl == null)
				{
					m_controlToActivate = control;
				}
			}
			catch
			{
				// If the host call fails, for example when there is no active form, activation is
				// deferred as well.
				m_controlToActivate = control;
			}
		}

		/// <summary>
		/// Gets or sets the window position.
		/// </summary>
		/// <value>The window position.</value>
		public Point Location
		{
			get { return new Point(InternalSboFormObject.Left, InternalSboFormObject.Top); }
			set
			{
				InternalSboFormObject.Left = value.X;
				InternalSboFormObject.Top = value.Y;
			}
		}

		[CLSCompliant(false)]
		protected internal SAPbouiCOM.Form InternalSboFormObject { get; private set; }

		[CLSCompliant(false)]
		protected SAPbouiCOM.Application InternalSboApplicationObject { get { return Parent.InternalSboApplicationObject; } }

		[CLSCompliant(false)]
		protected SAPbobsCOM.Company SboCompany { get { return Parent.InternalSboCompanyObject; } }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="SboForm"/> is visible.
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
		public bool Visible
		{
			get { return InternalSboFormObject.Visible; }
			set { InternalSboFormObject.Visible = value; }
		}

		/// <summary>
		/// Gets or sets the active control the selected control in the form.
		/// </summary>
		/// <value>The active control.</value>
		public SboControl ActiveControl
		{
			get
			{
				// The live active item is read only when this form is visible and is the
				// application's active form. Otherwise the deferred control, possibly null, is
				// returned.
				if (InternalSboFormObject.Visible && InternalSboApplicationObject.Forms.ActiveForm.UniqueID == UniqueID)
				{
					return Controls[InternalSboFormObject.ActiveItem];
				}
				
				return m_controlToActivate;
			}
			set
			{
				if (InternalSboApplicationObject.Forms.ActiveForm.UniqueID == UniqueID)
				{
					InternalSboFormObject.ActiveItem = value.UniqueID;
				}
				else
				{
					m_controlToActivate = value;
				}
			}
		}

		/// <summary>
		/// A count of the opened instances of SboForm, which is a simple way to have different instances, in case of no child forms required.
		/// </summary>
		public static int Count { get; private set; }
		#endregion

		#region Events
		public event EventHandler<CancelEventArgs> FormClose;

		public event EventHandler<CancelEventArgs> FormClosed;
		#endregion

		/// <summary>
		/// A collection containing the controls on the form.
		/// </summary>
		public SboControlCollection Controls { get; }

		/// <summary>
		/// A collection containing the user data sources on the form.
		/// </summary>
		public SboUserDataSourceCollection UserDataSources { get; }

		/// <summary>
		/// A collection containing the choose from lists on the form.
		/// </summary>
		public SboChooseFromListCollection ChooseFromLists { get; }

		/// <summary>
		/// A collection containing the data tables on the form.
		/// </summary>
		public SboDataTableCollection DataTables { get; }

        /// <summary>
        /// The sbo form, that is the ancestor or parent of this one.
        /// </summary>
        public SboForm ParentForm { get; private set; }

        /// <summary>
        /// A collection containing the DB data sources on the form.
        /// </summary>
        public SboDBDataSourceCollection DBDataSources { get; }

		/// <summary>
		/// The form supported mode. <see cref="SupportedModes"/>
		/// </summary>
		public int SupportedModes {
			get { return InternalSboFormObject.SupportedModes; } 
			set { InternalSboFormObject.SupportedModes = value; }
		}

		/// <summary>
		/// Declaration of scripting used in the visible elements.
		/// Needs implementation by derivative class.
		/// </summary>
		public virtual void Initialize()
		{ }

		/// <summary>
		/// Needs implementation by derivative class.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="returnValues"></param>
		public virtual void RefreshDataOnCloseChildForm(object sender, object[] returnValues)
		{ }

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <param name="form"></param>
		internal void SetSAPForm(SAPbouiCOM.Form form)
		{
			InternalSboFormObject = form;
		}

		#region Event generation

		public void GenerateMenuEvents(MenuEventArgs e)
		{
			try
			{
				// Runs before the switch for every menu id, including ids the switch ignores.
				OnAllMenuEvents(e);

				switch (e.MenuUID)
				{
					case "1282":
						if (CanLoseChanges(e))
						{
							// The mode is set only after the action and never on system forms,
							// which set their own mode.
							if (!e.BeforeAction && !InternalSboFormObject.IsSystem)
							{
								FormMode = SboFormMode.Add;
							}

							OnAddPressed(e.BeforeAction);
						}
						break;

					case "1290":
						if (CanLoseChanges(e))
						{
							if (!e.BeforeAction && !InternalSboFormObject.IsSystem)
							{
								FormMode = SboFormMode.OK;
							}

							OnFirstRecordPressed(e.BeforeAction);
						}
						break;

					case "1289":
						if (CanLoseChanges(e))
						{
							if (!e.BeforeAction && !InternalSboFormObject.IsSystem)
							{
								FormMode = SboFormMode.OK;
							}

							OnPreviousRecordPressed(e.BeforeAction);
						}			
						break;

					case "1288":
						if (CanLoseChanges(e))
						{
							if (!e.BeforeAction && !InternalSboFormObject.IsSystem)
							{
								FormMode = SboFormMode.OK;
							}

							OnNextRecordPressed(e.BeforeAction);
						}
						break;

					case "1291":
						if (CanLoseChanges(e))
						{
							if (!e.BeforeAction && !InternalSboFormObject.IsSystem)
							{
								FormMode = SboFormMode.OK;
							}

							OnLastRecordPressed(e.BeforeAction);
						}
						break;

					case "1293":
						OnDeleteRowPressed(m_lastItemEvent.ItemUID, m_lastItemEvent.Row, e.BeforeAction, e.Cancel);
						break;					
						
					case "1283":
						OnRemovePressed(e.BeforeAction);
						break;

					case "1281":
						if (CanLoseChanges(e))
						{
							if (!e.BeforeAction && !InternalSboFormObject.IsSystem)
							{
								FormMode = SboFormMode.Find;
							}

							OnFindPressed(e.BeforeAction);
						}
						break;					
						
					case "1304":
						if (CanLoseChanges(e))
						{
							if (!e.BeforeAction && !InternalSboFormObject.IsSystem)
							{
								FormMode = SboFormMode.OK;
							}

							OnRefreshPressed(e);
						}
						break;
				}

				// Any after-action menu event clears the changed flag, including ids not listed
				// above, so the next navigation will not prompt.
				if (!e.BeforeAction)
				{
					m_itemChanged = false;
				}
			}
			catch (Exception ex)
			{
				// Errors here are logged and shown on the status bar. The menu event itself is not
				// cancelled.
				s_log.Error("Error when processing event on form '" + UniqueID + "'", ex);
				Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.FormEvent", "Error when processing event on form '{0}'. Error: '{1}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, UniqueID, ex.Message);
			}
		}

		private bool CanLoseChanges(MenuEventArgs e)
		{
			// After-action calls always return true, because the prompt runs only before the
			// action. Find and OK modes never prompt.
			var result = true;

			//Only ask for changes when the current form is not in Find/View mode
			if (ShouldAskForChangesMayBeLost && m_itemChanged && e.BeforeAction
				&& (FormMode == SboFormMode.Update || FormMode == SboFormMode.Add))
			{
				result = (Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) != DialogResult.Cancel);

				// Cancelling the host event stops the navigation. Returning false also skips the
				// OnXxxPressed handler.
				if (!result)
				{
					e.Cancel = true;
				}
			}

			return result;
		}

		protected virtual void OnAddPressed(bool beforeAction)
		{ }

		protected virtual void OnFirstRecordPressed(bool beforeAction)
		{ }

		protected virtual void OnPreviousRecordPressed(bool beforeAction)
		{ }

		protected virtual void OnNextRecordPressed(bool beforeAction)
		{ }

		protected virtual void OnLastRecordPressed(bool beforeAction)
		{ }

		protected virtual void OnDeleteRowPressed(string uniqueID, int rowNumber, bool beforeAction, bool cancel)
		{ }

		protected virtual void OnRemovePressed(bool beforeAction)
		{ }

		protected virtual void OnFindPressed(bool beforeAction)
		{ }

		protected virtual void OnRefreshPressed(MenuEventArgs e)
		{ }

		protected virtual void OnAllMenuEvents(MenuEventArgs e)
		{ }

		/// <summary>
		/// Handles the scripting of the events that relate to the form’s data.
		/// </summary>
		/// <param name="e">A <see cref="FormDataEventArgs"/> containing event data.</param>
		/// <returns>
		///   <b>True</b> if the event is to be cancelled, else a <b>false</b>.
		/// </returns>
		public bool GenerateFormDataEvents(FormDataEventArgs e)
		{
			//Default
			var cancel = false;

			try
			{
				switch (e.EventType)
				{
					case SboItemEventType.FORM_DATA_ADD:
						OnDataAdd(this, e);
						cancel = e.Cancel;
						break;

					case SboItemEventType.FORM_DATA_UPDATE:
						OnDataUpdate(this, e);
						cancel = e.Cancel;
						break;

					case SboItemEventType.FORM_DATA_DELETE:
						OnDataDelete(this, e);
						cancel = e.Cancel;
						break;

					case SboItemEventType.FORM_DATA_LOAD:
						OnDataLoad(this, e);
						cancel = e.Cancel;
						break;
				}
			}
			catch (Exception ex)
			{
				// A failing handler cancels the data operation, so nothing is saved on error.
				cancel = true;
				s_log.Error("Error when processing form data event on form '" + UniqueID + "'", ex);
				Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.FormDataEvent", "Error when processing form data event on form '{0}'. Error: '{1}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, UniqueID, ex.Message);
			}

			return cancel;
		}

		public bool GenerateFormEvents(ItemEventArgs e)
		{
			//Default
			var cancel = false;

			try
			{
				// Stored before any handler runs, because the row-delete menu event later reads
				// the item id and row of the most recent item event. It is null until the first
				// item event arrives.
				m_lastItemEvent = e;

				OnAllItemEvents(e);

				switch (e.EventType)
				{
					case SboItemEventType.ITEM_PRESSED:
						if (!string.IsNullOrEmpty(e.ItemUID)) //ItemUID is null when OnItemPressed is being called from the menu with the refresh button
						{
							SboControl control;
							if (Controls.TryGet(e.ItemUID, out control))
							{
								if (control != null)
								{
									// A control handler that returns false cancels the event.
									// OnItemPressed below is still called, whatever the control
									// returned.
									cancel = !control.GenerateItemEvents(e, this);
								}
							}
						}

						OnItemPressed(e.ItemUID, e.BeforeAction);
						break;

					case SboItemEventType.GOT_FOCUS:
						OnGotFocus(e.ItemUID, e.BeforeAction);
						break;

					case SboItemEventType.FORM_LOAD:
						if (e.BeforeAction)
						{
							var args = new CancelEventArgs();
							OnFormLoad(this, args);
							cancel = args.Cancel;
						}
						else
						{
							OnFormLoaded(this);
						}
						break;

					case SboItemEventType.FORM_UNLOAD:
						if (e.BeforeAction)
						{
							OnUnloading(this, EventArgs.Empty);
						}
						else
						{
							OnUnloaded(this, EventArgs.Empty);
						}
						break;

					case SboItemEventType.FORM_ACTIVATE:
						OnFormActivated(this);
						break;

					case SboItemEventType.FORM_DEACTIVATE:
						OnFormDeactivated(this);
						break;

					case SboItemEventType.FORM_VISIBLE:
						if (m_controlToActivate != null)
						{
							ActiveControl = m_controlToActivate;
							m_controlToActivate = null;
						}
						break;

					case SboItemEventType.FORM_CLOSE:
						// FORM_CLOSE is reported both before and after the action. Only the
						// before-action result can stop the close.
						if (e.BeforeAction)
						{
							var args = new CancelEventArgs();
							OnFormClose(this, args);
							cancel = args.Cancel;
						}

						if (!e.BeforeAction)
						{
							var args = new CancelEventArgs();
							OnFormClosed(this, args);
							cancel = args.Cancel;
						}

						break;

					case SboItemEventType.FORM_RESIZE:
						OnResize();
						break;

					case SboItemEventType.RIGHT_CLICK:
						OnRightClick(this, e);
						break;

					case SboItemEventType.ALL_EVENTS:
					case SboItemEventType.LOST_FOCUS:
					case SboItemEventType.DATASOURCE_LOAD:
					case SboItemEventType.FORM_KEY_DOWN:
					case SboItemEventType.FORM_MENU_HILIGHT:
					case SboItemEventType.PRINT:
					case SboItemEventType.PRINT_DATA:
					case SboItemEventType.MENU_CLICK:
					case SboItemEventType.FORM_DATA_ADD:
					case SboItemEventType.FORM_DATA_UPDATE:
					case SboItemEventType.FORM_DATA_DELETE:
					case SboItemEventType.FORM_DATA_LOAD:
						break;

					default:
						// Only these three event types are blocked by a modal child. Returning
						// true cancels the event and skips the control dispatch and the rest of
						// this branch.
						if((e.EventType == SboItemEventType.CLICK) || (e.EventType == SboItemEventType.CHOOSE_FROM_LIST) || (e.EventType == SboItemEventType.VALIDATE))
						{
							if (SelectModalChildFormIfAny())
							{
								//if m_childFormisModal and the form is re-activated using the mouse then don't do anything or start the click
								return true;
							}
							
						}
						
						if(!string.IsNullOrEmpty(e.ItemUID))
						{
							SboControl control;
							if (Controls.TryGet(e.ItemUID, out control))
							{
								if (control != null)
								{
									cancel = !control.GenerateItemEvents(e, this);
								}
							}
						}
						else if(e.EventType == SboItemEventType.CLICK)
						{
							// Reached only for a click with no item id, so OnKeyDown gets a null
							// or empty item id here as well.
							OnClick(e.BeforeAction);
							OnKeyDown(e.ItemUID, e.CharPressed, e.BeforeAction);
						}
						break;
				}
			}
			catch( Exception ex )
			{
				// Any exception cancels the item event.
				cancel = true;
				s_log.Error("Error when processing event on form '" + UniqueID + "'", ex);
				Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.FormEvent", "Error when processing event on form '{0}'. Error: '{1}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, UniqueID, ex.Message);
			}

			return cancel;
		}
		#endregion

		internal SAPbouiCOM.Form UDFForm { get; set; }

		public void SetUDFFormValue(string itemUID, string value)
		{
			// Decided before the menu is activated. Activating it is expected to fill UDFForm, and
			// only a window opened here is closed again below.
			var openedByMe = UDFForm == null;
			if (openedByMe)
			{
				//Opens UDF Form
				Parent.ActivateMenuItem(SboMenuUID.USER_DEFINED_FIELDS);
			}

			if (UDFForm != null)
			{
				//Setting UDF item value
				var item = SboControl.ConvertItemToSboControl(UDFForm.Items.Item(itemUID));
				// Only edit text, multi-line edit text and combo box items get the value. Any
				// other item type is skipped without an error.
				if (item is SboEditText)
				{
					((SboEditText)item).Value = value;
				}
				else if (item is SboMultiLineEditText)
				{
					((SboMultiLineEditText)item).Value = value;
				}
				else if (item is SboComboBox)
				{
					((SboComboBox)item).SetSelection(value);
				}
			}
			else
			{
				throw new Exception("User-Defined Fields window could not be opened");
			}

			// An already open window is left open, so the user's own window is not closed.
			if (openedByMe)
			{
				//Target User-Defined Fields is currently opened as a popup. Raising "OK" click using "4" button.
				UDFForm.Items.Item(UDF_FORM_CROSS_ITEM_ID).Click();
			}
		}

		#region event methods
		protected virtual void OnDataDelete(SboForm sboForm, FormDataEventArgs e)
		{ }

		protected virtual void OnDataAdd(SboForm sboForm, FormDataEventArgs e)
		{ }

		protected virtual void OnDataUpdate(SboForm sboForm, FormDataEventArgs e)
		{ }

		protected virtual void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
		{ }

		protected virtual void OnRightClick(SboForm sender, ItemEventArgs e)
		{ }

		protected virtual void OnFormClose(SboForm sboForm, CancelEventArgs e)
		{
			if (FormClose != null)
			{
				FormClose(this, e);
			}

			// While this form still has its own modal child open, closing is cancelled and the
			// child is brought forward instead.
			if (SelectModalChildFormIfAny())
			{
				e.Cancel = true;
				return;
			}

			// Frees the parent from the modal lock taken in SetModalForParentForm. This is skipped
			// when the close was cancelled just above.
			if (m_parentFormForModal != null)
			{
				m_parentFormForModal.DisableForModalChild(null);
			}
		}

		protected virtual void OnFormClosed(SboForm sboForm, CancelEventArgs e)
		{
			if (FormClosed != null)
			{
				FormClosed(this, e);
			}
		}

		protected virtual void OnGotFocus(string itemUID, bool beforeAction)
		{ }

		protected virtual void OnResize()
		{
			try
			{
				var editText = ActiveControl as SboEditTextBase;

				if (editText != null)
				{
					var currentValueOfEditText = editText.Value;

					// Writes the current value back into the active edit text after a resize.
					// Empty or disabled fields are skipped, and failures are only logged at debug
					// level.
					if (!string.IsNullOrEmpty(currentValueOfEditText) && editText.Enabled)
					{
						editText.Value = currentValueOfEditText;
					}
				}
			}
			catch (Exception e)
			{
				s_log.DebugFormat("Exception: {0}", e.ToString());
			}
		}

		protected virtual void OnFormLoad(SboForm sender, CancelEventArgs e)
		{ }

		protected virtual void OnFormLoaded(SboForm sender)
		{ }

		protected virtual void OnUnloading(SboForm sender, EventArgs e)
		{ }

		protected virtual void OnUnloaded(SboForm sender, EventArgs e)
		{ }

		/// <summary>
		/// Applies a control whose activation was deferred while the form was inactive, then sends
		/// focus on to any modal child. Overrides should call base to keep both.
		/// </summary>
		protected virtual void OnFormActivated(SboForm sender)
		{
			if (m_controlToActivate != null)
			{
				ActiveControl = m_controlToActivate;
				m_controlToActivate = null;
			}

			SelectModalChildFormIfAny();
		}

		protected virtual void OnFormDeactivated(SboForm sender)
		{ }

		protected virtual void OnKeyDown(string itemUID, char charPressed, bool beforeAction)
		{ }

		protected virtual void OnItemPressed(string itemUID, bool beforeAction)
		{ }

		protected virtual void OnClick(bool beforeAction)
		{ }

		/// <summary>
		/// This is the only place that marks the form as changed, and only after an item change on
		/// a visible form. Overrides must call base, or the "changes may be lost" prompt never
		/// appears.
		/// </summary>
		protected virtual void OnAllItemEvents(ItemEventArgs e)
		{
			if (!e.BeforeAction && e.ItemChanged && Visible)
			{
				m_itemChanged = true;
			}
		}
		#endregion

		public override string ToString()
		{
			return "";
		}

		protected void EnableMenu(string uniquID)
		{
			InternalSboFormObject.EnableMenu(uniquID, true);
		}

		protected void DisableMenu(string uniqueID)
		{
			InternalSboFormObject.EnableMenu(uniqueID, false);
		}

		public void Close()
		{
			if (InternalSboFormObject == null)
			{
                s_log.Warn("Fensanix.Foundation.SboGui.SboForm.InternalSboFormObject [(null)] - Close -- Failed to close the form");
			}
			else
			{
                InternalSboFormObject.Close();
			}
		}	

		protected string GetLocalizedMessage(string localizationKey, params object[] args)
		{
			// Without an add-on, the key itself is returned as the message.
			if (Parent != null)
			{
				return LocalizerHelper.GetMessage(Parent.ScreenLocalizer, localizationKey, args);
			}

			return localizationKey;
		}

		public string LocalizationKey { get; set; }

		protected virtual void Dispose(bool disposing)
		{
			if (InternalSboFormObject != null)
			{
				// Releases the COM form. After this every property that reads
				// InternalSboFormObject throws, and Close only logs a warning.
				Marshal.ReleaseComObject(InternalSboFormObject);
				InternalSboFormObject = null;
			}

			ParentForm = null;
		}

		~SboForm()
		{
			// Do not re-create Dispose clean-up code here.
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void AddStaticTextAndEditField<T>(out SboStaticText staticText, out T editField, string uniqueIDStaticText, string uniqueIDEditField, string tableName, string columnName, int leftStaticText, int top, int leftEditField, int widthEditField, string defaultCaption, string localizationKey, int paneLevel) where T : SboControl, new()
		{
			// The edit field is created first because the label takes its Top from it and its
			// width from the field's Left.
			editField = Controls.Add<T>(uniqueIDEditField);
			editField.Left = leftEditField;
			editField.Top = top;
			editField.Width = widthEditField;
			editField.AffectsFormMode = true;
			editField.PaneLevel = paneLevel;

			// Binding happens when either name is given. Only the cast that matches T takes
			// effect, and other control types stay unbound.
			if(!string.IsNullOrEmpty(tableName) || !string.IsNullOrEmpty(columnName))
			{
				//for EditText boxes
				(editField as SboEditTextBase)?.BindToDataSource(tableName, columnName);

				//for CheckBoxes 
				(editField as SboCheckBox)?.BindToDataSource(tableName, columnName);

				//for ComboBoxes
				(editField as SboComboBox)?.BindToDataSource(tableName, columnName);
			}
	
			staticText = Controls.Add<SboStaticText>(uniqueIDStaticText);
			staticText.Left = leftStaticText;
			staticText.Top = editField.Top;
			// The label fills the gap up to the field: leftStaticText 10 and leftEditField 130
			// give a width of 120.
			staticText.Width = editField.Left - staticText.Left;
			staticText.LinkTo = uniqueIDEditField;
			staticText.Caption = defaultCaption;
			staticText.LocalizationKey = localizationKey;
			staticText.PaneLevel = paneLevel;
		}

		/// <summary>
		/// Every row of every DB data source is written at Error level as "Table ( Field: value ,
		/// Field: value )". Failures are only logged.
		/// </summary>
		public void LogDBDataSources()
		{
			try
			{
				foreach (DBDataSource dbDataSource in InternalSboFormObject.DataSources.DBDataSources)
				{
					for (var j = 0; j < dbDataSource.Size; j++)
					{
						string line = null;
						for (int i = 0; i < dbDataSource.Fields.Count; i++)
						{
							if (line == null)
							{
								line = "";
							}
							else
							{
								line += " , ";
							}
							line += dbDataSource.Fields.Item(i).Name + ": " + dbDataSource.GetValue(i, j);
						}
						s_log.ErrorFormat("{0} ( {1} )", dbDataSource.TableName, line);
					}
				}
			}
			catch (Exception e)
			{
				s_log.Error("", e);
			}
		}

		/// <summary>
		/// Same row format as LogDBDataSources, applied to the form's data tables.
		/// </summary>
		public void LogDataTables()
		{
			try
			{
				foreach (DataTable dataTable in InternalSboFormObject.DataSources.DataTables)
				{
					for (int j = 0; j < dataTable.Rows.Count; j++)
					{
						string line = null;
						for (int i = 0; i < dataTable.Columns.Count; i++)
						{
							if (line == null)
							{
								line = "";
							}
							else
							{
								line += " , ";
							}
							line += string.Format("{0}: {1}", dataTable.Columns.Item(i).Name, dataTable.GetValue(i, j));
						}
						s_log.ErrorFormat("{0} ( {1} )", dataTable.UniqueID, line);
					}
				}
			}
			catch (Exception e)
			{
				s_log.Error("", e);
			}
		}

		public void Select()
		{
			InternalSboFormObject.Select();
		}

		/// <summary>
		/// Makes this form the modal child of parentForm. Until this form closes, clicks,
		/// choose-from-list and validate events on the parent are cancelled and focus is sent back
		/// here.
		/// </summary>
		public void SetModalForParentForm(SboForm parentForm)
		{
			m_parentFormForModal = parentForm;
			parentForm.DisableForModalChild(this);
		}

		internal void DisableForModalChild(SboForm childForm)
		{
			m_modalChildForm = childForm;
		}

		private bool SelectModalChildFormIfAny()
		{
			if (m_modalChildForm != null)
			{
				// The child is selected on a separate thread after a short delay, so this returns
				// true at once and the current event can be cancelled before the selection
				// happens.
				var t = new Thread(SelectModalChildFormIfAny_Thread);
				t.Start();

				return true;
			}

			return false;
		}

		private void SelectModalChildFormIfAny_Thread()
		{
			Thread.Sleep(50);
			// Checked again after the sleep because the child may have closed in the meantime.
			// Closing calls DisableForModalChild(null), which clears this field.
			if (m_modalChildForm != null)
			{
				try
				{
					m_modalChildForm.Select();
				}
				catch (Exception e)
				{
					s_log.DebugFormat("Exception: {0}", e.ToString());
				}
			}
		}

		/// <summary>
		/// Returns at once. The message boxes are searched and clicked on a new thread, so the
		/// caller can go on to open the box that is expected.
		/// </summary>
		public void HandleAutoMessageBox(string value)
		{
			var t = new Thread(() => HandleAutoMessageBox_InnerThread(value, AUTOMESSAGEBOX_TIMEOUT_MILLISECONDS));
			t.Start();
		}

		/// <summary>
		/// An example string is "1;AboutYes", where '1' is the control id, and AboutYes is the unique id of the button to be clicked on. 
		/// The given message boxes contents will be checked, and clicked on a button if its unique id is the same the one given. 
		/// If there are more than one message boxes give message box string contents in the format of "1;AboutYes|-1;ReportTypeEditor|-1;ReportTypeYes"
		/// </summary>
		/// <param name="value">The string containing the instruction on what control to click.</param>
		/// <param name="timeoutMillis">A timeout of reasonable value</param>
		private void HandleAutoMessageBox_InnerThread(string value, int timeoutMillis)
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			
			// A value with neither separator is a single button id, so it gets control id "0":
			// "AboutYes" becomes "0;AboutYes". A value holding only one of the two separators is
			// left as it is.
			if (!value.Contains(AUTOMESSAGEBOX_PAIRSEPARATOR) && !value.Contains(AUTOMESSAGEBOX_KEYVALUESEPARATOR))
			{
				value = "0;" + value;
			}

			//Pairs are separated with "|" character
			var args = value.Split(new[] { AUTOMESSAGEBOX_PAIRSEPARATOR }, StringSplitOptions.RemoveEmptyEntries);

			// The clock starts once for the whole value, so every pair shares one 5000 ms budget.
			// If an early pair uses it all up, each later pair still gets one lookup, because the
			// do-while runs at least once.
			var startTime = DateTime.Now;
			var atLeastOneHandled = true;

			foreach (var keyValue in args)
			{
				var handled = false;

				//Pairs are key and value in (controlId;UniqueItemId) format, example content: "1;AboutYes"
				var pair = keyValue.Split(new[] {AUTOMESSAGEBOX_KEYVALUESEPARATOR}, StringSplitOptions.RemoveEmptyEntries);

				string id;
				string itemUID;
				// An entry without ";" inside a multi-pair value, such as "AboutYes" in
				// "AboutYes|1;X", also falls back to control id "0".
				if (pair.Length == 1)
				{
					id = "0";
					itemUID = pair[0];
				}
				else
				{
					id = pair[0];
					itemUID = pair[1];
				}

				do
				{
					SboControl control = null;
					try
					{
						control = SboFormHelper.GetSboControlOnAnyForm(Parent, id, itemUID);
					}
					catch (Exception e)
					{
						s_log.DebugFormat("Exception: {0}", e.ToString());
					}

					//when the system says that the open item is missing, the control remains null here
					if (control != null)
					{
						control.InternalSboItemObject.Click();
						handled = true;
						break;
					}

					// Polls every 100 ms until the control shows up or the shared budget runs out.
					Thread.Sleep(100);
				} while ((DateTime.Now - startTime).TotalMilliseconds < timeoutMillis);

				// This becomes false as soon as any single pair is not clicked, so the error below
				// is logged unless every pair was handled.
				atLeastOneHandled = atLeastOneHandled && handled;
			}

			if (!atLeastOneHandled)
			{
				// This runs on the background thread started by HandleAutoMessageBox, not on the
				// caller's thread, so the failure is logged there.
				s_log.Error("Couldn't handle message box(es).");
			}
		}

		/// <summary>
		/// Creates an EditText and its corresponding label with its suffixed label, with simpler.
		/// </summary>
		/// <param name="idSuffix">The dynamic suffix of the control.</param>
		/// <param name="localizationKey">The internationalized label for the control.</param>
		/// <param name="userDataSourceDataType">Port of the Udt type in the string.</param>
		/// <param name="cflBusinessObject">The Businessobject for the choose from list function.</param>
		/// <param name="cflAlias">The alias for the choose from list.</param>
		/// <param name="cflMultiSelection">If the selection can be multiple lines.</param>
		/// <param name="affectsFormMode">If it can and should change the modality of the form.</param>
		/// <returns>A filled in SboEditText with missing aspects created by simplifying assumptions.</returns>
		protected FormEditText AddEditText(string idSuffix, string localizationKey, SboUserDataSourceDataType userDataSourceDataType = SboUserDataSourceDataType.ShortText, SboBusinessObjectType cflBusinessObject = SboBusinessObjectType.None, string cflAlias = null, bool cflMultiSelection = false, bool affectsFormMode = true)
		{
			// A choose-from-list is created only when both a business object and an alias are
			// given. Ids are built from the suffix: "Name" gives "EDT_Name", "ST_Name", "DS_Name"
			// and "CFL_Name".
			return cflBusinessObject != SboBusinessObjectType.None && !string.IsNullOrEmpty(cflAlias) ? AddEditText(GetEditTextIdByIdSuffix(idSuffix), GetStaticTextIdByIdSuffix(idSuffix), localizationKey, GetDataSourceIdByIdSuffix(idSuffix), userDataSourceDataType,
				GetChooseFromListIdByIdSuffix(idSuffix), cflBusinessObject, cflAlias, cflMultiSelection, affectsFormMode) : AddEditText(GetEditTextIdByIdSuffix(idSuffix), GetStaticTextIdByIdSuffix(idSuffix), localizationKey, GetDataSourceIdByIdSuffix(idSuffix), userDataSourceDataType,
				null, SboBusinessObjectType.None, null, false, affectsFormMode);
		}

		/// <summary>
		/// Creates an EditText and its corresponding label, with simple error checking.
		/// </summary>
		/// <param name="editTextId">The control id of the EditText.</param>
		/// <param name="staticTextId">The control id of the label, which is under its form field. </param>
		/// <param name="userDataSourceId">The UniqueID of the label. </param>
		/// <param name="localizationKey">The International language key. </param>
		/// <param name="userDataSourceDataType">The port value, to use different string types, for additional different values.</param>
		/// <param name="chooseFromListId">ID of the choose from list interface.</param>
		/// <param name="cflBusinessObject">The choose from list system implementation.</param>
		/// <param name="cflAlias">The alias name of the choose from list</param>
		/// <param name="cflMultiSelection">If true, the the choose from list can accept more than one line as input.</param>
		/// <param name="affectsFormMode">If true, then this element can change the modality of the form.</param>
		/// <returns>A filled in SboEditText with missing aspects created by simplifying assumptions.</returns>
		protected FormEditText AddEditText(string editTextId, string staticTextId, string localizationKey, string userDataSourceId, SboUserDataSourceDataType userDataSourceDataType = SboUserDataSourceDataType.ShortText, string chooseFromListId = null, SboBusinessObjectType cflBusinessObject = SboBusinessObjectType.None, string cflAlias = null, bool cflMultiSelection = false, bool affectsFormMode = true)
		{
			var item = new FormEditText(this, editTextId, staticTextId, localizationKey, userDataSourceId, chooseFromListId);

			// With no data source id, the edit text is created unbound and no user data source is
			// added.
			if (!string.IsNullOrEmpty(userDataSourceId))
			{
				item.UserDataSource = UserDataSources.Add(userDataSourceId, userDataSourceDataType);
				item.SboEditText.BindToUserDataSource(userDataSourceId);
			}

			if (!string.IsNullOrEmpty(chooseFromListId))
			{
				item.ChooseFromList = ChooseFromLists.Add(chooseFromListId, cflBusinessObject, cflMultiSelection);  //If the system implementation doesn't matter, just use SboBusinessObjectType.None
				item.SboEditText.SetChooseFromList(chooseFromListId,cflAlias);
			}

			return item;
		}

		protected FormButton AddButton(string buttonId, string localizationKey = null)
		{
			return new FormButton(this, buttonId, localizationKey);
		}

		protected FormButton AddOkButton()
		{
			return AddButton(OK_BUTTON_ID, null);
		}

		protected FormButton AddCancelButton()
		{
			return AddButton(CANCEL_BUTTON_ID, null);
		}

		protected FormMatrix AddMatrix(string matrixId, string dataTableId)
		{
			return new FormMatrix(this, matrixId, dataTableId);
		}

		protected FormGrid AddGrid(string gridId, string dataTableId)
		{
			return new FormGrid(this, gridId, dataTableId);
		}

		protected FormComboBox AddComboBox(string idSuffix, string localizationKey, SboUserDataSourceDataType userDataSourceDataType = SboUserDataSourceDataType.ShortText)
		{
			return AddComboBox(GetComboBoxIdByIdSuffix(idSuffix), GetStaticTextIdByIdSuffix(idSuffix), localizationKey, GetDataSourceIdByIdSuffix(idSuffix), userDataSourceDataType);
		}

		/// <summary>
		/// Creates a dynamic combo box on the form with its static text label.
		/// </summary>
		/// <param name="comboBoxId"></param>
		/// <param name="staticTextId"></param>
		/// <param name="localizationKey"></param>
		/// <param name="userDataSourceId"></param>
		/// <param name="userDataSourceDataType"></param>
		/// <returns></returns>
		protected FormComboBox AddComboBox(string comboBoxId, string staticTextId, string localizationKey, string userDataSourceId, SboUserDataSourceDataType userDataSourceDataType = SboUserDataSourceDataType.ShortText)
		{
			var item = new FormComboBox(this, comboBoxId, staticTextId, localizationKey, userDataSourceId);

			if (!string.IsNullOrEmpty(userDataSourceId))
			{
				item.UserDataSource = UserDataSources.Add(userDataSourceId, userDataSourceDataType);
				item.SboComboBox.BindToUserDataSource(userDataSourceId);
			}

			return item;
		}

		/// <summary>
		/// Creates a FormCheckBox element (INPLACE: like combo box). 
		/// </summary>
		/// <param name="idSuffix">The unique dynamic suffix to differentiate check boxes similar to form elements.</param>
		/// <param name="localizationKey">The text in the file.</param>
		/// <returns>The new more complex Form Checkbox.</returns>
		protected FormCheckBox AddCheckBox(string idSuffix, string localizationKey, SboUserDataSourceDataType userDataSourceDataType = SboUserDataSourceDataType.ShortText)
		{
			return AddCheckBox(GetCheckBoxIdByIdSuffix(idSuffix), GetStaticTextIdByIdSuffix(idSuffix), localizationKey, GetDataSourceIdByIdSuffix(idSuffix), userDataSourceDataType);
		}

		/// <summary>
		/// Creates a FormCheckBox element such as Combo box or Edit Text. 
		/// </summary>
		/// <param name="checkBoxId"></param>
		/// <param name="staticTextId"></param>
		/// <param name="localizationKey"></param>
		/// <param name="userDataSourceId"></param>
		/// <param name="userDataSourceDataType"></param>
		/// <returns></returns>
		protected FormCheckBox AddCheckBox(string checkBoxId, string staticTextId, string localizationKey, string userDataSourceId, SboUserDataSourceDataType userDataSourceDataType = SboUserDataSourceDataType.ShortText)
		{
			var item = new FormCheckBox(this, checkBoxId, staticTextId, localizationKey, userDataSourceId);

			if (!string.IsNullOrEmpty(userDataSourceId))
			{
				item.UserDataSource = UserDataSources.Add(userDataSourceId, userDataSourceDataType);
				item.SboCheckBox.BindToUserDataSource(userDataSourceId);
			}

			return item;
		}

		protected bool RightToLeft()
		{
			var language = GetLanguage();
			var sboCulture = SboLanguageHelper.GetCultureInfo(language);
			return sboCulture.TextInfo.IsRightToLeft;
		}

		/// <summary>
		/// Gets the language internal system application property and return it.
		/// If not set, sets it before returning it.
		/// </summary>
		/// <returns></returns>
		private BoLanguages GetLanguage()
		{
			// Read from the application once and cached, so later language changes are not seen by
			// this form.
			if (!m_language.HasValue)
				m_language = InternalSboApplicationObject.Language;
			return m_language.Value;
		}

		protected int TextDirectionMultiplier()
		{
			// Lets callers mirror horizontal offsets: an offset of 20 becomes -20 when the
			// language is written right to left.
			return RightToLeft()? -1 : 1;
		}

		/// <summary>
		/// This function prefixes the given ID with a classifier for the EditText.
		/// </summary>
		/// <param name="idSuffix">The string providing the ID content.</param>
		/// <returns>The prefixed ID.</returns>
		private static string GetEditTextIdByIdSuffix(string idSuffix)
		{
			return "EDT_" + idSuffix;
		}

		/// <summary>
		/// This function prefixes the given ID with a classifier for the StaticText.
		/// </summary>
		/// <param name="idSuffix">The string providing the ID content.</param>
		/// <returns>The prefixed ID string content to locate</returns>
		private static string GetStaticTextIdByIdSuffix(string idSuffix)
		{
			return "ST_" + idSuffix;
		}

		/// <summary>
		/// This function prefixes the given ID with a classifier for the ComboBox.
		/// </summary>
		/// <param name="idSuffix">The string providing the ID content.</param>
		/// <returns>The prefixed ID.</returns>
		private static string GetComboBoxIdByIdSuffix(string idSuffix)
		{
			return "CMB_" + idSuffix;
		}

		/// <summary>
		/// This function prefixes the given ID with a classifier for the CheckBox.
		/// </summary>
		/// <param name="idSuffix">The string providing the ID content.</param>
		/// <returns>The prefixed ID.</returns>
		private static string GetCheckBoxIdByIdSuffix(string idSuffix)
		{
			return "CHK_" + idSuffix;
		}

		/// <summary>
		/// This function prefixes the given ID with a classifier for the data source.
		/// </summary>
		/// <param name="idSuffix">The string providing the ID content.</param>
		/// <returns>The prefixed ID.</returns>
		private static string GetDataSourceIdByIdSuffix(string idSuffix)
		{
			return "DS_" + idSuffix;
		}

		/// <summary>
		/// This function prefixes the given ID with a classifier for the Choose From List elements.
		/// </summary>
		/// <param name="idSuffix">The string, which should provide for thew new ID information.</param>
		/// <returns>The changed string for ID with suffix.</returns>
		private static string GetChooseFromListIdByIdSuffix(string idSuffix)
		{
			return "CFL_" + idSuffix;
		}

		/// <summary>
		/// A freezer to use when modifying the values on the form. It will freeze the form to boost performance.
		/// Use in a using block.
		/// </summary>
		public class Freezer : IDisposable
		{
			private readonly SboForm m_sboForm;

			public Freezer(SboForm sboForm)
			{
				m_sboForm = sboForm;
				// Throws if the form has no host object yet. An open UDF window is frozen with it,
				// and every Freeze(true) is undone in Dispose, so use it in a using block.
				m_sboForm.InternalSboFormObject.Freeze(true);
				sboForm.UDFForm?.Freeze(true);
			}

			public void Dispose()
			{
				if (m_sboForm != null)
				{
					// Null-conditional because the form may have been disposed while frozen.
					m_sboForm.InternalSboFormObject?.Freeze(false);
					m_sboForm.UDFForm?.Freeze(false);
				}
			}
		}
	}
}
