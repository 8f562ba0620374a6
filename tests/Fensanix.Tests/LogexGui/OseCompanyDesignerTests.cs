/*
 * Builds the company designer around a fresh company object and a container stub that counts
 * DataChanged calls. Child controls are found by name anywhere in the control tree and driven as a
 * user would drive them. The first test checks that each edit lands in the matching company
 * property and that every change reaches the container. The second checks how the SSCC start box
 * filters its input and when the OK button is enabled.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Gui.Designers;
using Xunit;

namespace Fensanix.Tests.LogexGui
{
    /// <summary>
    /// The company designer of the organizational structure: the user's edits go back into the
    /// company object and mark the container changed; the SSCC range boxes take digits only.
    /// </summary>
    public class OseCompanyDesignerTests
    {
        /// <summary>
        /// Stands in for the designer's host. It counts each DataChanged call so the test can
        /// compare the count with the number of edits, and it supplies no localizer.
        /// </summary>
        private class Container : IOseContainer
        {
            public int Changes;
            public void DataChanged() { Changes++; }
            public Localizer ScreenLocalizer { get { return null; } }
        }

        /// <summary>
        /// Searches all descendants for the name. Single throws when none or several controls
        /// match, and the assertion fails when the match isn't a T.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return Assert.IsAssignableFrom<T>(parent.Controls.Find(name, true).Single());
        }

        private static OseCompanyDesigner Open(TordeniaOseCompany company, Container container)
        {
            // The company object is assigned before Initialize is called with the container.
            var designer = new OseCompanyDesigner { OseBaseObject = company };
            designer.Initialize(container);
            return designer;
        }

        [Fact]
        public void EditsAreWrittenBackToTheCompanyAndReportedToTheContainer()
        {
            var company = new TordeniaOseCompany();
            var container = new Container();
            using (var designer = Open(company, container))
            {
                // A click, as the user's: Mono raises CheckStateChanged for clicks, not for Checked set in code.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Find<CheckBox>(designer, "m_chbAllowOverPicking"), new object[] { System.EventArgs.Empty });
                Find<TextBox>(designer, "m_txtReportPath").Text = @"C:\Reports";
                var copies = Find<TextBox>(designer, "m_neNumberOfCopiesShippingLabel");
                copies.Text = "2";
                Assert.Equal(2, company.NumberOfCopiesShippingLabel);
                // The copies box is cleared after its check, so the final assertions test how
                // empty text is stored.
                copies.Text = "";
                var logo = Find<TextBox>(designer, "m_txtCompanyLogoLocation");
                logo.Text = "other.png";
                Assert.Equal("other.png", company.CompanyLogoLocation);
                logo.Text = "";

                Assert.True(company.AllowOverPicking);
                Assert.Equal(@"C:\Reports", company.ReportPath);
                // An empty number of copies is stored as 0, an empty logo location as null.
                Assert.Equal(0, company.NumberOfCopiesShippingLabel);
                Assert.Null(company.CompanyLogoLocation);
                // There are six edits: the click, the report path, two copy counts and two logo
                // texts. Each is reported once.
                Assert.Equal(6, container.Changes);
            }
        }

        [Fact]
        public void SsccRangeTakesUpToSeventeenDigitsAndKeepsTheLastAcceptedText()
        {
            using (var designer = Open(new TordeniaOseCompany(), new Container()))
            {
                var start = Find<TextBox>(designer, "m_neStartRangeSSCC");
                var ok = Find<Button>(designer, "m_btnOKSSCC");
                // The OK button starts disabled while the start box is empty.
                Assert.False(ok.Enabled);

                start.Text = "12345";
                Assert.Equal("12345", start.Text);
                Assert.True(ok.Enabled);

                // Rejected text is undone to the last accepted value rather than cleared. Both a
                // letter and eighteen digits fall back to "12345".
                start.Text = "1234a";
                Assert.Equal("12345", start.Text);
                start.Text = new string('9', 18);
                Assert.Equal("12345", start.Text);
                // Seventeen digits is the longest length the box accepts.
                start.Text = new string('9', 17);
                Assert.Equal(new string('9', 17), start.Text);
            }
        }
    }
}
