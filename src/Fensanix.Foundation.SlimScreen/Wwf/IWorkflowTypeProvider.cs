using System;

namespace Fensanix.Foundation.SlimScreen.Wwf
{
    /// <summary>
    /// Gives the type of the workflow a device runs, by the device's type and instance id.
    /// </summary>
    public interface IWorkflowTypeProvider
    {
        Type GetWorkflowType(string deviceType, string deviceInstanceId);
    }
}
