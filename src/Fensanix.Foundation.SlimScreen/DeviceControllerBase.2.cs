using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ServiceModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using System.Reflection;
using System.Globalization;

namespace Fensanix.Foundation.SlimScreen
{
	/// <summary>
	/// Base class for all device controllers.
	/// </summary>
	public abstract class DeviceControllerBase : IMessageSink, ISlimScreenDevice, IDisposable, IDeviceController
	{
		private static class Definitions
		{
			public const string MESSAGE_SINK_ADAPTER_INTERFACE_PROPERTY_NAME = "Interface";
		}

		/// <summary>
		/// One logger is shared by all derived controllers, since it is tied to this declaring
		/// type.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private string m_deviceType;
		private string m_deviceInstanceId;
		private IScreenContainer m_screenContainer;
		private Type m_lastScreenInterface;
		private Object m_lastScreen;
		private Type m_lastHeaderInfoScreenInterface;
		private Object m_lastHeaderInfoScreen;
		private Type m_lastSubInfoScreenInterface;
		private Object m_lastSubInfoScreen;
		private Boolean m_disposed;

		/// <summary>
		/// Initializes a new instance of the DeviceControllerBase class.
		/// </summary>
		/// <param name="deviceType">Device type, e.g. "RFScanner"</param>
		/// <param name="deviceInstanceId">Device instance ID, e.g. "RFScanner-1"</param>
		/// <param name="screenContainer">Screen container.</param>
		public DeviceControllerBase( string deviceType, string deviceInstanceId, IScreenContainer screenContainer )
		{
			// Both ids are required. The screen container is not checked here; TryBeginSession
			// verifies it later.
			Validate.IsNotNullOrEmpty( deviceType, "deviceType" );
			Validate.IsNotNullOrEmpty( deviceInstanceId, "deviceInstanceId" );

			s_log.DebugFormat( ".ctor -- deviceType = {0}; deviceInstanceId = {1}", deviceType, deviceInstanceId );
			m_deviceType = deviceType;
			m_deviceInstanceId = deviceInstanceId;
			m_screenContainer = screenContainer;
			s_log.Debug( ".ctor -- Done" );
		}

		/// <summary>
		/// Occurs during the BeginSession process, to signal progress.
		/// </summary>
		public event ProgressChangedEventHandler BeginSessionProgressChanged;

		/// <summary>
		/// Occurs when the device controller shuts down due to client request.
		/// </summary>
		public event EventHandler<EventArgs> Finished;

		/// <summary>
		/// Occurs when the device controller is rooted by an unhandled exception.
		/// </summary>
		public event EventHandler<UnhandledExceptionEventArgs> UnhandledException;

		/// <summary>
		/// Occurs when the device controller is raised by an exception.
		/// </summary>
		public event EventHandler<UnhandledExceptionEventArgs> ExceptionInDeviceController;

		/// <summary>
		/// Gets the license server address.
		/// </summary>
		public abstract String LicenseServerAddress
		{
			get;
		}

		#region IMessageSink Members
		/// <summary>
		/// Processes a message.
		/// </summary>
		/// <param name="message">The message to be processed.</param>
		public abstract void ProcessMessage( Message message );
		#endregion

		// Contains created reply interface objects. The keys are the corresponding interface types.
		private TordeniaDictionary<Type, Object> m_messageSinkAdapters
			= new TordeniaDictionary<Type, Object>();

		/// <summary>
		/// The three persistent lists are keyed by screen interface type, and each holds at most
		/// one screen per type.
		/// </summary>
		private TordeniaDictionary<Type, Object> m_listOfPersistentScreens
			= new TordeniaDictionary<Type, Object>();

        private TordeniaDictionary<Type, Object> m_listOfPersistentScreensHeaderInfo
            = new TordeniaDictionary<Type, Object>();

        private TordeniaDictionary<Type, Object> m_listOfPersistentScreensSubInfo
            = new TordeniaDictionary<Type, Object>();

		/// <summary>
		/// Cache for message sink proxies
		/// </summary>
		private TordeniaDictionary<Type, Object> m_MessageSinkProxies
			= new TordeniaDictionary<Type, Object>();

		#region IDeviceController Members

		/// <summary>
		/// Loads screen assemblies.
		/// </summary>
		/// <param name="assemblyFileName">The file name of the assembly to be loaded.</param>
		public void LoadScreenAssembly( string assemblyFileName )
		{
			m_screenContainer.LoadScreenAssembly( assemblyFileName );
		}

		/// <summary>
		/// Clears all persistent screens.
		/// </summary>
		public void ClearPersistentScreens()
		{
			// All three local lists are emptied before the container clears its own. The last
			// shown screens stay referenced, so UpdateScreen and GetScreenValue keep working on
			// them.
			if ( m_listOfPersistentScreens != null )
			{
				m_listOfPersistentScreens.Clear();
			}

            if ( m_listOfPersistentScreensHeaderInfo != null )
            {
                m_listOfPersistentScreensHeaderInfo.Clear();
            }

            if (m_listOfPersistentScreensSubInfo != null)
            {
                m_listOfPersistentScreensSubInfo.Clear();
            }

            // After this, UpdatePersistentScreen for any interface throws until the screen is
            // shown again.
            m_screenContainer.ClearPersistentScreens();
		}

		/// <summary>
		/// Loads a screen and initializes its properties.
		/// </summary>
		/// <param name="screenInterface">Interface of the screen to be loaded.</param>
		/// <param name="isPersistent">Specifies whether the screen is persistent.</param>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		/// <param name="workflowId">Optional id of the workflow which launched the screen. Not null when the screen was launched with the ShowOnDeviceActivity activity</param>
		/// <param name="screenId">Optional id of the screen to be shown. Not null when the screen was launched with the ShowOnDeviceActivity activity</param>
		public void ShowScreen( Type screenInterface, CultureInfo screenCultureInfo, Boolean isPersistent,
			ReadOnlyCollection<Parameter> initializationParameters, String workflowId = null, String screenId = null )
		{
			try
			{
				Validate.IsNotNull( screenInterface, "screenInterface" );
				Validate.IsNotNull( initializationParameters, "initializationParameters" );
				s_log.DebugFormat( "ShowScreen -- Start -- screenInterface = {0}", screenInterface );

				Object screen = m_screenContainer.InstantiateScreen( screenInterface, screenCultureInfo );
				// The container may return null for an interface it cannot build. That is turned
				// into an exception caught below.
				Validate.IsNotNull( screen, "screen" );

				IScreenInitialize screenInitialize = screen as IScreenInitialize;
				if( screenInitialize != null )
				{
                    // ScreenInitBegin comes before any property is set and ScreenInitEnd after all
                    // of them. A screen can rely on that bracket to defer its own refresh until
                    // every value is in place.
                    screenInitialize.ScreenInitBegin(ScreenInitializeReason.ShowNew, workflowId, screenId);
				}

				s_log.Debug( "ShowScreen -- Screen initialized, about to set initialization properties and reply interface" );

				// Set properties of screen, frame, and reply interface objects.
				Type[] interfaceTypes = screenInterface.GetInterfaces();
				// Type.GetProperties on an interface does not return members declared on the
				// interfaces it extends, so those are gathered from GetInterfaces. A property
				// redeclared on several levels can appear more than once and is then set more than
				// once.
				List<PropertyInfo> properties = new List<PropertyInfo>( screenInterface.GetProperties() );
				foreach( Type interfaceType in interfaceTypes )
				{
					properties.AddRange( interfaceType.GetProperties() );
				}

				foreach( PropertyInfo property in properties )
				{
					// The attribute is read from the interface property, not from the screen
					// class, so the marking has to sit on the interface.
					ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes( typeof( ScreenInitializationAttribute ), false );
					if( screenInitializationAttributes != null && screenInitializationAttributes.Length > 0 )
					{
						foreach( Parameter parameter in initializationParameters )
						{
							if( parameter.Name == property.Name )
							{
								s_log.DebugFormat( "ShowScreen -- About to set initialization parameter: {0}", parameter.Name );
								property.SetValue( screen, parameter.Value, null );
								s_log.Debug( "ShowScreen -- Set initialization parameter" );
								// The first parameter with a matching name wins here. The update
								// methods have no break, so there the last matching parameter's
								// value stands.
								break;
							}
						}
					}

					// A property may carry both attributes. It is then set from parameters first
					// and overwritten with the proxy.
					ScreenReplyInterfaceAttribute[] screenReplyInterfaceAttributes = (ScreenReplyInterfaceAttribute[])property.GetCustomAttributes( typeof( ScreenReplyInterfaceAttribute ), false );
					if( screenReplyInterfaceAttributes != null && screenReplyInterfaceAttributes.Length > 0 )
					{
						s_log.DebugFormat( "ShowScreen -- About to create MessageSinkAdapter for type {0}; Property name = {1}", property.PropertyType, property.Name );
						// Find (or create) the message sink adapter that encapsulates the given type.
						Object proxy = GetMessageSinkProxy( property.PropertyType );
						s_log.Debug( "ShowScreen -- MessageSinkAdapter created" );

						// Every screen asking for the same reply interface type gets the same
						// cached proxy, so replies from all of them go to this controller.
						property.SetValue( screen, proxy, null );
						s_log.Debug( "ShowScreen -- Reply interface property set" );
					}
				}

				if( screenInitialize != null )
				{
					screenInitialize.ScreenInitEnd( ScreenInitializeReason.ShowNew );
				}

				// Show screen inside frame.
				s_log.Debug( "ShowScreen -- About to call IScreenContainer.ShowScreen" );
				// The screen is handed to the container only after initialization and reply
				// channels are complete. ScreenShown is raised only after the container has
				// accepted it.
				m_screenContainer.ShowScreen( screen, isPersistent );
				s_log.Debug( "ShowScreen -- Screen shown" );

				if( screenInitialize != null )
				{
					screenInitialize.ScreenShown();
				}

				m_lastScreenInterface = screenInterface;
				m_lastScreen = screen;
				// Only the first persistent instance per interface is kept. If the same interface
				// is shown as persistent again, the new screen becomes m_lastScreen while the
				// dictionary still holds the older instance, and updates and value reads use that
				// older one.
				if( isPersistent && !m_listOfPersistentScreens.ContainsKey( screenInterface ) )
				{
					m_listOfPersistentScreens.Add( screenInterface, screen );
				}
			}
			catch( Exception exception )
			{
				s_log.ErrorFormat( "ShowScreen of type '{1}' -- Caught exception: {0}", exception.ToString(), Convert.ToString( screenInterface ) );
				var ex = new FensanixException( FensanixErrors.FailedToShowScreen( s_log, Convert.ToString( screenInterface ) ), exception );

				//A következő hívással az eszközvezérlő másik rétegének lehetősége van reagálni a metódus sikertelenségére (egy önkontrollációs eljárást implementálva)
				//  pl. ha mégsem tud feltölteni egy képernyőt, akkor visszaküldi az eszköznek - pl. a CollectorMobile esetében az úgynevezett SyncLogin képernyőt (ami a regisztrációs folyamat képernyője)
				if( OnExceptionInDeviceController( ex ) )
				{
					s_log.Error( "ShowScreen -- Exception fired as event -- Done" );
					return;
				}
				else
				{
					s_log.Error( "ShowScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception" );
					// This rethrows the original exception with its stack, not the wrapped
					// FensanixException. The wrapper built above only reaches listeners.
					throw;
				}
			}
		}

		/// <summary>
		/// Updates the current screen.
		/// </summary>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void UpdateScreen( ReadOnlyCollection<Parameter> initializationParameters )
		{
			Validate.IsNotNull( initializationParameters, "initializationParameters" );

			// Set the initialization properties of the screen.
			List<PropertyInfo> properties = new List<PropertyInfo>( m_lastScreenInterface.GetProperties() );
			foreach( Type interfaceType in m_lastScreenInterface.GetInterfaces() )
			{
				properties.AddRange( interfaceType.GetProperties() );
			}

			// An update only re-runs the init bracket on the screen that is already shown. The
			// container is not asked to show it again, and reply properties are left as they are.
			IScreenInitialize screenInitialize = m_lastScreen as IScreenInitialize;
			if( screenInitialize != null )
			{
                screenInitialize.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
			}

			foreach( PropertyInfo property in properties )
			{
				ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes( typeof( ScreenInitializationAttribute ), false );
				if( screenInitializationAttributes != null && screenInitializationAttributes.Length > 0 )
				{
					foreach( Parameter parameter in initializationParameters )
					{
						if( parameter.Name == property.Name )
						{
							s_log.DebugFormat( "ShowScreen -- About to set initialization parameter: {0}", parameter.Name );
							property.SetValue( m_lastScreen, parameter.Value, null );
							s_log.Debug( "ShowScreen -- Set initialization parameter" );
						}
					}
				}
			}

			if( screenInitialize != null )
			{
				screenInitialize.ScreenInitEnd( ScreenInitializeReason.Update );
			}
		}

		/// <summary>
		///  Updates an already shown persistent screen.
		/// </summary>
		/// <param name="screenInterface">Interface of the screen to be updated.</param>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void UpdatePersistentScreen( Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters )
		{
			Validate.IsNotNull( initializationParameters, "initializationParameters" );

			Object screen = null;

			if( m_listOfPersistentScreens.ContainsKey( screenInterface ) )
			{
				screen = m_listOfPersistentScreens[screenInterface];
			}

			// An interface that was never shown as persistent, or that was cleared, is rejected
			// here. This runs outside any try, so the exception goes straight to the caller.
			Validate.IsNotNull( screen, "screen" );

			List<PropertyInfo> properties = new List<PropertyInfo>();

			foreach( PropertyInfo property in screenInterface.GetProperties() )
			{
				properties.Add( property );
			}

			foreach( Type interfaceType in screenInterface.GetInterfaces() )
			{
				foreach( PropertyInfo property in interfaceType.GetProperties() )
				{
					properties.Add( property );
				}
			}

			// Set the initialization properties of the screen.
			IScreenInitialize screenInitialize = screen as IScreenInitialize;
			if( screenInitialize != null )
			{
                screenInitialize.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
			}
			foreach( PropertyInfo property in properties )
			{
				ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes( typeof( ScreenInitializationAttribute ), false );
				if( screenInitializationAttributes != null && screenInitializationAttributes.Length > 0 )
				{
					foreach( Parameter parameter in initializationParameters )
					{
						if( parameter.Name == property.Name )
						{
							s_log.DebugFormat( "ShowScreen -- About to set initialization parameter: {0}", parameter.Name );
							property.SetValue( screen, parameter.Value, null );
							s_log.Debug( "ShowScreen -- Set initialization parameter" );
						}
					}
				}
			}

			if( screenInitialize != null )
			{
				screenInitialize.ScreenInitEnd( ScreenInitializeReason.Update );
			}

			// Show screen in the frame.
			s_log.Debug( "ShowScreen -- About to call IScreenContainer.ShowScreen" );
			// A persistent screen is always handed back to the container as persistent after an
			// update, so it comes to the front again.
			m_screenContainer.ShowScreen( screen, true );
			s_log.Debug( "ShowScreen -- Screen shown" );
		}

		/// <summary>
		///  Shows or updates the given screen.
		/// </summary>
		/// <param name="screenInterface">Interface of the screen to be shown/updated.</param>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void ShowUpdatePersistentScreen( Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters )
		{
			try
			{
				// Only the main persistent list decides between update and show. Header info and
				// sub info screens have their own lists and their own show-or-update methods.
				if( m_listOfPersistentScreens.ContainsKey( screenInterface ) )
				{
					UpdatePersistentScreen( screenInterface, initializationParameters );
				}
				else
				{
					// A screen first reached through this method is always shown as persistent.
					// That way the next call for the same interface takes the update path above.
					ShowScreen( screenInterface, screenCultureInfo, true, initializationParameters );
				}
			}
			catch( Exception exception )
			{
				s_log.ErrorFormat( "ShowUpdatePersistentScreen of type '{1}' -- Caught exception: {0}", exception.ToString(), Convert.ToString( screenInterface ) );
				var ex = new FensanixException( FensanixErrors.FailedToShowScreen( s_log, Convert.ToString( screenInterface ) ), exception );

				//A következő hívással az eszközvezérlő másik rétegének lehetősége van reagálni a metódus sikertelenségére (egy önkontrollációs eljárást implementálva)
				//  pl. ha mégsem tud feltölteni egy képernyőt, akkor visszaküldi az eszköznek - pl. a CollectorMobile esetében az úgynevezett SyncLogin képernyőt (ami a regisztrációs folyamat képernyője)
				if( OnExceptionInDeviceController( ex ) )
				{
					s_log.Error( "ShowUpdatePersistentScreen -- Exception fired as event -- Done" );
					return;
				}
				else
				{
					s_log.Error( "ShowUpdatePersistentScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception" );
					throw;
				}
			}
		}

		/// <summary>
		/// Gets the value of a specified property of the active screen.
		/// </summary>
		/// <param name="propertyName">Name of the property to be returned.</param>
		/// <returns>The screen value of the specified property.</returns>
		public object GetScreenValue( String propertyName )
		{
			// Null is returned both when no screen has been shown and when the property is missing
			// or its getter throws. Callers cannot tell these cases apart from a property whose
			// value is null.
			if( m_lastScreen == null )
			{
				s_log.WarnFormat( "Trying to get value '{0}' for screen, but the screen was not found", propertyName );
				return null;
			}

			Object value = null;
			try
			{
				// As GetPersistentScreenValue, this also searches the extended interfaces.
				List<PropertyInfo> properties = new List<PropertyInfo>( m_lastScreenInterface.GetProperties() );
				foreach( Type interfaceType in m_lastScreenInterface.GetInterfaces() )
				{
					properties.AddRange( interfaceType.GetProperties() );
				}
				foreach( PropertyInfo property in properties )
				{
					if( property.Name == propertyName )
					{
						value = property.GetValue( m_lastScreen, null );
						break;
					}
				}
			}
			catch( Exception ex )
			{
				s_log.Error( String.Format( "GetScreenValue: property '{0}'", propertyName ), ex );
			}

			return value;
		}

		/// <summary>
		/// Gets the value of a specified property of a specified persistent screen.
		/// </summary>
		/// <param name="screenInterface">Interface of the persistent screen.</param>
		/// <param name="propertyName">Name of the property to be returned.</param>
		/// <returns>The screen value of the specified property.</returns>
		public object GetPersistentScreenValue( Type screenInterface, String propertyName )
		{
			Object screen = null;
			// The lookup is by interface type, so a screen that was shown but not as persistent
			// cannot be read here.
			if( m_listOfPersistentScreens.ContainsKey( screenInterface ) )
			{
				screen = m_listOfPersistentScreens[screenInterface];
			}
			else
			{
				s_log.WarnFormat( "Trying to get value '{1}' for persistent screen '{0}', but the screen was not found", screenInterface, propertyName );
				return null;
			}

			Object value = null;
			try
			{
				List<PropertyInfo> properties = new List<PropertyInfo>( screenInterface.GetProperties() );
				foreach( Type interfaceType in screenInterface.GetInterfaces() )
				{
					properties.AddRange( interfaceType.GetProperties() );
				}

				foreach( PropertyInfo property in properties )
				{
					if( property.Name == propertyName )
					{
						value = property.GetValue( screen, null );
						break;
					}
				}
			}
			catch( Exception ex )
			{
				s_log.Error( String.Format( "GetPersistentScreenValue: property '{0}' of screen {1}", propertyName, screenInterface ), ex );
			}

			return value;
		}

        /// <summary>
		/// Loads a header info screen and initializes its properties.
		/// </summary>
		/// <param name="screenInterface">Interface of the screen to be loaded.</param>
		/// <param name="isPersistent">Specifies whether the screen is persistent.</param>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void ShowHeaderInfoScreen( Type screenInterface, CultureInfo screenCultureInfo, Boolean isPersistent, ReadOnlyCollection<Parameter> initializationParameters )
		{
			try
			{
				Validate.IsNotNull( screenInterface, "screenInterface" );
				Validate.IsNotNull( initializationParameters, "initializationParameters" );
				s_log.DebugFormat( "ShowHeaderInfoScreen -- Start -- screenInterface = {0}", screenInterface );

				Object screen = m_screenContainer.InstantiateScreen( screenInterface, screenCultureInfo );
				Validate.IsNotNull( screen, "header info screen" );

				IScreenInitialize screenInitialize = screen as IScreenInitialize;
				if( screenInitialize != null )
				{
                    // No workflow or screen id is passed for header info screens, unlike
                    // ShowScreen.
                    screenInitialize.ScreenInitBegin(ScreenInitializeReason.ShowNew, null, null);
				}

				s_log.Debug( "ShowHeaderInfoScreen -- Screen initialized, about to set initialization properties and reply interface" );

				// Set properties of screen, frame, and reply interface objects.
				Type[] interfaceTypes = screenInterface.GetInterfaces();
				List<PropertyInfo> properties = new List<PropertyInfo>( screenInterface.GetProperties() );
				foreach( Type interfaceType in interfaceTypes )
				{
					properties.AddRange( interfaceType.GetProperties() );
				}

				foreach( PropertyInfo property in properties )
				{
					ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes( typeof( ScreenInitializationAttribute ), false );
					if( screenInitializationAttributes != null && screenInitializationAttributes.Length > 0 )
					{
						foreach( Parameter parameter in initializationParameters )
						{
							if( parameter.Name == property.Name )
							{
								s_log.DebugFormat( "ShowHeaderInfoScreen -- About to set initialization parameter: {0}", parameter.Name );
								property.SetValue( screen, parameter.Value, null );
								s_log.Debug( "ShowHeaderInfoScreen -- Set initialization parameter" );
							}
						}
					}

					ScreenReplyInterfaceAttribute[] screenReplyInterfaceAttributes = (ScreenReplyInterfaceAttribute[])property.GetCustomAttributes( typeof( ScreenReplyInterfaceAttribute ), false );
					if( screenReplyInterfaceAttributes != null && screenReplyInterfaceAttributes.Length > 0 )
					{
						s_log.DebugFormat( "ShowHeaderInfoScreen -- About to create MessageSinkAdapter for type {0}; Property name = {1}", property.PropertyType, property.Name );
						// Find (or create) the message sink adapter that encapsulates the given type.
						Object proxy = GetMessageSinkProxy( property.PropertyType );
						s_log.Debug( "ShowHeaderInfoScreen -- MessageSinkAdapter created" );

						property.SetValue( screen, proxy, null );
						s_log.Debug( "ShowHeaderInfoScreen -- Reply interface property set" );
					}
				}

				if( screenInitialize != null )
				{
					screenInitialize.ScreenInitEnd( ScreenInitializeReason.ShowNew );
				}

				// Show screen inside frame.
				s_log.Debug( "ShowHeaderInfoScreen -- About to call IScreenContainer.ShowScreen" );
				// Header info screens go to their own container slot and do not replace
				// m_lastScreen, so UpdateScreen and GetScreenValue still address the main screen.
				m_screenContainer.ShowHeaderInfoScreen( screen, isPersistent );
				s_log.Debug( "ShowHeaderInfoScreen -- Screen shown" );

				if( screenInitialize != null )
				{
					screenInitialize.ScreenShown();
				}

				m_lastHeaderInfoScreenInterface = screenInterface;
				m_lastHeaderInfoScreen = screen;
				// The header info list follows the same first-instance-wins rule as the main list,
				// and is separate from it. The same interface may be held in both.
				if( isPersistent && !m_listOfPersistentScreensHeaderInfo.ContainsKey( screenInterface ) )
				{
					m_listOfPersistentScreensHeaderInfo.Add( screenInterface, screen );
				}
			}
			catch( Exception exception )
			{
				s_log.ErrorFormat( "ShowHeaderInfoScreen of type '{1}' -- Caught exception: {0}", exception.ToString(), Convert.ToString( screenInterface ) );
				var ex=new FensanixException( FensanixErrors.FailedToShowScreen( s_log, Convert.ToString( screenInterface ) ), exception );

				//A következő hívással az eszközvezérlő másik rétegének lehetősége van reagálni a metódus sikertelenségére (egy önkontrollációs eljárást implementálva)
				//  pl. ha mégsem tud feltölteni egy képernyőt, akkor visszaküldi az eszköznek - pl. a CollectorMobile esetében az úgynevezett SyncLogin képernyőt (ami a regisztrációs folyamat képernyője)
				if( OnExceptionInDeviceController( ex ) )
				{
					s_log.Error( "ShowHeaderInfoScreen -- Exception fired as event -- Done" );
					return;
				}
				else
				{
					s_log.Error( "ShowHeaderInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception" );
					throw;
				}
			}
		}

		/// <summary>
		/// Updates the current header info screen.
		/// </summary>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void UpdateHeaderInfoScreen( ReadOnlyCollection<Parameter> initializationParameters )
		{
			Validate.IsNotNull( initializationParameters, "initializationParameters" );

			// Set the initialization properties of the screen.
			List<PropertyInfo> properties = new List<PropertyInfo>( m_lastHeaderInfoScreenInterface.GetProperties() );
			foreach( Type interfaceType in m_lastHeaderInfoScreenInterface.GetInterfaces() )
			{
				properties.AddRange( interfaceType.GetProperties() );
			}

			IScreenInitialize screenInitialize = m_lastHeaderInfoScreen as IScreenInitialize;
			if( screenInitialize != null )
			{
                screenInitialize.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
			}

			foreach( PropertyInfo property in properties )
			{
				ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes( typeof( ScreenInitializationAttribute ), false );
				if( screenInitializationAttributes != null && screenInitializationAttributes.Length > 0 )
				{
					foreach( Parameter parameter in initializationParameters )
					{
						if( parameter.Name == property.Name )
						{
							s_log.DebugFormat( "ShowHeaderInfoScreen -- About to set initialization parameter: {0}", parameter.Name );
							property.SetValue( m_lastHeaderInfoScreen, parameter.Value, null );
							s_log.Debug( "ShowHeaderInfoScreen -- Set initialization parameter" );
						}
					}
				}
			}

			if( screenInitialize != null )
			{
				screenInitialize.ScreenInitEnd( ScreenInitializeReason.Update );
			}
		}

		/// <summary>
		///  Updates an already shown persistent header info screen.
		/// </summary>
		/// <param name="screenInterface">Interface of the screen to be updated.</param>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void UpdatePersistentHeaderInfoScreen( Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters )
		{
			Validate.IsNotNull( initializationParameters, "initializationParameters" );

			Object screen = null;

			if( m_listOfPersistentScreensHeaderInfo.ContainsKey( screenInterface ) )
			{
				screen = m_listOfPersistentScreensHeaderInfo[screenInterface];
			}

			// Throws when the interface has no persistent header info screen.
			Validate.IsNotNull( screen, "header info screen" );

			List<PropertyInfo> properties = new List<PropertyInfo>();

			foreach( PropertyInfo property in screenInterface.GetProperties() )
			{
				properties.Add( property );
			}

			foreach( Type interfaceType in screenInterface.GetInterfaces() )
			{
				foreach( PropertyInfo property in interfaceType.GetProperties() )
				{
					properties.Add( property );
				}
			}

			// Set the initialization properties of the screen.
			IScreenInitialize screenInitialize = screen as IScreenInitialize;
			if( screenInitialize != null )
			{
                screenInitialize.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
			}

			foreach( PropertyInfo property in properties )
			{
				ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes( typeof( ScreenInitializationAttribute ), false );
				if( screenInitializationAttributes != null && screenInitializationAttributes.Length > 0 )
				{
					foreach( Parameter parameter in initializationParameters )
					{
						if( parameter.Name == property.Name )
						{
							s_log.DebugFormat( "ShowHeaderInfoScreen -- About to set initialization parameter: {0}", parameter.Name );
							property.SetValue( screen, parameter.Value, null );
							s_log.Debug( "ShowHeaderInfoScreen -- Set initialization parameter" );
						}
					}
				}
			}

			if( screenInitialize != null )
			{
				screenInitialize.ScreenInitEnd( ScreenInitializeReason.Update );
			}

			// Show screen in the frame.
			s_log.Debug( "ShowHeaderInfoScreen -- About to call IScreenContainer.ShowScreen" );
			// Always re-shown as persistent in the header info slot.
			m_screenContainer.ShowHeaderInfoScreen( screen, true );
			s_log.Debug( "ShowHeaderInfoScreen -- Screen shown" );
		}

		/// <summary>
		///  Shows or updates the given header info screen.
		/// </summary>
		/// <param name="screenInterface">Interface of the screen to be shown/updated.</param>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void ShowUpdatePersistentHeaderInfoScreen( Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters )
		{
			try
			{
				// Chooses between update and show using the header info list only.
				if( m_listOfPersistentScreensHeaderInfo.ContainsKey( screenInterface ) )
				{
					UpdatePersistentHeaderInfoScreen( screenInterface, initializationParameters );
				}
				else
				{
					// As in the main variant, a failure inside ShowHeaderInfoScreen is offered to
					// listeners there first.
					ShowHeaderInfoScreen( screenInterface, screenCultureInfo, true, initializationParameters );
				}
			}
			catch( Exception exception )
			{
				s_log.ErrorFormat( "ShowUpdatePersistentHeaderInfoScreen of type '{1}' -- Caught exception: {0}", exception.ToString(), Convert.ToString( screenInterface ) );
				var ex = new FensanixException( FensanixErrors.FailedToShowScreen( s_log, Convert.ToString( screenInterface ) ), exception );

				//A következő hívással az eszközvezérlő másik rétegének lehetősége van reagálni a metódus sikertelenségére (egy önkontrollációs eljárást implementálva)
				//  pl. ha mégsem tud feltölteni egy képernyőt, akkor visszaküldi az eszköznek - pl. a CollectorMobile esetében az úgynevezett SyncLogin képernyőt (ami a regisztrációs folyamat képernyője)
				if( OnExceptionInDeviceController( ex ) )
				{
					s_log.Error( "ShowUpdatePersistentHeaderInfoScreen -- Exception fired as event -- Done" );
					return;
				}
				else
				{
					s_log.Error( "ShowUpdatePersistentHeaderInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception" );
					throw;
				}
			}
		}

        /// <summary>
		/// Loads a sub info screen and initializes its properties.
		/// </summary>
		/// <param name="screenInterface">Interface of the screen to be loaded.</param>
		/// <param name="isPersistent">Specifies whether the screen is persistent.</param>
		/// <param name="initializationParameters">Screen initialization parameters.</param>
		public void ShowSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, Boolean isPersistent, ReadOnlyCollection<Parameter> initializationParameters)
        {
            try
            {
                Validate.IsNotNull(screenInterface, "screenInterface");
                Validate.IsNotNull(initializationParameters, "initializationParameters");
                s_log.DebugFormat("ShowSubInfoScreen -- Start -- screenInterface = {0}", screenInterface);

                Object screen = m_screenContainer.InstantiateScreen(screenInterface, screenCultureInfo);
                Validate.IsNotNull(screen, "sub info screen");

                IScreenInitialize screenInitialize = screen as IScreenInitialize;
                if (screenInitialize != null)
                {
                    screenInitialize.ScreenInitBegin(ScreenInitializeReason.ShowNew, null, null);
                }

                s_log.Debug("ShowSubInfoScreen -- Screen initialized, about to set initialization properties and reply interface");

                // Set properties of screen, frame, and reply interface objects.
                Type[] interfaceTypes = screenInterface.GetInterfaces();
                List<PropertyInfo> properties = new List<PropertyInfo>(screenInterface.GetProperties());
                foreach (Type interfaceType in interfaceTypes)
                {
                    properties.AddRange(interfaceType.GetProperties());
                }

                foreach (PropertyInfo property in properties)
                {
                    ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                    if (screenInitializationAttributes != null && screenInitializationAttributes.Length > 0)
                    {
                        foreach (Parameter parameter in initializationParameters)
                        {
                            if (parameter.Name == property.Name)
                            {
                                s_log.DebugFormat("ShowSubInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                                property.SetValue(screen, parameter.Value, null);
                                s_log.Debug("ShowSubInfoScreen -- Set initialization parameter");
                            }
                        }
                    }

                    ScreenReplyInterfaceAttribute[] screenReplyInterfaceAttributes = (ScreenReplyInterfaceAttribute[])property.GetCustomAttributes(typeof(ScreenReplyInterfaceAttribute), false);
                    if (screenReplyInterfaceAttributes != null && screenReplyInterfaceAttributes.Length > 0)
                    {
                        s_log.DebugFormat("ShowSubInfoScreen -- About to create MessageSinkAdapter for type {0}; Property name = {1}", property.PropertyType, property.Name);
                        // Find (or create) the message sink adapter that encapsulates the given type.
                        Object proxy = GetMessageSinkProxy(property.PropertyType);
                        s_log.Debug("ShowSubInfoScreen -- MessageSinkAdapter created");

                        property.SetValue(screen, proxy, null);
                        s_log.Debug("ShowSubInfoScreen -- Reply interface property set");
                    }
                }

                if (screenInitialize != null)
                {
                    screenInitialize.ScreenInitEnd(ScreenInitializeReason.ShowNew);
                }

                // Show screen inside frame.
                s_log.Debug("ShowSubInfoScreen -- About to call IScreenContainer.ShowScreen");
                // Sub info screens use their own container slot and do not change the main or
                // header info screen.
                m_screenContainer.ShowSubInfoScreen(screen, isPersistent);
                s_log.Debug("ShowSubInfoScreen -- Screen shown");

                if (screenInitialize != null)
                {
                    screenInitialize.ScreenShown();
                }

                m_lastSubInfoScreenInterface = screenInterface;
                m_lastSubInfoScreen = screen;
                // First instance per interface is kept, as in the other two lists.
                if (isPersistent && !m_listOfPersistentScreensSubInfo.ContainsKey(screenInterface))
                {
                    m_listOfPersistentScreensSubInfo.Add(screenInterface, screen);
                }
            }
            catch (Exception exception)
            {
                s_log.ErrorFormat("ShowSubInfoScreen of type '{1}' -- Caught exception: {0}", exception.ToString(), Convert.ToString(screenInterface));
                var ex = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), exception);

                //A következő hívással az eszközvezérlő másik rétegének lehetősége van reagálni a metódus sikertelenségére (egy önkontrollációs eljárást implementálva)
                //  pl. ha mégsem tud feltölteni egy képernyőt, akkor visszaküldi az eszköznek - pl. a CollectorMobile esetében az úgynevezett SyncLogin képernyőt (ami a regisztrációs folyamat képernyője)
                if (OnExceptionInDeviceController(ex))
                {
                    s_log.Error("ShowSubInfoScreen -- Exception fired as event -- Done");
                    return;
                }
                else
                {
                    s_log.Error("ShowSubInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                    throw;
                }
            }
        }

		/// <summary>
        /// Updates the current sub info screen.
        /// </summary>
        /// <param name="initializationParameters">Screen initialization parameters.</param>
        public void UpdateSubInfoScreen(ReadOnlyCollection<Parameter> initializationParameters)
        {
            Validate.IsNotNull(initializationParameters, "initializationParameters");

            // Set the initialization properties of the screen.
            List<PropertyInfo> properties = new List<PropertyInfo>(m_lastSubInfoScreenInterface.GetProperties());
            foreach (Type interfaceType in m_lastSubInfoScreenInterface.GetInterfaces())
            {
                properties.AddRange(interfaceType.GetProperties());
            }

            IScreenInitialize screenInitialize = m_lastSubInfoScreen as IScreenInitialize;
            if (screenInitialize != null)
            {
                screenInitialize.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
            }

            foreach (PropertyInfo property in properties)
            {
                ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                if (screenInitializationAttributes != null && screenInitializationAttributes.Length > 0)
                {
                    foreach (Parameter parameter in initializationParameters)
                    {
                        if (parameter.Name == property.Name)
                        {
                            s_log.DebugFormat("ShowSubInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                            property.SetValue(m_lastSubInfoScreen, parameter.Value, null);
                            s_log.Debug("ShowSubInfoScreen -- Set initialization parameter");
                        }
                    }
                }
            }

            if (screenInitialize != null)
            {
                screenInitialize.ScreenInitEnd(ScreenInitializeReason.Update);
            }
        }

        /// <summary>
		///  Updates an already shown persistent sub info screen.
        /// </summary>
        /// <param name="screenInterface">Interface of the screen to be updated.</param>
        /// <param name="initializationParameters">Screen initialization parameters.</param>
        public void UpdatePersistentSubInfoScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters)
        {
            Validate.IsNotNull(initializationParameters, "initializationParameters");

            Object screen = null;

            if (m_listOfPersistentScreensSubInfo.ContainsKey(screenInterface))
            {
                screen = m_listOfPersistentScreensSubInfo[screenInterface];
            }

            // Throws when the interface has no persistent sub info screen.
            Validate.IsNotNull(screen, "sub info screen");

            List<PropertyInfo> properties = new List<PropertyInfo>();

            foreach (PropertyInfo property in screenInterface.GetProperties())
            {
                properties.Add(property);
            }

            foreach (Type interfaceType in screenInterface.GetInterfaces())
            {
                foreach (PropertyInfo property in interfaceType.GetProperties())
                {
                    properties.Add(property);
                }
            }

            // Set the initialization properties of the screen.
            IScreenInitialize screenInitialize = screen as IScreenInitialize;
            if (screenInitialize != null)
            {
                screenInitialize.ScreenInitBegin(ScreenInitializeReason.Update, null, null);
            }

            foreach (PropertyInfo property in properties)
            {
                ScreenInitializationAttribute[] screenInitializationAttributes = (ScreenInitializationAttribute[])property.GetCustomAttributes(typeof(ScreenInitializationAttribute), false);
                if (screenInitializationAttributes != null && screenInitializationAttributes.Length > 0)
                {
                    foreach (Parameter parameter in initializationParameters)
                    {
                        if (parameter.Name == property.Name)
                        {
                            s_log.DebugFormat("ShowSubInfoScreen -- About to set initialization parameter: {0}", parameter.Name);
                            property.SetValue(screen, parameter.Value, null);
                            s_log.Debug("ShowSubInfoScreen -- Set initialization parameter");
                        }
                    }
                }
            }

            if (screenInitialize != null)
            {
                screenInitialize.ScreenInitEnd(ScreenInitializeReason.Update);
            }

            // Show screen in the frame.
            s_log.Debug("ShowSubInfoScreen -- About to call IScreenContainer.ShowScreen");
            // Always re-shown as persistent in the sub info slot.
            m_screenContainer.ShowSubInfoScreen(screen, true);
            s_log.Debug("ShowSubInfoScreen -- Screen shown");
        }

        /// <summary>
		///  Shows or updates the given sub info screen.
        /// </summary>
        /// <param name="screenInterface">Interface of the screen to be shown/updated.</param>
        /// <param name="initializationParameters">Screen initialization parameters.</param>
        public void ShowUpdatePersistentSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters)
        {
            try
            {
                // Chooses between update and show using the sub info list only.
                if (m_listOfPersistentScreensSubInfo.ContainsKey(screenInterface))
                {
                    UpdatePersistentSubInfoScreen(screenInterface, initializationParameters);
                }
                else
                {
                    ShowSubInfoScreen(screenInterface, screenCultureInfo, true, initializationParameters);
                }
            }
            catch (Exception exception)
            {
                s_log.ErrorFormat("ShowUpdatePersistentSubInfoScreen of type '{1}' -- Caught exception: {0}", exception.ToString(), Convert.ToString(screenInterface));
                var ex = new FensanixException(FensanixErrors.FailedToShowScreen(s_log, Convert.ToString(screenInterface)), exception);

                //A következő hívással az eszközvezérlő másik rétegének lehetősége van reagálni a metódus sikertelenségére (egy önkontrollációs eljárást implementálva)
                //  pl. ha mégsem tud feltölteni egy képernyőt, akkor visszaküldi az eszköznek - pl. a CollectorMobile esetében az úgynevezett SyncLogin képernyőt (ami a regisztrációs folyamat képernyője)
                if (OnExceptionInDeviceController(ex))
                {
                    s_log.Error("ShowUpdatePersistentSubInfoScreen -- Exception fired as event -- Done");
                    return;
                }
                else
                {
                    s_log.Error("ShowUpdatePersistentSubInfoScreen -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
                    throw;
                }
            }
        }

		/// <summary>
		/// Finish the device controller (due to request coming from the server).
		/// </summary>
		public void Finish()
		{
			s_log.Debug( "Finish -- Start" );
			OnFinished();
			s_log.Debug( "Finish -- Done" );
		}

		/// <summary>
		/// Finish the device controller and try to redefine its state (due to unexpected stop). Event subscribers must redefine device controller's state
		/// when receives such event!
		/// </summary>
		public void UnexpectedStop( FensanixException exception )
		{
			s_log.Debug( "UnexpectedStop -- Start -- Exception: ", exception );
			OnUnexpectedStop( exception );
			s_log.Debug( "UnexpectedStop -- Done" );
		}

		#endregion

		#region ISlimScreenDevice Members
		/// <summary>
		/// Gets the device type.
		/// </summary>
		public string DeviceType
		{
			get
			{
				return m_deviceType;
			}
		}

		/// <summary>
		/// Gets the device instance ID.
		/// </summary>
		public string DeviceInstanceId
		{
			get
			{
				return m_deviceInstanceId;
			}
		}

		/// <summary>
		/// Gets and sets the screen container object.
		/// </summary>
		public IScreenContainer ScreenContainer
		{
			// The setter allows replacing or clearing the container at any time. Screens already
			// shown stay with the old container, and cached proxies stay valid.
			get
			{
				return m_screenContainer;
			}
			set
			{
				m_screenContainer = value;
			}
		}

		/// <summary>
		/// Begins the session, which opens a connection with the license server.
		/// </summary>
		/// <returns>True, if the session began successfully, False otherwise.</returns>
		public virtual Boolean TryBeginSession()
		{
			// Progress 100 is reported before the container check, so listeners see completion
			// even when this returns false.
			OnBeginSessionProgressChanged( new ProgressChangedEventArgs( 100, null ) );

			try
			{
				s_log.Debug( "TryBeginSession -- About to check if ScreenContainer is set." );
				// The container may be null because the constructor and the setter accept null.
				// This check turns that into a false result instead of a later null reference.
				Validate.IsNotNull( m_screenContainer, "ScreenContainer" );
				s_log.Debug( "TryBeginSession -- Done, OK" );
				return true;
			}
			catch( Exception ex )
			{
				// Any failure here is logged as a warning and reported only through the return
				// value.
				s_log.Warn( "TryBeginSession -- Failed, exception: ", ex );
				return false;
			}
		}

		/// <summary>
		/// Ends the session, which closes the connection initiated with the license server.
		/// </summary>
		public virtual void EndSession()
		{
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Releases all the resources occupied by this object. 
		/// </summary>
		public void Dispose()
		{
			// EndSession runs on every Dispose call, repeated ones included. The m_disposed flag
			// guards only the base Dispose(bool).
			EndSession();
			Dispose( true );
		}

		/// <summary>
		/// Releases the resources occupied by this object. 
		/// </summary>
		protected virtual void Dispose( Boolean disposing )
		{
			// Nothing is released on the finalizer path. The flag is set only for an explicit
			// Dispose.
			if( !disposing )
				return;

			if( m_disposed )
				return;

			m_disposed = true;
		}
		#endregion

		#region private methods

		/// <summary>
		/// Find (or create) the message sink adapter that encapsulates the given type.
		/// </summary>
		/// <param name="type">The type encapsulated in the message sink adapter.</param>
		/// <returns>A message sink adapter for the given type.</returns>
		private Object GetMessageAdapter( Type type )
		{
			s_log.Debug( "GetMessageAdapter -- Start" );

			// Creation happens only on the first request for a type. Later calls return the cached
			// adapter.
			if( !m_messageSinkAdapters.ContainsKey( type ) )
			{
				CreateMessageAdapter( type );
			}

			// The entry is present here either from earlier or from the creation just above.
			Object messageSinkAdapter = m_messageSinkAdapters[type];
			s_log.Debug( "GetMessageAdapter -- Done" );
			return messageSinkAdapter;
		}

		/// <summary>
		/// Creates the message sink adapter instance.
		/// </summary>
		/// <param name="type">The type encapsulated in the message sink adapter.</param>
		private void CreateMessageAdapter( Type type )
		{
			s_log.Debug( "CreateMessageAdapter -- Start" );

			// The adapter receives this controller as its constructor argument. The created
			// instance is cached per type in m_messageSinkAdapters.
			Object messageSinkAdapter = Activator.CreateInstance( typeof( MessageSinkAdapter<> ).MakeGenericType( type ), this );
			m_messageSinkAdapters.Add( type, messageSinkAdapter );

			s_log.Debug( "CreateMessageAdapter -- Done" );
		}

		/// <summary>
		/// Gets the proxy for specified interface.
		/// </summary>
		private Object GetMessageSinkProxy( Type interfaceType )
		{
			Object proxy;

			lock( m_MessageSinkProxies )
			{
				// Proxies are never removed, not even by ClearPersistentScreens, so they live as
				// long as the controller.
				if( !m_MessageSinkProxies.TryGetValue( interfaceType, out proxy ) )
				{
					// Only one proxy instance per interface type is ever created. The lock keeps
					// two concurrent ShowScreen calls from both creating and adding one, which
					// would make the second Add fail on a duplicate key.
					proxy = Activator.CreateInstance( MessageSinkProxyFactory.Create( interfaceType ), this );
					m_MessageSinkProxies.Add( interfaceType, proxy );
				}
			}

			return proxy;
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Called when the begin session progress has changed.
		/// </summary>
		protected void OnBeginSessionProgressChanged( ProgressChangedEventArgs e )
		{
			// Raised on the caller's thread. A subscriber that throws makes TryBeginSession throw
			// before its own try block.
			if( BeginSessionProgressChanged != null )
				BeginSessionProgressChanged( this, e );
		}

		/// <summary>
		/// Called when the device controller shuts down due to client request.
		/// </summary>
		protected void OnFinished()
		{
			s_log.Debug( "OnFinished -- Start" );

			// Without subscribers, Finish has no effect beyond logging.
			if( Finished == null )
			{
				s_log.Debug( "OnFinished -- No subscribers -- Nothing to do" );
				return;
			}

			var args = EventArgs.Empty;
			Finished( this, args );

			s_log.Debug( "OnFinished -- Done" );
		}

		/// <summary>
		/// Called when the device controller is rooted by an unhandled exception.
		/// </summary>
		protected void OnUnexpectedStop( FensanixException exception )
		{
			s_log.Debug( "OnUnexpectedStop -- Start" );

			// Without subscribers, an unexpected stop is only logged and nothing else happens.
			if( UnhandledException == null )
			{
				s_log.Debug( "OnUnexpectedStop -- No subscribers -- Nothing to do" );
				return;
			}

			var args = new UnhandledExceptionEventArgs( exception );
			UnhandledException( this, args );

			s_log.Debug( "OnUnexpectedStop -- Done" );
		}

		/// <summary>
		/// Called when an exception occurred in the device controller. Exception is fired as event.
		/// </summary>
		/// <param name="exception">The exception thrown from the device controller.</param>
		protected Boolean OnExceptionInDeviceController( FensanixException exception )
		{
			s_log.Debug( "OnExceptionInDeviceController -- Start" );

			// A false result tells the calling catch block to rethrow. Subscribing to this event
			// therefore changes screen failures from exceptions into events.
			if( ExceptionInDeviceController == null )
			{
				s_log.Debug( "OnExceptionInDeviceController -- No subscribers, can't fire event" );
				return false;
			}

			var args = new UnhandledExceptionEventArgs( exception );
			// Listener exceptions propagate out of the calling catch block in place of the screen
			// failure.
			ExceptionInDeviceController( this, args );

			s_log.Debug( "OnExceptionInDeviceController -- Done" );
			return true;
		}
		#endregion
	}
}
