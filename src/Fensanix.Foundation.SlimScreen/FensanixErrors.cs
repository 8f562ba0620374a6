namespace Fensanix.Foundation.SlimScreen
{
	using global::Fensanix.Foundation.Diagnostics;

	/// <summary>
	/// All possible Fensanix errors
	/// </summary>
	public static class FensanixErrors
	{
		/// <summary>
		/// Unrecognizeds the type of the screen.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>A valid <see cref="FensanixError"/> to signal this error</returns>
		public static FensanixError UnrecognizedScreenType(ILog log)
		{
			// Codes for this layer start at 30000 and each method builds its error through the
			// shared factory, which also receives the log.
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30000, "The screen type was not set to a valid type");
		}

		/// <summary>
		/// Failed to determine workflow type.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>A valid <see cref="FensanixError"/> to signal this error</returns>
		public static FensanixError FailedToDetermineWorkflowType(ILog log, string deviceType, string deviceInstanceId)
		{
			// The device type and device instance id fill placeholders {0} and {1} in the message.
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30001, "Failed to determine a worklfow id for the device.  Device Type = {0}.  Device Instance ID = {1}.", deviceType, deviceInstanceId);
		}

		/// <summary>
		/// Unknown the workflow instance id.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>Unknowns the workflow instance id.</returns>
		public static FensanixError UnknownWorkflowInstanceId(ILog log, System.Guid workflowInstanceId)
		{
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30002, "The requested workflow instance could not be found in the workflow run-time.  Workflow instance ID = {0}.", workflowInstanceId);
		}

		/// <summary>
		/// Unhandled an exception in the workflow.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>The Fensanix error.</returns>
		public static FensanixError UnhandledExceptionInWorkflow(ILog log)
		{
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30003, "An unhandled exception occured in the workflow.  See the InnerException for details.");
		}

		/// <summary>
		/// Failed to show a screen for the device.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <param name="interfaceName"></param>
		/// <returns>The Fensanix error.</returns>
		public static FensanixError FailedToShowScreen(ILog log, string interfaceName)
		{
			// The screen interface name fills placeholder {0}; the message spans several lines
			// joined with CRLF.
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30004, "An unhandled exception occured while the device controller tried to display a screen:'{0}'. \r\n" +
                                                          " Please verify if the fat client startup parameters contain all necessary namespaces. \r\n" +
                                                          " See the InnerException for details.", interfaceName);
		}

		/// <summary>
		/// Failed to process the received message.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>The Fensanix error.</returns>
		public static FensanixError FailedToProcessMessage(ILog log)
		{
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30005, "An unhandled exception occured while the device controller tried to process a received message.  See the InnerException for details.");
		}

		/// <summary>
		/// Detect processing a messages , though the session has been stopped.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>The Fensanix error.</returns>
		public static FensanixError SessionHasBeenStopped(ILog log)
		{
			// Session thrown by every session operation once its device, driver or workflow has
			// been released.
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30006, "No more operations are allowed on the session, since it has been stopped.");
		}

		/// <summary>
		/// The device instance id is not known.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>The Fensanix error.</returns>
		public static FensanixError UnknownDeviceInstanceId(ILog log, string deviceInstanceId)
		{
			// This and the unknown device type error share code 30007, so the number alone does
			// not tell the two apart; only the message text does.
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30007, "The device with instance id '{0}' is not known!", deviceInstanceId);
		}

		/// <summary>
		/// The device type is not known.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <returns>The Fensanix error.</returns>
		public static FensanixError UnknownDeviceType(ILog log, string deviceType)
		{
			// Same code 30007 as the unknown device instance id error.
			return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 30007, "The device type '{0}' is not known!", deviceType);
		}
	}
}
