using System;

namespace Fensanix.Foundation.CommandLine
{
    /// <summary>
    /// Constants enumerating the legal values for the flags on our argument attributes</summary>
    [Flags()]
    public enum ArgumentTypes
    {
        /// <summary>
        /// This flag indicates that the argument must be matched by a switch
        /// </summary>
        Required = 0x0001,

        /// <summary>
        /// This flag indicates that the argument can only be matched by a
        /// command-line switch once.  If the same switch is specified more
        /// than once it should generate a parse error
        /// </summary>
        Unique = 0x0002,

        /// <summary>
        /// This flag indicates that the argument may be matched by a command
        /// line switch many times.  The command-line parse must save off each
        /// value and return an array of all of the unique values to which it
        /// was set
        /// </summary>
        Multiple = 0x0004,

        /// <summary>
        /// The default behavior of arguments at this time is to be optional
        /// and match only once.  This behavior is made explicit by the
        /// following flag value.
        /// </summary>
        AtMostOnce = 0x0000,

        /// <summary>
        /// This flag makes explicit the current behavior when an argument is
        /// specified more than once.  When this flag is set, each time an argument
        /// is found that matches a given switch, all previous matches are ignored.
        /// When parsing is done, the last match is retained, overwriting any
        /// previous values
        /// </summary>
        LastOccurenceWins = 0x0004,

        /// <summary>
        /// This is a convenience value for setting both the unique and multiple bits
        /// at the same time, which is what appears to be needed based on the command-line
        /// parsing definition we are using.
        /// </summary>
        MultipleUnique = Multiple | Unique,

        /// <summary>
        /// The argument may be left out; it is then matched at most once, like AtMostOnce.
        /// </summary>
        Optional = AtMostOnce,

        /// <summary>
        /// A switch that takes no value (a bool set by the switch alone), matched at most once.
        /// </summary>
        NoArguments = AtMostOnce
    }
}
