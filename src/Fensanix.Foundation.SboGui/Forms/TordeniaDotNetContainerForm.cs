/*
 * Embeds a WinForms form inside an SBO form window. The constructor snapshots the existing child
 * windows, and StartWinForm picks out the new one by comparing against that snapshot. It then
 * starts an STA thread that creates, registers, sizes and localizes the .NET form, reparents it
 * into that window, shows it and runs its message loop. Close, resize and activation events of the
 * SBO form reach the .NET form through Invoke when they arrive on another thread. Subclasses
 * supply the form type, position and size offsets, and SetParentSboForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using SAPbouiCOM;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using Application = System.Windows.Forms.Application;

namespace Fensanix.Foundation.SboGui.Forms {
	/// <summary>
	/// Abstract form for showing .NET windows form within the SBO form in a child container
	/// </summary>
	public abstract class TordeniaDotNetContainerForm : SboForm {
		#region members
		private readonly static ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private System.Windows.Forms.ApplicationContext m_applicationContext;
		private IntPtr m_win32Handle;
		/// <summary>
		/// Child window handles present at construction, the baseline for finding the newly created
		/// container window.
		/// </summary>
		readonly List<IntPtr> m_oldChildHandles;
		protected Foundation.WinGui.Sbo.Form m_dotNetForm;

		readonly SboForm m_parentFormForModal;
		readonly Foundation.WinGui.Sbo.Form m_parentWinFormForModal;

		readonly object[] m_winFormInstanceParams;

		/// <summary>
		/// Set only once the .NET form is shown and sized, and checked by OnResize before resizing.
		/// </summary>
		protected bool m_isDotNetFormCreated;

		private IntPtr m_originalParent;
		/// <summary>
		/// Stops OnFormClose from closing the .NET form again while a close it started is still
		/// running.
		/// </summary>
		private bool m_isClosing;
		#endregion
		#region properties

		protected abstract int WINFORM_LOCATION_LEFT { get; }
		protected abstract int WINFORM_LOCATION_TOP { get; }
		protected abstract int WINFORM_SIZE_ADD_X { get; }
		protected abstract int WINFORM_SIZE_ADD_Y { get; }
		private System.Windows.Forms.ApplicationContext ApplicationContext {
			get {
				if (m_applicationContext == null) {
					m_applicationContext = new System.Windows.Forms.ApplicationContext();
				}
				return m_applicationContext;
			}
		}
		protected abstract Type WinFormType { get; }

		#endregion
		public TordeniaDotNetContainerForm(SboAddOn parent, string formUID, SboForm parentForm, SboForm parentFormForModal, Foundation.WinGui.Sbo.Form parentWinFormForModal, params object[] winFormInstanceParams)
			: base(parent, formUID, parentForm) {
			// This snapshot must be taken before the container window appears, or
			// GetNewChildWindow cannot tell it apart.
			m_oldChildHandles = SboDotNetContainerHelper.GetChildWindows(Parent.SboConnection.Company.CompanyName, parent.SboConnection.Company.CompanyDB);
			m_winFormInstanceParams = winFormInstanceParams;
			m_parentFormForModal = parentFormForModal;
			m_parentWinFormForModal = parentWinFormForModal;
		}

		#region start winform
		protected void StartWinForm() {			
			Location = new System.Drawing.Point(400, 100);
			m_win32Handle = SboDotNetContainerHelper.GetNewChildWindow(Parent.SboConnection.Company.CompanyName, Parent.SboConnection.Company.CompanyDB, m_oldChildHandles);

			// WinForms needs an STA thread with its own message loop. StartWinForm does not wait,
			// so the form is still being built when the menus below are disabled.
			Thread oSTAThread = new Thread(ShowThread);
			oSTAThread.SetApartmentState(ApartmentState.STA);
			oSTAThread.Start();

			DisableMenu("1290");//First record
			DisableMenu("1289");//Previous record
			DisableMenu("1288");//Next record
			DisableMenu("1291");//Last record
			DisableMenu("1282");//Add
			DisableMenu("1281");//Find
		}

		protected virtual void SetSboFormSize() {
			Size = m_dotNetForm.Size;
		}

		private void ShowThread() {
			try {
				m_dotNetForm = Parent.CreateDotNetForm(WinFormType, m_winFormInstanceParams);
				Parent.RegisterNewEmbeddedDotNETForm(m_dotNetForm, this, m_parentFormForModal, m_parentWinFormForModal);

				// Runs after creation because the default implementation copies m_dotNetForm.Size.
				SetSboFormSize();

				OnControlCreated();

				if (Parent.ScreenLocalizer != null) {
					var screenLocalizer = Parent.ScreenLocalizer;

					m_dotNetForm.ScreenLocalizer = screenLocalizer;
					screenLocalizer.LocalizeControl(m_dotNetForm);
				}

				m_dotNetForm.BackColor = SboFormHelper.GetBackColor(Parent.SboConnection);

				// SetParent returns the previous parent handle. Zero is treated as failure, and
				// the Win32 error is logged at Info level without stopping the setup.
				m_originalParent = SboDotNetContainerHelper.SetParent(m_dotNetForm.Handle, m_win32Handle);
				if (m_originalParent == IntPtr.Zero) {
					int error = Marshal.GetLastWin32Error();
					s_log.InfoFormat("SetParent failed. Error code: {0}", error);
				}
				
				SboDotNetContainerHelper.FixWindowStyle(m_win32Handle);
				
				m_dotNetForm.SetHeaderVisible(false);

				SetParentSboForm(this);
			
				m_dotNetForm.TopMost = false;
				m_dotNetForm.Dock = DockStyle.Fill;
				m_dotNetForm.Location = new System.Drawing.Point(WINFORM_LOCATION_LEFT, WINFORM_LOCATION_TOP);

				m_dotNetForm.Show();

				if (m_parentWinFormForModal != null) {
					m_parentWinFormForModal.SetFormEnabled(false);
				}

				// Sized after Show from the SBO form's client size, as in OnResize.
				m_dotNetForm.Size = CalculateWinFormSize();

				Application.DoEvents();
				// Set just before the message loop starts, so resize events are applied to the
				// form only from here on.
				m_isDotNetFormCreated = true;
				ApplicationContext.MainForm = m_dotNetForm;
				// Application.Run blocks this thread until the main form closes, which keeps the
				// embedded form's message loop alive.
				Application.Run(ApplicationContext);
			} catch(Exception ex) {
				s_log.Error(ex);
				try {
					// Thread aborts are only logged, while other errors are also shown to the
					// user. A failure while showing the message is logged at Debug level.
					if (!(ex is ThreadAbortException))
						ExceptionHelper.ShowExceptionMessageInMessageBox(ex, s_log);
				} catch (Exception ex2) {
					s_log.DebugFormat("Exception: {0}", ex2.ToString());
				}
			}
		}

		protected abstract void SetParentSboForm(SboForm sboForm);

		protected virtual void OnControlCreated() { }

		protected System.Drawing.Size CalculateWinFormSize() {
			// Client size plus the subclass offsets; for example, 600x400 with ADD_X 10 and ADD_Y
			// -20 gives 610x380.
			return new System.Drawing.Size(ClientSize.Width + WINFORM_SIZE_ADD_X, ClientSize.Height + WINFORM_SIZE_ADD_Y);
		}

		#endregion

		protected override void OnFormClose(SboForm sboForm, System.ComponentModel.CancelEventArgs e) {
			base.OnFormClose(sboForm, e);
			// The base handler may cancel, in which case the .NET form is left open and stays
			// registered.
			if (e.Cancel) return;
			if(!m_isClosing && m_dotNetForm != null && m_dotNetForm.Visible) {
				try {
					m_isClosing = true;
					// The .NET form belongs to the STA thread, so Close is marshalled there when
					// called from another thread.
					if (m_dotNetForm.InvokeRequired) {
						m_dotNetForm.Invoke(new MethodInvoker(m_dotNetForm.Close));
					} else {
						m_dotNetForm.Close();
					}
					
				}catch(ObjectDisposedException) {
					//Nothing to do
				}catch(InvalidOperationException ex) {
					// Only InvalidOperationExceptions whose message contains "invoke" are
					// swallowed; any other is rethrown after m_isClosing is reset.
					if (!ex.Message.Contains("invoke")) {
						throw;
					}
				} finally {
					m_isClosing = false;
				}
			}
			// Runs on every uncancelled close, including when the .NET form was not visible or not
			// yet created.
			Parent.UnregisterNewEmbeddedDotNETForm(m_dotNetForm);
		}

		protected override void OnResize() {
			base.OnResize();
			// Before creation finishes, resizes are ignored; ShowThread sizes the form itself with
			// the same calculation.
			if (m_dotNetForm!=null && m_isDotNetFormCreated) {
				if (m_dotNetForm.InvokeRequired) {
					m_dotNetForm.Invoke(new MethodInvoker(() => m_dotNetForm.Size = CalculateWinFormSize()));
				} else {
					m_dotNetForm.Size = CalculateWinFormSize();
				}
			}
		}

		/// <summary>
		/// A one-shot flag shared by all instances. Reading SkipOnFormActivated returns the stored
		/// value and resets it to false, so setting it skips exactly one activation.
		/// </summary>
		private static bool s_skipOnFormActivated;
		public static bool SkipOnFormActivated {
			get {
				bool retVal = s_skipOnFormActivated;
				s_skipOnFormActivated = false;
				return retVal;
			}
			set { s_skipOnFormActivated = value; }
		}
		protected override void OnFormActivated(SboForm sender) {
			// The check consumes the flag, and on a skip the base handler is not called either.
			if (SkipOnFormActivated) { return; }
			
			base.OnFormActivated(sender);
			if(m_dotNetForm!=null) {
				if (m_dotNetForm.InvokeRequired) {
					// Invoke needs a window handle, so focus is only requested across threads once
					// the handle exists.
					if (m_dotNetForm.IsHandleCreated) {
						m_dotNetForm.Invoke(new MethodInvoker(() => {
							m_dotNetForm.Focus();
						}));
					}
				} else {
					m_dotNetForm.Focus();
				}
			}
		}
	}
}
