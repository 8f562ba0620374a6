/*
 * Logs through the shared CreateError and returns the error for a missing runtime service. Its
 * literal code 22004 equals FensanixErrorCodes.ExpectedServiceNotAvailable.
 */
using System;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Wwf
{
    /// <summary>
    /// Errors raised by the workflow activities.
    /// </summary>
    public static class FensanixErrors
    {
        public static FensanixError ExpectedServiceNotAvailable(ILog log, Type serviceType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 22004, "The expected service '{0}' is not available in the workflow run-time.", serviceType);
        }
    }
}
