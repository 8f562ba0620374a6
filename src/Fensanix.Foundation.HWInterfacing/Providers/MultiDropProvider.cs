/*
 * Lets several callbacks share one connector. Lock grants exclusive use to one LockRequest at a
 * time and queues later requests in arrival order; Unlock hands the lock to the next queued
 * request and notifies its callback. Subscribers are kept in a list guarded by its own lock, and
 * Write passes bytes straight to the connector.
 */
using System.Collections.Generic;

namespace Fensanix.Foundation.HWInterfacing.Providers
{
    public abstract class MultiDropProvider : Provider
    {
        public class LockRequest
        {
            public ICallback Callback;
            public object data;
            public int Timeout;
        }

        public interface ICallback
        {
            void MDC_Connected(MultiDropProvider provider);
            void MDC_Disconnected(MultiDropProvider provider);
            void MDC_DataRxd(MultiDropProvider provider, byte[] buffer, int count);

            void MDC_LockRxd(MultiDropProvider provider, LockRequest request);
            void MDC_LockLost(MultiDropProvider provider, LockRequest request);
        }

        private List<ICallback> m_callbacks;
        private LockRequest m_activeLock;
        /// <summary>
        /// Also serves as the lock object that guards m_activeLock.
        /// </summary>
        private Queue<LockRequest> m_pendingLocks;

        public MultiDropProvider()
        {
            m_callbacks = new List<ICallback>();
            m_pendingLocks = new Queue<LockRequest>();
        }

        protected override void DoInit()
        {
        }

        /// <summary>
        /// Returns true when the lock was free and is now held by request. Otherwise the request is
        /// queued and false is returned, and the caller later learns of the grant through
        /// MDC_LockRxd.
        /// </summary>
        public bool Lock(LockRequest request)
        {
            lock (m_pendingLocks)
            {
                if (m_activeLock == null)
                {
                    m_activeLock = request;
                    return true;
                }

                m_pendingLocks.Enqueue(request);
            }

            return false;
        }

        protected override bool SetParam(string name, string value)
        {
            return base.SetParam(name, value);
        }

        public void Subscribe(ICallback callback)
        {
            lock (m_callbacks)
            {
                m_callbacks.Add(callback);
            }
        }

        /// <summary>
        /// Releasing a request that isn't the active one does nothing, so a queued request can't be
        /// withdrawn this way.
        /// </summary>
        public void Unlock(LockRequest request)
        {
            bool grant = false;

            lock (m_pendingLocks)
            {
                if (m_activeLock == request)
                {
                    m_activeLock = null;

                    if (m_pendingLocks.Count > 0)
                    {
                        m_activeLock = m_pendingLocks.Dequeue();

                        grant = true;
                    }
                }
            }

            // The callback runs after the lock is released, so other threads calling Lock or
            // Unlock aren't held while it runs.
            if (grant)
            {
                m_activeLock.Callback.MDC_LockRxd(this, m_activeLock);
            }
        }

        public void Unsubscribe(ICallback callback)
        {
            lock (m_callbacks)
            {
                m_callbacks.Remove(callback);
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            Connector.Write(buffer, offset, count);
        }
    }
}
