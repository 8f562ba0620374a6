using Fensanix.Foundation.Messages;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.ServiceModel;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Interface for a client device (callback) implementation.
    /// See the PDA implementation for reference.
    /// </summary>
    public interface ISlimScreenDevice
    {
        #region Methods

        /// <summary>
        /// Has no OperationContract attribute, so it is not exposed as a callback operation.
        /// </summary>
        void LoadScreenAssembly(string assemblyFileName);

        /// <summary>
        /// Show a screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to show.
        /// </param>
        /// <param name="screenCultureInfo"></param>
        /// <param name="isPersistent"></param>
        /// <param name="initializationParameters">
        /// Initialization parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void ShowScreen(Type screenInterface, CultureInfo screenCultureInfo, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters, String workflowId=null, String screenId=null);

        /// <summary>
        /// Update the current screen on the client device
        /// </summary>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void UpdateScreen(ReadOnlyCollection<Parameter> initializationParameters);
        
        /// <summary>
        /// Update the persistent screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to update.
        /// </param>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void UpdatePersistentScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Show and update the persistent screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to update.
        /// </param>
        /// <param name="screenCultureInfo"></param>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void ShowUpdatePersistentScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Gets a value from an existing screen
        /// </summary>
        /// <param name="propertyName">The name of the screen property we wish to request.</param>
        /// <returns>Return the value of the current screen with a name same as propertyName</returns>
        [OperationContract]
        object GetScreenValue(string propertyName);

        /// <summary>
        /// Gets a value from an existing persistent screen
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to update.
        /// </param>
        /// <param name="propertyName">The name of the screen property we wish to request.</param>
        /// <returns>Return the value of the current screen with a name same as propertyName</returns>
        [OperationContract]
        object GetPersistentScreenValue(Type screenInterface, string propertyName);

        /// <summary>
        /// Show a HeaderInfo screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to show.
        /// </param>
        /// <param name="screenCultureInfo"></param>
        /// <param name="isPersistent"></param>
        /// <param name="initializationParameters">
        /// Initialization parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void ShowHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Update the current HeaderInfo screen on the client device
        /// </summary>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void UpdateHeaderInfoScreen(ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Update the current persistent HeaderInfo screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to update.
        /// </param>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void UpdatePersistentHeaderInfoScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Show and update the current persistent HeaderInfo screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to update.
        /// </param>
        /// <param name="screenCultureInfo"></param>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void ShowUpdatePersistentHeaderInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Show a SubInfo screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to show.
        /// </param>
        /// <param name="screenCultureInfo"></param>
        /// <param name="initializationParameters">
        /// Initialization parameters for the screen.
        /// </param>
        /// <param name="isPersistent"></param>
        /// 
        [OperationContract]
        void ShowSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, bool isPersistent, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Update the current SubInfo screen on the client device
        /// </summary>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void UpdateSubInfoScreen(ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Update the persistent SubInfo screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to update.
        /// </param>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void UpdatePersistentSubInfoScreen(Type screenInterface, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Show and update the persistent SubInfo screen on the client device
        /// </summary>
        /// <param name="screenInterface">
        /// The screen to update.
        /// </param>
        /// <param name="screenCultureInfo"></param>
        /// <param name="initializationParameters">
        /// Update parameters for the screen.
        /// </param>
        /// 
        [OperationContract]
        void ShowUpdatePersistentSubInfoScreen(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters);

        /// <summary>
        /// Clear all persistent screens from client device
        /// </summary>
        /// 
        [OperationContract]
        void ClearPersistentScreens();

        /// <summary>
        /// Tell the client device that we are done with this session.
        /// </summary>
        /// 
        [OperationContract]
        void Finish();

        /// <summary>
        /// Notify client device that the device driver has thrown an exception.
        /// </summary>
        /// 
        [OperationContract]
        void UnexpectedStop(FensanixException exception);
        #endregion Methods
    }
}
