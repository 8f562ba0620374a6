using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
    /// <summary>
    /// Contains the status of a sent Beas message
    /// </summary>
    [Flags]
    public enum BeasReplyStatus : int
    {
        /// <summary>
        /// Sequential codes. FailedProcessing (3) shares bits with the other two members.
        /// </summary>
        StartedProcessing = 1,
        FinishedProcessing = 2,
        FailedProcessing = 3
    }
}
