using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Tools.ImportTool;
using Xunit;

namespace Fensanix.Tests.ImportTool
{
    /// <summary>
    /// Runs the import tool's window in an application domain of its own whose config holds the
    /// entry SboConnectionString naming the test company (FENSANIX_COMPANY_DB, default SBOTEST),
    /// as the started tool reads its own config. An import is started as the user starts it: the
    /// import type picked, the file path typed in, Import pressed; the dialogs it opens are answered
    /// from a timer on the window's thread.
    /// </summary>
    public class ImportToolRun : MarshalByRefObject
    {
        public static string CompanyDb
        {
            get
            {
                string db = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB");
                return string.IsNullOrEmpty(db) ? "SBOTEST" : db;
            }
        }

        public static string ConnectionString
        {
            get
            {
                string password = Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD");
                return string.Format("Server={0};CompanyDB={1};DbUserName={1};DbPassword=FIXED_{2};UserName=manager;Password=FIXED_manager;ServerType=HANA",
                    Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1:5432", CompanyDb, string.IsNullOrEmpty(password) ? "fensanix" : password);
            }
        }

        private static AppDomain s_domain;
        private static ImportToolRun s_run;

        /// <summary>The window, opened once for the test run in its own domain.</summary>
        public static ImportToolRun Window
        {
            get
            {
                if (s_run == null)
                {
                    string dir = Path.Combine(Path.GetTempPath(), "ImportToolRun_" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(dir);
                    string config = Path.Combine(dir, "Fensanix.Sbo.Logex.Tools.ImportTool.exe.config");
                    File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings>" +
                        "<add name=\"SboConnectionString\" connectionString=\"" + ConnectionString + "\" /></connectionStrings></configuration>");
                    s_domain = AppDomain.CreateDomain("ImportTool", null, new AppDomainSetup
                    {
                        ApplicationBase = Path.GetDirectoryName(new Uri(typeof(ImportToolRun).Assembly.CodeBase).LocalPath),
                        ConfigurationFile = config,
                    });
                    s_run = (ImportToolRun)s_domain.CreateInstanceAndUnwrap(typeof(ImportToolRun).Assembly.FullName, typeof(ImportToolRun).FullName);
                    s_run.Open();
                }
                return s_run;
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private ImportForm m_form;

        /// <summary>What the dialogs said, in order: the conflict questions and the message boxes.</summary>
        public List<string> Dialogs { get; } = new List<string>();

        private void Open()
        {
            m_form = new ImportForm("SboConnectionString");
            m_form.Show();
            Application.DoEvents();
        }

        private void CloseForm()
        {
            m_form.Close();
            m_form.Dispose();
            Application.DoEvents();
        }

        private T Field<T>(string name)
        {
            return (T)typeof(ImportForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_form);
        }

        /// <summary>
        /// Imports the file as the given type and returns the status line. Each conflict question
        /// is answered with the next of the answers: "override", "skip", "override all", "skip all"
        /// or "abort"; message boxes are closed.
        /// </summary>
        public string Import(ImportForm.ImportTypes importType, string path, params string[] answers)
        {
            Dialogs.Clear();
            var pending = new Queue<string>(answers);
            var combo = Field<ComboBox>("m_cmbImportType");
            combo.SelectedItem = combo.Items.Cast<ImportTypeElement>().Single(e => e.ImportType == importType);
            Field<Control>("m_txtPath").Text = path;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) => AnswerDialogs(pending);
                timer.Start();
                typeof(ImportForm).GetMethod("m_btnGeneralImport_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_form, new object[] { m_form, EventArgs.Empty });
            }
            return Field<ToolStripStatusLabel>("m_statusLabel").Text;
        }

        /// <summary>Imports the route template header and line files, as Import Route Templates does.</summary>
        public string ImportRoutes(string headerPath, string linePath)
        {
            Dialogs.Clear();
            Field<Control>("m_txtFileLocationImportRouteHeader").Text = headerPath;
            Field<Control>("m_txtFileLocationImportRouteLine").Text = linePath;
            var none = new Queue<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) => AnswerDialogs(none);
                timer.Start();
                typeof(ImportForm).GetMethod("m_btnImportRoute_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_form, new object[] { m_form, EventArgs.Empty });
            }
            return Field<ToolStripStatusLabel>("m_statusLabel").Text;
        }

        /// <summary>Converts the language file (XML) into the CSV file, as Convert does with XML to CSV chosen.</summary>
        public string ConvertXmlToCsv(string xmlPath, string csvPath)
        {
            Dialogs.Clear();
            Field<ComboBox>("m_ComboBoxConvert").SelectedIndex = 1;
            Field<Control>("m_txtXML").Text = xmlPath;
            Field<Control>("m_txtCSV").Text = csvPath;
            var none = new Queue<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) => AnswerDialogs(none);
                timer.Start();
                typeof(ImportForm).GetMethod("m_btnConvert_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_form, new object[] { m_form, EventArgs.Empty });
            }
            return Field<ToolStripStatusLabel>("m_statusLabel").Text;
        }

        private void AnswerDialogs(Queue<string> answers)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (open == m_form || !open.Visible || !open.Modal)
                {
                    continue;
                }
                var ask = open as AskForResolveConflict;
                if (ask != null)
                {
                    Func<string, Control> control = name => (Control)typeof(AskForResolveConflict).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ask);
                    Dialogs.Add(control("m_tbMessage").Text);
                    string answer = answers.Count > 0 ? answers.Dequeue() : "abort";
                    ((RadioButton)control(answer.StartsWith("override") ? "m_rbOverride" : "m_rbSkip")).Checked = true;
                    ((CheckBox)control("m_chDoTheSame")).Checked = answer.EndsWith(" all");
                    ask.DialogResult = answer == "abort" ? DialogResult.Cancel : DialogResult.OK;
                }
                else
                {
                    // Mono's message box paints its text, kept in a field of its own.
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Dialogs.Add(text != null ? (string)text.GetValue(open) : open.Text);
                    open.Close();
                }
            }
        }

        /// <summary>Writes the lines into a temporary file and returns its path.</summary>
        public static string File_(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "import_" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>Closes the window and its domain.</summary>
        public static void Close()
        {
            if (s_run != null)
            {
                // The domain itself stays until the test run ends: unloading a domain that ran
                // WinForms crashes Mono now and then.
                s_run.CloseForm();
                s_run = null;
            }
        }
    }
}

namespace Fensanix.Tests.ImportTool
{
    [CollectionDefinition("ImportTool")]
    public class ImportToolCollection : ICollectionFixture<ProductTables>
    {
    }

    /// <summary>
    /// The product tables the import tool works on, made for the import tool's tests from the
    /// database version updater's own table list through the DI API stand-in's connection, where
    /// the company lacks them, and dropped again afterwards, so that the company is left as the
    /// other tests expect it (without the product's database update).
    /// </summary>
    public class ProductTables : IDisposable
    {
        private readonly List<Type> m_made = new List<Type>();

        private static string Name(Type table)
        {
            return (string)table.GetField("NAME").GetValue(null);
        }

        public ProductTables()
        {
            using (SboConnection connection = Company.Open())
            {
                foreach (Type table in TordeniaDbVersionUpdaterProvider.TordeniaTables)
                {
                    try
                    {
                        Company.Rows("SELECT 1 FROM \"" + Name(table) + "\" WHERE 1 = 0");
                    }
                    catch (Exception)
                    {
                        m_made.Add(table);
                    }
                }
                foreach (Type table in TordeniaDbVersionUpdaterProvider.TordeniaTables)
                {
                    try
                    {
                        connection.DbTool.CreateUpdateTableNotInTransaction(table, DbTool.TableParts.Fields);
                    }
                    catch (Exception)
                    {
                        // A table another test made in a shorter form of its own, with rows that the
                        // product's required columns cannot be added to, is made anew (that test
                        // makes its own again when it does not find it). A table that the company's
                        // views read (PostgreSQL alters none of their columns) stays as the update
                        // made it: dropping it would take the views with it.
                        try
                        {
                            Company.Run("DROP TABLE \"" + Name(table) + "\"");
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        connection.DbTool.CreateUpdateTableNotInTransaction(table, DbTool.TableParts.Fields);
                        m_made.Add(table);
                    }
                }
                foreach (Type table in m_made)
                {
                    connection.DbTool.CreateUpdateTableNotInTransaction(table, DbTool.TableParts.ForeignKeys);
                }
            }
        }

        public void Dispose()
        {
            ImportToolRun.Close();
            Company.Run("DELETE FROM \"OITM\" WHERE \"ItemCode\" LIKE 'IT-%'", "DELETE FROM \"OCRD\" WHERE \"CardCode\" LIKE 'IT-%'");
            foreach (Type table in Enumerable.Reverse(m_made))
            {
                Company.Run("DROP TABLE \"" + Name(table) + "\" CASCADE", "DROP SEQUENCE IF EXISTS \"" + Name(table) + "_S\"");
            }
        }
    }

    internal static class Company
    {
        public static SboConnection Open()
        {
            var connection = new SboConnection(ImportToolRun.ConnectionString);
            connection.Open();
            return connection;
        }

        public static void Run(params string[] statements)
        {
            using (SboConnection connection = Open())
            {
                foreach (string statement in statements)
                {
                    var command = connection.CreateCommand();
                    command.CommandText = statement;
                    command.ExecuteNonQuery();
                }
            }
        }

        public static List<string> Rows(string query)
        {
            var rows = new List<string>();
            using (SboConnection connection = Open())
            {
                var command = connection.CreateCommand();
                command.CommandText = query;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
                    }
                }
            }
            return rows;
        }
    }
}
