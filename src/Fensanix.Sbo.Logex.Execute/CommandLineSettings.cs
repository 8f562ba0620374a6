/*
 * Holds the program's start-up settings as public fields that a command-line parser fills through
 * their Argument attributes. Each attribute gives a short switch name, the value used when the
 * switch is absent, and help text. Most fields are AtMostOnce, while the string arrays are marked
 * MultipleUnique. Several window fields only take effect in some combinations, because their help
 * text says they are ignored when FullScreen or Sizable is set.
 */
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Execute {
   public class CommandLineSettings {
      /// <summary>
      /// If no -c switch is given, the four listed codes are used together as the default array.
      /// </summary>
      [Argument(ArgumentTypes.MultipleUnique, ShortName = "c", DefaultValue = new string[] { "SLIM_SCR", "ERROR", "LOG", "GENERAL" }, HelpText = "The application codes that will be used for the localization of the screens.")]
      public string[] ApplicationCodes;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "t", DefaultValue = "DeviceTypeNotSet", HelpText = "A string that identifies the type of device.")]
      public string DeviceType;

      /// <summary>
      /// This holds the name of an App.config connection-string entry, not the connection string
      /// itself.
      /// </summary>
      [Argument(ArgumentTypes.AtMostOnce, ShortName = "cs", DefaultValue = "SboConnectionString", HelpText = "A string that identifies the name of the connecting string in App.config to use.")]
      public string ConnectionStringName;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "i", DefaultValue = "DeviceInstanceIdNotSet", HelpText = "A string that identifies the device instance.")]
      public string DeviceInstanceId;

      /// <summary>
      /// The default is true, so the width, height, Sizable and Border settings below are ignored
      /// unless full screen is switched off.
      /// </summary>
      [Argument(ArgumentTypes.AtMostOnce, ShortName = "f", DefaultValue = true, HelpText = "If set, the application will start in full screen mode.")]
      public bool FullScreen;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "s", DefaultValue = false, HelpText = "If set, the application windows will be resizable.  Ignored if 'FullScreen' is set.")]
      public bool Sizable;

      /// <summary>
      /// Together with the height below, this gives a default client area of 240 by 320.
      /// </summary>
      [Argument(ArgumentTypes.AtMostOnce, ShortName = "w", DefaultValue = 240, HelpText = "The initial client size width of the application window.  Ignored if 'FullScreen' is set.")]
      public int InitialClientSizeWidth;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "h", DefaultValue = 320, HelpText = "The initial client size height of the application window.  Ignored if 'FullScreen' is set.")]
      public int InitialClientSizeHeight;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "k", DefaultValue = false, HelpText = "If set, the keyboard will be shown")]
      public bool Keyboard;

      /// <summary>
      /// This is a whole-number percentage, so the default of 40 means 40 percent.
      /// </summary>
      [Argument(ArgumentTypes.AtMostOnce, ShortName = "kp", DefaultValue = 40, HelpText = "The percentage of keyboard height")]
      public int KeyboardSizeHeigthPercentage;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "sp", DefaultValue = 50, HelpText = "The percentage of screen width")]
      public int ScreenSizeWidthPercentage;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "hi", DefaultValue = false, HelpText = "If set, a control for header info will be shown. This will be shown on top of the main screen")]
      public bool HeaderInfo;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "hip", DefaultValue = 40, HelpText = "The percentage of height for the header info control.")]
      public int HeaderInfoHeigthPercentage;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "si", DefaultValue = false, HelpText = "If set, a control for sub info will be shown. This will be shown on the left or right side of the main screen")]
      public bool SubInfo;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "sir", DefaultValue = false, HelpText = "The percentage of height for the header info control.")]
      public bool SubInfoOnRightSide;

      /// <summary>
      /// The LongName lets the switch be written as ScreenAssembly, and the help text says screens
      /// come only from the assemblies listed here.
      /// </summary>
      [Argument(ArgumentTypes.MultipleUnique, ShortName = "a", DefaultValue = new string[] { "Fensanix.Foundation.SlimScreen.WinGui.PocketSize" }, LongName = "ScreenAssembly", HelpText = "The name of a assembly to load.  Multiple assemblies can be loaded by repeating this argument.  Screens will only be laoded from the specified assemblies.")]
      public string[] ScreenAssemblies;

      /// <summary>
      /// Setting this to false removes the border only for a window that is neither full screen nor
      /// sizable.
      /// </summary>
      [Argument(ArgumentTypes.AtMostOnce, ShortName = "b", DefaultValue = true, HelpText = "If set to false, no border is shown. Ignored if 'FullScreen' or 'Sizeable' is set.")]
      public bool Border;

      /// <summary>
      /// The default is null, so the Fensanix.DI_API.Language app setting is overridden only when
      /// this switch is given.
      /// </summary>
      [Argument(ArgumentTypes.AtMostOnce, ShortName = "dilng", DefaultValue = null, HelpText = "The language to use in the DI API connection (overrides the Fensanix.DI_API.Language app setting).")]
      public string DIAPILanguage;

      /// <summary>
      /// This switch and the one below are separate flags, and nothing in this class stops both
      /// from being set.
      /// </summary>
      [Argument(ArgumentTypes.AtMostOnce, ShortName = "cust", DefaultValue = false, HelpText = "Start the application in customization mode.")]
      public bool Customize;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "nocust", DefaultValue = false, HelpText = "Start the application without customization.")]
      public bool DoNotUseCustomization;

      [Argument(ArgumentTypes.AtMostOnce, ShortName = "sfopnosps", DefaultValue = false, HelpText = "If set, only picklist numbers can be searched for in Select Picklist Screens.")]
      public bool SearchForOnlyPicklistNumberOnSelectPicklistScreens;
   }
}
