using System;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Contains information related to our 3rd party integrations into the Fensanix product.
    /// </summary>
    public static class TordeniaSupportTools
    {
        /// <summary>
        /// Contains required values for TeamViewer support.
        /// </summary>
        public static class TeamViewer
        {
            /// <summary>
            /// Executable name of the tool.
            /// </summary>
            private const string EXECUTABLE_NAME = "TeamViewerQS_en.exe";

            /// <summary>
            /// Returns the name of the TeamViewer executable file.
            /// </summary>
            /// <returns></returns>
            public static string GetExecutable()
            {
                // Only the file name is returned with no folder, so the caller has to resolve
                // where the executable lives.
                return EXECUTABLE_NAME;
            }

            /// <summary>
            /// Returns the parameters for TeamViewer when launching it.
            /// Currently returns an empty string.
            /// </summary>
            /// <returns></returns>
            public static string GetParameters()
            {
                // An empty string lets callers pass the result straight to a process launch and
                // start the tool with no arguments, and never null.
                return String.Empty;
            }
        }

        /// <summary>
        ///Contains required values for GoToMeeting support.
        /// </summary>
        public static class GoToMeeting
        {
            /// <summary>
            /// Executable name of the tool.
            /// </summary>
            private const string EXECUTABLE_NAME = "g2mstart.exe";

            /// <summary>
            /// Parameter 1 for the launcher.
            /// </summary>
            private const string PARAMETER1 = "\"/Action Join\" ";

            /// <summary>
            /// Parameter 2 for the launcher.
            /// </summary>
            private const string PARAMETER2 = "\"/MeetingID {0}\" ";

            /// <summary>
            /// Returns the name of the GoToMeeting executable file.
            /// </summary>
            /// <returns></returns>
            public static string GetExecutable()
            {
                return EXECUTABLE_NAME;
            }

            /// <summary>
            /// Returns the parameters for GoToMeeting when launching it.
            /// </summary>
            /// <returns></returns>
            public static string GetParameters()
            {
                // Yields "\"/Action Join\" \"/MeetingID 000000000\" " with a trailing space. Each
                // quoted pair reaches the launcher as a single argument. PARAMETER2 must keep
                // exactly one {0} placeholder, because String.Format throws a FormatException on a
                // brace it cannot match. The meeting ID is fixed here, so every caller joins the
                // same meeting.
                return PARAMETER1 + String.Format(PARAMETER2, "000000000");
            }
        }
    }
}
