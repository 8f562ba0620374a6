/*
 * Base for queued work items. Each job holds its environment, a start time, a link to a next job,
 * and a process-wide sequential ID that the constructor assigns under a lock on the type.
 * Subclasses supply Execute.
 */
using System;
using Fensanix.Foundation.HWInterfacing;

namespace Fensanix.Foundation.HWInterfacing.Jobs
{
	public abstract class Job
	{
        private static int s_JobID;

        public Environment Environment
        {
            get;
            private set;
        }

        public long StartTime { get; internal set; }

		internal Job NextJob { get; set; }

        public int JobID { get; private set; }

        public Job(Environment environment)
        {
            Environment = environment;

            lock (typeof(Job))
            {
                JobID = s_JobID = s_JobID + 1;
            }
        }

        public abstract bool Execute();
    }
}
