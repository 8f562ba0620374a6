namespace Fensanix.Foundation.Messages
{
    /// <summary>
    /// Represents an interface that computes message sinks.
    /// </summary>
    public interface IMessageSink
    {
        /// <summary>
        /// Performs synchronous processing of a message.
        /// </summary>
        /// <param name="message">The message to process.</param>
        void ProcessMessage(Message message);
    }
}
