using System;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// The buttons of a screen's toolbar, as flags for EnableToolBarButtons: a button is enabled
    /// when its flag is set. The pocket-size toolbar has Back (0x1), Forward (0x2), RefreshContent
    /// (0x4), Stop (0x8) and DeleteContent (0x20); the touch-screen toolbar also has Settings,
    /// Keyboard and TimeRegistration.
    /// The screens name the buttons in several ways; each other name stands for the button it is
    /// set to below.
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
        All = Back | Forward | RefreshContent | Stop | Settings | DeleteContent | Keyboard | TimeRegistration,

        // Other names of None and All.
        NONE = None,
        BackSpace = None,
        allOfThem = All,

        // Other names of Back.
        BACK = Back,
        BACK_BUTTON = Back,
        BackArrow = Back,
        BackButton = Back,
        BackWard = Back,
        Backward = Back,
        ButtonBack = Back,
        ToolBarButtonBack = Back,
        ButtonPrevious = Back,
        LeftArrowButton = Back,
        Left = Back,
        A = Back,
        F1 = Back,
        Home = Back,
        Close = Back,
        Cancel = Back,
        TordeniaCancel = Back,

        // Other names of Forward.
        FORWARD = Forward,
        FORWARD_BUTTON = Forward,
        ForwardButton = Forward,
        ButtonForward = Forward,
        ToolBarButtonForward = Forward,
        Next = Forward,
        NextButton = Forward,
        ButtonNext = Forward,
        NextForward = Forward,
        NextVisible = Forward,
        RightArrowButton = Forward,
        Right = Forward,
        W = Forward,
        F2 = Forward,
        Till = Forward,
        SubMenu = Forward,
        Enter = Forward,
        OK = Forward,
        Ok = Forward,

        // Other names of RefreshContent.
        Refresh = RefreshContent,
        RefreshButton = RefreshContent,
        ButtonRefresh = RefreshContent,

        // Other names of Stop.
        StopButton = Stop,
        Top = Stop,
        Exit = Stop,
        Quit = Stop,
        Logout = Stop,
        HomeScreen = Stop,
        DownVisible = Stop,

        // Other names of Settings.
        Menu = Settings,

        // Other names of DeleteContent.
        Delete = DeleteContent,
        DeleteButton = DeleteContent,
        F6 = DeleteContent,

        // Other names of Keyboard.
        ToolBarButtonKeyboard = Keyboard,
        Privilege = Keyboard,
        AddQuickMenu = Keyboard,

        // Other names of TimeRegistration.
        Time = TimeRegistration,
        TimeVisible = TimeRegistration,

        // Names of button sets.
        BackForward = Back | Forward,
        BackwardAndForward = Back | Forward,
        OkBack = Forward | Back,
        DefaultButtons = Back | Forward,
        BackRefreshVisible = Back | RefreshContent,
        RefreshForward = RefreshContent | Forward
    }
}
