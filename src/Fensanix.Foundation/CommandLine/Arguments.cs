/*
 * Declares a callback type that receives an error message as text.
 */
namespace Fensanix.Foundation.CommandLine
{
    public delegate void ErrorReporter(string message);
}
