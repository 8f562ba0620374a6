using System;

namespace Fensanix.Foundation.Threading
{

    /// <summary>
    ///  WorkRequest delegate used for user defined threads
    /// </summary>
    /// <param name="state">Object state</param>
    /// <param name="requestEnqueueTime">Request enqueue time</param>
    public delegate void WorkRequestDelegate(object state, DateTime requestEnqueueTime);
}
