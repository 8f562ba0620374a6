/*
 * Runs a view command through ISboProviderService and publishes the resulting DataSet. Execute
 * passes UseUsernameOfConnectionString, Username and Password from SboBaseActivity together with
 * Command to RunView. A null result is rejected before Result is set. The activity always closes
 * in a single step.
 */
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Data;

namespace Fensanix.Foundation.Wwf.Sbo.Activities
{
    /// <summary>
    /// Represents an activity that gets a Dataset from a given view query.
    /// </summary>
    public class SboViewActivity : SboBaseActivity
	{
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Constructor

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
            this.Name = "SboViewActivity";
		}

        public SboViewActivity()
		{
			// Sets only the default activity name.
			InitializeComponent();
		}

        #endregion

        /// <summary>
        /// Gets or sets the command that must be executed.
        /// </summary>
        [Category("Input")]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] //! the Description attribute is required for customised design-time dialogs
        [Description("Gets or sets the command that must be executed.")]
        public string Command
        {
            get
            {
                return ((string)(base.GetValue(CommandProperty)));
            }
            set
            {
                base.SetValue(CommandProperty, value);
            }
        }
        /// <summary>
        /// Passed unchanged to RunView; this activity does not check or change it.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(string), typeof(SboViewActivity));


        /// <summary>
        /// Gets or sets the resulting data set.
        /// </summary>
        [Description("The resulting data set.")]
        [Category("Result")]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] //! the Description attribute is required for customised design-time dialogs
        public DataSet Result
        {
            get
            {
                return ((DataSet)(base.GetValue(ResultProperty)));
            }
            set
            {
                base.SetValue(ResultProperty, value);
            }
        }
        /// <summary>
        /// Marked Hidden for designer serialization, so it is not stored with the workflow
        /// definition and is filled only by Execute.
        /// </summary>
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(DataSet), typeof(SboViewActivity));

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            
            s_log.Debug("Execute -- Start");

            // Throws a FensanixException when no ISboProviderService is registered.
            ISboProviderService service = GetSboProviderService(executionContext);

            DataSet ds = service.RunView(UseUsernameOfConnectionString, Username, Password, Command);
            // Checked before the assignment, so a null result never overwrites Result.
            Validate.IsNotNull(ds, "DataSet");
            Result = ds;

            s_log.Debug("Execute -- Done");
            
            return ActivityExecutionStatus.Closed;
        
        }
    }
}
