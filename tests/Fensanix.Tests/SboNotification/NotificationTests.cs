/*
 * Loads the notification assembly by file and drives its settings reader, queue message, log
 * action and queue listener through reflection and dynamic calls. The static Notification helper
 * loads that assembly once and resolves types by names relative to its root namespace. It also
 * builds settings and messages from XML fragments. Tests that check log output first attach a
 * log4net MemoryAppender and then keep only events whose message starts with "Execute(?)", since
 * other code logs to the same appender. The listener test skips the constructor and sets only the
 * settings field before it invokes the private dispatch method.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using log4net.Appender;
using log4net.Core;
using Xunit;

namespace Fensanix.Tests.SboNotification
{
    /// <summary>
    /// The listener creates its actions by type name, like plug-ins; the test project does not reference
    /// Fensanix.Foundation.SboNotification, so it is loaded by name from the solution's bin folder.
    /// </summary>
    internal static class Notification
    {
        /// <summary>
        /// One name serves both as the file to load and as the simple name the resolve handler
        /// compares against.
        /// </summary>
        private const string AssemblyName = "Fensanix.Foundation.SboNotification";
        /// <summary>
        /// Assembly-qualified with the simple assembly name only, as a logic attribute carries it;
        /// the listener resolves it when dispatching, which succeeds only because Load's
        /// AssemblyResolve handler answers for this name.
        /// </summary>
        public const string LogAction = "Fensanix.Foundation.SboNotification.Actions.NotificationActionLog, " + AssemblyName;
        /// <summary>
        /// A static readonly field, so the assembly is loaded once per application domain, and
        /// every Type lookup below goes through this instance.
        /// </summary>
        public static readonly Assembly Assembly = Load(AssemblyName);

        /// <summary>
        /// Walks up from the test assembly's folder to the first folder holding Fensanix.sln and
        /// loads bin/&lt;name&gt;.dll from there. An assembly loaded with LoadFrom is not found by
        /// later loads by name, so the handler hands it back whenever a request's simple name
        /// equals name and returns null otherwise. Each call adds its own handler.
        /// </summary>
        public static Assembly Load(string name)
        {
            // CodeBase is a file URI; LocalPath turns it into a path, and its directory is where
            // the upward search starts.
            var folder = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(Notification).Assembly.CodeBase).LocalPath));
            // Requires Fensanix.sln in the starting folder or one of its ancestors.
            while (!File.Exists(Path.Combine(folder.FullName, "Fensanix.sln")))
            {
                folder = folder.Parent;
            }
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder.FullName, "bin", name + ".dll"));
            // Only the simple name is compared, so a request carrying version and culture still
            // matches, e.g. "Fensanix.Foundation.SboNotification, Version=..., Culture=neutral".
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new AssemblyName(e.Name).Name == name ? assembly : null;
            return assembly;
        }

        public static Type Type(string name)
        {
            // For example "Config.Settings" becomes
            // "Fensanix.Foundation.SboNotification.Config.Settings". throwOnError is true, so a
            // wrong name fails the test with an exception instead of returning null.
            return Assembly.GetType("Fensanix.Foundation.SboNotification." + name, true);
        }

        public static dynamic ReadSettings(string body)
        {
            // The body goes inside the sboNotificationSettings root element. Because the call goes
            // through MethodInfo.Invoke, any exception from ReadXml arrives wrapped in a
            // TargetInvocationException.
            return Type("Config.Settings").GetMethod("ReadXml").Invoke(null, new object[] { "<?xml version=\"1.0\" ?><sboNotificationSettings>" + body + "</sboNotificationSettings>" });
        }

        public static dynamic Message(string sender, string objectType, string transaction, string keyName, string keyValue)
        {
            // Builds a message with exactly one key column. The values are concatenated without
            // escaping, so they must not contain XML markup characters.
            return Type("Messages.QueueMessage").GetMethod("FromXml").Invoke(null, new object[] {
                "<QueueMessage><SenderType>" + sender + "</SenderType><ObjectType>" + objectType + "</ObjectType><TransactionType>" + transaction +
                "</TransactionType><KeyColumns><KeyColumn><KeyName>" + keyName + "</KeyName><KeyValue>" + keyValue + "</KeyValue></KeyColumn></KeyColumns></QueueMessage>" });
        }

        /// <summary>
        /// BasicConfigurator.Configure adds the appender to the root logger, so it records events
        /// from every logger from then on but none logged before the call. Each call adds another
        /// appender, so each test reads only the events logged after its own call.
        /// </summary>
        public static MemoryAppender AttachMemoryAppender()
        {
            LogProvider.GetLogger(typeof(Notification));
            MemoryAppender appender = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(appender);
            return appender;
        }
    }

    public class NotificationTests
    {
        [Fact]
        public void Settings_ReadXml_ReadsServiceActionsAndParametersMatchedIgnoringCase()
        {
            // The second action's logic "x" names no loadable type, yet reading succeeds, so the
            // logic type is not resolved while the settings are read.
            dynamic settings = Notification.ReadSettings(
                "<service nameSuffix=\"B\" />" +
                "<action senderType=\"SboToTordenia\" objectType=\"17\" transactionType=\"A\" logic=\"" + Notification.LogAction + "\">" +
                "<parameter name=\"Printer\" value=\"P1\" /><parameter name=\"printer\" value=\"P2\" /></action>" +
                "<action senderType=\"*\" objectType=\"*\" transactionType=\"*\" logic=\"x\" />");

            Assert.Equal("B", (string)settings.Service.NameSuffix);
            Assert.Equal(2, (int)settings.Actions.Length);
            Assert.Equal("17", (string)settings.Actions[0].ObjectType);
            // Parameter names match ignoring case, and of the two "printer" entries the first, P1,
            // is returned.
            Assert.Equal("P1", (string)settings.Actions[0].GetParameterValue("PRINTER"));
            // An unknown parameter name gives null rather than an exception.
            Assert.Null((string)settings.Actions[0].GetParameterValue("Copies"));
            // An action with no parameter elements also answers null.
            Assert.Null((string)settings.Actions[1].GetParameterValue("Printer"));
        }

        [Fact]
        public void QueueMessage_FromXmlReadsTheKeyColumnsAndToXmlWritesThem()
        {
            // Gives SenderType "SboToTordenia", ObjectType "17", TransactionType "A" and one key
            // DocEntry = 15.
            dynamic msg = Notification.Message("SboToTordenia", "17", "A", "DocEntry", "15");

            Assert.Equal("SboToTordenia", (string)msg.SenderType);
            Assert.Equal("A", (string)msg.TransactionType);
            Assert.Equal("DocEntry", (string)msg.KeyColumns[0].KeyName);
            Assert.Equal("15", (string)msg.KeyColumns[0].KeyValue);
            // Spaces and line breaks are stripped before the match so ToXml's indentation does not
            // matter; this works only because none of the values contain spaces.
            Assert.Contains("<KeyColumn><KeyName>DocEntry</KeyName><KeyValue>15</KeyValue></KeyColumn>", ((string)msg.ToXml()).Replace(" ", "").Replace("\r", "").Replace("\n", ""));
        }

        [Fact]
        public void ActionLog_LogsSenderObjectTransactionKeysAndParameters()
        {
            MemoryAppender appender = Notification.AttachMemoryAppender();
            // The second action has no attributes and no parameters, so its log line shows an
            // empty parameter list.
            dynamic settings = Notification.ReadSettings("<action logic=\"" + Notification.LogAction + "\"><parameter name=\"Printer\" value=\"P1\" /></action><action />");
            dynamic log = Activator.CreateInstance(Notification.Type("Actions.NotificationActionLog"));
            dynamic msg = Notification.Message("SboToTordenia", "17", "A", "DocEntry", "15");

            // The third argument is passed as the connection; the log action's output below does
            // not include it.
            log.Execute(settings.Actions[0], msg, "conn");
            // With KeyColumns set to null the log action still logs, writing an empty key list:
            // "KeyColumns(  )".
            msg.KeyColumns = null;
            log.Execute(settings.Actions[1], msg, "conn");

            // Other log events pass through the same root appender, so only lines starting with
            // "Execute(?)" are compared, in the order they were logged.
            string[] lines = appender.GetEvents().Select(e => e.RenderedMessage).Where(m => m.StartsWith("Execute(?)")).ToArray();
            Assert.Equal(new[] {
                "Execute(?) with senderType SboToTordenia, objectType 17, transactionType A, KeyColumns( DocEntry='15' ), Parameters( Printer='P1' )",
                "Execute(?) with senderType SboToTordenia, objectType 17, transactionType A, KeyColumns(  ), Parameters(  )" }, lines);
        }

        [Fact]
        public void Listener_RunsEveryMatchingActionInOrder_WildcardsMatchAnyValue_AFailingActionDoesNotStopTheRest()
        {
            MemoryAppender appender = Notification.AttachMemoryAppender();
            // Against sender SboToTordenia, object 17 and transaction A, rows 1 (transaction "*")
            // and 4 (all "*") match and log. Row 2 fails on object 22. Row 3 matches, but its
            // logic type cannot be loaded.
            dynamic settings = Notification.ReadSettings(
                "<action senderType=\"SboToTordenia\" objectType=\"17\" transactionType=\"*\" logic=\"" + Notification.LogAction + "\"><parameter name=\"n\" value=\"1\" /></action>" +
                "<action senderType=\"SboToTordenia\" objectType=\"22\" transactionType=\"A\" logic=\"" + Notification.LogAction + "\"><parameter name=\"n\" value=\"2\" /></action>" +
                "<action senderType=\"*\" objectType=\"*\" transactionType=\"A\" logic=\"No.Such.Action, NoSuchAssembly\" />" +
                "<action senderType=\"*\" objectType=\"*\" transactionType=\"*\" logic=\"" + Notification.LogAction + "\"><parameter name=\"n\" value=\"3\" /></action>");
            Type listenerType = Notification.Type("QueueListener");
            // The constructor reads the connection string and signs in to the company: the dispatch is
            // taken on its own, on a listener holding only its settings.
            object listener = FormatterServices.GetUninitializedObject(listenerType);
            // The dispatch reads only m_settings, so this is the only state the uninitialized
            // listener needs.
            listenerType.GetField("m_settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, (object)settings);
            object msg = Notification.Message("SboToTordenia", "17", "A", "DocEntry", "15");

            // Selecting by the message's runtime type picks the private Execute overload that
            // takes a single queue message.
            listenerType.GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { msg.GetType() }, null).Invoke(listener, new[] { msg });

            LoggingEvent[] events = appender.GetEvents();
            // Parameters n='1' then n='3' shows the matching actions ran in settings order. The
            // failing third action, which sits between them, did not stop the fourth.
            Assert.Equal(new[] { "Parameters( n='1' )", "Parameters( n='3' )" },
                events.Where(e => e.RenderedMessage.StartsWith("Execute(?)")).Select(e => e.RenderedMessage.Substring(e.RenderedMessage.IndexOf("Parameters"))).ToArray());
            // The unloadable action leaves an error event naming its logic string exactly.
            Assert.Contains(events, e => e.Level == Level.Error && e.RenderedMessage == "Failed to execute NotificationAction 'No.Such.Action, NoSuchAssembly'");
        }

        [Fact]
        public void Listener_WithoutActions_FailsAtConstructionWithAppConfigKeyNotFound()
        {
            dynamic settings = Notification.ReadSettings("<service nameSuffix=\"B\" />");

            // Because the constructor is reached through Activator, its exception comes back
            // wrapped in a TargetInvocationException.
            var ex = Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(Notification.Type("QueueListener"), (object)settings, false));

            // The inner exception must be a FensanixException, and its error code identifies the
            // failure.
            Assert.Equal(FensanixErrorCodes.AppConfigKeyNotFound, Assert.IsType<FensanixException>(ex.InnerException).Error.ErrorCode);
        }
    }
}
