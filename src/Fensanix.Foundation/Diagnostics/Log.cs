/*
 * Adapts log4net to the ILog interface: each member forwards its arguments to one log4net logger,
 * and the Is...Enabled properties report that logger's level switches.
 */
using System;

namespace Fensanix.Foundation.Diagnostics
{
    /// <summary>
    /// The <see cref="ILog"/> handed out by <see cref="LogProvider"/>: passes every call to the
    /// log4net logger of the same class type.
    /// </summary>
    internal class Log : ILog
    {
        private readonly log4net.ILog m_log;

        /// <summary>
        /// log4net names the logger after the type's full name, so configuration by namespace or
        /// class applies, and it returns the same logger for the same name.
        /// </summary>
        public Log(Type type)
        {
            m_log = log4net.LogManager.GetLogger(type);
        }

        public void Debug(object message) { m_log.Debug(message); }
        public void Debug(object message, Exception exception) { m_log.Debug(message, exception); }
        /// <summary>
        /// Format string and args are passed on unformatted; log4net formats them only when the
        /// level is enabled.
        /// </summary>
        public void DebugFormat(string format, params object[] args) { m_log.DebugFormat(format, args); }

        public void Info(object message) { m_log.Info(message); }
        public void Info(object message, Exception exception) { m_log.Info(message, exception); }
        public void InfoFormat(string format, params object[] args) { m_log.InfoFormat(format, args); }

        public void Warn(object message) { m_log.Warn(message); }
        public void Warn(object message, Exception exception) { m_log.Warn(message, exception); }
        public void WarnFormat(string format, params object[] args) { m_log.WarnFormat(format, args); }

        public void Error(object message) { m_log.Error(message); }
        public void Error(object message, Exception exception) { m_log.Error(message, exception); }
        public void ErrorFormat(string format, params object[] args) { m_log.ErrorFormat(format, args); }

        public void Fatal(object message) { m_log.Fatal(message); }
        public void Fatal(object message, Exception exception) { m_log.Fatal(message, exception); }
        public void FatalFormat(string format, params object[] args) { m_log.FatalFormat(format, args); }

        /// <summary>
        /// Each reads the wrapped logger's current state on every call.
        /// </summary>
        public bool IsDebugEnabled { get { return m_log.IsDebugEnabled; } }
        public bool IsInfoEnabled { get { return m_log.IsInfoEnabled; } }
        public bool IsWarnEnabled { get { return m_log.IsWarnEnabled; } }
        public bool IsErrorEnabled { get { return m_log.IsErrorEnabled; } }
        public bool IsFatalEnabled { get { return m_log.IsFatalEnabled; } }
    }
}
