using System.Collections.Generic;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    /// <summary>
    /// The main window's logic, shared with the tree node types, forms and providers through the
    /// single instance Me.
    /// </summary>
    public partial class MainFormProvider
    {
        public static MainFormProvider Me { get; } = new MainFormProvider();

        private static XmlWmsVersions s_versions;

        /// <summary>
        /// The B1 company databases of the server, as the tree lists them.
        /// </summary>
        public static List<string> SboDbs { get; } = new List<string>();

        /// <summary>
        /// The B1 company databases that hold the warehouse add-on's tables.
        /// </summary>
        public static List<string> SboAndWmsDbs { get; } = new List<string>();

        /// <summary>
        /// Names of all queries, standard and custom.
        /// </summary>
        public static List<string> QueryTitles { get; } = new List<string>();

        /// <summary>
        /// The released versions with their database and branch version numbers, oldest first,
        /// read once from the file beside the program; empty without it.
        /// </summary>
        public static XmlWmsVersions Versions
        {
            get
            {
                if (s_versions == null)
                    s_versions = new XMLStorage<XmlWmsVersions>(false).Load() ?? new XmlWmsVersions();
                return s_versions;
            }
        }

        /// <summary>
        /// The row limit of a query; 0 when the text is no number.
        /// </summary>
        public static int GetTopValue(string top)
        {
            int value;
            return int.TryParse(top, out value) ? value : 0;
        }

        /// <summary>
        /// Tells the user how the last table update ended: always on failure, on success only when
        /// showSuccess is set (with successMessage, or the number of changed rows).
        /// </summary>
        public static bool ShowDbUpdateResult(string successMessage, bool showSuccess)
        {
            string error = DbConn.GetErrorMessage();
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (showSuccess)
                MessageBox.Show(successMessage ?? string.Format("{0} row(s) updated", DbConn.LastUpdatedRows), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>
        /// The developer root folder, which holds PNG\trunk, PNG\branches and projects.
        /// </summary>
        public string DevRoot { get; private set; }

        public bool IsDevMode { get; private set; }

        public void SetDevRoot(string devRoot)
        {
            this.DevRoot = devRoot;
        }

        /// <summary>
        /// Switches developer mode on when asked to, or when a developer root is stored.
        /// </summary>
        public void SetDeveloperMode(bool devMode = false)
        {
            this.IsDevMode = devMode || !string.IsNullOrEmpty(this.DevRoot);
        }
    }
}
