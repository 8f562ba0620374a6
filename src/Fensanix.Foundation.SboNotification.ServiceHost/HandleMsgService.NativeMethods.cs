/*
 * Declares the native SetServiceStatus call, through which the service reports its current state
 * to the service control manager.
 */
using System;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.SboNotification.ServiceHost
{
    public partial class HandleMsgService
    {
        [System.Runtime.InteropServices.DllImport("ADVAPI32.DLL", EntryPoint = "SetServiceStatus")]
        public static extern bool SetServiceStatus(IntPtr hServiceStatus, ref SERVICE_STATUS lpServiceStatus);
    }
}
