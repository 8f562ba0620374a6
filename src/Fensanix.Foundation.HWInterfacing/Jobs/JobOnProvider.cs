/*
 * A job bound to a provider whose work is a delegate supplied by the caller. Execute passes the
 * job itself to the delegate, so it can read Provider and Data, and returns the delegate's bool.
 */
using System;
using Fensanix.Foundation.HWInterfacing.Providers;

namespace Fensanix.Foundation.HWInterfacing.Jobs
{
    public class JobOnProvider : Job
    {
        public delegate bool ExecuteDelegate(JobOnProvider job);

        private ExecuteDelegate m_execute;

        public JobOnProvider(Provider provider, ExecuteDelegate execute, object data = null)
            : base(provider.Environment)
        {
            Provider = provider;
            m_execute = execute;
            Data = data;
        }

        public Provider Provider { get; private set; }
        public object Data { get; private set; }

        public override bool Execute()
        {
            return m_execute.Invoke(this);
        }
    }
}
