using System;

namespace Fensanix.Foundation.Messages
{
    /// <summary>
    /// Holds a proxy that implements the interface T by turning each call into a Message handed
    /// to the sink given to the constructor (see <see cref="MessageSinkProxyFactory"/>).
    /// </summary>
    /// <typeparam name="T">The interface the proxy implements.</typeparam>
    public class MessageSinkAdapter<T>
    {
        /// <summary>
        /// Creates the proxy for T that forwards its calls to sink.
        /// </summary>
        public MessageSinkAdapter(IMessageSink sink)
        {
            Validate.IsNotNull(sink, "sink");

            Interface = (T)Activator.CreateInstance(MessageSinkProxyFactory.Create(typeof(T)), sink);
        }

        /// <summary>
        /// The proxy: calls on it reach the sink as messages.
        /// </summary>
        public T Interface { get; private set; }
    }
}
