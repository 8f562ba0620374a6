namespace Fensanix.Foundation.Workflows
{
    /// <summary>
    /// 22001 is also compared as a literal in ExtractExceptionAndTordeniaErrorForDisplay.
    /// </summary>
    public static class FensanixErrorCodes
    {
        public const int UnknownWorkflowInstanceId = 22000;
        public const int WorkflowTerminated = 22001;
        public const int IncorrectAssemblyVersion = 22002;
        public const int QuickAccessMenuButtonClicked = 22003;
        public const int ExpectedServiceNotAvailable = 22004;
    }
}
