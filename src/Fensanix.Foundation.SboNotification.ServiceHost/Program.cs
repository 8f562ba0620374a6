using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

using log4net;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification.Config;
using ILog = Fensanix.Foundation.Diagnostics.ILog;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Win32;

namespace Fensanix.Foundation.SboNotification.ServiceHost
{
    /// <summary>
    /// Entry point. It dispatches on the first command-line switch. Instances are created only for
    /// /config and /console.
    /// </summary>
    class Program
    {
        private static class Definitions
        {
            public const string APP_CONFIG_NOTIFICATION_SECTION = "sboNotificationSettings";
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ManualResetEvent m_workerThreadTerminateEvent = new ManualResetEvent(false);
        private QueueListener m_queueListener;
        private Thread m_workerThread;

        private static bool s_isSilent = false;

        static int Main()
        {
            var asmName = Assembly.GetExecutingAssembly().GetName();

            // prepare header
            var header = string.Concat(":: ", asmName.Name, " ", asmName.Version?.ToString(), " ::");

            // setup Crystal Reports runtime version resolver
            CrystalReportsAssemblyResolver.Setup();

            // get application arguments, continue with service if we have none

            string[] args = Environment.GetCommandLineArgs();

            // args[0] is the executable path, so args[1] is the mode switch and args[2] may be
            // /silent. Silent skips the Enter prompt and is passed on to the listener.
            s_isSilent = args.Length >= 3 && string.Compare(args[2], "/silent", ignoreCase: true) == 0;

            // With no switch, the process was started by the service control manager.
            if (args.Length < 2)
            {
                // set a meaningful log suffix to segregate the services' output
                GlobalContext.Properties["LogSuffix"] = new Crc32().Process(Assembly.GetEntryAssembly().Location).crc.ToString("X8");

                // no console output is wanted, so log the greeting
                LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(header);

                // retrieve and set the connection string
                string connString = ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString;
                // The connection source is set before ServiceBase.Run, which blocks until the
                // service stops.
                TordeniaDbConnectionMgr.GI.SetConnectionSource(connString);

                // with no arguments starts in service mode
                ServiceBase[] ServicesToRun = new ServiceBase[] { new HandleMsgService() };
                ServiceBase.Run(ServicesToRun);

                // shut down F/W logger to release file handle during un-install
                LogProvider.Shutdown();
            }
            else if (args[1] == "/actions")
            {
                Console.WriteLine(header);
                Console.WriteLine();
                Console.WriteLine("Listing actions...");

                // enumerates all actions in all service assemblies

                var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // Every DLL next to the executable is loaded. Assemblies with no
                // INotificationAction types print nothing.
                var services = Directory.GetFiles(path, "*.dll");

                foreach (var service in services)
                {
                    s_log.InfoFormat("Getting types for Assembly {0}", service);

                    // LoadFrom (a native dll) and GetTypes (unresolvable dependencies) can throw.
                    // That is caught per assembly, so the remaining assemblies are still listed.
                    try
                    {
                        var assembly = Assembly.LoadFrom(service);

                        // Actions are keyed by Logic and their number in the listing, so output is
                        // ordered by Logic within each assembly only, and each of a type's default
                        // actions keeps its own entry.
                        var sortedActions = new TordeniaSortedDictionary<string, string>();

                        foreach (var assemblyType in assembly.GetTypes())
                        {
                            if ((typeof(INotificationAction).IsAssignableFrom(assemblyType)) && (!assemblyType.IsInterface))
                            {
                                // This finds a public parameterless method. Invoke with a null
                                // target requires it to be static, and its result must be a
                                // NotificationAction array.
                                var method = assemblyType.GetMethod("GetDefaultActions", Type.EmptyTypes);

                                NotificationAction[] actions = (null != method) ? (NotificationAction[])method.Invoke(null, null) : null;

                                if ((null != actions) && (actions.Length > 0))
                                {
                                    foreach (var action in actions)
                                    {
                                        action.SenderType = "SboToTordenia";
                                        action.Logic = assemblyType.FullName + ", " + assembly.GetName().Name;

                                        sortedActions.Add(action.Logic + ", " + sortedActions.Count.ToString("D6"), XmlHelper.WriteXml(action, true, true));
                                    }
                                }
                                else
                                {
                                    // No 'GetDefaultActions' method or returns nothing, consider as legacy or custom

                                    var action = new NotificationAction();

                                    action.SenderType = "SboToTordenia";
                                    // Question marks mark a type that supplies no default actions.
                                    action.ObjectType = "?";
                                    action.TransactionType = "?";
                                    action.Logic = assemblyType.FullName + ", " + assembly.GetName().Name;

                                    sortedActions.Add(action.Logic, XmlHelper.WriteXml(action, true, true));
                                }
                            }
                        }

                        foreach (KeyValuePair<string, string> entry in sortedActions)
                        {
                            Console.WriteLine(entry.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("", ex);
                    }
                }

                if (!s_isSilent)
                {
                    Console.WriteLine(Environment.NewLine + "Press 'enter' to exit...");
                    Console.ReadLine();
                }
            }
            else if (args[1] == "/config")
            {
                Console.WriteLine(header);
                Console.WriteLine();
                Console.WriteLine("Configuring database...");

                // retrieve and set the connection string
                string connString = ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString;
                TordeniaDbConnectionMgr.GI.SetConnectionSource(connString);

                try
                {
                    var prog = new Program();
                    prog.DoConfig();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(Environment.NewLine + "Failed to configure database");
                    Console.WriteLine(ExceptionHelper.Format(ex, CultureInfo.InstalledUICulture));
                }

                if (!s_isSilent)
                {
                    Console.WriteLine(Environment.NewLine + "Press 'enter' to exit...");
                    Console.ReadLine();
                }
            }
            else if (args[1] == "/console")
            {
                GlobalContext.Properties["LogSuffix"] = new Crc32().Process(Assembly.GetEntryAssembly().Location).crc.ToString("X8");

                // log the greeting
                LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(header);

                // keep the appender buffered until the connection is established...
                LogProvider.SetConsoleAppender("I"); // ...and this way we manage to get a proper database context instead of the fallback one

                // retrieve and set the connection string
                string connString = ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString;
                TordeniaDbConnectionMgr.GI.SetConnectionSource(connString);

                // release the buffered log lines from this point
                LogProvider.SetConsoleAppender("D");

                try
                {
                    Console.WriteLine(header);
                    Console.WriteLine();
                    Console.WriteLine("Starting service...");

                    var prog = new Program();

                    // A bad config section raises FensanixException here, which is reported by the
                    // catch below.
                    prog.DoStartActions();

                    Console.WriteLine("Press <Enter> to close (wait up to 15s), <Ctrl+C> to abort");

                    // KeyAvailable is checked only between Execute calls, so Enter takes effect
                    // once the current call returns. The key is left unread.
                    while (!Console.KeyAvailable)
                    {
                        prog.m_queueListener.Execute();
                    }

                    Console.WriteLine("Terminating...");

                    prog.DoStopActions();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(Environment.NewLine + "Failed to start server:");
                    Console.WriteLine(ExceptionHelper.Format(ex, CultureInfo.InstalledUICulture));

                    Console.WriteLine(Environment.NewLine + "Press 'enter' to exit...");
                    Console.ReadLine();
                }

                // shut down F/W logger to release file handle during un-install
                LogProvider.Shutdown();
            }
            else if (args[1] == "/install")
            {
                var svcMgr = new ServiceProgramManager();

                // This drops the switch but keeps the executable path. Example: "svc.exe /install
                // /x" becomes ["svc.exe", "/x"].
                var args2 = new string[args.Length - 1];

                // rebuild array in a way to omit the first / install / argument
                args2[0] = args[0];
                Array.Copy(args, 2, args2, 1, args.Length - 2);

                return svcMgr.Install(Assembly.GetExecutingAssembly(), args2);
            }
            else if (args[1] == "/start")
            {
                var svcMgr = new ServiceProgramManager();
                var svcInstaller = new ProjectInstaller();

                // The name is read from ProjectInstaller so that it includes the configured suffix
                // and matches the installed service.
                return svcMgr.StartService(svcInstaller.serviceInstaller1.ServiceName);
            }
            else if (args[1] == "/stop")
            {
                var svcMgr = new ServiceProgramManager();
                var svcInstaller = new ProjectInstaller();

                return svcMgr.StopService(svcInstaller.serviceInstaller1.ServiceName);
            }
            else if (args[1] == "/uninstall")
            {
                var svcMgr = new ServiceProgramManager();

                var svcArgs = new string[args.Length - 1];

                // rebuild array in a way to omit the first / uninstall / argument
                svcArgs[0] = args[0];
                Array.Copy(args, 2, svcArgs, 1, args.Length - 2);

                return svcMgr.Uninstall(Assembly.GetExecutingAssembly(), svcArgs);
            }

            // Console modes and unknown switches all return 0.
            return 0;
        }

        public void OnStart()
        {
            // start F/W activity
            m_workerThread = new Thread(WorkerThreadExecute);
            m_workerThread.Start();
        }

        public void OnStop()
        {
            // stop F/W activity
            m_workerThreadTerminateEvent.Set();
            // The worker checks the terminate event only between Execute calls, so this waits at
            // most 3 seconds for it to finish.
            m_workerThread.Join(3000);
        }

        private void WorkerThreadExecute()
        {
            DoStartActions();

            // A zero timeout makes this a non-blocking check on each pass.
            while (!m_workerThreadTerminateEvent.WaitOne(0))
            {
                m_queueListener.Execute();
            }

            DoStopActions();
        }

        /// <summary>
        /// Configuring means building the listener with true and then discarding it. Nothing else
        /// runs here.
        /// </summary>
        private void DoConfig()
        {
            DoStartActions();
            DoStopActions();
        }

        private void DoStartActions()
        {
            m_queueListener = null;

            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var section = (DefaultSection)config.GetSection(Definitions.APP_CONFIG_NOTIFICATION_SECTION);

                // Mono's DefaultSection keeps no raw XML (GetRawXml gives ""): the section is then taken from the file
                var rawXml = section.SectionInformation.GetRawXml();
                if (string.IsNullOrEmpty(rawXml)) rawXml = System.Xml.Linq.XDocument.Load(config.FilePath).Root.Element(Definitions.APP_CONFIG_NOTIFICATION_SECTION).ToString();

                var settings = Settings.ReadXml(@"<?xml version=""1.0"" ?>" + rawXml);

                m_queueListener = new QueueListener(settings, true);

                // transfer silent setting
                m_queueListener.SetSilent(s_isSilent);
            }
            catch (FensanixException)
            {
                // FensanixException passes through unchanged. Anything else is wrapped so callers
                // see a single exception type.
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException("Failed to read 'App.config' section 'msgQueueSettings'", ex);
            }
        }

        private void DoStopActions()
        {
            // release config/connections/etc
            m_queueListener = null;
        }
    }
}
