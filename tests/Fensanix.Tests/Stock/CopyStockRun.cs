using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.ImportTool;

namespace Fensanix.Tests.Stock
{
    /// <summary>
    /// The import tool's window in an application domain of its own whose config names the source and the
    /// destination company of its copies, as the tool reads its own config; Copy Stock is run as the user runs
    /// it: both companies picked, Get data, the quality status and the first price list picked, Copy Stock.
    /// The domain stays until the test run ends (unloading one that ran WinForms crashes Mono now and then).
    /// </summary>
    public class CopyStockRun : MarshalByRefObject
    {
        public static CopyStockRun Open(string source, string destination)
        {
            string dir = Path.Combine(Path.GetTempPath(), "CopyStockRun_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string config = Path.Combine(dir, "Fensanix.Sbo.Logex.Tools.ImportTool.exe.config");
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings>" +
                "<add name=\"SboConnectionString\" connectionString=\"" + source + "\" />" +
                "<add name=\"Source\" connectionString=\"" + source + "\" />" +
                "<add name=\"Destination\" connectionString=\"" + destination + "\" /></connectionStrings></configuration>");
            AppDomain domain = AppDomain.CreateDomain("CopyStock", null, new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(new Uri(typeof(CopyStockRun).Assembly.CodeBase).LocalPath),
                ConfigurationFile = config,
            });
            return (CopyStockRun)domain.CreateInstanceAndUnwrap(typeof(CopyStockRun).Assembly.FullName, typeof(CopyStockRun).FullName);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>What the message boxes said, in order.</summary>
        public List<string> Dialogs { get; } = new List<string>();

        /// <summary>Copies the stock of the quality status; gives the status line.</summary>
        public string CopyStock(string qualityStatus)
        {
            using (var form = new ImportForm("SboConnectionString"))
            using (var timer = new Timer { Interval = 50 })
            {
                form.Show();
                Application.DoEvents();
                timer.Tick += (sender, e) => CloseMessageBoxes(form);
                timer.Start();
                Func<string, object> field = name => typeof(ImportForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                ((ComboBox)field("m_cmbConnectionSourceDb")).SelectedItem = "Source";
                ((ComboBox)field("m_cmbConnectionDestinationDb")).SelectedItem = "Destination";
                Click(form, "m_btnGetQualityStatus_Click");
                ((ComboBox)field("m_cmbQualityStatus")).SelectedItem = qualityStatus;
                ((ComboBox)field("m_cmbPriceList")).SelectedIndex = 0;
                Click(form, "m_btnCopyStock_Click");
                string status = ((ToolStripStatusLabel)field("m_statusLabel")).Text;
                form.Close();
                Application.DoEvents();
                return status;
            }
        }

        private static void Click(ImportForm form, string handler)
        {
            typeof(ImportForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private void CloseMessageBoxes(ImportForm form)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (open != form && open.Visible && open.Modal)
                {
                    // Mono's message box paints its text, kept in a field of its own.
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Dialogs.Add(text != null ? (string)text.GetValue(open) : open.Text);
                    open.Close();
                }
            }
        }
    }
}
