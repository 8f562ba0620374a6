namespace Fensanix.Foundation.Common.Utils
{
    /// <summary>
    /// One named stack of the logging thread context (see Diagnostics.Utils.ThreadContextStacks).
    /// </summary>
    public sealed class ThreadContextStack
    {
        private readonly log4net.Util.ThreadContextStack m_log4netThreadContextStack;

        internal ThreadContextStack(log4net.Util.ThreadContextStack log4netThreadContextStack)
        {
            m_log4netThreadContextStack = log4netThreadContextStack;
        }
    }
}
