namespace Fensanix.Foundation.CommandLine {
    /// <summary>
    /// A class that contains strongly typed settings for all arguments that are possible to be passed to a command line.
    /// Some are hidden for a reason, for example SboPassword. This is so that the PasswordProvider can pick it up automatically if not present.
    /// It could also make sense to handle hiding your command line arguments terminal characters with the help of this class and its attributes.
    /// </summary>
    public class CommandLineSettings {        
        [Argument(ArgumentTypes.AtMostOnce, ShortName = "cs", DefaultValue="SboConnectionString", HelpText = "A string that identifies the name of the connecting string in App.config to use.")]
        public string ConnectionStringName;        
    }
}
