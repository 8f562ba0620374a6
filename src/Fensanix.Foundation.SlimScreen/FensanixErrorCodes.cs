namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Codes start at 30000. UnknownDeviceInstanceId and UnknownDeviceType both equal 30007, so
    /// code 30007 alone cannot tell which of the two occurred.
    /// </summary>
    public static class FensanixErrorCodes
    {
        /// <summary>
        /// Unrecognized screen type
        /// </summary>
        public const int UnrecognizedScreenType = 30000;
        /// <summary>
        /// Failed to determine workflow type
        /// </summary>
        public const int FailedToDetermineWorkflowType = 30001;
        /// <summary>
        /// Unknown workflow instance id
        /// </summary>
        public const int UnknownWorkflowInstanceId = 30002;
        /// <summary>
        /// Unhandled exception cought in message loop
        /// </summary>
        public const int UnhandledExceptionInWorkflow = 30003;
        /// <summary>
        /// Failed to show screen
        /// </summary>
        public const int FailedToShowScreen = 30004;
        /// <summary>
        /// Failed to process message
        /// </summary>
        public const int FailedToProcessMessage = 30005;
        /// <summary>
        /// Session has been stopped
        /// </summary>
        public const int SessionHasBeenStopped = 30006;
        
        /// <summary>
        /// Unknown device instance id
        /// </summary>
        public const int UnknownDeviceInstanceId = 30007;
        
        /// <summary>
        /// Unknown device type
        /// </summary>
        public const int UnknownDeviceType = 30007;
    }
}
