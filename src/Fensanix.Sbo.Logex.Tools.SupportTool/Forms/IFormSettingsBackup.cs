/*
 * Form contract: get settings as a ChildForm, perform settings from one, reset top-left position.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public interface IFormSettingsBackup
    {
        ChildForm GetSettings();
        bool PerformSettings(ChildForm child);
        void ResetTopLeftPosition();
    }
}
