/*
 * Mirrors the Win32 service status structure and its current-state codes so they can be passed to
 * SetServiceStatus. The sequential layout keeps the seven int fields in declaration order.
 */
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.SboNotification.ServiceHost
{
    public enum State
    {
        SERVICE_STOPPED = 0x00000001,
        SERVICE_START_PENDING = 0x00000002,
        SERVICE_STOP_PENDING = 0x00000003,
        SERVICE_RUNNING = 0x00000004,
        SERVICE_CONTINUE_PENDING = 0x00000005,
        SERVICE_PAUSE_PENDING = 0x00000006,
        SERVICE_PAUSED = 0x00000007,
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SERVICE_STATUS
    {
        public int serviceType;
        /// <summary>
        /// Holds one of the State values cast to int.
        /// </summary>
        public int currentState;
        public int controlsAccepted;
        public int win32ExitCode;
        public int serviceSpecificExitCode;
        public int checkPoint;
        public int waitHint;
    };
}
