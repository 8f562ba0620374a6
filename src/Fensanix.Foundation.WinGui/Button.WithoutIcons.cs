using Fensanix.Foundation.Globalization;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>Control which represents a button.</summary>
    /// <remarks>Implements the localizable interface.</remarks>
    public class Button : System.Windows.Forms.Button, ILocalizable
    {
        /// <summary>Key used for localizing components properties.</summary>
        private string m_localizationKey;

        /// <summary>Background color which is set, when the control doesn't have a focus.</summary>
        private System.Drawing.Color m_nonDefaultBackColor = Color.Empty;

        /// <summary>
        /// Holds values for attributes such as DefaultValue, which accept only compile-time
        /// constants.
        /// </summary>
        private static class Definitions
        {
            /// <summary>Default value for a selectable.</summary>
            public const bool DEFAULT_VALUE_SELECTABLE = true;
        }

        /// <summary>
        /// The size auto-fitting grows back toward. Only fonts assigned from outside AdjustFontSize
        /// update it.
        /// </summary>
        float m_originalFontSize;
        /// <summary>
        /// True while AdjustFontSize assigns its own fonts, so OnFontChanged does not take a
        /// shrunken size as the new target.
        /// </summary>
        bool m_blockStoringOriginalFont = false;

        /// <summary>Initializes an instance of the button. Also set control default properties.</summary>
        public Button()
        {
            // DefaultFont and the default colors are virtual, so a subclass override is already in
            // effect here. In this class they are null and Color.Empty.
            this.Font = this.DefaultFont;
            this.ForeColor = this.DefaultForeColor;
            this.BackColor = this.DefaultBackColor;
            this.Selectable = true;
            // Recorded here as well as in OnFontChanged because assigning an equal font raises no
            // FontChanged. Left at 0, the size could never be below the target, and shrunken text
            // would never grow back.
            m_originalFontSize = this.Font.Size;
            // The tooltip exists only when this flag was on at construction. The Tag and Text
            // setters check the same flag before touching m_toolTip.
            if (ConfigMgr.GI.ShowAndCopyMobileClientButtonIDs)
            {
                SetToolTip();
            }
        }

        /// <summary>Gets or sets the key used for localizing component properties.</summary>
        /// <remarks>
        /// If this property isn't set, then no load / save methods work for this component.
        /// If multiple clients use the same key, the values will be shared.
        /// </remarks>
        [
            DescriptionAttribute("The key used for localizing component properties."),
            CategoryAttribute("Globalization")
        ]
        public string LocalizationKey
        {
            get { return m_localizationKey; }
            set { m_localizationKey = value; }
        }

        /// <summary>Method called when control gets the focus.</summary>
        /// <remarks>Invoked only if control happens to have a focus - <c>this == ActiveControl.</c></remarks>
        /// <param name="e">Data passed as a result of event.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            // Runs before the base handler so GotFocus subscribers see the focused color. Focused
            // is already true, so the BackColor setter does not store this color as the resting
            // one.
            SetBackColor();
            base.OnGotFocus(e);
        }

        /// <summary>Method called when control loses focus.</summary>
        /// <remarks>Invoked only if control happens to be a focused control - <c>this == ActiveControl.</c></remarks>
        /// <param name="e">Data passed as a result of event.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Focused is false here, so the color chosen by SetBackColor is also recorded as the
            // resting color by the BackColor setter.
            SetBackColor();
            base.OnLostFocus(e);
        }

        /// <summary>Gets or sets the font used for displaying the text in the object.</summary>
        /// <value>The <see cref="T:System.Drawing.Font"></see> to apply to the text displayed by the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultFont"></see> property.</value>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="Associated with Font property at run time."></IPermission><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERDOMAIN;PROCESSOR_IDENTIFIER;USERNAME"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.StorePermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission></PermissionSet>
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // A null font is replaced by DefaultFont. Subclasses override DefaultFont to
                // supply a real default.
                if (value == null)
                {
                    base.Font = this.DefaultFont;
                }
                else
                {
                    base.Font = value;
                }
            }
        }

        /// <summary>Gets or sets the foreground color of the control.</summary>
        /// <value>The foreground <see cref="T:System.Drawing.Color"></see> of the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultForeColor"></see> property.</value>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // Color.Empty stands for "use the default", and a subclass can supply that default
                // through DefaultForeColor.
                if (value == Color.Empty)
                {
                    base.ForeColor = this.DefaultForeColor;
                }
                else
                {
                    base.ForeColor = value;
                }
            }
        }

        /// <summary>Gets or sets the background color for the control.</summary>
        /// <value>A <see cref="T:System.Drawing.Color"></see> that represents the background color of the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultBackColor"></see> property.</value>
        /// <exception cref="ArgumentException">The assigned value is <see cref="F:System.Drawing.Color.Transparent"></see>, it is not supported upon this control.</exception>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                // The resting color is remembered only while unfocused. A highlight set during
                // focus is not kept as the color to return to.
                if (value == Color.Empty)
                {
                    base.BackColor = this.DefaultBackColor;
                    if (!this.Focused)
                    {
                        m_nonDefaultBackColor = Color.Empty;
                    }
                }
                else
                {
                    base.BackColor = value;
                    if (!this.Focused)
                    {
                        m_nonDefaultBackColor = value;
                    }
                }
            }
        }

        /// <summary>Gets or sets a value specifying if the control can be the focused control.</summary>
        /// <value>True if the control can be focused, otherwise false.</value>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        [DefaultValue(Definitions.DEFAULT_VALUE_SELECTABLE)]
        public virtual bool Selectable
        {
            get
            {
                return this.GetStyle(ControlStyles.Selectable);
            }
            set
            {
                // The style flag alone is not seen by an existing window; UpdateStyles is needed
                // once the handle exists.
                this.SetStyle(ControlStyles.Selectable, value);
                if (this.IsHandleCreated)
                {
                    // after the handle has been created, it is necessary to notify the OS about a change made to the handle (setting this property changes the style of a window handle)
                    this.UpdateStyles();    // will call SetWindowPos with flag 'SWP_FRAMECHANGED' which notifies window of a style change
                }
            }
        }

        /// <summary>Gets the default font of the button.</summary>
        /// <value>The default <see cref="T:System.Drawing.Font"></see> of the control.</value>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="Associated with Font property at run time."></IPermission><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERDOMAIN;PROCESSOR_IDENTIFIER;USERNAME"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.StorePermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission></PermissionSet>
        protected virtual Font DefaultFont
        {
            // Null means no font of its own. Subclasses override this to give their buttons a
            // default font.
            get { return null; }
        }

        /// <summary>Gets the default foreground color of the button.</summary>
        /// <value>The default <see cref="T:System.Drawing.Color"></see> of the control.</value>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        protected virtual Color DefaultForeColor
        {
            // Empty means no default of its own; the ForeColor setter then passes Empty to the
            // base property.
            get { return Color.Empty; }
        }

        /// <summary>Gets the default background color of the button.</summary>
        /// <value>The default <see cref="T:System.Drawing.Color"></see> of the control.</value>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        protected virtual Color DefaultBackColor
        {
            // Empty means no default of its own; same handling as DefaultForeColor.
            get { return Color.Empty; }
        }

        /// <summary>Gets the background color of the control if the control has focus.</summary>
        /// <value>If read - the color of the control if the control has focus..</value>
        /// <remarks>The method is called from method <see cref="SetBackColor"/>.</remarks>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        protected virtual Color BackColorFocused
        {
            // Returning the current BackColor means focusing changes nothing unless a subclass
            // overrides this.
            get { return BackColor; }
        }

        /// <summary>Gets the background color of the control if the control doesn't have focus.</summary>
        /// <value>If read - the color of the control if the control doesn't have focus..</value>
        /// <remarks>The method is called from method <see cref="SetBackColor"/>.</remarks>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        protected virtual Color BackColorNonFocused
        {
            // Used only when no resting color was recorded while unfocused.
            get { return BackColor; }
        }

        /// <summary>Method called when serializing the Font property.</summary>
        /// <returns>True if the value of the Font property should be serialized.</returns>
        /// <remarks>The Font property will not be serialized if it's set to its default value.</remarks>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        private bool ShouldSerializeFont()
        {
            // Found by the designer through the ShouldSerialize naming pattern. With DefaultFont
            // null, any font is written out.
            return (this.Font != this.DefaultFont);
        }

        /// <summary>Method called when serializing the ForeColor property.</summary>
        /// <returns>True if the value of the ForeColor property should be serialized.</returns>
        /// <remarks>The ForeColor property will not be serialized if it's set to its default value.</remarks>
        /// <PermissionSet><IPermission class="System.Diagnostics.PerformanceCounterPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Diagnostics.EventLogPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.DnsPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.FileDialogPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Net.SocketPermission, System, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"></IPermission><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence"></IPermission><IPermission class="System.Windows.Forms.WebBrowserPermission, System.Windows.Forms, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Level="Safe"></IPermission></PermissionSet>
        private bool ShouldSerializeForeColor()
        {
            // With DefaultForeColor Empty, any non-empty color is written out.
            return (this.ForeColor != this.DefaultForeColor);
        }

        /// <summary>Sets the background color of the control.</summary>
        /// <remarks>
        /// The color is based by control status (focused vs non-focused).
        /// These values are then saved into Background property.
        /// </remarks>
        private void SetBackColor()
        {
            // Assigning through the BackColor property means the focus check in its setter decides
            // whether the value becomes the resting color.
            if (this.Focused)
            {
                this.BackColor = BackColorFocused;
            }
            else
            {
                // Empty means no color was set while unfocused, so the subclass's non-focused
                // color applies.
                if (m_nonDefaultBackColor != Color.Empty)
                {
                    this.BackColor = m_nonDefaultBackColor;
                }
                else
                {
                    this.BackColor = BackColorNonFocused;
                }
            }
        }

        public string HideKey { get; set; }

        /// <summary>
        /// Lower bound for shrinking. Left at 0, nothing stops shrinking before the text fits.
        /// </summary>
        public float MinimumFontSize { get; set; }

        /// <summary>
        /// Off by default; while false, AdjustFontSize never changes the font.
        /// </summary>
        public bool AllowResizeOfFont { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Refit after every text change, because new text can need a smaller or allow a larger
            // font.
            AdjustFontSize();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Refit after every size change, because the free area changes with it.
            AdjustFontSize();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Ignores the fonts AdjustFontSize creates, so m_originalFontSize stays the size
            // fitting returns to.
            if (!m_blockStoringOriginalFont)
            {
                m_originalFontSize = this.Font.Size; 
            }
        }

        /// <summary>
        /// Decided from the host executable name. It needs no site and so also works before the
        /// control is placed on a form.
        /// </summary>
        static bool IsInDesignMode()
        {
            if (Application.ExecutablePath.IndexOf("devenv.exe", StringComparison.OrdinalIgnoreCase) > -1)
            {
                return true;
            }
            return false;
        }

        private void AdjustFontSize()
        {
            // Skipped in the designer so the size the designer writes out is never an auto-fitted
            // one.
            if (IsInDesignMode())
            {
                return;
            }
            // Nothing to measure for empty text. A button whose text becomes empty keeps its
            // current font.
            if (AllowResizeOfFont && !string.IsNullOrEmpty(this.Text))
            {
                try
                {
                    // Leaves a 10-pixel margin in each direction, e.g. a 100×30 button gives a
                    // 90×20 area.
                    int width = this.Width - 10;
                    int height = this.Height - 10;
                    // A single-line width that fits means the font may grow; otherwise it is
                    // shrunk.
                    if (TextRenderer.MeasureText(this.Text, this.Font).Width < width)
                    {
                        // Grows only a font that was shrunk earlier and never above the recorded
                        // original size.
                        if (this.Font.Size < m_originalFontSize)
                        {
                            float lastFontSize = this.Font.Size;
                            // Steps up one point while the word-wrapped text still fits strictly
                            // inside the area.
                            for (Size textSize = TextRenderer.MeasureText(this.Text, this.Font, new Size(width, height), TextFormatFlags.WordBreak);
                                    height > textSize.Height && width > textSize.Width;
                                    textSize = TextRenderer.MeasureText(this.Text, this.Font, new Size(width, height), TextFormatFlags.WordBreak))
                            {
                                m_blockStoringOriginalFont = true;
                                // Keeps the last size that was measured as fitting, since the loop
                                // ends after trying a size that does not.
                                lastFontSize = this.Font.Size;
                                if (this.Font.Size >= m_originalFontSize)
                                {
                                    break;
                                }
                                // Name, style and unit are kept; only the size changes.
                                this.Font = new Font(this.Font.Name, Math.Min(this.Font.Size + 1, m_originalFontSize), this.Font.Style, this.Font.Unit);
                            }
                            // Steps back to the last fitting size. E.g. target 12, current 9, and
                            // 10 fits but 11 does not: the loop ends at 11 and this resets to 10.
                            // If the first measurement already fails, both sizes are equal and
                            // nothing changes.
                            if (lastFontSize != this.Font.Size)
                            {
                                this.Font = new Font(this.Font.Name, lastFontSize, this.Font.Style, this.Font.Unit);
                            }
                        }
                    }
                    else
                    {
                        // Shrinks one point at a time until the wrapped text fits. E.g. 12
                        // overflows and 10 fits, so it passes through 11 and stops at 10.
                        for (Size textSize = TextRenderer.MeasureText(this.Text, this.Font, new Size(width, height), TextFormatFlags.WordBreak); height < textSize.Height || width < textSize.Width; textSize = TextRenderer.MeasureText(this.Text, this.Font, new Size(width, height), TextFormatFlags.WordBreak))
                        {
                            m_blockStoringOriginalFont = true;
                            // Never goes below MinimumFontSize.
                            float nextFontSize = Math.Max(this.Font.Size - 1, MinimumFontSize);
                            if (nextFontSize <= 0)
                            {
                                break;
                            }
                            this.Font = new Font(this.Font.Name, nextFontSize, this.Font.Style, this.Font.Unit);
                            if (this.Font.Size <= MinimumFontSize)
                            {
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    // Cleared even if measuring or creating a font throws, so later outside font
                    // changes are still recorded.
                    m_blockStoringOriginalFont = false;
                }
            }
        }

        /// <summary>
        /// Hides Control.Tag rather than overriding it. Code holding a Control or base Button
        /// reference sets the base Tag and skips the tooltip update.
        /// </summary>
        public new object Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                base.Tag = value;
                if (ConfigMgr.GI.ShowAndCopyMobileClientButtonIDs)
                {
                    // Shows the tag text as the button's identifier, or nothing when Tag is null.
                    m_toolTip.SetToolTip(this, base.Tag?.ToString());
                }
            }
        }

        private ToolTip m_toolTip;

        private void SetToolTip()
        {
            m_toolTip = new ToolTip();
            m_toolTip.Popup += M_toolTip_Popup;
        }

        private void M_toolTip_Popup(object sender, PopupEventArgs e)
        {
            Clipboard.SetText("\"" + base.Tag?.ToString() + "\" /*" + base.Text + "*/");
        }

        /// <summary>
        /// Hides Control.Text. OnTextChanged still refits for any caller, but the tooltip title is
        /// updated only through this type.
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                if (ConfigMgr.GI.ShowAndCopyMobileClientButtonIDs)
                {
                    m_toolTip.ToolTipTitle = base.Text;
                }
            }
        }

        /// <summary>
        /// Method makes the container retain the screen by moving active control to this instance, when the control is already defined to be focused.
        /// </summary>
        /// <returns>true if this method changed the focused control; otherwise, false.</returns>
        public new bool Focus()
        {
            // Recorded before focusing and kept even when base.Focus fails.
            Utilities.ControlToFocus = this.Name;
            return base.Focus();
        }

        protected override void OnClick(EventArgs e)
        {
            // Runs before the base class raises Click, so every Click handler runs after it.
            RuntimeHelperDesktop.CaptureApplication();
            base.OnClick(e);
        }
    }
}
