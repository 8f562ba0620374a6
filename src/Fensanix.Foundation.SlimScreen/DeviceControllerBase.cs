namespace Fensanix.Foundation.SlimScreen
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ServiceModel;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Diagnostics;
    using Messages;
    using Collections;
    using System.Linq;

    /// <summary>
    /// Keeps separate, independent state for the main, header-info and sub-info screen slots: a
    /// persistent registry and a last-shown interface and instance per slot. Reply proxies are
    /// shared across all three slots.
    /// </summary>
    public abstract class DeviceControllerBase : IMessageSink, ISlimScreenDevice, IDisposable, IDeviceController
    {
        #region Definitions
        private static class Definitions
        {
            public const string MESSAGE_SINK_ADAPTER_INTERFACE_PROPERTY_NAME = "Interface";
        }
        #endregion
        #region Fields and properties
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        //Key: The generated MessageSinkAdapter type
        private TordeniaDictionary<Type, object> m_messageSinkAdapters = new TordeniaDictionary<Type, object>();

        //Key: The message sink interface native type
        //Value: The ISmartScreenDevice implementation instance for the screen
        private TordeniaDictionary<Type, object> m_listOfPersistentScreens = new TordeniaDictionary<Type, object>();

        //Key: The message sink interface native type
        //Value: The ISmartScreenDevice implementation instance for the screen header info
        private TordeniaDictionary<Type, object> m_listOfPersistentScreensHeaderInfo = new TordeniaDictionary<Type, object>();

        //Key: The message sink interface native type
        //Value: The ISmartScreenDevice implementation instance for the screen sub info
        private TordeniaDictionary<Type, object> m_listOfPersistentScreensSubInfo = new TordeniaDictionary<Type, object>();

        /// <summary>
        /// Contains the message sink proxies for the screens. Key: The message sink interface type, value: The message sink proxy for the particular screen.
        /// </summary>
        private readonly TordeniaDictionary<Type, object> m_MessageSinkProxies = new TordeniaDictionary<Type, object>();

        private string m_deviceType;

        private string m_deviceInstanceId;

        private IScreenContainer m_screenContainer;

        /// <summary>
        /// Gets the device type
        /// </summary>
        public string DeviceType { get { return this.m_deviceType; } }

        /// <summary>
        /// Gets the device instance id
        /// </summary>
        public string DeviceInstanceId { get { return this.m_deviceInstanceId; } }

        /// <summary>
        /// Gets the screen access
        /// </summary>
        public IScreenContainer ScreenContainer { get { return m_screenContainer; } set { m_screenContainer = value; } }

        /// <summary>
        /// Version controller for Wind Screen - stores screen interface type (last show/update interface)
        /// </summary>
        private Type m_lastScreenInterface = null;

        /// <summary>
        /// Version controller for Wind Screen - stores screen object type (last show/update object)
        /// </summary>
        private object m_lastScreen = null;

        /// <summary>
        /// Version controller for HeaderInfo Screen - stores screen header info interface type (last show/update interface)
        /// </summary>
        private Type m_lastHeaderInfoScreenInterface = null;

        /// <summary>
        /// Version controller for HeaderInfo Screen - stores screen object type (last show/update object)
        /// </summary>
        private object m_lastHeaderInfoScreen = null;

        /// <summary>
        /// Version controller for SubInfo Screen - stores screen sub info interface type (last show/update interface)
        /// </summary>
        private Type m_lastSubInfoScreenInterface = null;

        /// <summary>
        /// Version controller for SubInfo Screen - stores screen object type (last show/update object)
        /// </summary>
        private object m_lastSubInfoScreen = null;

        private bool m_disposed;
        #endregion

        #region Events
        public event ProgressChangedEventHandler BeginSessionProgressChanged;
        public event EventHandler<EventArgs> Finished;

        /// <summary>
        /// The Unhandled Exception event is for unexpected communication exceptions, like broken connection
        /// </summary>
        public event EventHandler<UnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// The Exception in device controller event is for device connection and screen layout exceptions, like broken connection
        /// </summary>
        public event EventHandler<UnhandledExceptionEventArgs> ExceptionInDeviceController;
        #endregion

        /// <summary>
        /// screenContainer is not validated and may be null here; it can be assigned later through
        /// ScreenContainer. Until then, LoadScreenAssembly, ClearPersistentScreens and every Show
        /// method fail on the null container.
        /// </summary>
        public DeviceControllerBase(string deviceType, string deviceInstanceId, IScreenContainer screenContainer)
        {
            Validate.IsNotNullOrEmpty(deviceType, "deviceType");
            Validate.IsNotNullOrEmpty(deviceInstanceId, "deviceInstanceId");

            s_log.DebugFormat(".ctor -- deviceType = {0}; deviceInstanceId = {1}", deviceType, deviceInstanceId);

            this.m_deviceType = deviceType;
            this.m_deviceInstanceId = deviceInstanceId;
            this.m_screenContainer = screenContainer;
            
            s_log.Debug(".ctor -- Done");
        }

        public void LoadScreenAssembly(string assemblyFileName)
        {
            m_screenContainer.LoadScreenAssembly(assemblyFileName);
        }

        /// <summary>
        /// Only the persistent registries are cleared. The last-screen fields stay as they are, so
        /// UpdateScreen still reaches the last shown screen. After this, the next
        /// ShowUpdatePersistent* call creates a new instance.
        /// </summary>
        public void ClearPersistentScreens()
        {
            if (this.m_listOfPersistentScreens != null)
            {
                this.m_listOfPersistentScreens.Clear();
            }

            if (this.m_listOfPersistentScreensHeaderInfo != null)
            {
                this.m_listOfPersistentScreensHeaderInfo.Clear();
            }

            if (this.m_listOfPersistentScreensSubInfo != null)
            {
                this.m_listOfPersistentScreensSubInfo.Clear();
            }

            // The local registries are emptied before the container's, so if the container call
            // throws, this controller already treats all screens as not persistent.
            m_screenContainer.ClearPersistentScreens();
        }

        /// <summary>
        /// Creates the screen instance, initializes it and shows it in the UI.
        /// </summary>
        public void ShowScreen(Type screenInterface, CultureInfo screenCultureInfo, Boolean isPersistent, ReadOnlyCollection<Parameter> initializationParameters , string workflowId = null, string screenId = null)
        {
            try
            {
                Validate.IsNotNull(screenInterface, "screenInterface");
                Validate.IsNotNull(initializationParameters, "initializationParameters");

                s_log.DebugFormat("ShowScreen -- Start -- screenInterface = {0}", screenInterface);

                // The culture is passed through unchecked; how null is handled is up to the
                // container.
                Object screen = this.m_screenContainer.InstantiateScreen(screenInterface, screenCultureInfo);
                Validate.IsNotNull(screen, "screen");

                // Kezdeti értékek beállítása a screen-en
                var screenInit = screen as IScreenInitialize;
                if (screenInit != null)
                {
                    // ScreenInitBegin is called before any property is assigned and ScreenInitEnd
                    // after all of them. If an assignment or proxy creation throws in between,
                    // neither ScreenInitEnd nor ScreenShown is called for this instance, and the
                    // container never receives it.
                    screenInit.ScreenInitBegin(ScreenInitializeReason.ShowNew, workflowId, screenId);
                }
                s_log.Debug("ShowScreen -- Screen initialized, about to set initialization properties and reply interface");

                List<PropertyInfo> screenPropertyInfoList = new List<PropertyInfo>(screenInterface.GetProperties());

                // GetProperties on an interface type returns only the members it declares itself,
                // and GetInterfaces returns every inherited interface, flattened. Without this
                // loop, initialization and reply properties defined on base screen interfaces
                // would never be set.
                foreach (Type i in screenInterface.GetInterfaces())
                {
                    screenPropertyInfoList.AddRange(i.GetProperties());
                }

                foreach (PropertyInfo screenPropertyInfo in screenPropertyInfoList)
                {
                    // The attributes are read from the interface's PropertyInfo, so they must be
                    // declared on the screen interface property. Attributes placed only on the
                    // implementing class are not seen here. SetValue then goes through the
                    // interface setter, which also reaches explicit implementations.
                    ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                    if (initializationAttributes != null && initializationAttributes.Length > 0)
                    {
                        foreach (Parameter parameter in initializationParameters)
                        {
                            if (parameter.Name == screenPropertyInfo.Name)
                            {
                                s_log.DebugFormat("ShowScreen -- About to set initialization parameter: {0}", parameter.Name);
                                screenPropertyInfo.SetValue(screen, parameter.Value, null);
                                s_log.Debug("ShowScreen -- Set initialization parameter");
                                // Only the first parameter with a matching name is applied. The
                                // header-info, sub-info and update paths have no break, so a later
                                // duplicate overwrites an earlier one there.
                                break;
                            }
                        }
                    }

                    ScreenReplyInterfaceAttribute[] replyInterfaceAttributes = (ScreenReplyInterfaceAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenReplyInterfaceAttribute), false);
                    if (replyInterfaceAttributes != null && replyInterfaceAttributes.Length > 0)
                    {
                        //Get the message sink proxy instance for the reply interface
                        s_log.DebugFormat("ShowScreen -- About to create MessageSinkAdapter for type {0}; Property name = {1}", screenPropertyInfo.PropertyType, screenPropertyInfo.Name);
                        Object messageSinkProxy = GetMessageSinkProxy(screenPropertyInfo.PropertyType);
                        s_log.Debug("ShowScreen -- MessageSinkAdapter created");

                        // This runs after the initialization check for the same property, so a
                        // property that carries both attributes ends up holding the proxy, not the
                        // matching parameter value.
                        screenPropertyInfo.SetValue(screen, messageSinkProxy, null);
                        s_log.Debug("ShowScreen -- Reply interface property set");
                    }
                }

                if (screenInit != null)
                {
                    screenInit.ScreenInitEnd(ScreenInitializeReason.ShowNew);
                }

                //showWindow must be called on STA thread, otherwise the UI thread (STA thread) and the reply from the screen will have deadlock
                //And the screen thread (MTA) will wait for the UI thread to finish the showScreen call
                //The showScreen call will wait for the screen started event, but it can't Set it, because the reply message will wait for the readOnly lock on the _doneEvent,
                //while the showScreen was called with writeLock by showing the screen. The wait will start when the reply message arrives.
                //(The reply sinkAdapter will wait for the lock to be released to set the message, the UI thread will wait for the reply message - deadlock)
                s_log.Debug("ShowScreen -- About to call IScreenContainer.ShowScreen");
                // Persistence is decided by the container as well; the registry below only tracks
                // the instance for later updates and reads.
                this.m_screenContainer.ShowScreen(screen,isPersistent);
                s_log.Debug("ShowScreen -- Screen shown");

                if (screenInit != null)
                {
                    screenInit.ScreenShown();
                }

                // The last-screen fields are written only after the container has shown the screen
                // and ScreenShown has returned. After any failure earlier in this method,
                // UpdateScreen and GetScreenValue keep targeting the previous screen.
                m_lastScreenInterface = screenInterface;

                //Store the reference of the last created screen in a field to be able to return it if the controller ask for it
                m_lastScreen = screen;

                if (isPersistent)
                {
                    // Only the first persistent instance per interface is registered. A later
                    // persistent ShowScreen of the same interface shows a new instance, but the
                    // update and read methods that take a type keep using the first one until
                    // ClearPersistentScreens is called.
                    if (!this.m_listOfPersistentScreens.ContainsKey(screenInterface))
                    {
                        this.m_listOfPersistentScreens.Add(screenInterface, screen);
                    }
                }
            }
            catch (Exception e)
            {
                // Convert.ToString is used instead of ToString so that building the message does
                // not throw when screenInterface is null, which is the case when the first
                // Validate call failed.
                s_log.ErrorFormat("ShowScreen of type '{1}' -- Caught exception: {0}", e.ToString(), Convert.ToString(screenInterface));
                var fensanixException = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), e);
                // With at least one ExceptionInDeviceController subscriber the failure is reported
                // only through the event and ShowScreen returns normally, so the caller cannot
                // tell from the call that no screen was shown and that the last-screen fields
                // still point at the previous screen.
                if (OnExceptionInDeviceController(fensanixException))
                {
                    s_log.Error("ShowScreen -- Exception fired as event -- Done");
                }
                else
                {
                    s_log.Error("ShowScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                    // This rethrows the original exception e with its stack trace; the
                    // FensanixException wrapper reaches event subscribers only and is dropped on
                    // this path.
                    throw;
                }
            }
        }

        /// <summary>
        /// The properties of a screen interface and of every interface it extends.
        /// </summary>
        private static List<PropertyInfo> GetPropertiesWithBaseInterfaces(Type screenInterface)
        {
            return new List<PropertyInfo>(screenInterface.GetProperties().Concat(screenInterface.GetInterfaces().SelectMany(i => i.GetProperties())));
        }
         /// <summary>
         /// Precondition: ShowScreen must have succeeded at least once. m_lastScreenInterface is
         /// null until then, and this method then fails on the first dereference. There is no catch
         /// here, so failures go straight to the caller without raising
         /// ExceptionInDeviceController. The container is not asked to show the screen again.
         /// </summary>
         public void UpdateScreen(ReadOnlyCollection<Parameter> initializationParameters)
         {
             Validate.IsNotNull(initializationParameters, "initializationParameters");

             // As in ShowScreen, this list is extended with inherited interfaces, so properties
             // declared on base interfaces of the last screen's interface are matched too.
             List<PropertyInfo> screenPropertyInfoList = GetPropertiesWithBaseInterfaces(m_lastScreenInterface);

             var screenInit = m_lastScreen as IScreenInitialize;
             if (screenInit != null)
             {
                 // Updates pass no workflow or screen id; only a new main screen receives them.
                 screenInit.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
             }

             foreach (PropertyInfo screenPropertyInfo in screenPropertyInfoList)
             {
                 ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                 if (initializationAttributes != null && initializationAttributes.Length > 0)
                 {
                     foreach (Parameter parameter in initializationParameters)
                     {
                         if (parameter.Name == screenPropertyInfo.Name)
                         {
                             s_log.DebugFormat("ShowScreen -- About to set initialization parameter: {0}", parameter.Name);
                             screenPropertyInfo.SetValue(m_lastScreen, parameter.Value, null);
                             s_log.Debug("ShowScreen -- Set initialization parameter");
                         }
                     }
                 }
             }
             if (screenInit != null)
             {
                 screenInit.ScreenInitEnd(ScreenInitializeReason.Update);
             }
         }

         public void UpdatePersistentScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters)
         {
             Validate.IsNotNull(initializationParameters, "initializationParameters");

             // A screen that was never shown as persistent, or that was removed by
             // ClearPersistentScreens, leaves screen null, and the Validate call below fails.
             Object screen = null;
             if (this.m_listOfPersistentScreens.ContainsKey(screenInterface))
             {
                 screen = this.m_listOfPersistentScreens[screenInterface];
             }

             // Validate is called even when the key was found, so a registry entry holding null is
             // rejected in the same way as a missing key.
             Validate.IsNotNull(screen, "screen");

             List<PropertyInfo> screenPropertyInfoList = new List<PropertyInfo>(screenInterface.GetProperties());

             foreach (Type i in screenInterface.GetInterfaces())
             {
                 screenPropertyInfoList.AddRange(i.GetProperties());
             }

             var screenInit = screen as IScreenInitialize;
             if (screenInit != null)
             {
                 screenInit.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
             }

             foreach (PropertyInfo screenPropertyInfo in screenPropertyInfoList)
             {
                 ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                 if (initializationAttributes != null && initializationAttributes.Length > 0)
                 {
                     foreach (Parameter parameter in initializationParameters)
                     {
                         if (parameter.Name == screenPropertyInfo.Name)
                         {
                             s_log.DebugFormat("ShowScreen -- About to set initialization parameter: {0}", parameter.Name);
                             screenPropertyInfo.SetValue(screen, parameter.Value, null);
                             s_log.Debug("ShowScreen -- Set initialization parameter");
                         }
                     }
                 }
             }
             if (screenInit != null)
             {
                 screenInit.ScreenInitEnd(ScreenInitializeReason.Update);
             }

             //showWindow must be called on STA thread, otherwise the UI thread (STA thread) and the reply from the screen will have deadlock
             //And the screen thread (MTA) will wait for the UI thread to finish the showScreen call
             //The showScreen call will wait for the screen started event, but it can't Set it, because the reply message will wait for the readOnly lock on the _doneEvent,
             //while the showScreen was called with writeLock by showing the screen. The wait will start when the reply message arrives.
             //(The reply sinkAdapter will wait for the lock to be released to set the message, the UI thread will wait for the reply message - deadlock)
             s_log.Debug("ShowScreen -- About to call IScreenContainer.ShowScreen");
             // The updated persistent screen is handed to the container again with isPersistent
             // true, unlike UpdateScreen, which only changes properties. The last-screen fields
             // are not touched, so UpdateScreen and GetScreenValue still target whatever
             // ShowScreen showed last.
             this.m_screenContainer.ShowScreen(screen,true);
             s_log.Debug("ShowScreen -- Screen shown");
         }

         public void ShowUpdatePersistentScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters)
         {
             try
             {
                 // ShowScreen and UpdatePersistentScreen report failures differently. With
                 // subscribers, ShowScreen raises the event itself and returns, so the catch below
                 // never runs and the event fires once. With no subscribers, ShowScreen rethrows,
                 // this catch finds no subscribers either and rethrows again.
                 // UpdatePersistentScreen has no catch of its own, so its failures are reported
                 // only here.
                 if (this.m_listOfPersistentScreens.ContainsKey(screenInterface))
                 {
                         UpdatePersistentScreen(screenInterface, initializationParameters);
                 }
                 else
                 {
                     ShowScreen(screenInterface, screenCultureInfo, true, initializationParameters);
                 }
             }
             catch (Exception e)
             {
                 s_log.ErrorFormat("ShowUpdatePersistentScreen of type '{1}' -- Caught exception: {0}", e.ToString(), Convert.ToString(screenInterface));
                 var fensanixException = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), e);
                 if (OnExceptionInDeviceController(fensanixException))
                 {
                     s_log.Error("ShowUpdatePersistentScreen -- Exception fired as event -- Done");
                 }
                 else
                 {
                     s_log.Error("ShowUpdatePersistentScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                     throw;
                 }
             }
         }

         public Object GetScreenValue(string propertyName)
         {
             // A null result can mean no screen has been shown yet, no property of that name is
             // declared on the last interface or its bases, the getter threw, or the property really
             // holds null.
             if (m_lastScreen == null)
             {
                 s_log.WarnFormat("Trying to get value '{0}' for screen, but the screen was not found", propertyName);
                 return null;
             }
             Object value = null;
             try
             {
                 List<PropertyInfo> screenPropertyInfoList = GetPropertiesWithBaseInterfaces(m_lastScreenInterface);

                 foreach (PropertyInfo screenPropertyInfo in screenPropertyInfoList)
                 {
                     // The name comparison is ordinal and case-sensitive; the first match wins.
                     if (screenPropertyInfo.Name == propertyName)
                     {
                         value = screenPropertyInfo.GetValue(m_lastScreen, null);
                         break;
                     }
                 }
             }
             catch (Exception e)
             {
                 // Getter and reflection failures are logged and swallowed, and the method then
                 // returns null.
                 s_log.Error(String.Format("GetScreenValue: property '{0}'", propertyName), e);
             }
             return value;
         }

         /// <summary>
         /// This looks only in the main-screen registry. Header-info and sub-info persistent
         /// screens cannot be read through this method.
         /// </summary>
         public Object GetPersistentScreenValue(Type screenInterface, string propertyName)
         {
             Object screen = null;
             if (this.m_listOfPersistentScreens.ContainsKey(screenInterface))
             {
                 screen = this.m_listOfPersistentScreens[screenInterface];
             }
             else
             {
                 s_log.WarnFormat("Trying to get value '{1}' for persistent screen '{0}', but the screen was not found", screenInterface, propertyName);
                 return null;
             }
             Object value = null;
             try
             {
                 // Like GetScreenValue, this includes properties inherited from base interfaces.
                 List<PropertyInfo> screenPropertyInfoList = new List<PropertyInfo>(screenInterface.GetProperties());

                 foreach (Type i in screenInterface.GetInterfaces())
                 {
                     screenPropertyInfoList.AddRange(i.GetProperties());
                 }

                 foreach (PropertyInfo screenPropertyInfo in screenPropertyInfoList)
                 {
                     if (screenPropertyInfo.Name == propertyName)
                     {
                         value = screenPropertyInfo.GetValue(screen, null);
                         break;
                     }
                 }
             }
             catch (Exception e)
             {
                 s_log.Error(String.Format("GetPersistentScreenValue: property '{0}' of screen {1}", propertyName, screenInterface), e);
             }
             return value;
         }


        /// <summary>
        /// Creates the screen header info instance, initializes it and shows it in the UI.
        /// </summary>
        public void ShowHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, Boolean isPersistent, ReadOnlyCollection<Parameter> initializationParameters)
        {
            try
            {
                Validate.IsNotNull(screenInterface, "screenInterface");
                Validate.IsNotNull(initializationParameters, "initializationParameters");

                s_log.DebugFormat("ShowHeaderInfoScreen -- Start -- screenInterface = {0}", screenInterface);

                Object headerInfo = this.m_screenContainer.InstantiateScreen(screenInterface, screenCultureInfo);
                Validate.IsNotNull(headerInfo, "header info screen");

                // Kezdeti értékek beállítása a screen-en
                var screenInit = headerInfo as IScreenInitialize;
                if (screenInit != null)
                {
                    // Header-info and sub-info screens always receive null workflow and screen
                    // ids, even when shown as new.
                    screenInit.ScreenInitBegin(ScreenInitializeReason.ShowNew, null, null);
                }
                s_log.Debug("ShowHeaderInfoScreen -- Screen initialized, about to set initialization properties and reply interface");

                List<PropertyInfo> objectPropertyInfoList = new List<PropertyInfo>(screenInterface.GetProperties());

                foreach (Type i in screenInterface.GetInterfaces())
                {
                    objectPropertyInfoList.AddRange(i.GetProperties());
                }

                foreach (PropertyInfo objectPropertyInfo in objectPropertyInfoList)
                {
                    ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])objectPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                    if (initializationAttributes != null && initializationAttributes.Length > 0)
                    {
                        foreach (Parameter parameter in initializationParameters)
                        {
                            // Every parameter with this name is assigned in turn, so with
                            // duplicate names the last one in the collection is the value that
                            // remains.
                            if (parameter.Name == objectPropertyInfo.Name)
                            {
                                s_log.DebugFormat("ShowHeaderInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                                objectPropertyInfo.SetValue(headerInfo, parameter.Value, null);
                                s_log.Debug("ShowHeaderInfoScreen -- Set initialization parameter");
                            }
                        }
                    }

                    ScreenReplyInterfaceAttribute[] replyInterfaceAttributes = (ScreenReplyInterfaceAttribute[])objectPropertyInfo.GetCustomAttributes(typeof(ScreenReplyInterfaceAttribute), false);
                    if (replyInterfaceAttributes != null && replyInterfaceAttributes.Length > 0)
                    {
                        //Get the message sink proxy instance for the reply interface
                        s_log.DebugFormat("ShowHeaderInfoScreen -- About to create MessageSinkAdapter for type {0}; Property name = {1}", objectPropertyInfo.PropertyType, objectPropertyInfo.Name);
                        Object messageSinkProxy = GetMessageSinkProxy(objectPropertyInfo.PropertyType);
                        s_log.Debug("ShowHeaderInfoScreen -- MessageSinkAdapter created");

                        objectPropertyInfo.SetValue(headerInfo, messageSinkProxy, null);
                        s_log.Debug("ShowHeaderInfoScreen -- Reply interface property set");
                    }
                }

                if (screenInit != null)
                {
                    screenInit.ScreenInitEnd(ScreenInitializeReason.ShowNew);
                }

                //showWindow must be called on STA thread, otherwise the UI thread (STA thread) and the reply from the screen will have deadlock
                //And the screen thread (MTA) will wait for the UI thread to finish the showScreen call
                //The showScreen call will wait for the screen started event, but it can't Set it, because the reply message will wait for the readOnly lock on the _doneEvent,
                //while the showScreen was called with writeLock by showing the screen. The wait will start when the reply message arrives.
                //(The reply sinkAdapter will wait for the lock to be released to set the message, the UI thread will wait for the reply message - deadlock)
                s_log.Debug("ShowHeaderInfoScreen -- About to call IScreenContainer.ShowScreen");
                // The header-info screen is shown through its own container method. The main
                // screen's last-screen fields and persistent registry are not affected by
                // header-info calls.
                this.m_screenContainer.ShowHeaderInfoScreen(headerInfo, isPersistent);
                s_log.Debug("ShowHeaderInfoScreen -- Screen shown");

                if (screenInit != null)
                {
                    screenInit.ScreenShown();
                }

                m_lastHeaderInfoScreenInterface = screenInterface;

                //Store the reference of the last created screen in a field to be able to return it if the controller ask for it
                m_lastHeaderInfoScreen = headerInfo;

                if (isPersistent)
                {
                    // As with main screens, the first persistent header-info instance per
                    // interface is kept, and later ones are shown but not registered.
                    if (!this.m_listOfPersistentScreensHeaderInfo.ContainsKey(screenInterface))
                    {
                        this.m_listOfPersistentScreensHeaderInfo.Add(screenInterface, headerInfo);
                    }
                }
            }
            catch (Exception e)
            {
                s_log.ErrorFormat("ShowHeaderInfoScreen of type '{1}' -- Caught exception: {0}", e.ToString(), Convert.ToString(screenInterface));
                var fensanixException = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), e);
                if (OnExceptionInDeviceController(fensanixException))
                {
                    s_log.Error("ShowHeaderInfoScreen -- Exception fired as event -- Done");
                }
                else
                {
                    s_log.Error("ShowHeaderInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                    throw;
                }
            }
        }

        public void UpdateHeaderInfoScreen(ReadOnlyCollection<Parameter> initializationParameters)
        {
            Validate.IsNotNull(initializationParameters, "initializationParameters");

            // Precondition: ShowHeaderInfoScreen must have succeeded once, otherwise
            // m_lastHeaderInfoScreenInterface is null. Inherited properties are matched as well.
            List<PropertyInfo> screenPropertyInfoList = GetPropertiesWithBaseInterfaces(m_lastHeaderInfoScreenInterface);

            var screenInit = m_lastHeaderInfoScreen as IScreenInitialize;
            if (screenInit != null)
            {
                screenInit.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
            }

            foreach (PropertyInfo screenPropertyInfo in screenPropertyInfoList)
            {
                ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                if (initializationAttributes != null && initializationAttributes.Length > 0)
                {
                    foreach (Parameter parameter in initializationParameters)
                    {
                        if (parameter.Name == screenPropertyInfo.Name)
                        {
                            s_log.DebugFormat("ShowHeaderInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                            screenPropertyInfo.SetValue(m_lastHeaderInfoScreen, parameter.Value, null);
                            s_log.Debug("ShowHeaderInfoScreen -- Set initialization parameter");
                        }
                    }
                }
            }
            if (screenInit != null)
            {
                screenInit.ScreenInitEnd(ScreenInitializeReason.Update);
            }
        }

        public void UpdatePersistentHeaderInfoScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters)
        {
            Validate.IsNotNull(initializationParameters, "initializationParameters");

            Object headerInfo = null;
            if (this.m_listOfPersistentScreensHeaderInfo.ContainsKey(screenInterface))
            {
                headerInfo = this.m_listOfPersistentScreensHeaderInfo[screenInterface];
            }

            // Fails through Validate when no persistent header-info screen is registered for this
            // interface.
            Validate.IsNotNull(headerInfo, "header info screen");

            List<PropertyInfo> headerInfoPropertyInfoList = new List<PropertyInfo>(screenInterface.GetProperties());

            foreach (Type i in screenInterface.GetInterfaces())
            {
                headerInfoPropertyInfoList.AddRange(i.GetProperties());
            }

            var screenInit = headerInfo as IScreenInitialize;
            if (screenInit != null)
            {
                screenInit.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
            }

            foreach (PropertyInfo screenPropertyInfo in headerInfoPropertyInfoList)
            {
                ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                if (initializationAttributes != null && initializationAttributes.Length > 0)
                {
                    foreach (Parameter parameter in initializationParameters)
                    {
                        if (parameter.Name == screenPropertyInfo.Name)
                        {
                            s_log.DebugFormat("ShowHeaderInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                            screenPropertyInfo.SetValue(headerInfo, parameter.Value, null);
                            s_log.Debug("ShowHeaderInfoScreen -- Set initialization parameter");
                        }
                    }
                }
            }
            if (screenInit != null)
            {
                screenInit.ScreenInitEnd(ScreenInitializeReason.Update);
            }

            //showWindow must be called on STA thread, otherwise the UI thread (STA thread) and the reply from the screen will have deadlock
            //And the screen thread (MTA) will wait for the UI thread to finish the showScreen call
            //The showScreen call will wait for the screen started event, but it can't Set it, because the reply message will wait for the readOnly lock on the _doneEvent,
            //while the showScreen was called with writeLock by showing the screen. The wait will start when the reply message arrives.
            //(The reply sinkAdapter will wait for the lock to be released to set the message, the UI thread will wait for the reply message - deadlock)
            s_log.Debug("ShowHeaderInfoScreen -- About to call IScreenContainer.ShowScreen");
            this.m_screenContainer.ShowHeaderInfoScreen(headerInfo, true);
            s_log.Debug("ShowHeaderInfoScreen -- Screen shown");
        }

        public void ShowUpdatePersistentHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters)
        {
            try
            {
                if (this.m_listOfPersistentScreensHeaderInfo.ContainsKey(screenInterface))
                {
                    UpdatePersistentHeaderInfoScreen(screenInterface, initializationParameters);
                }
                else
                {
                    ShowHeaderInfoScreen(screenInterface, screenCultureInfo, true, initializationParameters);
                }
            }
            catch (Exception e)
            {
                s_log.ErrorFormat("ShowUpdatePersistentHeaderInfoScreen of type '{1}' -- Caught exception: {0}", e.ToString(), Convert.ToString(screenInterface));
                var fensanixException = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), e);
                if (OnExceptionInDeviceController(fensanixException))
                {
                    s_log.Error("ShowUpdatePersistentHeaderInfoScreen -- Exception fired as event -- Done");
                }
                else
                {
                    s_log.Error("ShowUpdatePersistentHeaderInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates the screen sub info instance, initializes it and shows it in the UI.
        /// </summary>
        public void ShowSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, Boolean isPersistent, ReadOnlyCollection<Parameter> initializationParameters)
        {
            try
            {
                Validate.IsNotNull(screenInterface, "screenInterface");
                Validate.IsNotNull(initializationParameters, "initializationParameters");

                s_log.DebugFormat("ShowSubInfoScreen -- Start -- screenInterface = {0}", screenInterface);

                Object subInfo = this.m_screenContainer.InstantiateScreen(screenInterface, screenCultureInfo);
                Validate.IsNotNull(subInfo, "sub info screen");

                // Kezdeti értékek beállítása a screen-en
                var screenInit = subInfo as IScreenInitialize;
                if (screenInit != null)
                {
                    screenInit.ScreenInitBegin(ScreenInitializeReason.ShowNew, null, null);
                }
                s_log.Debug("ShowSubInfoScreen -- Screen initialized, about to set initialization properties and reply interface");

                List<PropertyInfo> objectPropertyInfoList = new List<PropertyInfo>(screenInterface.GetProperties());

                foreach (Type i in screenInterface.GetInterfaces())
                {
                    objectPropertyInfoList.AddRange(i.GetProperties());
                }

                foreach (PropertyInfo objectPropertyInfo in objectPropertyInfoList)
                {
                    ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])objectPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                    if (initializationAttributes != null && initializationAttributes.Length > 0)
                    {
                        foreach (Parameter parameter in initializationParameters)
                        {
                            if (parameter.Name == objectPropertyInfo.Name)
                            {
                                s_log.DebugFormat("ShowSubInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                                objectPropertyInfo.SetValue(subInfo, parameter.Value, null);
                                s_log.Debug("ShowSubInfoScreen -- Set initialization parameter");
                            }
                        }
                    }

                    ScreenReplyInterfaceAttribute[] replyInterfaceAttributes = (ScreenReplyInterfaceAttribute[])objectPropertyInfo.GetCustomAttributes(typeof(ScreenReplyInterfaceAttribute), false);
                    if (replyInterfaceAttributes != null && replyInterfaceAttributes.Length > 0)
                    {
                        //Get the message sink proxy instance for the reply interface
                        s_log.DebugFormat("ShowSubInfoScreen -- About to create MessageSinkAdapter for type {0}; Property name = {1}", objectPropertyInfo.PropertyType, objectPropertyInfo.Name);
                        Object messageSinkProxy = GetMessageSinkProxy(objectPropertyInfo.PropertyType);
                        s_log.Debug("ShowSubInfoScreen -- MessageSinkAdapter created");

                        objectPropertyInfo.SetValue(subInfo, messageSinkProxy, null);
                        s_log.Debug("ShowSubInfoScreen -- Reply interface property set");
                    }
                }

                if (screenInit != null)
                {
                    screenInit.ScreenInitEnd(ScreenInitializeReason.ShowNew);
                }

                //showWindow must be called on STA thread, otherwise the UI thread (STA thread) and the reply from the screen will have deadlock
                //And the screen thread (MTA) will wait for the UI thread to finish the showScreen call
                //The showScreen call will wait for the screen started event, but it can't Set it, because the reply message will wait for the readOnly lock on the _doneEvent,
                //while the showScreen was called with writeLock by showing the screen. The wait will start when the reply message arrives.
                //(The reply sinkAdapter will wait for the lock to be released to set the message, the UI thread will wait for the reply message - deadlock)
                s_log.Debug("ShowSubInfoScreen -- About to call IScreenContainer.ShowScreen");
                // Sub-info screens keep their own last-screen fields and registry, independent of
                // main and header-info screens.
                this.m_screenContainer.ShowSubInfoScreen(subInfo, isPersistent);
                s_log.Debug("ShowSubInfoScreen -- Screen shown");

                if (screenInit != null)
                {
                    screenInit.ScreenShown();
                }

                m_lastSubInfoScreenInterface = screenInterface;

                //Store the reference of the last created screen in a field to be able to return it if the controller ask for it
                m_lastSubInfoScreen = subInfo;

                if (isPersistent)
                {
                    if (!this.m_listOfPersistentScreensSubInfo.ContainsKey(screenInterface))
                    {
                        this.m_listOfPersistentScreensSubInfo.Add(screenInterface, subInfo);
                    }
                }
            }
            catch (Exception e)
            {
                s_log.ErrorFormat("ShowSubInfoScreen of type '{1}' -- Caught exception: {0}", e.ToString(), Convert.ToString(screenInterface));
                var fensanixException = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), e);
                if (OnExceptionInDeviceController(fensanixException))
                {
                    s_log.Error("ShowSubInfoScreen -- Exception fired as event -- Done");
                }
                else
                {
                    s_log.Error("ShowSubInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                    throw;
                }
            }
        }

        public void UpdateSubInfoScreen(ReadOnlyCollection<Parameter> initializationParameters)
        {
            Validate.IsNotNull(initializationParameters, "initializationParameters");

            // Precondition: ShowSubInfoScreen must have succeeded once, otherwise
            // m_lastSubInfoScreenInterface is null. No catch, so failures reach the caller
            // directly.
            List<PropertyInfo> screenPropertyInfoList = GetPropertiesWithBaseInterfaces(m_lastSubInfoScreenInterface);

            var screenInit = m_lastSubInfoScreen as IScreenInitialize;
            if (screenInit != null)
            {
                screenInit.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
            }

            foreach (PropertyInfo screenPropertyInfo in screenPropertyInfoList)
            {
                ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                if (initializationAttributes != null && initializationAttributes.Length > 0)
                {
                    foreach (Parameter parameter in initializationParameters)
                    {
                        if (parameter.Name == screenPropertyInfo.Name)
                        {
                            s_log.DebugFormat("ShowSubInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                            screenPropertyInfo.SetValue(m_lastSubInfoScreen, parameter.Value, null);
                            s_log.Debug("ShowSubInfoScreen -- Set initialization parameter");
                        }
                    }
                }
            }
            if (screenInit != null)
            {
                screenInit.ScreenInitEnd(ScreenInitializeReason.Update);
            }
        }

        public void UpdatePersistentSubInfoScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters)
        {
            Validate.IsNotNull(initializationParameters, "initializationParameters");

            Object subInfo = null;
            if (this.m_listOfPersistentScreensSubInfo.ContainsKey(screenInterface))
            {
                subInfo = this.m_listOfPersistentScreensSubInfo[screenInterface];
            }

            // Fails through Validate when no persistent sub-info screen is registered for this
            // interface.
            Validate.IsNotNull(subInfo, "sub info screen");

            List<PropertyInfo> subInfoPropertyInfoList = new List<PropertyInfo>(screenInterface.GetProperties());

            foreach (Type i in screenInterface.GetInterfaces())
            {
                subInfoPropertyInfoList.AddRange(i.GetProperties());
            }

            var screenInit = subInfo as IScreenInitialize;
            if (screenInit != null)
            {
                screenInit.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
            }

            foreach (PropertyInfo screenPropertyInfo in subInfoPropertyInfoList)
            {
                ScreenInitializationAttribute[] initializationAttributes = (ScreenInitializationAttribute[])screenPropertyInfo.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                if (initializationAttributes != null && initializationAttributes.Length > 0)
                {
                    foreach (Parameter parameter in initializationParameters)
                    {
                        if (parameter.Name == screenPropertyInfo.Name)
                        {
                            s_log.DebugFormat("ShowSubInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                            screenPropertyInfo.SetValue(subInfo, parameter.Value, null);
                            s_log.Debug("ShowSubInfoScreen -- Set initialization parameter");
                        }
                    }
                }
            }
            if (screenInit != null)
            {
                screenInit.ScreenInitEnd(ScreenInitializeReason.Update);
            }

            //showWindow must be called on STA thread, otherwise the UI thread (STA thread) and the reply from the screen will have deadlock
            //And the screen thread (MTA) will wait for the UI thread to finish the showScreen call
            //The showScreen call will wait for the screen started event, but it can't Set it, because the reply message will wait for the readOnly lock on the _doneEvent,
            //while the showScreen was called with writeLock by showing the screen. The wait will start when the reply message arrives.
            //(The reply sinkAdapter will wait for the lock to be released to set the message, the UI thread will wait for the reply message - deadlock)
            s_log.Debug("ShowSubInfoScreen -- About to call IScreenContainer.ShowScreen");
            this.m_screenContainer.ShowSubInfoScreen(subInfo, true);
            s_log.Debug("ShowSubInfoScreen -- Screen shown");
        }

        public void ShowUpdatePersistentSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters)
        {
            try
            {
                if (this.m_listOfPersistentScreensSubInfo.ContainsKey(screenInterface))
                {
                    UpdatePersistentSubInfoScreen(screenInterface, initializationParameters);
                }
                else
                {
                    // Same double handling as ShowUpdatePersistentScreen: the event fires once
                    // when there are subscribers, and without subscribers the original exception
                    // is rethrown twice.
                    ShowSubInfoScreen(screenInterface, screenCultureInfo, true, initializationParameters);
                }
            }
            catch (Exception e)
            {
                s_log.ErrorFormat("ShowUpdatePersistentSubInfoScreen of type '{1}' -- Caught exception: {0}", e.ToString(), Convert.ToString(screenInterface));
                var fensanixException = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), e);
                if (OnExceptionInDeviceController(fensanixException))
                {
                    s_log.Error("ShowUpdatePersistentSubInfoScreen -- Exception fired as event -- Done");
                }
                else
                {
                    s_log.Error("ShowUpdatePersistentSubInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                    throw;
                }
            }
        }

        /// <summary>
        /// Closes the current screen.
        /// </summary>
        public void Finish()
        {
            s_log.Debug("Finish -- Start");

            OnFinished();

            s_log.Debug("Finish -- Done");
        }

        /// <summary>
        /// Closes the current screen.
        /// </summary>
        public void UnexpectedStop(FensanixException exception)
        {
            s_log.Debug("UnexpectedStop -- Start -- Exception: ", exception);

            OnUnexpectedStop(exception);

            s_log.Debug("UnexpectedStop -- Done");
        }

        public void Dispose()
        {
            // EndSession runs on every call to Dispose, including repeated ones, because the
            // m_disposed guard is only checked inside Dispose(bool). Overrides of EndSession must
            // tolerate being called more than once.
            EndSession();

            Dispose(true);
        }

        /// <summary>
        /// This method will be called by DeviceCore after the StartSession method has returned. It is safe to use the screenContainer object during this method.
        /// Note: This method will not be invoked if StartSession has thrown an exception, but EndSession will be invoked to allow the handler to perform cleanup.
        /// </summary>
        public virtual bool TryBeginSession()
        {
            // The 100% progress report is raised before the container check, so subscribers see it
            // even when this method then returns false.
            OnBeginSessionProgressChanged(new ProgressChangedEventArgs(100, null)); // 100%

            try
            {
                s_log.Debug("TryBeginSession -- About to check if ScreenContainer is set.");
                // A missing container is reported as false, not as an exception. This is the first
                // place the container is checked, because the constructor accepts null.
                Validate.IsNotNull(m_screenContainer, "ScreenContainer");

                s_log.Debug("TryBeginSession -- Done, OK");

                return true;
            }
            catch (Exception e)
            {
                s_log.Warn("TryBeginSession -- Failed, exception: ", e);

                return false;
            }
        }

        /// <summary>
        /// Called after the handler is no longer in use.
        /// </summary>
        public virtual void EndSession()
        {
        }

        /// <summary>
        /// This method destroys the object. It will try to clean up everything it holds references to.
        /// </summary>
        /// <param name="disposing">The object is being disposed</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // Repeated calls with disposing true return here. A call with disposing false returns
            // before the flag is read or set.
            if (m_disposed)
            {
                return;
            }

            m_disposed = true;
        }


        private Object GetMessageAdapter(Type type)
        {
            s_log.Debug("GetMessageAdapter -- Start");

            // Adapters are created lazily, once per type. This check and the Add in
            // CreateMessageAdapter are not under a lock, unlike the proxy cache.
            if (this.m_messageSinkAdapters.ContainsKey(type) == false)
            {
                CreateMessageAdapter(type);
            }

            Object messageAdapter = this.m_messageSinkAdapters[type];

            s_log.Debug("GetMessageAdapter -- Done");

            return messageAdapter;
        }

        private void CreateMessageAdapter(Type type)
        {
            s_log.Debug("CreateMessageAdapter -- Start");

            Type messageSinkAdapterType = typeof(MessageSinkAdapter<>);
            Type messageSinkAdapterGenericType = messageSinkAdapterType.MakeGenericType(new Type[] { type });
            // MessageSinkAdapter<T> must have a public constructor that takes this controller.
            // Activator throws MissingMethodException otherwise.
            Object messageAdapter = Activator.CreateInstance(messageSinkAdapterGenericType, new object[] { this });

            // Add rejects a key that is already present, so this method may only run after
            // GetMessageAdapter has found no adapter for the type.
            this.m_messageSinkAdapters.Add(type, messageAdapter);

            s_log.Debug("CreateMessageAdapter -- Done");
        }

        private Object GetMessageSinkProxy(Type interfaceType)
        {
            // We must create proxy for the given interface
            Object messageSinkProxy;
            // One proxy is created per reply interface type and kept for the controller's
            // lifetime. Main, header-info and sub-info screens that declare the same reply
            // interface all get the same proxy instance. The lock keeps two concurrent calls from
            // both creating a proxy and failing on the second Add.
            lock (this.m_MessageSinkProxies)
            {
                if (!this.m_MessageSinkProxies.TryGetValue(interfaceType, out messageSinkProxy))
                {
                    // Not yet created this proxy; do so now.

                    Type messageSinkProxyType = MessageSinkProxyFactory.Create(interfaceType);
                    // The proxy is constructed with this controller as its argument, which is how
                    // replies from every screen lead back to the same controller instance.
                    messageSinkProxy = Activator.CreateInstance(messageSinkProxyType, this);
                    this.m_MessageSinkProxies.Add(interfaceType, messageSinkProxy);
                }
            }

            return messageSinkProxy;
        }

        protected void OnBeginSessionProgressChanged(ProgressChangedEventArgs e)
        {
            // Raised synchronously on the calling thread. A handler that throws stops
            // TryBeginSession before its try block.
            if (BeginSessionProgressChanged != null)
            {
                this.BeginSessionProgressChanged(this, e);
            }
        }


        protected void OnFinished()
        {
            s_log.Debug("OnFinished -- Start");

            // Finish only raises this event. With no subscribers, the call has no effect beyond
            // logging.
            if (Finished == null)
            {
                s_log.Debug("OnFinished -- No subscribers -- Nothing to do");
            }
            else
            {
                EventArgs e = EventArgs.Empty;

                this.Finished(this, e);

                s_log.Debug("OnFinished -- Done");
            }
        }

        protected void OnUnexpectedStop(FensanixException exception)
        {
            s_log.Debug("OnUnexpectedStop -- Start");

            // With no subscribers the exception passed to UnexpectedStop is dropped after a debug
            // log entry; it is not thrown.
            if (UnhandledException == null)
            {
                s_log.Debug("OnUnexpectedStop -- No subscribers -- Nothing to do");
            }
            else
            {
                UnhandledExceptionEventArgs e = new UnhandledExceptionEventArgs(exception);

                this.UnhandledException(this, e);

                s_log.Debug("OnUnexpectedStop -- Done");
            }
        }

        /// <summary>
        /// The result tells the Show methods whether to swallow or rethrow. true means at least one
        /// handler ran; an exception thrown by a handler propagates out of the Show method's catch
        /// block.
        /// </summary>
        protected bool OnExceptionInDeviceController(FensanixException exception)
        {
            s_log.Debug("OnExceptionInDeviceController -- Start");

            if (ExceptionInDeviceController == null)
            {
                s_log.Debug("OnExceptionInDeviceController -- No subscribers, can't fire event");
                return false;
                //exception isn't logged here, because it is logged when shown at UnexpectedStop
            }
            else
            {
                UnhandledExceptionEventArgs e = new UnhandledExceptionEventArgs(exception);

                this.ExceptionInDeviceController(this, e);

                s_log.Debug("OnExceptionInDeviceController -- Done");
                return true;
            }
        }

        public abstract void ProcessMessage(Message message);

        public abstract string LicenseServerAddress { get ; }

    }

}
