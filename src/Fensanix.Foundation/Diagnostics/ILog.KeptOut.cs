using System;

namespace Fensanix.Foundation.Diagnostics
{
  /// <summary>
  /// Simple interface that represent a logger.
  /// </summary>
  public interface ILog
  {
    #region Methods

    /// <summary>
    /// Log a message object
    /// </summary>
    void Debug(object message);

    /// <summary>
    /// Log a message object and exception
    /// </summary>
    void Debug(object message, Exception exception);

    /// <summary>
    /// Logs a formatted message string with the <c>DEBUG</c> level.
    /// </summary>
    /// <param name="format">A String containing zero or more format items.</param>
    /// <param name="args">An Object array containing zero or more objects to format.</param>
    void DebugFormat(string format, params object[] args);

    /// <summary>
    /// Log a message object
    /// </summary>
    void Info(object message);

    /// <summary>
    /// Log a message object and exception
    /// </summary>
    void Info(object message, Exception exception);

    /// <summary>
    /// Logs a formatted message string with the <c>INFO</c> level.
    /// </summary>
    /// <param name="format">A String containing zero or more format items.</param>
    /// <param name="args">An Object array containing zero or more objects to format.</param>
    void InfoFormat(string format, params object[] args);

    /// <summary>
    /// Log a message object
    /// </summary>
    void Warn(object message);

    /// <summary>
    /// Log a message object and exception
    /// </summary>
    void Warn(object message, Exception exception);

    /// <summary>
    /// Logs a formatted message string with the <c>WARN</c> level.
    /// </summary>
    /// <param name="format">A String containing zero or more format items.</param>
    /// <param name="args">An Object array containing zero or more objects to format.</param>
    void WarnFormat(string format, params object[] args);

    /// <summary>
    /// Log a message object
    /// </summary>
    void Error(object message);

    /// <summary>
    /// Log a message object and exception
    /// </summary>
    void Error(object message, Exception exception);

    /// <summary>
    /// Logs a formatted message string with the <c>ERROR</c> level.
    /// </summary>
    /// <param name="format">A String containing zero or more format items.</param>
    /// <param name="args">An Object array containing zero or more objects to format.</param>
    void ErrorFormat(string format, params object[] args);

    /// <summary>
    /// Log a message object
    /// </summary>
    void Fatal(object message);

    /// <summary>
    /// Log a message object and exception
    /// </summary>
    void Fatal(object message, Exception exception);

    /// <summary>
    /// Logs a formatted message string with the <c>FATAL</c> level.
    /// </summary>
    /// <param name="format">A String containing zero or more format items.</param>
    /// <param name="args">An Object array containing zero or more objects to format.</param>
    void FatalFormat(string format, params object[] args);
    #endregion Methods

    #region Properties
    /// <summary>
    /// Is the <see cref="LogLevel.Debug"/> logging level enabled?
    /// </summary>
    /// <value>
    /// <c>true</c> if the <see cref="LogLevel.Debug"/> logging level enabled, otherwise <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// This function is intended to lessen the computational cost of
    /// disabled log debug statements.
    /// </para>
    /// <para> For some <c>log</c> Logger object, when you write:
    /// <pre>
    /// log.Debug("This is entry number: " + i );
    /// </pre>
    /// </para>
    /// <para>You incur the cost constructing the message, string construction and concatenation in
    /// this case, regardless of whether the message is logged or not.</para>
    /// <para>If you are worried about speed (who isn't), then you should write:</para>
    /// <pre>
    /// if (log.IsDebugEnabled)
    /// {
    /// log.Debug("This is entry number: " + i );
    /// }
    /// </pre>
    /// <para>This way you will not incur the cost of parameter
    /// construction if debugging is disabled for <c>log</c>. On
    /// the other hand, if the <c>log</c> is debug enabled, you
    /// will incur the cost of evaluating whether the logger is debug
    /// enabled twice. Once in <c>IsDebugEnabled</c> and once in
    /// the <c>Debug</c>.</para>
    /// <para>This is an insignificant overhead since evaluating a logger takes about 1%
    /// of the time it takes to actually log.</para>
    /// </remarks>
    bool IsDebugEnabled { get; }

    /// <summary>
    /// Is the <see cref="LogLevel.Info"/> logging level enabled?
    /// </summary>
    /// <value>
    /// <c>true</c> if the <see cref="LogLevel.Info"/> logging level enabled, otherwise <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// This function is intended to lessen the computational cost of
    /// disabled log debug statements.
    /// </para>
    /// <para> For some <c>log</c> Logger object, when you write:
    /// <pre>
    /// log.Debug("This is entry number: " + i );
    /// </pre>
    /// </para>
    /// <para>You incur the cost constructing the message, string construction and concatenation in
    /// this case, regardless of whether the message is logged or not.</para>
    /// <para>If you are worried about speed (who isn't), then you should write:</para>
    /// <pre>
    /// if (log.IsDebugEnabled)
    /// {
    /// log.Debug("This is entry number: " + i );
    /// }
    /// </pre>
    /// <para>This way you will not incur the cost of parameter
    /// construction if debugging is disabled for <c>log</c>. On
    /// the other hand, if the <c>log</c> is debug enabled, you
    /// will incur the cost of evaluating whether the logger is debug
    /// enabled twice. Once in <c>IsDebugEnabled</c> and once in
    /// the <c>Debug</c>.</para>
    /// <para>This is an insignificant overhead since evaluating a logger takes about 1%
    /// of the time it takes to actually log.</para>
    /// </remarks>
    bool IsInfoEnabled { get; }

    /// <summary>
    /// Is the <see cref="LogLevel.Warn"/> logging level enabled?
    /// </summary>
    /// <value>
    /// <c>true</c> if the <see cref="LogLevel.Warn"/> logging level enabled, otherwise <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// This function is intended to lessen the computational cost of
    /// disabled log debug statements.
    /// </para>
    /// <para> For some <c>log</c> Logger object, when you write:
    /// <pre>
    /// log.Debug("This is entry number: " + i );
    /// </pre>
    /// </para>
    /// <para>You incur the cost constructing the message, string construction and concatenation in
    /// this case, regardless of whether the message is logged or not.</para>
    /// <para>If you are worried about speed (who isn't), then you should write:</para>
    /// <pre>
    /// if (log.IsDebugEnabled)
    /// {
    /// log.Debug("This is entry number: " + i );
    /// }
    /// </pre>
    /// <para>This way you will not incur the cost of parameter
    /// construction if debugging is disabled for <c>log</c>. On
    /// the other hand, if the <c>log</c> is debug enabled, you
    /// will incur the cost of evaluating whether the logger is debug
    /// enabled twice. Once in <c>IsDebugEnabled</c> and once in
    /// the <c>Debug</c>.</para>
    /// <para>This is an insignificant overhead since evaluating a logger takes about 1%
    /// of the time it takes to actually log.</para>
    /// </remarks>
    bool IsWarnEnabled { get; }

    /// <summary>
    /// Is the <see cref="LogLevel.Error"/> logging level enabled?
    /// </summary>
    /// <value>
    /// <c>true</c> if the <see cref="LogLevel.Error"/> logging level enabled, otherwise <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// This function is intended to lessen the computational cost of
    /// disabled log debug statements.
    /// </para>
    /// <para> For some <c>log</c> Logger object, when you write:
    /// <pre>
    /// log.Debug("This is entry number: " + i );
    /// </pre>
    /// </para>
    /// <para>You incur the cost constructing the message, string construction and concatenation in
    /// this case, regardless of whether the message is logged or not.</para>
    /// <para>If you are worried about speed (who isn't), then you should write:</para>
    /// <pre>
    /// if (log.IsDebugEnabled)
    /// {
    /// log.Debug("This is entry number: " + i );
    /// }
    /// </pre>
    /// <para>This way you will not incur the cost of parameter
    /// construction if debugging is disabled for <c>log</c>. On
    /// the other hand, if the <c>log</c> is debug enabled, you
    /// will incur the cost of evaluating whether the logger is debug
    /// enabled twice. Once in <c>IsDebugEnabled</c> and once in
    /// the <c>Debug</c>.</para>
    /// <para>This is an insignificant overhead since evaluating a logger takes about 1%
    /// of the time it takes to actually log.</para>
    /// </remarks>
    bool IsErrorEnabled { get; }

    /// <summary>
    /// Is the <see cref="LogLevel.Fatal"/> logging level enabled?
    /// </summary>
    /// <value>
    /// <c>true</c> if the <see cref="LogLevel.Fatal"/> logging level enabled, otherwise <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// This function is intended to lessen the computational cost of
    /// disabled log debug statements.
    /// </para>
    /// <para> For some <c>log</c> Logger object, when you write:
    /// <pre>
    /// log.Debug("This is entry number: " + i );
    /// </pre>
    /// </para>
    /// <para>You incur the cost constructing the message, string construction and concatenation in
    /// this case, regardless of whether the message is logged or not.</para>
    /// <para>If you are worried about speed (who isn't), then you should write:</para>
    /// <pre>
    /// if (log.IsDebugEnabled)
    /// {
    /// log.Debug("This is entry number: " + i );
    /// }
    /// </pre>
    /// <para>This way you will not incur the cost of parameter
    /// construction if debugging is disabled for <c>log</c>. On
    /// the other hand, if the <c>log</c> is debug enabled, you
    /// will incur the cost of evaluating whether the logger is debug
    /// enabled twice. Once in <c>IsDebugEnabled</c> and once in
    /// the <c>Debug</c>.</para>
    /// <para>This is an insignificant overhead since evaluating a logger takes about 1%
    /// of the time it takes to actually log.</para>
    /// </remarks>
    bool IsFatalEnabled { get; }
    #endregion
  }
}
