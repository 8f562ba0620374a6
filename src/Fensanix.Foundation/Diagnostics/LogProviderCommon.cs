using System;

namespace Fensanix.Foundation.Diagnostics;

/// <summary>
/// Platform-neutral factory for obtaining <see cref="ILog"/> instances.
/// By default loggers come from <see cref="LogProvider"/> (log4net); the host may set another factory via
/// <see cref="SetLogFactory"/>, and a null factory gives a no-op logger.
/// </summary>
public static class LogProviderCommon
{
    private static Func<Type, ILog> s_factory = LogProvider.GetLogger;

    /// <summary>
    /// Register the function that creates <see cref="ILog"/> instances.
    /// </summary>
    public static void SetLogFactory(Func<Type, ILog> factory)
    {
        s_factory = factory;
    }

    /// <summary>
    /// Returns a logger for the given type.
    /// If the factory has been set to null the returned logger is a no-op.
    /// </summary>
    public static ILog GetLogger(Type type)
    {
        return s_factory != null ? s_factory(type) : NullLog.Instance;
    }
}

/// <summary>
/// A no-op <see cref="ILog"/> implementation used when no real logging backend is registered.
/// </summary>
internal class NullLog : ILog
{
    public static readonly NullLog Instance = new NullLog();

    public void Debug(object message) { }
    public void Debug(object message, Exception exception) { }
    public void DebugFormat(string format, params object[] args) { }

    public void Info(object message) { }
    public void Info(object message, Exception exception) { }
    public void InfoFormat(string format, params object[] args) { }

    public void Warn(object message) { }
    public void Warn(object message, Exception exception) { }
    public void WarnFormat(string format, params object[] args) { }

    public void Error(object message) { }
    public void Error(object message, Exception exception) { }
    public void ErrorFormat(string format, params object[] args) { }

    public void Fatal(object message) { }
    public void Fatal(object message, Exception exception) { }
    public void FatalFormat(string format, params object[] args) { }

    public bool IsDebugEnabled => false;
    public bool IsInfoEnabled => false;
    public bool IsWarnEnabled => false;
    public bool IsErrorEnabled => false;
    public bool IsFatalEnabled => false;
}
