/*
 * Checks how screen customizations stored in the client's start-up values are applied. A Session
 * skips a screen that is hidden for the logged-in user. The WinGui customization provider, loaded
 * by reflection, resolves default buttons and control visibility from user, group and general
 * entries. Each test starts from an empty customization list, with user 7 logged in as the only
 * member of group 3. The provider methods read and write that same shared list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.Workflows;
using Xunit;

namespace Fensanix.Tests.SlimScreen
{
    /// <summary>A workflow that only keeps the messages posted to it.</summary>
    public class RecordingWorkflow : WorkflowInstanceBase
    {
        /// <summary>
        /// Names of the messages posted to the flow, in posting order. The tests compare against it
        /// to see what the session sent instead of showing a screen.
        /// </summary>
        public readonly List<string> Posted = new List<string>();

        /// <summary>
        /// No real flow is attached, and every lifecycle override below does nothing, so only
        /// message posting has an effect.
        /// </summary>
        public RecordingWorkflow() : base(null, null) { }

        public override void Start() { }
        public override void StartAndWait() { }
        public override void Stop() { }
        protected override void DoPostMessageToFlow(Message message) { Posted.Add(message.Name); }
        protected override void DoResetMessages() { }
    }

    /// <summary>
    /// The customizations live in the client's start-up values, which are shared, so these tests
    /// start from an empty list. All SlimScreen tests run one after the other: the reply proxies of
    /// one assembly must not be compiled from two threads at once.
    /// </summary>
    [Collection("SlimScreen")]
    public class CustomizationTests : IDisposable
    {
        /// <summary>
        /// The tests rely on this being the client-wide object that Session and the provider also
        /// read, which is why the constructor and Dispose reset it.
        /// </summary>
        private readonly StartUpValues m_values = StartUpValues.GetStartUpValuesForClient();

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test: an
        /// empty list, user 7 logged in, and group 3 holding only user 7, which is the group the
        /// group-level entries below use.
        /// </summary>
        public CustomizationTests()
        {
            m_values.Customizations = new List<Customization>();
            m_values.LoggedInUserId = 7;
            m_values.GroupUserAssociation = new TordeniaDictionary<int, List<int>> { { 3, new List<int> { 7 } } };
        }

        public void Dispose()
        {
            // Runs after each test. Clearing the list keeps customizations from reaching other
            // tests that read the same start-up values.
            m_values.Customizations = null;
        }

        private static ReadOnlyCollection<Parameter> Params(params Parameter[] parameters)
        {
            // Wraps the parameters in the read-only collection the show methods take. With no
            // arguments it yields an empty collection.
            return new List<Parameter>(parameters).AsReadOnly();
        }

        [Fact]
        public void ScreenHiddenForTheUserIsSkippedUnlessItShowsAnError()
        {
            // Static flag. With it set, the test expects the entry stored under screen id PS1 to
            // govern the call made for S1.
            WorkflowInstanceBase.IsPocket = true;
            var hidden = new Customization { WorkflowId = "WF", ScreenId = "PS1" };
            // The single item targets user 7, the logged-in user, with Visible false.
            hidden.CustomizationItems.Add(new CustomizationItem { Visible = false, UserId = 7 });
            m_values.Customizations.Add(hidden);
            var container = new RecordingContainer();
            var workflow = new RecordingWorkflow();
            var session = new Session("1", "RFScanner", "RFScanner-1", new TestController(container), null, workflow);

            // For the hidden screen nothing reaches the container. The session instead posts a
            // message named by a single space to the workflow.
            session.ShowCustomizedScreen(typeof(ITestScreen), null, Params(), "WF", "S1");
            Assert.Empty(container.Shown);
            Assert.Equal(new[] { " " }, workflow.Posted);

            // The IsError parameter overrides the hiding, and screen S2 has no customization, so
            // each of these two calls shows a screen.
            session.ShowCustomizedScreen(typeof(ITestScreen), null, Params(new Parameter("IsError", true)), "WF", "S1");
            session.ShowCustomizedScreen(typeof(ITestScreen), null, Params(), "WF", "S2");
            Assert.Equal(2, container.Shown.Count);
        }

        /// <summary>
        /// Resolved through ScreenAssemblies, whose static constructor installs the resolver that
        /// finds the WinGui assembly in the solution's bin folder.
        /// </summary>
        private static readonly Type s_providerType = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.WinGui", "Fensanix.Foundation.SlimScreen.WinGui.Providers.CustomizationProvider");

        private static object CallStatic(string method, params object[] args)
        {
            // Invokes a public static provider method by name with a null target. The arguments
            // array is passed as is, so out parameters are written back into it.
            return s_providerType.GetMethod(method).Invoke(null, args);
        }

        /// <summary>The default button and its timeout for the current user, or null.</summary>
        private static Tuple<string, int> DefaultButtonWithTime()
        {
            // Slots 2 and 3 receive the out values, the button name and the timeout, which
            // reflection writes into the array after the call. Null is returned when the method
            // reports false.
            var args = new object[] { "WF", "S1", null, 0 };
            return (bool)CallStatic("TryGetDefaultButtonWithNonZeroTime", args) ? Tuple.Create((string)args[2], (int)args[3]) : null;
        }

        [Fact]
        public void UserCustomizationPrevailsOverGroupAndGeneral()
        {
            dynamic provider = Activator.CreateInstance(s_providerType);

            // A general entry with timeout 5 and a group 3 entry with timeout 0 are added. The
            // group entry wins, so the default button is btnGroup. Because its timeout is zero, no
            // button with a non-zero time is found, even though the general entry has 5.
            provider.ChangeDefaultButton("WF", "S1", "btnAll", null, null, true, 5);
            provider.ChangeDefaultButton("WF", "S1", "btnGroup", 3, null, true, 0);
            Assert.Equal("btnGroup", CallStatic("GetDefaultButtonWithTimeZero", "WF", "S1"));
            Assert.Null(DefaultButtonWithTime());

            // A user 7 entry beats the group entry, so the result becomes btnMine with timeout 4.
            provider.ChangeDefaultButton("WF", "S1", "btnMine", null, 7, true, 4);
            Assert.Equal(Tuple.Create("btnMine", 4), DefaultButtonWithTime());

            // Resetting the user's default button leaves none, not the group's.
            provider.ChangeDefaultButton("WF", "S1", "btnMine", null, 7, false, 0);
            Assert.Null(DefaultButtonWithTime());
            Assert.Null(CallStatic("GetDefaultButtonWithTimeZero", "WF", "S1"));
        }

        [Fact]
        public void HidingAControlIsKeptPerUserAndCanBeUndone()
        {
            dynamic provider = Activator.CreateInstance(s_providerType);

            // Hides btnStop for user 7 only. User 8 still sees it, and the single customization
            // created for the screen is marked Inserted.
            provider.ChangeVisibility("WF", "S1", "btnStop", null, 7, false);

            Assert.False(provider.GetVisibility("WF", "S1", "btnStop", null, 7));
            Assert.True(provider.GetVisibility("WF", "S1", "btnStop", null, 8));
            Assert.Equal(CustomizationState.Inserted, m_values.Customizations.Single().State);

            // Showing it again updates the existing item rather than adding a second one, so the
            // customization still holds exactly one item.
            provider.ChangeVisibility("WF", "S1", "btnStop", null, 7, true);
            Assert.True(provider.GetVisibility("WF", "S1", "btnStop", null, 7));
            Assert.Single(m_values.Customizations.Single().CustomizationItems);
        }
    }
}
