/*
 * Wraps log4net's per-thread context stacks and hands out each named stack as a ThreadContextStack
 * built around log4net's stack for that key.
 */
using Fensanix.Foundation.Common.Utils;

namespace Fensanix.Foundation.Diagnostics.Utils
{
    public sealed class ThreadContextStacks
    {
        private readonly log4net.Util.ThreadContextStacks m_log4netThreadContextStacks;

        internal ThreadContextStacks(log4net.Util.ThreadContextStacks log4netTreadContextStacks)
        {
            m_log4netThreadContextStacks = log4netTreadContextStacks;
        }

        public ThreadContextStack this[string key]
        {
            // Each lookup builds a new wrapper instead of caching one.
            get { return new ThreadContextStack(m_log4netThreadContextStacks[key]); }
        }
    }
}
