// Stand-in for the coclass WshShell and the interface IWshShortcut of the Windows Script Host
// object model (COM type library IWshRuntimeLibrary), of which the setup tool uses only shortcut
// creation. The Windows shell link format is not available here, so Save writes the shortcut as a
// small text file at the given path: one "Key=Value" line each for the target, the working
// directory, the description and the icon.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string Description { get; set; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Returns a shortcut object for the given path; nothing is written until Save.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            public WshShortcut(string fullName)
            {
                this.FullName = fullName;
            }

            public string FullName { get; private set; }
            public string Description { get; set; }
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                var text = new StringBuilder();
                text.AppendLine("[Shortcut]");
                text.AppendLine("TargetPath=" + this.TargetPath);
                text.AppendLine("WorkingDirectory=" + this.WorkingDirectory);
                text.AppendLine("Description=" + this.Description);
                text.AppendLine("IconLocation=" + this.IconLocation);
                File.WriteAllText(this.FullName, text.ToString());
            }
        }
    }
}
