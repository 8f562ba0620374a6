/*
 * Exception whose message names a component whose installed version numbers use differing syntax.
 */
using System;


namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    public class IncompatibleFensanixVersionsException : Exception
    {
        public IncompatibleFensanixVersionsException(string componentName) : base($"The version numbers of the installed component '{componentName}' have different version-syntax.") { }
    }
}
