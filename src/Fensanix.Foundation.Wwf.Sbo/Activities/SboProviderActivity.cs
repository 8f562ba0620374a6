/*
 * Adds the ProviderType input to the shared SBO connection settings. It is the base for activities
 * that work against one SBO provider class. At design time the property grid offers only types
 * accepted by SboProviderTypeFilterProvider, picked through TypeBrowserEditor.
 * RefreshProperties.All makes the grid re-query all properties when the type changes. That lets a
 * derived activity such as SboInvokeMethodActivity rebuild its dynamic parameter properties.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Wwf.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Fensanix.Foundation.Workflows.Wwf;
using Fensanix.Foundation.Wwf.Sbo.Design;
using Fensanix.Foundation.Wwf.Sbo.Utilities;
using Fensanix.Foundation.Workflows;
using System.Workflow.ComponentModel.Design;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Reflection.Emit;
using Fensanix.Foundation;
using System.Transactions;

namespace Fensanix.Foundation.Wwf.Sbo.Activities
{
    public class SboProviderActivity : SboBaseActivity 
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

       
        #region Constructor

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
            this.Name = "SboProviderActivity";
		}

        public SboProviderActivity()
		{
			// Sets only the default activity name.
			InitializeComponent();
		}


        #endregion

        /// <summary>
        /// Gets or sets the SAP Business One provider that must be used.
        /// </summary>
        [TypeFilterProvider(typeof(SboProviderTypeFilterProvider))]
        [Category("Input")]
        [Editor(typeof(TypeBrowserEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] //! the Description attribute is required for customised design-time dialogs
        [Description("Gets or sets the SAP Business One provider that must be used.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        public Type ProviderType
        {
            get
            {
                return ((Type)(base.GetValue(ProviderTypeProperty)));
            }
            set
            {
                base.SetValue(ProviderTypeProperty, value);
            }
        }
        /// <summary>
        /// Holds a Type, not an instance; derived activities reflect over it to find methods. It
        /// defaults to null, and SboInvokeMethodActivity then adds no dynamic properties and fails
        /// validation in Execute.
        /// </summary>
        public static readonly DependencyProperty ProviderTypeProperty = DependencyProperty.Register("ProviderType", typeof(Type), typeof(SboProviderActivity));


    }
}
