using System;

namespace Fensanix.Foundation.Diagnostics
{
    /// <summary>
    /// Provides logging.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Send log message same as Debug level.
        /// </summary>
        void Debug(object message);
        /// <summary>
        /// Send log message same as Debug level.
        /// </summary>
        void Debug(object message, Exception exception);
        /// <summary>
        /// Send log message in a formatted string with additional keys (parameters) same as Debug level.
        /// </summary>
        void DebugFormat(string format, params object[] args);
        /// <summary>
        /// Send log message same as Info level.
        /// </summary>
        void Info(object message);
        /// <summary>
        /// Send log message same as Info level.
        /// </summary>
        void Info(object message, Exception exception);
        /// <summary>
        /// Send log message in a formatted string with additional keys (parameters) same as Info level.
        /// </summary>
        void InfoFormat(string format, params object[] args);
        /// <summary>
        /// Send log message same as Warn level.
        /// </summary>
        void Warn(object message);
        /// <summary>
        /// Send log message same as Warn level.
        /// </summary>
        void Warn(object message, Exception exception);
        /// <summary>
        /// Send log message in a formatted string with additional keys (parameters) same as Warn level.
        /// </summary>
        void WarnFormat(string format, params object[] args);
        /// <summary>
        /// Send log message same as Error level.
        /// </summary>
        void Error(object message);
        /// <summary>
        /// Send log message same as Error level.
        /// </summary>
        void Error(object message, Exception exception);
        /// <summary>
        /// Send log message in a formatted string with additional keys (parameters) same as Error level.
        /// </summary>
        void ErrorFormat(string format, params object[] args);
        /// <summary>
        /// Send log message same as Fatal level.
        /// </summary>
        void Fatal(object message);
        /// <summary>
        /// Send log message same as Fatal level.
        /// </summary>
        void Fatal(object message, Exception exception);
        /// <summary>
        /// Send log message in a formatted string with additional keys (parameters) same as Fatal level.
        /// </summary>
        void FatalFormat(string format, params object[] args);

        /// <summary>
        /// Gets if debug level log messages would be sent.
        /// </summary>
        bool IsDebugEnabled { get; }
        /// <summary>
        /// Gets if info level log messages would be sent.
        /// </summary>
        bool IsInfoEnabled { get; }
        /// <summary>
        /// Gets if warn level log messages would be sent.
        /// </summary>
        bool IsWarnEnabled { get; }
        /// <summary>
        /// Gets if error level log messages would be sent.
        /// </summary>
        bool IsErrorEnabled { get; }
        /// <summary>
        /// Gets if fatal level log messages would be sent.
        /// </summary>
        bool IsFatalEnabled { get; }
    }
}
