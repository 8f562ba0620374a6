/*
 * Drives DeviceControllerBase against a recording container and a test screen that logs each
 * initialization step. The tests check how screens are instantiated, filled with parameters,
 * initialized, shown, updated and cleared. The container hands out TestScreen objects and records
 * what it is asked to show. The controller turns calls on a screen's reply interface into Messages
 * that TestController collects. Persistent screens, failed shows and session start are covered as
 * well.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen;
using Xunit;

namespace Fensanix.Tests.SlimScreen
{
    /// <summary>
    /// Base interface whose property must still be set when a screen is requested through the
    /// derived ITestScreen. The tests assert this for both show and update.
    /// </summary>
    public interface ITestScreenBase
    {
        [ScreenInitialization]
        string CallingWorkflow { set; }
    }

    [Screen]
    public interface ITestScreen : ITestScreenBase
    {
        [ScreenInitialization]
        string TitleKey { get; set; }

        /// <summary>
        /// The controller supplies an implementation of ITestScreenReply through this setter, and
        /// calls on it come back to the controller as messages.
        /// </summary>
        [ScreenReplyInterface]
        ITestScreenReply ReplyChannel { set; }
    }

    public interface ITestScreenReply
    {
        /// <summary>
        /// Takes two arguments of different types, so the test can check that both values travel in
        /// order inside the message.
        /// </summary>
        void ValueEntered(string value, int count);
    }

    public class TestScreen : ITestScreen, IScreenInitialize
    {
        /// <summary>
        /// Log of property setters and initialization callbacks in the order the controller calls
        /// them. The tests check its first and last entries.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        public string Workflow;
        public ITestScreenReply Reply;
        private string m_titleKey;

        public string CallingWorkflow { set { Workflow = value; Calls.Add("CallingWorkflow"); } }
        public string TitleKey { get { return m_titleKey; } set { m_titleKey = value; Calls.Add("TitleKey"); } }
        public ITestScreenReply ReplyChannel { set { Reply = value; } }

        /// <summary>
        /// Records the reason and the screen id. For a persistent update, which has no screen id,
        /// the entry ends in an empty id, as in Begin:Update:.
        /// </summary>
        public void ScreenInitBegin(ScreenInitializeReason reason, string workflowId = null, string screenId = null) { Calls.Add("Begin:" + reason + ":" + screenId); }
        public void ScreenInitEnd(ScreenInitializeReason reason) { Calls.Add("End:" + reason); }
        public void ScreenShown() { Calls.Add("Shown"); }
    }

    /// <summary>Records what the controller asks of its container.</summary>
    public class RecordingContainer : IScreenContainer
    {
        public readonly List<object> Shown = new List<object>();
        /// <summary>
        /// When set, InstantiateScreen returns null, which makes the controller's show fail.
        /// </summary>
        public bool ReturnNull;
        /// <summary>
        /// Counts the calls from the controller to clear persistent screens.
        /// </summary>
        public int Cleared;

        public void LoadScreenAssembly(string assemblyFileName) { }
        public void ClearPersistentScreens() { Cleared++; }
        /// <summary>
        /// Ignores the culture and creates a new TestScreen on every call, so a reused instance can
        /// only come from the controller.
        /// </summary>
        public object InstantiateScreen(Type screenInterfaceType, CultureInfo screenCultureInfo) { return ReturnNull ? null : new TestScreen(); }
        public void ShowScreen(object initializedScreen, bool isPersistent) { Shown.Add(initializedScreen); }
        public void ShowHeaderInfoScreen(object initializedScreen, bool isPersistent) { Shown.Add(initializedScreen); }
        public void ShowSubInfoScreen(object initializedScreen, bool isPersistent) { Shown.Add(initializedScreen); }
    }

    public class TestController : DeviceControllerBase
    {
        public readonly List<Message> Messages = new List<Message>();

        /// <summary>
        /// The container may be null. TryBeginSession then fails until one is assigned.
        /// </summary>
        public TestController(IScreenContainer container) : base("RFScanner", "RFScanner-1", container) { }

        public override string LicenseServerAddress { get { return "localhost"; } }

        /// <summary>
        /// Collects every message a screen's reply raises instead of sending it anywhere.
        /// </summary>
        public override void ProcessMessage(Message message) { Messages.Add(message); }
    }

    [Collection("SlimScreen")]
    public class DeviceControllerTests
    {
        private static ReadOnlyCollection<Parameter> Params(params Parameter[] parameters)
        {
            return new List<Parameter>(parameters).AsReadOnly();
        }

        [Fact]
        public void ShownScreenGetsItsParametersAndItsRepliesReachTheController()
        {
            var container = new RecordingContainer();
            var controller = new TestController(container);

            // Both parameters are matched to screen properties by name: TitleKey on ITestScreen
            // and CallingWorkflow on the base interface.
            controller.ShowScreen(typeof(ITestScreen), null, false,
                Params(new Parameter("TitleKey", "MSG_TITLE"), new Parameter("CallingWorkflow", "WF1")), "WF1", "S1");

            var screen = (TestScreen)container.Shown.Single();
            Assert.Equal("MSG_TITLE", screen.TitleKey);
            // Properties of an extended interface are set as well.
            Assert.Equal("WF1", screen.Workflow);
            // The sequence starts with Begin for a new show of screen S1 and runs the property
            // setters. It then ends with End and Shown, in that order.
            Assert.Equal("Begin:ShowNew:S1", screen.Calls.First());
            Assert.Equal(new[] { "End:ShowNew", "Shown" }, screen.Calls.Skip(screen.Calls.Count - 2));

            // Calling the reply proxy that the controller assigned produces exactly one message,
            // which is handed to ProcessMessage.
            screen.Reply.ValueEntered("abc", 3);

            var message = controller.Messages.Single();
            Assert.Contains("ValueEntered", message.Name);
            Assert.Equal(new object[] { "abc", 3 }, message.Parameters.Select(p => p.Value));
            // The controller can read back a property of the screen it currently shows.
            Assert.Equal("MSG_TITLE", controller.GetScreenValue("TitleKey"));
        }

        [Fact]
        public void UpdateScreenSetsAPropertyOfAnExtendedInterface()
        {
            var container = new RecordingContainer();
            var controller = new TestController(container);
            controller.ShowScreen(typeof(ITestScreen), null, false, Params(new Parameter("CallingWorkflow", "WF1")), "WF1", "S1");

            // Update sets only the named parameter on the screen already shown, and no second
            // screen reaches the container.
            controller.UpdateScreen(Params(new Parameter("CallingWorkflow", "WF2")));

            Assert.Equal("WF2", ((TestScreen)container.Shown.Single()).Workflow);
        }

        [Fact]
        public void PersistentScreenIsUpdatedInPlaceUntilCleared()
        {
            var container = new RecordingContainer();
            var controller = new TestController(container);

            // The first call creates and shows the persistent screen. The second finds it and
            // updates it in place, so the container is handed the same object twice.
            controller.ShowUpdatePersistentScreen(typeof(ITestScreen), null, Params(new Parameter("TitleKey", "A")));
            controller.ShowUpdatePersistentScreen(typeof(ITestScreen), null, Params(new Parameter("TitleKey", "B")));

            var first = (TestScreen)container.Shown[0];
            Assert.Same(first, container.Shown[1]);
            Assert.Equal("B", first.TitleKey);
            // The update pass is logged with reason Update and an empty screen id.
            Assert.Contains("Begin:Update:", first.Calls);
            Assert.Equal("B", controller.GetPersistentScreenValue(typeof(ITestScreen), "TitleKey"));

            // Clearing is forwarded to the container once and forgets the stored screen, so the
            // next call creates a new instance.
            controller.ClearPersistentScreens();
            controller.ShowUpdatePersistentScreen(typeof(ITestScreen), null, Params(new Parameter("TitleKey", "C")));

            Assert.Equal(1, container.Cleared);
            Assert.NotSame(first, container.Shown[2]);
            // A fresh controller has no persistent screen of this type, so updating without
            // showing first throws.
            Assert.Throws<FensanixException>(() => new TestController(container).UpdatePersistentScreen(typeof(ITestScreen), Params()));
        }

        [Fact]
        public void FailedShowIsRethrownOrReportedToListeners()
        {
            var container = new RecordingContainer { ReturnNull = true };
            var controller = new TestController(container);

            // With no listener on ExceptionInDeviceController, the failure caused by the null
            // screen propagates to the caller.
            Assert.ThrowsAny<Exception>(() => controller.ShowScreen(typeof(ITestScreen), null, false, Params()));

            FensanixException reported = null;
            // Once a handler is attached, the same failure is reported through it with error code
            // FailedToShowScreen instead of being thrown, and nothing is shown.
            controller.ExceptionInDeviceController += (s, e) => reported = e.Exception;
            controller.ShowScreen(typeof(ITestScreen), null, false, Params());

            Assert.Equal(Fensanix.Foundation.SlimScreen.FensanixErrorCodes.FailedToShowScreen, reported.Error.ErrorCode);
            Assert.Empty(container.Shown);
        }

        [Fact]
        public void SessionCannotBeginWithoutAContainerButProgressIsReported()
        {
            var controller = new TestController(null);
            var progress = new List<int>();
            controller.BeginSessionProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);

            // Without a container the session cannot begin, yet progress is still reported once,
            // at 100 percent.
            Assert.False(controller.TryBeginSession());
            Assert.Equal(new[] { 100 }, progress);

            // Assigning a container afterwards is enough for the next attempt to succeed.
            controller.ScreenContainer = new RecordingContainer();
            Assert.True(controller.TryBeginSession());
        }
    }
}
