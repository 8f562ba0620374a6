/*
 * Ties one device to the logic that drives it: either a session driver or a workflow instance.
 * When both are given, the driver wins. Starting, stopping and screen replies go to whichever one
 * is active. Screen calls are passed to the device; the main ShowScreen path first checks the
 * startup customizations and may skip a hidden screen. A Finished, Completed, Terminated or
 * unhandled-exception event ends the session: the device is told, the references are dropped and
 * Stopped is raised. From then on, a null device or a null driver-and-workflow pair makes every
 * call fail with SessionHasBeenStopped.
 */
namespace Fensanix.Foundation.SlimScreen {
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Reflection;
    using global::Fensanix.Foundation.Diagnostics;
    using global::Fensanix.Foundation.Messages;
    using global::Fensanix.Foundation.Workflows;
    using global::Fensanix.Foundation.Data.Sbo.DataObjects;
    using System.Linq;

    /// <summary>
    /// Represents a device session
    /// </summary>
    public class Session {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The session id
        /// </summary>
        private string m_sessionId;

        /// <summary>
        /// The device type
        /// </summary>
        private string m_deviceType;

        /// <summary>
        /// The device instance id
        /// </summary>
        private string m_deviceInstanceId;

        /// <summary>
        /// The slimscreen device
        /// </summary>
        private ISlimScreenDevice m_device;

        /// <summary>
        /// The session driver
        /// </summary>
        private ISessionDriver m_driver;

        /// <summary>
        /// The workflow instance
        /// </summary>
        private Fensanix.Foundation.Workflows.WorkflowInstanceBase m_workflowInstance;

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        public Session(string sessionId, string deviceType, string deviceInstanceId, ISlimScreenDevice device, ISessionDriver driver, WorkflowInstanceBase workflowInstance) {
            s_log.Debug(".ctor -- Start");
            Validate.IsNotNullOrEmpty(sessionId, "sessionId");
            Validate.IsNotNullOrEmpty(deviceType, "deviceType");
            Validate.IsNotNullOrEmpty(deviceInstanceId, "deviceInstanceId");
            Validate.IsNotNull(device, "device");

            this.m_sessionId = sessionId;
            this.m_deviceType = deviceType;
            this.m_deviceInstanceId = deviceInstanceId;
            this.m_device = device;
            this.m_driver = driver;
            this.m_workflowInstance = workflowInstance;
            
            // The driver takes precedence: when a driver is present, the workflow instance is
            // stored but never started, posted to or given the session parameters.
            if(this.m_driver != null) {
                this.m_driver.NewScreenForDevice += new EventHandler<NewScreenForDeviceEventArgs>(this.m_driver_NewScreenForDevice);
                this.m_driver.Finished += new EventHandler<EventArgs>(this.m_driver_Finished);
                this.m_driver.UnhandledException += new EventHandler<UnhandledExceptionEventArgs>(this.m_driver_UnhandledException);
                 } else if(this.m_workflowInstance != null) {
                // Without a driver, the workflow reaches this session through the "Session" scope
                // parameter and reaches its id through "SessionID". Both workflow completion and
                // termination end the session through the same finish handler.
                this.m_workflowInstance.DeclareAndSetScopeParameter("Session", this);
                this.m_workflowInstance.DeclareAndSetScopeParameter("SessionID", this.m_sessionId);
                this.m_workflowInstance.OnCompleted += new EventHandler<EventArgs>(this.m_driver_Finished);
                this.m_workflowInstance.OnTerminated += new EventHandler<EventArgs>(this.m_driver_Finished);
            } else {
                // This branch is reached only when both the driver and the workflow instance are
                // null. The check is made on the null driver under the combined name.
                Validate.IsNotNull(driver, "driver/workflowInstance");
            }

            s_log.Debug(".ctor -- Done");
        }

        /// <summary>
        /// Occurs when this session has stopped
        /// </summary>
        public event EventHandler<EventArgs> Stopped;

        /// <summary>
        /// Gets the device instance id of this session
        /// </summary>
        public string DeviceInstanceId {
            get {
                return this.m_deviceInstanceId;
            }
        }
        /// <summary>
        /// Gets the ID
        /// </summary>
        public string Id {
            get {
                return this.m_sessionId;
            }
        }

        /// <summary>
        /// Loads the screen assembly.
        /// </summary>
        /// <param name="assemblyFileName">Name of the assembly file.</param>
        public void LoadScreenAssembly(string assemblyFileName) {
            this.m_device.LoadScreenAssembly(assemblyFileName);
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start() {
            s_log.Debug("Start -- Start");
            // Both references are nulled by CleanUpResources, so a session that has finished or
            // stopped cannot be started again.
            if((this.m_driver == null) && (this.m_workflowInstance == null)) {
                throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
            }

            if(this.m_driver != null) {
                this.m_driver.Start();
            } else if(this.m_workflowInstance != null) {
                this.m_workflowInstance.Start();
            }

            s_log.Debug("Start -- Done");
        }

        /// <summary>
        /// The null event arguments are not UnhandledExceptionEventArgs, so this takes the normal
        /// Finish path on the device rather than UnexpectedStop.
        /// </summary>
        public void WorkflowFinished() {
            this.m_driver_Finished(null, null);
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop() {
            s_log.Debug("Stop -- Start");

            // On a session that has already stopped, neither branch runs, but cleanup and the
            // Stopped event still happen.
            if(this.m_driver != null) {
                this.m_driver.Stop();
            } else if(this.m_workflowInstance != null) {
                this.m_workflowInstance.Stop();
            }

            // detach from events
            this.CleanUpResources();
            this.OnStopped();
            s_log.Debug("Stop -- Done");
        }

        /// <summary>
        /// Processes the reply of the screen
        /// </summary>
        /// <param name="message">The message.</param>
        public void ProcessScreenReply(Message message) {
            s_log.Debug("ProcessScreenReply -- Start");
            if((this.m_driver == null) && (this.m_workflowInstance == null)) {
                throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
            }

            // Driver mode passes the reply straight to the driver; workflow mode queues it on the
            // flow as a message.
            if(this.m_driver != null) {
                this.m_driver.ProcessScreenReply(message);
            } else if(this.m_workflowInstance != null) {
                this.m_workflowInstance.PostMessageToFlow(message);
            }
            // A reply whose name ends in "BackRequested" (for example ".BackRequested") arms a
            // one-shot flag for the next ShowScreen. A null message is checked as an empty name
            // and leaves the flag unchanged.
            if((message?.Name ?? "").EndsWith("BackRequested")) {
                this.goBackOnSkippedScreen = true;
            }

            s_log.Debug("ProcessScreenReply -- Done");
        }
        /// <summary>
        /// Set by a back-request reply and cleared by the next call to the private ShowScreen. It
        /// decides which direction a skipped screen moves the flow.
        /// </summary>
        bool goBackOnSkippedScreen = false;

        /// <summary>
        /// Clears the persistent screens.
        /// </summary>
        public void ClearPersistentScreens() {
            try {
                // Every device call below starts with this null check; the device is nulled only
                // by CleanUpResources, so it marks a stopped session.
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                this.m_device.ClearPersistentScreens();
            } catch(Exception ex) {
                s_log.ErrorFormat("ClearPersistentScreens -- Caught exception: {0}", ex.ToString());
                // The bare throw rethrows the original exception with its stack trace after
                // logging, including the SessionHasBeenStopped error raised inside the try.
                throw;
            }
        }

        public void ShowScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            this.ShowScreen(screenInterface, screenCultureInfo, false, initializationParameters);
        }
        /// <summary>
        /// This is the only public overload that passes a workflow id and screen id, so only
        /// customized screens can be hidden by the customization check.
        /// </summary>
        public void ShowCustomizedScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters, string workflowId, string screenId) {
            this.ShowScreen(screenInterface, screenCultureInfo, false, initializationParameters, workflowId, screenId);
        }

        public void ShowPersistentScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            this.ShowScreen(screenInterface, screenCultureInfo, true, initializationParameters);
        }

        /// <summary>
        /// All three public show-screen variants arrive here. Only ShowCustomizedScreen supplies
        /// the ids the customization lookup needs.
        /// </summary>
        private void ShowScreen(Type screenInterface, CultureInfo screenCultureInfo, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters, string workflowId = null, string screenId = null) {
            // The screen id is prefixed by client kind: "12" becomes "P12" on a pocket client and
            // "T12" otherwise. Concatenation treats a null id as empty, so a null id becomes "P"
            // or "T".
            if(WorkflowInstanceBase.IsPocket) {
                screenId = "P" + screenId;
            } else {
                screenId = "T" + screenId;
            }
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }
                // The back flag is read and reset before any early return, so it applies to
                // exactly one screen request, whether that screen is shown or skipped.
                var goBack = this.goBackOnSkippedScreen;
                this.goBackOnSkippedScreen = false;
                // Customization filtering runs only when customization is enabled, the instance is
                // not in customizable mode, and the startup values carry a customization list.
                if(!WorkflowInstanceBase.DoNotUseCustomization) {
                    if(!WorkflowInstanceBase.IsCustomizable) {
                        if(StartUpValues.GetStartUpValuesForClient().Customizations != null) {
                            if(workflowId != null) {
                                if(screenId != null) {
                                    // Error screens, marked by a true IsError boolean or any
                                    // TordeniaError parameter, are always shown even when customization
                                    // hides them.
                                    if(!initializationParameters.Any(x => x.Name == "IsError" && x.Type == typeof(bool) && (bool)x.Value == true || x.Name == "TordeniaError")) {
                                        // A screen is hidden only when some customization entry
                                        // matches both the workflow id and the prefixed screen id,
                                        // names no control, and is marked not visible for the
                                        // current user.
                                        if(StartUpValues.GetStartUpValuesForClient().Customizations.Any(x =>
                                        (x.WorkflowId == workflowId) &&
                                      (x.ScreenId == screenId) &&
                                      (x.CustomizationItemForCurrentUser.Visible == false) &&
                                      (x.ControlId == null))) {
                                            // The hidden screen is never shown. The flow receives
                                            // a message in its place: ".BackRequested" keeps
                                            // moving backwards after a back request, and otherwise
                                            // a message built from a single space lets it move on.
                                            if(goBack)
                                                this.m_workflowInstance.PostMessageToFlow(new Fensanix.Foundation.Messages.Message(".BackRequested"));
                                            else
                                                this.m_workflowInstance.PostMessageToFlow(new Fensanix.Foundation.Messages.Message(" "));
                                            // Returning here skips the device call, so the device
                                            // never learns of the hidden screen.
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The device receives the prefixed screen id, not the one the caller passed.
                this.m_device.ShowScreen(screenInterface, screenCultureInfo, isPersistent, initializationParameters, workflowId, screenId);
            } catch(Exception ex) {
                // The exception text is argument {0} and the screen type is argument {1}.
                // Convert.ToString turns a null type into an empty string, so the log call itself
                // does not fail.
                s_log.ErrorFormat("ShowScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        /// <summary>
        /// For a non-persistent update, the screen type is ignored and the device updates its
        /// current screen. For a persistent update, the type selects which persistent screen to
        /// update.
        /// </summary>
        private void UpdateScreen(Type screenInterface, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }
                if(isPersistent == false) {
                    this.m_device.UpdateScreen(initializationParameters);
                } else {
                    this.m_device.UpdatePersistentScreen(screenInterface, initializationParameters);
                }
            } catch(Exception ex) {
                s_log.ErrorFormat("UpdateScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        public void UpdateScreen(ReadOnlyCollection<Parameter> initializationParameters) {
            this.UpdateScreen(null, false, initializationParameters);
        }

        public void UpdatePersistentScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters) {
            this.UpdateScreen(screenInterface, true, initializationParameters);
        }

        /// <summary>
        /// Show and update are made as one device call for the persistent screen of this interface.
        /// </summary>
        public void ShowUpdatePersistentScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                this.m_device.ShowUpdatePersistentScreen(screenInterface, screenCultureInfo, initializationParameters);
            } catch(Exception ex) {
                s_log.ErrorFormat("ShowUpdateScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        /// <summary>
        /// Reads a property of the device's current screen by name.
        /// </summary>
        public object GetScreenValue(string propertyName) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                return this.m_device.GetScreenValue(propertyName);
            } catch(Exception ex) {
                s_log.ErrorFormat("GetScreenValue: Caught exception: {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Reads a property of the persistent screen selected by the interface type.
        /// </summary>
        public object GetPersistentScreenValue(Type screenInterface, string propertyName) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                return this.m_device.GetPersistentScreenValue(screenInterface, propertyName);
            } catch(Exception ex) {
                s_log.ErrorFormat("GetPersistentScreenValue of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        /// <summary>
        /// Handles the NewScreenForDeviced event of the m_driver control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NewScreenForDeviceEventArgs"/> instance containing the event data.</param>
        private void m_driver_NewScreenForDevice(object sender, NewScreenForDeviceEventArgs e) {
            // Raised by the driver. Unlike ShowScreen, this handler has no try/catch, so a failure
            // is not logged here.
            s_log.Debug("m_driver_NewScreenForDevice -- Start");
            if(this.m_device == null) {
                throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
            }

            Validate.IsNotNull(e, "e");
            Type screenInterface = e.ScreenType;
            CultureInfo screenCultureInfo = e.ScreenCultureInfo;
            ReadOnlyCollection<Parameter> initializationParameters = e.InitializationParameters;

            // Driver-requested screens are always non-persistent and carry no workflow or screen
            // id. They bypass the id prefix and the customization check.
            this.m_device.ShowScreen(screenInterface, screenCultureInfo, false, initializationParameters, null, null);
            s_log.Debug("m_driver_NewScreenForDevice -- Done");
        }

        /// <summary>
        /// The header-info and sub-info families below mirror the screen show/update pair, calling
        /// matching device methods. Neither family has screen ids or customization filtering.
        /// </summary>
        public void ShowHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            this.ShowHeaderInfoScreen(screenInterface, screenCultureInfo, false, initializationParameters);
        }

        public void ShowPersistentHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            this.ShowHeaderInfoScreen(screenInterface, screenCultureInfo, true, initializationParameters);
        }

        /// <summary>
        /// The persistence flag is passed through unchanged; the two public wrappers differ only in
        /// this flag.
        /// </summary>
        private void ShowHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                this.m_device.ShowHeaderInfoScreen(screenInterface, screenCultureInfo, isPersistent, initializationParameters);
            } catch(Exception ex) {
                s_log.ErrorFormat("ShowHeaderInfoScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        /// <summary>
        /// The split is the same as in UpdateScreen: the type matters only for the persistent
        /// header screen.
        /// </summary>
        private void UpdateHeaderInfoScreen(Type screenInterface, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }
                if(isPersistent == false) {
                    this.m_device.UpdateHeaderInfoScreen(initializationParameters);
                } else {
                    this.m_device.UpdatePersistentHeaderInfoScreen(screenInterface, initializationParameters);
                }
            } catch(Exception ex) {
                s_log.ErrorFormat("UpdateHeaderInfoScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        public void UpdateHeaderInfoScreen(ReadOnlyCollection<Parameter> initializationParameters) {
            this.UpdateHeaderInfoScreen(null, false, initializationParameters);
        }

        public void UpdatePersistentHeaderInfoScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters) {
            this.UpdateHeaderInfoScreen(screenInterface, true, initializationParameters);
        }

        /// <summary>
        /// Shows and updates the persistent header screen of the given interface in one device
        /// call.
        /// </summary>
        public void ShowUpdatePersistentHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                this.m_device.ShowUpdatePersistentHeaderInfoScreen(screenInterface, screenCultureInfo, initializationParameters);
            } catch(Exception ex) {
                s_log.ErrorFormat("ShowUpdateHeaderInfoScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        /// <summary>
        /// Sub-info screens follow the same non-persistent and persistent pattern as header
        /// screens.
        /// </summary>
        public void ShowSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            this.ShowSubInfoScreen(screenInterface, screenCultureInfo, false, initializationParameters);
        }

        public void ShowPersistentSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            this.ShowSubInfoScreen(screenInterface, screenCultureInfo, true, initializationParameters);
        }

        private void ShowSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                this.m_device.ShowSubInfoScreen(screenInterface, screenCultureInfo, isPersistent, initializationParameters);
            } catch(Exception ex) {
                s_log.ErrorFormat("ShowSubInfoScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        /// <summary>
        /// The type is ignored for the non-persistent case, which is why the public wrapper passes
        /// null.
        /// </summary>
        private void UpdateSubInfoScreen(Type screenInterface, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }
                if(isPersistent == false) {
                    this.m_device.UpdateSubInfoScreen(initializationParameters);
                } else {
                    this.m_device.UpdatePersistentSubInfoScreen(screenInterface, initializationParameters);
                }
            } catch(Exception ex) {
                s_log.ErrorFormat("UpdateSubInfoScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        public void UpdateSubInfoScreen(ReadOnlyCollection<Parameter> initializationParameters) {
            this.UpdateSubInfoScreen(null, false, initializationParameters);
        }

        public void UpdatePersistentSubInfoScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters) {
            this.UpdateSubInfoScreen(screenInterface, true, initializationParameters);
        }

        /// <summary>
        /// Shows and updates the persistent sub-info screen of the given interface in one device
        /// call.
        /// </summary>
        public void ShowUpdatePersistentSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters) {
            try {
                if(this.m_device == null) {
                    throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
                }

                this.m_device.ShowUpdatePersistentSubInfoScreen(screenInterface, screenCultureInfo, initializationParameters);
            } catch(Exception ex) {
                s_log.ErrorFormat("ShowUpdateSubInfoScreen of type '{1}' -- Caught exception: {0}", ex.ToString(), Convert.ToString(screenInterface));
                throw;
            }
        }

        /// <summary>
        /// Handles the UnhandledException event of the m_driver control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        private void m_driver_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // Raised by the driver when it fails. Unlike the finish handler, this one is not
            // guarded for repeat calls: once the device is null, a second event throws
            // SessionHasBeenStopped.
            s_log.Debug("m_driver_UnhandledException -- Start");
            if(this.m_device == null) {
                throw new FensanixException(FensanixErrors.SessionHasBeenStopped(Session.s_log));
            }

            Validate.IsNotNull(e, "e");
            // The device is told of the failure with the exception carried by the event, before
            // the references are dropped.
            this.m_device.UnexpectedStop(e.Exception);
            this.CleanUpResources();
            this.OnStopped();
            s_log.Debug("m_driver_UnhandledException -- Done");
        }

        /// <summary>
        /// Finishes the running workflow
        /// </summary>
        private void m_driver_Finished(object sender, EventArgs e) {
            // Reached from the driver's Finished event, the workflow's OnCompleted and
            // OnTerminated events, and WorkflowFinished.
            s_log.Debug("Finish -- Start");

            // allow this method to be called multiple times without doing anything.
            if(this.m_device == null) {
                s_log.Debug("Finish -- Early exit, already done");
                return;
            }

            // if this finish is the result of an unexpected stop, we have to make sure that we set the error in the device!
            System.UnhandledExceptionEventArgs unex = e as System.UnhandledExceptionEventArgs;
            // Only a System.UnhandledExceptionEventArgs payload counts as a failure. Its exception
            // object is wrapped in the UnhandledExceptionInWorkflow error (30003) and passed to
            // UnexpectedStop. Any other payload, including null, calls Finish on the device.
            if(unex != null) {
                FensanixException pex = new FensanixException(FensanixErrors.UnhandledExceptionInWorkflow(Session.s_log), (Exception)unex.ExceptionObject);
                this.m_device.UnexpectedStop(pex);
            } else {
                this.m_device.Finish();
            }

            // and finally detach from events to release all objects
            this.CleanUpResources();

            // and fire event that we have stopped running
            this.OnStopped();

            s_log.Debug("Finish -- Done");
        }

        /// <summary>
        /// Fires the stopped event
        /// </summary>
        private void OnStopped() {
            s_log.Debug("OnStopped -- Start");
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot leave a null to invoke.
            EventHandler<EventArgs> temp = this.Stopped;
            if(temp == null) {
                return;
            }

            // With no subscribers, the method returns before the "Done" log line.
            temp.Invoke(this, EventArgs.Empty);
            s_log.Debug("OnStopped -- Done");
        }

        /// <summary>
        /// Cleans up all the resources, so that garbage collection can do its job.
        /// </summary>
        private void CleanUpResources() {
            if(this.m_driver != null) {
                // Removing a new delegate instance works because delegates with the same target
                // and method compare equal.
                this.m_driver.NewScreenForDevice -= new EventHandler<NewScreenForDeviceEventArgs>(this.m_driver_NewScreenForDevice);
                this.m_driver.Finished -= new EventHandler<EventArgs>(this.m_driver_Finished);
                this.m_driver.UnhandledException -= new EventHandler<UnhandledExceptionEventArgs>(this.m_driver_UnhandledException);
                this.m_driver = null;
            }
            // Nulling the device is what makes the finish handler a no-op on later calls. It also
            // makes every screen method throw SessionHasBeenStopped.
            this.m_workflowInstance = null;
            this.m_device = null;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString() {
            // Invariant culture keeps the text the same no matter which culture the thread uses.
            return string.Format(CultureInfo.InvariantCulture, "Session -- SessionId = {0}; deviceType = {1}; deviceInstanceId = {2}", this.m_sessionId, this.m_deviceType, this.m_deviceInstanceId);
        }
    }
}
