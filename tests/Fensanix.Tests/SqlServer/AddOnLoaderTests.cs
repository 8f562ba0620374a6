using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Fensanix.Foundation.Sbo.AddOnLoader;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM.Driver;
using Xunit;
using WinForms = System.Windows.Forms;

namespace Fensanix.Tests.SqlServer
{
    /// <summary>
    /// The add-on loader from its start (its Program, with the UI API connection string) with a client whose company
    /// is served as SQL Server: the up-to-date test company (FENSANIX_COMPANY_DB), the DI API stand-in in SQL Server
    /// mode and the SQL Server endpoint (SqlServerStandIn, started by CI; FENSANIX_MSSQL_PORT, default 1433) for the
    /// download. The loader runs as its own program (ExecuteAssembly: its folder is its entry assembly's) on a thread of
    /// its own, beside the client that the user plays.
    /// </summary>
    [Collection("SboGui")]
    public class AddOnLoaderTests
    {
        /// <summary>The UI API connection string of the test company served as SQL Server, signed in as sa.</summary>
        private static string ConnectionString => "Server=127.0.0.1," + SqlServerCompany.Setting("FENSANIX_MSSQL_PORT", "1433") + ";Database=" + SqlServerCompany.Setting("FENSANIX_COMPANY_DB", "SBOTEST")
            + ";DbServerType=dst_MSSQL2016;UserName=manager;CompanyName=Test;DbUserName=sa;DbPassword=" + SqlServerCompany.Setting("FENSANIX_DB_PASSWORD", "fensanix");

        /// <summary>The client and its user, and the loader's program on a thread of its own.</summary>
        public sealed class LoaderProgram
        {
            private User m_user;
            private Thread m_thread;
            private IntPtr m_anchor;
            private Exception m_error;

            public void Start(string connectionString, string exe)
            {
                m_user = User.StartClient(connectionString);
                ConfigMgr.GI.DontCheckSAPUIConnection = true;
                var started = new ManualResetEvent(false);
                m_thread = new Thread(() =>
                {
                    m_anchor = new WinForms.Control().Handle;
                    started.Set();
                    try
                    {
                        AppDomain.CurrentDomain.ExecuteAssembly(exe, new[] { connectionString });
                    }
                    catch (Exception e)
                    {
                        m_error = e;
                    }
                }) { IsBackground = true };
                m_thread.SetApartmentState(ApartmentState.STA);
                m_thread.Start();
                started.WaitOne();
            }

            public string Error => m_error?.ToString();

            /// <summary>The user closes the loader's window of a type.</summary>
            public void Close(string type)
            {
                var window = Window(type);
                window.Invoke(new Action(window.Close));
            }

            public bool Running => m_thread.IsAlive;

            public string Boxes => string.Join(" | ", m_user.Application.MessageBoxTexts);

            public bool MenuExists(string menu) => m_user.Application.Menus.Exists(menu);

            /// <summary>Clicks a menu; gives the status bar's last text and the types of the forms open then.</summary>
            public string[] ClickMenu(string menu)
            {
                m_user.ClickMenu(menu);
                var forms = m_user.Application.Forms;
                return new[] { m_user.Application.StatusBar.LastText }.Concat(Enumerable.Range(0, forms.Count).Select(i => forms.Item(i).TypeEx)).ToArray();
            }

            /// <summary>The loader's window of a type, once open: its labels' texts.</summary>
            private static WinForms.Form Window(string type)
            {
                return WinForms.Application.OpenForms.Cast<WinForms.Form>().FirstOrDefault(f => f.GetType().Name == type && f.Visible);
            }

            private static T[] All<T>(WinForms.Control parent) where T : WinForms.Control
            {
                return parent.Controls.OfType<T>().Concat(parent.Controls.Cast<WinForms.Control>().SelectMany(All<T>)).ToArray();
            }

            /// <summary>The texts of the labels of the loader's window of a type, or null while none is open.</summary>
            public string[] Labels(string type)
            {
                var window = Window(type);
                return window == null ? null : (string[])window.Invoke(new Func<string[]>(() => All<WinForms.Label>(window).Select(l => l.Text).ToArray()));
            }

            /// <summary>Types the texts into the window's text boxes (in their order) and presses its button of that text.</summary>
            public void Enter(string type, string button, params string[] texts)
            {
                var window = Window(type);
                window.Invoke(new Action(() =>
                {
                    var boxes = All<WinForms.TextBox>(window);
                    for (int i = 0; i < texts.Length; i++)
                    {
                        boxes[i].Text = texts[i];
                    }
                    All<WinForms.Button>(window).First(b => b.Text == button).PerformClick();
                }));
            }

            /// <summary>Presses the window's button of that text, without waiting for its handler.</summary>
            public void Press(string type, string button)
            {
                var window = Window(type);
                window.BeginInvoke(new Action(() => All<WinForms.Button>(window).First(b => b.Text == button).PerformClick()));
            }

            /// <summary>
            /// Types the login into the loader's credentials window and presses OK where the window shows it; gives the
            /// message it showed, or where OK was when the window did not show it.
            /// </summary>
            public string AnswerCredentials(string userName, string password)
            {
                var window = (DbCredentialsForm)Window("DbCredentialsForm");
                return (string)window.Invoke(new Func<string>(() =>
                {
                    var message = All<WinForms.Label>(window).First(l => l.Text.Contains("user name and password")).Text;
                    window.UserName = userName;
                    window.Password = password;
                    var ok = All<WinForms.Button>(window).First(b => b.Text == "OK");
                    var middle = window.PointToClient(ok.PointToScreen(new System.Drawing.Point(ok.Width / 2, ok.Height / 2)));
                    if (!window.ClientRectangle.Contains(middle) || window.GetChildAtPoint(middle) != ok.Parent)
                    {
                        return "OK is not shown: its middle " + middle + " in a window of " + window.ClientSize;
                    }
                    ok.PerformClick();
                    return message;
                }));
            }

            /// <summary>The user shuts the client down, which ends the add-on and the loader (true when it ended).</summary>
            public bool ShutDown()
            {
                m_user.ShutDown();
                if (!m_thread.Join(2000))
                {
                    // Mono posts Application.Exit's quit to the process's first WinForms thread (AddOnJobs.AddOnThread):
                    // the loop is ended as Exit ends it on the host's framework.
                    var winForms = typeof(WinForms.Control).Assembly;
                    var msg = winForms.GetType("System.Windows.Forms.Msg");
                    winForms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
                        new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null).Invoke(null, new[] { m_anchor, Enum.ToObject(msg, 0x12), IntPtr.Zero, IntPtr.Zero });
                }
                return m_thread.Join(TimeSpan.FromSeconds(30));
            }
        }

        internal static bool Wait(Func<bool> condition, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Thread.Sleep(200);
            }
            return condition();
        }

        /// <summary>
        /// The loader's table check reads SQL Server's catalogue, which gives the update tool's VARCHAR columns of
        /// TORDENIA_FILES (AppVersion, FileName) as varchar: on the company the update tool made and uploaded to, the
        /// check passes and the loader downloads the uploaded add-on (AppId 1) over SqlClient, with the login the update
        /// tool stored, into &lt;loader dir&gt;/&lt;company&gt;+N and starts it from there (ExecuteAddOn2); its manager
        /// window (its menu) stores another login. The login stored with both fields empty is refused (18456) at the next
        /// download and the loader asks for it; the add-on then starts, its menus appear and a licensed form's menu shows
        /// the licence service's refusal (52999). (The storage-element designer, TORDENIA_0001, is left out here: shown on
        /// its own, its tree's first expansion at times waits on in Mono's X11 layer, and the client's shut-down then
        /// waits on it.)
        /// </summary>
        [Fact]
        public void TheLoaderChecksItsTablesStoresTheLoginDownloadsTheAddOnAndStartsIt()
        {
            var here = AppDomain.CurrentDomain.BaseDirectory;
            var exe = Path.Combine(here, "Fensanix.Foundation.Sbo.AddOnLoader.exe");
            var company = SqlServerCompany.Setting("FENSANIX_COMPANY_DB", "SBOTEST");
            Action removeDownloads = () =>
            {
                foreach (var old in Directory.GetDirectories(here, company + "+*"))
                {
                    Directory.Delete(old, true);
                }
            };
            removeDownloads();
            // the loader's starts below replace this client, whose session (and company connection) ends: each query asks again
            var client = User.StartClient(ConnectionString).Application.Company;
            Func<SAPbobsCOM.Recordset> recordset = () => (SAPbobsCOM.Recordset)client.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            Func<string> addOnRow = () =>
            {
                var rs = recordset();
                rs.DoQuery("SELECT TOP 1 DbUserName + '|' + DbPassword FROM [TORDENIA_ADDON]");
                return (string)rs.Fields.Item(0).Value;
            };
            string saved = addOnRow();
            try
            {
                // First start: the check passes and the add-on comes with the stored login; the manager stores another.
                Run(exe, program =>
                {
                    Assert.True(Wait(() => program.MenuExists("TORDENIA_ROOT") || !program.Running, 180), "The add-on did not start: " + program.Error + program.Boxes);
                    Assert.Single(Directory.GetDirectories(here, company + "+*"));
                    program.ClickMenu("TORDENIA_F001");
                    Assert.True(Wait(() => program.Labels("AddOnManagerForm") != null, 60), "No manager window: " + program.Error + program.Boxes);
                    Assert.DoesNotContain("The database needs an update.", program.Labels("AddOnManagerForm"));
                    program.Enter("AddOnManagerForm", "Save credentials", string.Empty, string.Empty);
                    Assert.Equal(AddOnLoader.ConvertToColumnValue(string.Empty) + "|" + AddOnLoader.ConvertToColumnValue(string.Empty), addOnRow());
                    program.Close("AddOnManagerForm");
                });
                removeDownloads();

                // Second start: the download's login (both fields empty) is refused and asked for.
                Run(exe, program =>
                {
                    Assert.True(Wait(() => program.Labels("DbCredentialsForm") != null || program.MenuExists("TORDENIA_ROOT") || !program.Running, 120), "No login asked: " + program.Error + program.Boxes);
                    // the loader asks only when SqlClient's error is 18456
                    Assert.Contains("Login failed for user ''", program.AnswerCredentials(company, SqlServerCompany.Setting("FENSANIX_DB_PASSWORD", "fensanix")));
                    Assert.True(Wait(() => program.MenuExists("TORDENIA_ROOT") || !program.Running, 180), "The add-on did not start: " + program.Error + program.Boxes);
                    var dirs = Directory.GetDirectories(here, company + "+*");
                    Assert.Single(dirs);
                    Assert.True(File.Exists(Path.Combine(dirs[0], "Fensanix.Sbo.Logex.AddOn.exe")));

                    var licensed = program.ClickMenu("TORDENIA_0041");
                    Assert.StartsWith("Error 52999: No 'AddOnUser' license available for 'manager'!", licensed[0]);
                    Assert.DoesNotContain("TORDENIA_0053", licensed);
                });
            }
            finally
            {
                recordset().DoQuery("UPDATE [TORDENIA_ADDON] SET DbUserName = '" + saved.Split('|')[0] + "', DbPassword = '" + saved.Split('|')[1] + "'");
            }
        }

        /// <summary>
        /// On a company of its own (the test company's name and _LDR, made anew by stubs/db/setup.sh) whose
        /// TORDENIA_ADDON lacks DbPassword, the start-up check opens the manager window; its Update database adds
        /// the column (and creates TORDENIA_FILES), and the window then says the database is up to date.
        /// </summary>
        [Fact]
        public void UpdateDatabaseAddsTheColumnAnExistingTableLacks()
        {
            string company = SqlServerCompany.Company + "_LDR";
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "db", "setup.sh")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            foreach (var command in new[] { "su postgres -c 'dropdb --if-exists --force " + company + "'", "bash '" + Path.Combine(root, "stubs", "db", "setup.sh") + "' " + company })
            {
                using (var process = Process.Start(new ProcessStartInfo("bash", "-c \"" + command + "\"") { UseShellExecute = false }))
                {
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                }
            }
            string connectionString = SqlServerCompany.UiConnectionString(company);
            var client = User.StartClient(connectionString).Application.Company;
            var rs = (SAPbobsCOM.Recordset)client.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery("CREATE TABLE [TORDENIA_ADDON] ([DbUserName] nvarchar(100) NOT NULL)");

            Run(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fensanix.Foundation.Sbo.AddOnLoader.exe"), program =>
            {
                Assert.True(Wait(() => program.Labels("AddOnManagerForm") != null, 60), "No manager window: " + program.Error + program.Boxes);
                Assert.Contains("The database needs an update.", program.Labels("AddOnManagerForm"));
                // pressed without waiting: a failed update shows its error in a box of the window
                program.Press("AddOnManagerForm", "Update database");
                Assert.True(Wait(() => program.Labels("AddOnManagerForm").Contains("The database is up to date."), 60), string.Join(" | ", program.Labels("AddOnManagerForm")));
                program.Close("AddOnManagerForm");
            }, connectionString);
        }

        /// <summary>Starts the loader's program, runs the user's steps, then shuts the client down.</summary>
        private static void Run(string exe, Action<LoaderProgram> steps, string connectionString = null)
        {
            var program = new LoaderProgram();
            try
            {
                program.Start(connectionString ?? ConnectionString, exe);
                steps(program);
                Assert.True(program.ShutDown(), "The loader did not end: " + program.Boxes);
                Assert.Null(program.Error);
            }
            finally
            {
                program.ShutDown();
            }
        }
    }
}
