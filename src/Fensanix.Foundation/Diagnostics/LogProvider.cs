using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Filter;
using log4net.Config;

namespace Fensanix.Foundation.Diagnostics
{
    /// <summary>
    /// Provides access to Log interface implementation.
    /// </summary>
    public static class LogProvider
    {
        /// <summary>
        /// Runs once, before the first use of any member, so every logger comes from a configured
        /// system.
        /// </summary>
        static LogProvider()
        {
            InitializeLoggingSystem();
        }

        /// <summary>
        /// Gets the Log interface for the specified class type.
        /// </summary>
        /// <param name="type">The type of the class fo the Log instance.</param>
        /// <returns>The Log instance that represents the specified class type.</returns>
        public static ILog GetLogger(Type type)
        {
            Validate.IsNotNull(type, "type");
            return new Log(type);
        }

        /// <summary>
        /// Shutdowns logging system.
        /// </summary>
        public static void Shutdown()
        {
            LogManager.Shutdown();
        }

        /// <summary>
        /// Initializes the logging system.
        /// </summary>
        private static void InitializeLoggingSystem()
        {
            string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            // ConfigureAndWatch re-reads the application configuration file whenever it changes,
            // so logging settings can change without a restart.
            XmlConfigurator.ConfigureAndWatch(new FileInfo(configFile));
        }

        public static void SetConsoleAppender(string level)
        {
            ManagedColoredConsoleAppender.LevelColors red = new ManagedColoredConsoleAppender.LevelColors();
            red.Level = Level.Error;
            red.ForeColor = ConsoleColor.Red;
            // Each mapping, the filter, the layout and the appender must be activated after their
            // properties are set, or the new settings are not applied.
            red.ActivateOptions();

            ManagedColoredConsoleAppender.LevelColors yellow = new ManagedColoredConsoleAppender.LevelColors();
            yellow.Level = Level.Warn;
            yellow.ForeColor = ConsoleColor.DarkYellow;
            yellow.ActivateOptions();

            LevelRangeFilter filter = new LevelRangeFilter();
            // A null or empty level counts as warning. Any other first letter matches no case, so
            // LevelMin stays unset and the filter passes every level; only the first character is
            // read, so "Info" and "i" both mean Info.
            switch (string.IsNullOrEmpty(level) ? 'W' : char.ToUpper(level[0])) {
                case 'D':
                    filter.LevelMin = Level.Debug;
                    break;
                case 'I':
                    filter.LevelMin = Level.Info;
                    break;
                case 'W':
                    filter.LevelMin = Level.Warn;
                    break;
                case 'E':
                    filter.LevelMin = Level.Error;
                    break;
            }
            filter.ActivateOptions();

            PatternLayout consoleLayout = new PatternLayout(" ** %date [%thread] %-5level %logger - %message%newline");
            consoleLayout.ActivateOptions();

            ManagedColoredConsoleAppender ap = new ManagedColoredConsoleAppender();
            ap.AddFilter(filter);
            ap.AddMapping(red);
            ap.AddMapping(yellow);
            ap.Layout = consoleLayout;
            ap.Name = "Console";
            ap.ActivateOptions();

            // BasicConfigurator adds this appender to the root logger alongside what the
            // configuration file set up; the console appender of an earlier call is taken off
            // first, so a second call changes the console's level instead of printing each
            // message twice.
            log4net.Repository.Hierarchy.Logger root = ((log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository()).Root;
            IAppender earlier = root.GetAppender(ap.Name);
            if (earlier != null)
            {
                root.RemoveAppender(earlier);
                earlier.Close();
            }
            BasicConfigurator.Configure(ap);
        }

    }
}
