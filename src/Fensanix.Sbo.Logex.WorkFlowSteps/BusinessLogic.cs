/*
 * Declares an empty public class that has no members or behavior.
 */
namespace Fensanix.Sbo.Logex.WorkFlowSteps
{
    public class BusinessLogic
    {}
}
