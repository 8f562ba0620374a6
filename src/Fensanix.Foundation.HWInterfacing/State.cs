namespace Fensanix.Foundation.HWInterfacing
{
    /// <summary>
    /// Enumeration of possible states for HW device and messages connected with state switching
    /// </summary>
    public enum State
    {
        /// <summary>
        /// Object state: just created
        /// </summary>
        Initialising,
        /// <summary>
        /// Object state: normal operation
        /// </summary>
        Running,
        /// <summary>
        /// Object state: object destroying/switching to Terminated state
        /// </summary>
        Terminating,
        /// <summary>
        /// Object state: destroyed
        /// </summary>
        Terminated,
    }
}
