/*
 * Execution kinds for a workflow: main, sub or hook flow, or VOID, as upper-case strings.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaWorkflowExecutionTypes
	{
		public const string MAIN_FLOW = "MAIN_FLOW";
		public const string SUB_FLOW = "SUB_FLOW";
		public const string HOOK_FLOW = "HOOK_FLOW";
		public const string VOID = "VOID";
	}
}
