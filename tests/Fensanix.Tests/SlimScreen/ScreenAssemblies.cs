/*
 * Locates the solution's bin folder and loads the screen container and screen assemblies from it
 * by name. This lets the tests create the real WinGui container form and find controls inside it.
 * A resolver hook installed in the static constructor handles every assembly load the runtime
 * cannot satisfy, by looking for a matching dll in that folder. TestResourceStore supplies a
 * culture table and one localized label text in English and German.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Sbo.Globalization;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Tests.SlimScreen
{
    /// <summary>
    /// The screen container and the screens are plug-ins: like the terminal program, the tests load
    /// them by assembly name from the solution's bin folder.
    /// </summary>
    internal static class ScreenAssemblies
    {
        /// <summary>
        /// Initialized before the static constructor body runs, so the resolver below sees the
        /// folder already computed.
        /// </summary>
        private static readonly string s_binFolder = FindBinFolder();

        static ScreenAssemblies()
        {
            // Called when normal loading fails. The requested name is reduced to its simple name
            // and looked up as a dll in the bin folder. Returning null leaves the load failing as
            // it would without the hook.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string path = Path.Combine(s_binFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }

        private static string FindBinFolder()
        {
            // The test assembly may run from a shadow copy, so its original location is taken.
            var folder = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(ScreenAssemblies).Assembly.CodeBase).LocalPath));
            // Walks upward until it finds a folder holding Fensanix.sln, and takes the bin folder
            // to sit beside that file.
            while (folder != null && !File.Exists(Path.Combine(folder.FullName, "Fensanix.sln")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "bin");
        }

        public static Type GetType(string assemblyName, string typeName)
        {
            // Loading by name goes through the resolver when the assembly is not found next to the
            // tests. Passing true makes a missing type throw rather than return null.
            return Assembly.Load(assemblyName).GetType(typeName, true);
        }

        /// <summary>
        /// A windowed 240x320 container without keyboard, header or side panel, as a pocket-size
        /// terminal starts it.
        /// </summary>
        public static Form CreateContainer(IResourceStore resourceStore, IDeviceController controller, params string[] screenAssemblies)
        {
            Type containerType = GetType("Fensanix.Foundation.SlimScreen.WinGui", "Fensanix.Foundation.SlimScreen.WinGui.ScreenContainer");
            // The container is built through its constructor by position. The screen assemblies go
            // in as a read-only list, with the resource store and the controller last.
            return (Form)Activator.CreateInstance(containerType, Array.AsReadOnly(screenAssemblies), false, false, new Size(240, 320),
                false, 0, 100, true, false, 0, false, false, resourceStore, controller);
        }

        public static T Find<T>(Control root) where T : Control
        {
            // Searches depth-first, in control order. A direct child of type T is returned before
            // any grandchildren are searched, and null is returned when the tree holds none.
            foreach (Control child in root.Controls)
            {
                if (child is T)
                {
                    return (T)child;
                }
                T found = Find<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>German and English texts for the localization keys the test screens use.</summary>
    internal class TestResourceStore : TordeniaResourceStoreBase
    {
        /// <summary>
        /// Registers one application code and makes English the default culture.
        /// </summary>
        public TestResourceStore() : base(new[] { "APP" })
        {
            DefaultCulture = CultureInfo.GetCultureInfo("en-US");
        }

        protected override void GetAllConvertors()
        {
            // Convertor code STR, which the localization entries below use, maps to the string
            // convertor by its assembly-qualified type name.
            ExtensionData["STR"] = new Fensanix.Foundation.Sbo.Globalization.DataObjects.ExtensionData { ExtensionCode = "STR", ExtensionType = typeof(SystemStringConvertor).AssemblyQualifiedName };
        }

        protected override TordeniaDictionary<int, CultureInfo> GetAllCultures()
        {
            var cultures = new TordeniaDictionary<int, CultureInfo>();
            // The keys 3 and 9 identify the cultures, and the localization entries below must use
            // the same keys.
            cultures[3] = CultureInfo.GetCultureInfo("en-US");
            cultures[9] = CultureInfo.GetCultureInfo("de-DE");
            return cultures;
        }

        protected override void GetAllLocalizationData(TordeniaDictionary<int, CultureInfo> cultures, string[] applicationCodes)
        {
            // Key LBL_TITLE sets a control's Text property: Title in English and Titel in German,
            // both through the STR convertor.
            AddLocalizationProperty(cultures, 3, "LBL_TITLE", "Text", "Title", "STR");
            AddLocalizationProperty(cultures, 9, "LBL_TITLE", "Text", "Titel", "STR");
        }
    }
}
