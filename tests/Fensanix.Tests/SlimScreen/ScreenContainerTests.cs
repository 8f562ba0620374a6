/*
 * Shows a small test screen through the real WinGui container and checks localization and error
 * display. LabelScreen implements ILabelScreen and carries a localizable title whose preset text
 * is a question mark, so the tests can tell whether translation happened. With TestResourceStore
 * the title becomes German, and without a resource store it stays unchanged. When no loaded
 * assembly implements the requested interface, the container shows a text box naming it instead.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen;
using Xunit;

namespace Fensanix.Tests.SlimScreen
{
    [Screen]
    public interface ILabelScreen
    {
        [ScreenInitialization]
        string Information { set; }
    }

    public class KeyedLabel : Label, ILocalizable
    {
        /// <summary>
        /// The key the localizer uses to look up this label's texts.
        /// </summary>
        public string LocalizationKey { get; set; }
    }

    /// <summary>A screen with one localizable title and one text set by the workflow.</summary>
    public class LabelScreen : UserControl, ILabelScreen, ILocalizableScreen
    {
        /// <summary>
        /// Starts as ?, which remains only when no translation is applied.
        /// </summary>
        public readonly KeyedLabel Title = new KeyedLabel { LocalizationKey = "LBL_TITLE", Text = "?" };
        public readonly Label InformationLabel = new Label();

        public LabelScreen()
        {
            Controls.Add(Title);
            Controls.Add(InformationLabel);
        }

        public string Information { set { InformationLabel.Text = value; } }

        /// <summary>
        /// Assigned by the container, and the first test checks that it is set.
        /// </summary>
        public Localizer ScreenLocalizer { get; set; }
    }

    [Collection("SlimScreen")]
    public class ScreenContainerTests
    {
        [Fact]
        public void ScreenIsLocalizedInItsCultureAndShownInTheContainer()
        {
            var controller = new TestController(null);
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), controller))
            {
                // Creating the container registers it with the controller, which had none.
                Assert.Same(container, controller.ScreenContainer);
                // Loads the test assembly itself, so the container can find LabelScreen as the
                // implementation of ILabelScreen.
                controller.LoadScreenAssembly(typeof(LabelScreen).Assembly.FullName);

                // German is requested, and culture key 9 in TestResourceStore gives Titel.
                // Information is set straight from the parameter.
                controller.ShowScreen(typeof(ILabelScreen), CultureInfo.GetCultureInfo("de-DE"), false,
                    new List<Parameter> { new Parameter("Information", "Palette 1") }.AsReadOnly());

                var screen = ScreenAssemblies.Find<LabelScreen>(container);
                Assert.NotNull(screen);
                Assert.NotNull(screen.ScreenLocalizer);
                Assert.Equal("Titel", screen.Title.Text);
                Assert.Equal("Palette 1", screen.InformationLabel.Text);
            }
        }

        [Fact]
        public void ScreenIsShownUntranslatedInAContainerWithoutResourceStore()
        {
            var controller = new TestController(null);
            using (Form container = ScreenAssemblies.CreateContainer(null, controller))
            {
                controller.LoadScreenAssembly(typeof(LabelScreen).Assembly.FullName);

                controller.ShowScreen(typeof(ILabelScreen), CultureInfo.GetCultureInfo("de-DE"), false,
                    new List<Parameter> { new Parameter("Information", "Palette 2") }.AsReadOnly());

                var screen = ScreenAssemblies.Find<LabelScreen>(container);
                Assert.NotNull(screen);
                // With a null resource store the title keeps its preset text, but parameters still
                // reach the screen.
                Assert.Equal("?", screen.Title.Text);
                Assert.Equal("Palette 2", screen.InformationLabel.Text);
            }
        }

        [Fact]
        public void UnknownScreenIsReportedInPlaceOfTheScreen()
        {
            var controller = new TestController(null);
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), controller))
            {
                // No screen assembly is loaded, so no screen implements the interface.
                controller.ShowScreen(typeof(ILabelScreen), null, false, new List<Parameter>().AsReadOnly());

                Assert.Null(ScreenAssemblies.Find<LabelScreen>(container));
                // The error takes the form of a text box somewhere in the container, whose text
                // includes the interface's full name.
                Control error = ScreenAssemblies.Find<TextBox>(container);
                Assert.Contains(typeof(ILabelScreen).FullName, error.Text);
            }
        }
    }
}
