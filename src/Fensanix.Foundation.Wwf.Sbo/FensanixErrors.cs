using System;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Wwf.Sbo
{
	/// <summary>
	/// Factory methods that build and log the errors raised by the SBO workflow service, each tied
	/// to a code in FensanixErrorCodes.
	/// </summary>
	public static class FensanixErrors
	{
		public static FensanixError ExceptionInvokingSboMethod(ILog log, MethodInfo methodInfo, string exceptionMessage)
		{
		    return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ExceptionInvokingSboMethod, "There was an exception when invoking the method '{0}' on type '{1}'. The exception is '{2}'", methodInfo.Name, methodInfo.DeclaringType, exceptionMessage);
		}
        public static FensanixError NoUserIsNotLoggedOn(ILog log, Guid workflowInstanceId)
		{
			return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoUserIsNotLoggedOn, "No user is logged on in the workflow '{0}' to SBO.", workflowInstanceId);
		}
        /// <summary>
        /// Shares the NoUserIsNotLoggedOn code with the workflow variant, so callers cannot tell
        /// the two apart by code alone.
        /// </summary>
        public static FensanixError NoUserIsLoggedOn(ILog log, string sessionId)
		{
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoUserIsNotLoggedOn, "No user is logged on in session '{0}' to SBO.", sessionId);
		}
    }
}
