namespace Fensanix.Foundation.Threading
{
    /// <summary>
    /// Callback function which gets be scheduled to execute for ThreadPool.QueueAPC
    /// </summary>
    public delegate void ThreadPoolDelegate();
}
