using System.Configuration;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SboNotification.ServiceHost
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        private static class Defs
        {
            public const string APP_CONFIG_NOTIFICATION_SECTION = "sboNotificationSettings";
        }

        public ProjectInstaller()
        {
            InitializeComponent();

            // do suffixing in our special way

            var section = (DefaultSection)ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location).GetSection(Defs.APP_CONFIG_NOTIFICATION_SECTION);

            var settings = Settings.ReadXml(@"<?xml version=""1.0"" ?>" + section.SectionInformation.GetRawXml());

            if (null != settings)
            {
                // A suffix lets several instances sit side by side. Example: suffix "B" gives
                // service name "TordeniaSboNotificationListener_B" and display name "Fensanix SBO
                // Notification Listener B".
                if ((null != settings.Service) && (!string.IsNullOrEmpty(settings.Service.NameSuffix)))
                {
                    serviceInstaller1.DisplayName += " " + settings.Service.NameSuffix;
                    serviceInstaller1.ServiceName += "_" + settings.Service.NameSuffix;
                }
            }
        }
    }
}
