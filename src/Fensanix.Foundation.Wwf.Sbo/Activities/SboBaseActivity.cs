using System.ComponentModel;
using System.Workflow.ComponentModel;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Wwf.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Fensanix.Foundation.Workflows.Wwf;
using Fensanix.Foundation.Wwf.Sbo.Utilities;
using Fensanix.Foundation.Workflows;
using System.Workflow.ComponentModel.Design;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Reflection.Emit;
using Fensanix.Foundation;
using System.Transactions;

namespace Fensanix.Foundation.Wwf.Sbo.Activities
{
    /// <summary>
    /// Base for the activities that reach the ERP system through ISboProviderService; it holds the
    /// credential and connection switches that every derived activity passes on to the service.
    /// </summary>
    public class SboBaseActivity : DynamicPropertyActivity 
    {
        /// <summary>
        /// Logger keyed to the declaring type, so derived classes that declare their own s_log log
        /// under their own type instead.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructor

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{            
            this.Name = "SboBaseActivity";
		}

        /// <summary>
        /// The name set here is the default the designer shows; derived classes overwrite it in
        /// their own InitializeComponent.
        /// </summary>
        public SboBaseActivity()
		{
			InitializeComponent();
		}

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether the Username of the connection string must be used.
        /// Default value is false.
        /// </summary>
        [Category("Input")]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets a value indicating whether the username of the connection string must be used.")]	
        [DefaultValue(false)]
        public bool UseUsernameOfConnectionString
        {
            get
            {
                return ((bool)(base.GetValue(UseUsernameOfConnectionStringProperty)));
            }
            set
            {
                base.SetValue(UseUsernameOfConnectionStringProperty, value);
            }
        }
        /// <summary>
        /// Registered with metadata default false, matching the DefaultValue attribute so the
        /// designer does not serialize an unchanged value.
        /// </summary>
        public static readonly DependencyProperty UseUsernameOfConnectionStringProperty = DependencyProperty.Register("UseUsernameOfConnectionString", typeof(bool), typeof(SboBaseActivity), new PropertyMetadata(false));


        /// <summary>
        /// Gets or sets a value indicating whether the SAP connection is used or a SQL connection. A SAP Connection is slower.
        /// Default value is true.
        /// </summary>
        [DefaultValue(true)]
        [Category("Input")]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] //! the Description attribute is required for customised design-time dialogs
        [Description("Gets or sets a value indicating whether the SAP connection is used or a SQL connection. A SAP Connection is slower.")]	
        public bool UseSboConnection
        {
            get
            {
                return ((bool)(base.GetValue(UseSboConnectionProperty)));
            }
            set
            {
                base.SetValue(UseSboConnectionProperty, value);
            }
        }
        /// <summary>
        /// Default true must stay in step with DefaultValue(true) above, otherwise the designer
        /// serializes the value or shows it as changed.
        /// </summary>
        public static readonly DependencyProperty UseSboConnectionProperty = DependencyProperty.Register("UseSboConnection", typeof(bool), typeof(SboBaseActivity), new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets the SAP Business One user that will be used to do the operation
        /// </summary>
        [Category("Input")]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the SAP Business One user that will be used to do the operation")]	
        public string Username
        {
            get
            {
                return ((string)(base.GetValue(UsernameProperty)));
            }
            set
            {
                base.SetValue(UsernameProperty, value);
            }
        }
        /// <summary>
        /// No default metadata, so Username is null until set; the service receives it as it is.
        /// </summary>
        public static readonly DependencyProperty UsernameProperty = DependencyProperty.Register("Username", typeof(string), typeof(SboBaseActivity));


        /// <summary>
        /// Gets or sets the password of the SAP Business One user that will be used to do the operation
        /// </summary>
        [Category("Input")]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] //! the Description attribute is required for customised design-time dialogs
        [Description("Gets or sets the password of the SAP Business One user that will be used to do the operation")]	
        public string Password
        {
            get
            {
                return ((string)(base.GetValue(PasswordProperty)));
            }
            set
            {
                base.SetValue(PasswordProperty, value);
            }
        }
        /// <summary>
        /// Kept as a plain string dependency property and serialized visibly, so a value set in the
        /// designer is stored with the workflow definition.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(SboBaseActivity));


        /// <summary>
        /// Returns the ISboProviderService service that is bound to the given execution context
        /// </summary>
        /// <param name="executionContext">The cuurent execution context.</param>
        protected ISboProviderService GetSboProviderService(ActivityExecutionContext executionContext)
        {
            // The service must be added to the workflow runtime as a local service; without it
            // every derived activity fails here.
            var ret = executionContext.GetService<ISboProviderService>();
            // Throws instead of returning null, so callers never have to check the result.
            if (ret == null)
            {
                throw new FensanixException(Fensanix.Foundation.Wwf.FensanixErrors.ExpectedServiceNotAvailable(s_log, typeof(ISboProviderService)));
            }
            return ret;
        }





    }
}
