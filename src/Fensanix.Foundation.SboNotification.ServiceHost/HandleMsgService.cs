/*
 * Runs the notification queue listener as a Windows service, with the service callbacks and one
 * worker thread sharing myServiceStatus as their state. OnStart marks start pending and sets the
 * run event. The worker thread, created on the first start, loops while the event is set and acts
 * on the current state. In start pending it builds the listener from the config section and
 * reports running or stopped. In running it calls the listener's Execute on each pass. OnStop
 * marks stop pending, and the worker then drops the listener, reports stopped and resets the
 * event.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SboNotification.ServiceHost
{
    public partial class HandleMsgService : ServiceBase
    {
        private static class Definitions
        {
            public const string APP_CONFIG_NOTIFICATION_SECTION = "sboNotificationSettings";
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only currentState is ever set here, so the other fields stay zero each time the struct
        /// is passed to SetServiceStatus.
        /// </summary>
        private SERVICE_STATUS myServiceStatus;
        /// <summary>
        /// Starts unset, so the worker waits until OnStart sets it; it is reset again once a stop
        /// completes.
        /// </summary>
        private ManualResetEvent m_RunEvent = new ManualResetEvent(false);
        private Thread m_workerThread;
        private QueueListener m_queueListener;

        public HandleMsgService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            myServiceStatus.currentState = (int)State.SERVICE_START_PENDING;
            SetServiceStatus(ServiceHandle, ref myServiceStatus);

            m_RunEvent.Set();

            // A later start reuses the existing thread, which is blocked on the run event, instead
            // of creating a second one.
            if (null == m_workerThread)
            {
                m_workerThread = new Thread(WorkerThreadExecute);
                m_workerThread.Start();
            }
        }

        protected override void OnStop()
        {
            myServiceStatus.currentState = (int)State.SERVICE_STOP_PENDING;
            SetServiceStatus(ServiceHandle, ref myServiceStatus);
        }

        private void WorkerThreadExecute()
        {
            try
            {
                // WaitOne without a timeout returns only once the event is set, so the state is
                // checked again on every pass while it stays set.
                while (m_RunEvent.WaitOne())
                {
                    switch ((State)myServiceStatus.currentState)
                    {
                        case State.SERVICE_START_PENDING:
                            s_log.Debug("Starting...");

                            if (DoStartActions())
                            {
                                myServiceStatus.currentState = (int)State.SERVICE_RUNNING;
                                SetServiceStatus(ServiceHandle, ref myServiceStatus);

                                s_log.Debug("Started.");
                            }
                            else
                            {
                                myServiceStatus.currentState = (int)State.SERVICE_STOPPED;
                                SetServiceStatus(ServiceHandle, ref myServiceStatus);

                                s_log.Debug("Aborted.");
                            }
                            break;

                        case State.SERVICE_RUNNING:
                            // Execute is called again on each pass for as long as the state stays
                            // running, until OnStop changes it.
                            m_queueListener.Execute();
                            break;

                        case State.SERVICE_STOP_PENDING:
                            s_log.Debug("Stopping...");

                            DoStopActions();

                            myServiceStatus.currentState = (int)State.SERVICE_STOPPED;
                            SetServiceStatus(ServiceHandle, ref myServiceStatus);

                            // Resetting after reporting stopped makes the next WaitOne block, so
                            // the thread idles until OnStart sets the event again.
                            m_RunEvent.Reset();

                            s_log.Debug("Stopped.");
                            break;
                    }
                }
            }
            catch (ThreadAbortException ex)
            {
                // Only thread aborts are caught; any other exception propagates out of the worker
                // thread.
                s_log.Error("WorkerThread got aborted", ex);
            }
        }

        private bool DoStartActions()
        {
            m_queueListener = null;

            try
            {
                // The cast expects the section to be declared with a DefaultSection handler, whose
                // raw XML is then parsed.
                var section = (DefaultSection)ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).GetSection(Definitions.APP_CONFIG_NOTIFICATION_SECTION);

                // The raw section XML carries no XML declaration, so one is prepended before
                // parsing.
                var settings = Settings.ReadXml(@"<?xml version=""1.0"" ?>" + section.SectionInformation.GetRawXml());

                m_queueListener = new QueueListener(settings, false);

                return true;
            }
            catch (Exception ex)
            {
                s_log.Error("Failed to read 'App.config' section 'msgQueueSettings'", ex);
            }
            // A failure is logged and returns false, which makes the worker report stopped instead
            // of running.
            return false;
        }

        private void DoStopActions()
        {
            // release config/connections/etc
            m_queueListener = null;
        }
    }
}
