/*
 * Defines an exception whose message names a component whose installed version numbers use
 * different version syntax.
 */
using System;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
	public class IncompatibleFensanixVersionsException : Exception
	{

		public IncompatibleFensanixVersionsException(string componentName): base(string.Format("The version numbers of the installed component '{0}' have different version-syntax.", componentName))
		{
		}
	}
}
