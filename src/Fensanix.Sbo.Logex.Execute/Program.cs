using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Globalization;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Workflows;
using Fensanix.Sbo.Logex.Wwf;

namespace Fensanix.Sbo.Logex.Execute
{
    /// <summary>
    /// The handheld and touch-screen client: one device whose flow comes from the company, shown in
    /// a screen container with the screen assemblies the command line names.
    /// </summary>
    public static class Program
    {
        private static readonly ILog s_log = LogProvider.GetLogger(typeof(Program));

        [STAThread]
        public static void Main(string[] args)
        {
            var settings = new CommandLineSettings();
            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, settings))
            {
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateScreenContainer(settings));
        }

        /// <summary>
        /// Joins the client's parts in the order they need each other: the company of the named
        /// connection entry, the workflow switches, the resource store, the workflow factory (which
        /// reads the connection source), the device controller and the screen container.
        /// </summary>
        public static ScreenContainer CreateScreenContainer(CommandLineSettings settings)
        {
            ConnectionStringSettings entry = ConfigurationManager.ConnectionStrings[settings.ConnectionStringName];
            if (entry == null)
            {
                throw new FensanixException(Fensanix.Foundation.FensanixErrors.AppConfigKeyNotFound(s_log, settings.ConnectionStringName, typeof(ConnectionStringSettings)));
            }
            string connectionString = entry.ConnectionString;
            TordeniaDbConnectionMgr.GI.SetConnectionSource(connectionString);

            WorkflowInstanceBase.IsPocket = settings.ScreenAssemblies.Any(name => name.EndsWith(".PocketSize"));
            WorkflowInstanceBase.IsCustomizable = BaseScreen.IsCustomizable = settings.Customize;
            WorkflowInstanceBase.DoNotUseCustomization = BaseScreen.DoNotUseCustomization = settings.DoNotUseCustomization;
            ConfigMgr.GI.SearchForOnlyPicklistNumberOnSelectPicklistScreens = settings.SearchForOnlyPicklistNumberOnSelectPicklistScreens;

            var resourceStore = new TordeniaResourceStore(settings.ApplicationCodes, connectionString, System.Globalization.CultureInfo.CurrentUICulture);
            var workflowFactory = new TordeniaConfigWorkflowInstanceFactory(resourceStore);
            var deviceController = new DeviceControllerFatClient(settings.DeviceType, settings.DeviceInstanceId, connectionString, workflowFactory);

            return new ScreenContainer(Array.AsReadOnly(settings.ScreenAssemblies), settings.FullScreen, settings.Sizable,
                new Size(settings.InitialClientSizeWidth, settings.InitialClientSizeHeight), settings.Keyboard, settings.KeyboardSizeHeigthPercentage,
                settings.ScreenSizeWidthPercentage, settings.Border, settings.HeaderInfo, settings.HeaderInfoHeigthPercentage,
                settings.SubInfo, settings.SubInfoOnRightSide, resourceStore, deviceController);
        }
    }
}
