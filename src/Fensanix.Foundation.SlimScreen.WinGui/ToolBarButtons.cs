using System;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// The buttons of a screen's toolbar, as flags for EnableToolBarButtons: a button is enabled
    /// when its flag is set. The pocket-size toolbar has Back (0x1), Forward (0x2), RefreshContent
    /// (0x4), Stop (0x8) and DeleteContent (0x20); the touch-screen toolbar also has Settings,
    /// Keyboard and TimeRegistration.
    /// </summary>
    [Flags]
    public enum ToolBarButtons
    {
        None = 0x0,
        Back = 0x1,
        Forward = 0x2,
        RefreshContent = 0x4,
        Stop = 0x8,
        Settings = 0x10,
        DeleteContent = 0x20,
        Keyboard = 0x40,
        TimeRegistration = 0x80,
        All = Back | Forward | RefreshContent | Stop | Settings | DeleteContent | Keyboard | TimeRegistration
    }
}
