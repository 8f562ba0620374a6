namespace Fensanix.Foundation.Threading
{
    /// <summary>
    ///  Represents a work item that has been queued by a user.
    /// </summary>
    public interface IWorkRequest
    {
        /// <summary>
        /// This function cancels the a work item which is waiting in a queue. 
        /// This function returns false if the processing has already started.
        /// Otherwise this function removes the processing from the queue and
        /// returns true. 
        /// </summary>
        /// <returns>False a processing is started otherwise true.</returns>
        bool Cancel();
    }
}
