/*
 * Declares an empty internal class that has no members or behavior.
 */
namespace Fensanix.Sbo.Logex.WorkFlowSteps
{
    internal class Queries
    {}
}
