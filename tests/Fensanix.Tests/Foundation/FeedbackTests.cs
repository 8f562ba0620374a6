/*
 * Checks how feedback entries added to a module in a named store come out of the XML export, and
 * that clearing the store leaves the export with no modules. A module is looked up by its id
 * within the store. Entries are then read back from the export as key, value and type.
 */
using System.Xml.Linq;
using System.Linq;
using Fensanix.Foundation.Feedback.Model;
using Xunit;

namespace Fensanix.Tests.FoundationCore
{
    public class FeedbackTests
    {
        [Fact]
        public void FeedbackXml_OverwriteReplacesTheKeyAppendKeepsItAndClearEmptiesTheModules()
        {
            const string db = "FeedbackTestsDb";
            FeedbackModule module = Controller.AddFeedbackModule("WMS_GENERAL", "WMS General Data", db);
            module.AddEntry(new ModuleEntry("Bits", 32, Operation.Overwrite));
            // A second Overwrite on the same key replaces the first value, so only 64 reaches the
            // export.
            module.AddEntry(new ModuleEntry("Bits", 64, Operation.Overwrite));
            module.AddEntry(new ModuleEntry("Docs", 2.5, Operation.Append));
            // Append keeps both Docs entries in the order added, and each Type attribute follows
            // the value's type: 2.5 gives Double and "x" gives String.
            module.AddEntry(new ModuleEntry("Docs", "x", Operation.Append));
            // The same id in the same store gives back the module already registered, not a new
            // one.
            Assert.Same(module, Controller.AddFeedbackModule("WMS_GENERAL", "other", db));

            XElement xml = XElement.Parse(Controller.GetXmlFromCurrentFeedbackData("12", db));
            var entries = xml.Element("Modules").Element("Module").Elements("Entry")
                             .Select(e => (string)e.Attribute("Key") + "=" + e.Value + ":" + (string)e.Attribute("Type")).ToArray();

            Assert.Equal("12", (string)xml.Element("LastStartupDurationSecs"));
            Assert.Equal(new[] { "Bits=64:Integer", "Docs=2.5:Double", "Docs=x:String" }, entries);

            Controller.ClearModules(db);
            // After clearing, the export still has a Modules element, but it holds no child
            // elements.
            Assert.Empty(XElement.Parse(Controller.GetXmlFromCurrentFeedbackData("1", db)).Element("Modules").Elements());
        }
    }
}
