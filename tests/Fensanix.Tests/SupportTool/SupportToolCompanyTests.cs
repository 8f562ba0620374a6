using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool;
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using Fensanix.Tests.SqlServer;
using Xunit;

namespace Fensanix.Tests.SupportTool
{
    /// <summary>
    /// The support tool's company side on the SQL Server stand-in (an endpoint of its own, serving the test company
    /// FENSANIX_COMPANY_DB, else SBOTEST, set up by stubs/db/setup.sh and brought up to date by the update tool), as its
    /// window joins its classes: the logon, the server's databases, a company's tables, queries, procedures, add-ons,
    /// the registry, the WMS settings and the company resets. Message boxes and the tool's dialogs are answered by a
    /// timer, as a user would. The per-user folder is a temporary one.
    /// </summary>
    [Collection("SupportTool")]
    public sealed class SupportToolCompanyTests : IClassFixture<SqlServerEndpointTests.Endpoint>, IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "SupportToolCompanyTests_" + Guid.NewGuid().ToString("N"));
        private readonly string m_oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string m_server;
        private readonly string m_company = SqlServer.SqlServerCompany.Setting("FENSANIX_COMPANY_DB", "SBOTEST");
        private readonly string m_password = SqlServer.SqlServerCompany.Setting("FENSANIX_DB_PASSWORD", "fensanix");

        public SupportToolCompanyTests(SqlServerEndpointTests.Endpoint endpoint)
        {
            m_server = "127.0.0.1," + endpoint.Port;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_dir);
            DbConn.Set(m_server, "sa", m_password, new List<string>());
            Assert.True(DbConn.IsServerConnected(), DbConn.GetErrorMessage());
            MainFormProvider.Me.InitializeForBuildTree();
        }

        public void Dispose()
        {
            MainFormProvider.Me.InitializeForBuildTree();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_oldConfigHome);
            if (Directory.Exists(m_dir))
                Directory.Delete(m_dir, true);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Call(object owner, string method, params object[] arguments)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
        }

        private static TreeNode Find(TreeNodeCollection nodes, Func<TreeNode, bool> match)
        {
            foreach (TreeNode node in nodes)
            {
                if (match(node))
                    return node;
                TreeNode found = Find(node.Nodes, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        private TreeNode CompanyNode(TreeView tv)
        {
            return Find(tv.Nodes, n => n.Tag is SboDbNodeType && n.Text == m_company);
        }

        /// <summary>
        /// The main window with the tree built, as its start builds it once the logon is done (its settings as on a
        /// first start).
        /// </summary>
        private static MainForm Window()
        {
            var form = new MainForm();
            typeof(MainForm).GetField("m_formSettings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new XmlMainFormSizes());
            MainFormProvider.Me.BuildTree(Field<TreeView>(form, "tvData"), Field<ProgressBar>(form, "pbBuildTree"));
            Call(form, "SetQueriesToSboDbs");
            return form;
        }

        /// <summary>Selects a node of the window's tree, as a click on it does.</summary>
        private static void Select(MainForm form, TreeNode node)
        {
            Field<TreeView>(form, "tvData").SelectedNode = node;
            Call(form, "tvData_AfterSelect", Field<TreeView>(form, "tvData"), new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }

        /// <summary>
        /// Answers the message boxes that open while it lives (with the first of the given buttons they have, noting
        /// their texts) and runs the given steps, one at a time, on the other dialogs as they come up.
        /// </summary>
        private sealed class User : IDisposable
        {
            private readonly Timer m_timer = new Timer { Interval = 50 };
            private readonly Queue<Action<Form>> m_steps;
            private readonly DialogResult[] m_answers;
            private bool m_busy;

            public User(DialogResult[] answers, params Action<Form>[] steps)
            {
                m_answers = answers;
                m_steps = new Queue<Action<Form>>(steps);
                m_timer.Tick += (sender, e) => Tick();
                m_timer.Start();
            }

            public List<string> Said { get; } = new List<string>();

            private void Tick()
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                    {
                        Said.Add((string)text.GetValue(open));
                        List<Button> buttons = open.Controls.OfType<Button>().ToList();
                        Button button = m_answers.Select(a => buttons.FirstOrDefault(b => b.Text.Replace("&", string.Empty) == a.ToString())).FirstOrDefault(b => b != null);
                        if (button != null)
                            button.PerformClick();
                        else
                            open.Close();
                        return;
                    }
                }
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (dialog != null && !m_busy && m_steps.Count > 0)
                {
                    Action<Form> step = m_steps.Dequeue();
                    m_busy = true;
                    dialog.BeginInvoke(new Action(() =>
                    {
                        try { step(dialog); }
                        finally { m_busy = false; }
                    }));
                }
            }

            public void Dispose()
            {
                m_timer.Dispose();
            }
        }

        private static readonly DialogResult[] Yes = { DialogResult.Yes, DialogResult.OK };

        [Fact]
        public void Logon_RefusesAnEmptyPasswordInTheForm_ShowsLoginError18456ForAWrongOne_AndKeepsTheServerLoggedOnTo()
        {
            // the login list of an earlier start: the server and its user
            var logins = new XmlLoginData { LastSelectedServer = m_server };
            logins.Connections.Add(new ConnectionData { ServerName = m_server, UserName = "sa" });
            new XMLStorage<XmlLoginData>(true).Save(logins);
            using (var user = new User(Yes))
            using (var form = new LoginForm())
            {
                form.Show();
                Assert.Equal(m_server, Field<ComboBox>(form, "cbxServer").Text);
                Assert.Equal("sa", Field<TextBox>(form, "tbUserName").Text);
                var password = Field<TextBox>(form, "tbPassword");

                // An empty password is refused by the form itself: nothing is sent.
                password.Text = string.Empty;
                Call(form, "btnOk_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Empty(user.Said);

                // A wrong one: the server's login error; the server logged on to before stays (the tree is built on it).
                password.Text = "not-the-password";
                Call(form, "btnOk_Click", null, EventArgs.Empty);
                Assert.Contains("Login failed for user 'sa'.", Assert.Single(user.Said));
                Assert.Equal(DialogResult.None, form.DialogResult);
                var tv = new TreeView();
                MainFormProvider.Me.BuildTree(tv, new ProgressBar());
                Assert.NotNull(CompanyNode(tv));

                // The right one closes the form and stores the server for the next start.
                password.Text = m_password;
                Call(form, "btnOk_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(m_server, new XMLStorage<XmlLoginData>(true).Load().LastSelectedServer);
            }
        }

        [Fact]
        public void Logon_EnterInTheUserNameField_LogsOnWithTheUserNameTypedAndStoresIt()
        {
            // the login list of an earlier start: the server with another user
            var logins = new XmlLoginData { LastSelectedServer = m_server };
            logins.Connections.Add(new ConnectionData { ServerName = m_server, UserName = "nobody" });
            new XMLStorage<XmlLoginData>(true).Save(logins);
            using (var user = new User(Yes))
            using (var form = new LoginForm())
            {
                form.Show();
                Field<TextBox>(form, "tbPassword").Text = m_password;
                Field<TextBox>(form, "tbUserName").Text = "sa";

                // Enter presses OK (the form's accept button) while the user name field keeps the focus
                Call(form, "btnOk_Click", null, EventArgs.Empty);

                Assert.Empty(user.Said);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("sa", new XMLStorage<XmlLoginData>(true).Load()[m_server].UserName);
            }
        }

        [Fact]
        public void Logon_WithNoServerInTheList_AUserNameTypedIsKeptWhenItsFieldIsLeft()
        {
            new XMLStorage<XmlLoginData>(true).Save(new XmlLoginData());
            using (var form = new LoginForm())
            {
                form.Show();
                Assert.Equal(string.Empty, Field<ComboBox>(form, "cbxServer").Text);
                Field<TextBox>(form, "tbUserName").Text = "sa";

                Call(form, "tbUserName_Leave", null, EventArgs.Empty);

                Assert.Equal("sa", Field<TextBox>(form, "tbUserName").Text);
            }
        }

        [Fact]
        public void ServerNode_ListsTheRegistrationCommonCompanyAndExtraDatabases_AndTheRegistryTableIsEditedInTheGrid()
        {
            using (MainForm form = Window())
            {
                TreeView tv = Field<TreeView>(form, "tvData");
                TreeNode server = tv.Nodes[0];
                Assert.Equal("Database Server (" + m_server + ")", server.Text);
                Assert.Equal("SAP Business One Common Database", Find(server.Nodes, n => n.Text == "SBO-COMMON").ToolTipText);
                Assert.Equal("1000000 --> " + m_company, CompanyNode(tv).ToolTipText);
                Assert.Contains("TORDENIA_EXTRA", Find(server.Nodes, n => n.Text == "WMS Extra Databases").Nodes.Cast<TreeNode>().Select(n => n.Text));

                TreeNode registry = Find(server.Nodes, n => n.Tag is RegistryTableNodeType);
                Select(form, registry);
                var grid = Field<DataGridView>(form, "dgvNodeData");
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == m_company);
                object extraDb = row.Cells[1].Value;
                try
                {
                    row.Cells[1].Value = "TORDENIA_EXTRA_EDITED";
                    Call(form, "dgvNodeData_CellEndEdit", grid, new DataGridViewCellEventArgs(1, row.Index));
                    Assert.Contains(DbConn.GetTableData("TORDENIA_REG_DB", "REG_DBS", null, null).Rows.Cast<DataRow>(),
                        r => (string)r["DbName"] == m_company && (string)r["ExtraDb"] == "TORDENIA_EXTRA_EDITED");
                }
                finally
                {
                    DbConn.UpdateTable("TORDENIA_REG_DB", "REG_DBS", new Dictionary<string, object> { { "ExtraDb", extraDb } }, "DbName", m_company);
                }
            }
        }

        [Fact]
        public void TableGroup_CountsItsTables_ATableShowsItsFilteredRows_AndTheQueryEditorReadsColumnsOfTablesAndViews()
        {
            var nodes = new XmlNodes();
            var users = new TableGroup { TableGroupName = "Users", Tables = { new DbTable { TableName = "OUSR" } } };
            nodes.GetDatabase(m_company).TableGroups.Add(users);
            new XMLStorage<XmlNodes>(true).Save(nodes);
            using (MainForm form = Window())
            {
                TreeNode group = Find(CompanyNode(Field<TreeView>(form, "tvData")).Nodes, n => n.Text == "Users");
                Select(form, group);
                DataRow count = ((DataTable)Field<DataGridView>(form, "dgvNodeData").DataSource).Rows.Cast<DataRow>().Single();
                Assert.Equal("OUSR", count[0]);
                Assert.True(int.Parse((string)count[1]) >= 1);

                var table = (TableNodeType)group.Nodes[0].Tag;
                table.TableDetails.TopRecordNum = 1;
                table.TableDetails.IsTableFiltered = true;
                table.TableDetails.FilterExpression = "\"USER_CODE\" = 'manager'";
                Select(form, group.Nodes[0]);
                DataRow manager = ((DataTable)Field<DataGridView>(form, "dgvNodeData").DataSource).Rows.Cast<DataRow>().Single();
                Assert.Equal("manager", manager["USER_CODE"]);
            }

            DataTable columns = DbConn.GetTableFields(m_company, "OUSR");
            Assert.Contains(columns.Rows.Cast<DataRow>(), r => (string)r["COLUMN_NAME"] == "INTERNAL_K" && (string)r["DATA_TYPE"] == "int" && (string)r["IS_NULLABLE"] == "NO");
            string view = DbConn.GetTablesAndViewsOfDatabase(m_company).Rows.Cast<DataRow>().First(r => (string)r["TABLE_TYPE"] == "VIEW")["TABLE_NAME"].ToString();
            Assert.NotEmpty(DbConn.GetViewFields(m_company, view).Rows);
            Assert.Empty(DbConn.GetViewFields(m_company, "OUSR").Rows);
        }

        [Fact]
        public void UserQueries_RunInSqlServersFormWithTheirRowLimitFilterAndOrder()
        {
            var query = new Query
            {
                Name = "Users", Top = "1", Where = "[Name] <> ''", OrderBy = "USER_CODE DESC",
                SqlCommand = "SELECT [USER_CODE], ISNULL([U_NAME], '') AS [Name], LEN(USER_CODE) AS Length FROM [dbo].[OUSR] WITH (NOLOCK)"
            };
            using (MainForm form = Window())
            {
                // A query added as the query editor adds it.
                MainFormProvider.Me.CustomQueries.Queries.Add(query);
                try
                {
                    Call(form, "SetQueriesToSboDbs");
                    TreeNode node = Find(CompanyNode(Field<TreeView>(form, "tvData")).Nodes, n => n.Tag is SboCustomQueryNodeType && n.Text == "Users");
                    Select(form, node.Parent);
                    Assert.Contains(((DataTable)Field<DataGridView>(form, "dgvNodeData").DataSource).Rows.Cast<DataRow>(), r => (string)r[0] == "Users" && (string)r[2] == "custom");

                    Select(form, node);
                    DataRow last = ((DataTable)Field<DataGridView>(form, "dgvNodeData").DataSource).Rows.Cast<DataRow>().Single();
                    string expected = DbConn.RunQuery(m_company, "SELECT MAX(USER_CODE) FROM OUSR WHERE U_NAME <> ''", null).Rows[0][0].ToString();
                    Assert.Equal(expected, last["USER_CODE"]);
                    Assert.Equal(expected.Length, Convert.ToInt32(last["Length"]));
                }
                finally
                {
                    MainFormProvider.Me.CustomQueries.Queries.Remove(query);
                }
            }
        }

        [Fact]
        public void StoredProcedures_OfTheProductAreListedWithTheirHash()
        {
            DataTable procedures = StoredProcedureProvider.CheckStoredProcedures(m_company);

            Assert.NotEmpty(procedures.Rows);
            Assert.All(procedures.Rows.Cast<DataRow>(), r =>
            {
                Assert.StartsWith("TORDENIA", (string)r["Name"]);
                Assert.Matches("^[0-9A-F]{32}$", (string)r["Md5"]);
            });
        }

        [Fact]
        public void AddOns_OfTheCompanyAreListed_SetToManualStartAndRemovedFromTheGridsMenu()
        {
            int code = 900 + new Random().Next(99);
            string name = "Support tool test add-on " + code;
            DbConn.InsertIntoTable(m_company, "SARI", new Dictionary<string, object> { { "AddOnName", name }, { "Code", code }, { "AutoStart", "Y" } });
            Assert.True(MainFormProvider.ShowDbUpdateResult(null, false));
            try
            {
                using (MainForm form = Window())
                {
                    Select(form, CompanyNode(Field<TreeView>(form, "tvData")));
                    var grid = Field<DataGridView>(form, "dgvNodeData");
                    Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == name && (string)r.Cells[2].Value == "Y");
                    Assert.Equal(code, MainFormProvider.Me.GetAddOnId(m_company, name));

                    typeof(MainForm).GetField("m_selectedAddOn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, code);
                    using (var user = new User(Yes))
                    {
                        Call(form, "cmiGvSetAddOnToManualStart_Click", null, EventArgs.Empty);
                        Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == name && (string)r.Cells[2].Value == "N");
                        Call(form, "cmiGvRemoveAddOn_Click", null, EventArgs.Empty);
                        Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == name);
                        Assert.Equal(new[] { "Set to manual start the add-on " + code + "?", "1 row(s) updated", "Remove the add-on " + code + "?", "1 row(s) updated" }, user.Said);
                    }
                    Assert.Equal(-1, MainFormProvider.Me.GetAddOnId(m_company, name));
                }
            }
            finally
            {
                DbConn.DeleteFromTable(m_company, "SARI", "Code", code);
            }
        }

        [Fact]
        public void WmsSettingsForm_ShowsTheDatabasesVersions_RefusesAWrongOne_AndUpdatesTheVersionRow()
        {
            object dbVersion = DbConn.GetFieldValue(m_company, "TORDENIA_DBVE", "DbVersion", "Code", "Logex", OrderBy.No);
            object branchVersion = DbConn.GetFieldValue(m_company, "TORDENIA_DBVE", "BranchVersion", "Code", "Logex", OrderBy.No);
            var shown = new List<string>();
            using (MainForm form = Window())
            {
                Select(form, CompanyNode(Field<TreeView>(form, "tvData")));
                Action<Form> wrongThenRight = dialog =>
                {
                    shown.Add(Field<TextBox>(dialog, "tbDbVersion").Text + "/" + Field<TextBox>(dialog, "tbBranchVersion").Text);
                    Field<TextBox>(dialog, "tbBranchVersion").Text = "x";
                    Field<Button>(dialog, "btnDbve").PerformClick();
                    Field<TextBox>(dialog, "tbBranchVersion").Text = branchVersion.ToString();
                    Field<Button>(dialog, "btnDbve").PerformClick();
                    dialog.Close();
                };
                using (var user = new User(Yes, wrongThenRight))
                {
                    Call(form, "cmiGvChangeWmsSettings_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "Invalid BranchVersion value", "1 row(s) updated" }, user.Said);
                }
            }
            Assert.Equal(new[] { dbVersion + "/" + branchVersion }, shown);
            Assert.Equal(branchVersion, DbConn.GetFieldValue(m_company, "TORDENIA_DBVE", "BranchVersion", "Code", "Logex", OrderBy.No));
        }

        [Fact]
        public void CompanyResets_SetThePasswordPolicyTheLicenceInformationAndTheManagersPassword_AnEmptyPasswordChangesNothing()
        {
            object password = DbConn.GetFieldValue(m_company, "OUSR", "PASSWORD", "USER_CODE", "manager", OrderBy.No);
            Func<string, Action<Form>> enter = value => dialog =>
            {
                Field<ComboBox>(dialog, "m_cbValue").Text = value;
                dialog.DialogResult = DialogResult.OK;
            };
            try
            {
                using (MainForm form = Window())
                {
                    Select(form, CompanyNode(Field<TreeView>(form, "tvData")));
                    using (var user = new User(Yes, enter(" "), enter("Reset2026")))
                    {
                        Call(form, "cmiGvSetLowPwdPolicy_Click", null, EventArgs.Empty);
                        Call(form, "cmiGvSwitchOffLicenseInfo_Click", null, EventArgs.Empty);
                        Call(form, "cmiGvResetManPwd_Click", null, EventArgs.Empty);
                        Assert.Equal(password, DbConn.GetFieldValue(m_company, "OUSR", "PASSWORD", "USER_CODE", "manager", OrderBy.No));
                        Call(form, "cmiGvResetManPwd_Click", null, EventArgs.Empty);
                        Assert.Equal(new[] { "Set the low password policy (" + m_company + ")?", "1 row(s) updated", "Switch off the licence information (" + m_company + ")?", "1 row(s) updated",
                            "Reset the password of the manager user (" + m_company + ")?", "1 row(s) updated" }, user.Said);
                    }
                }
                DataRow company = DbConn.GetTableData(m_company, "OADM", new List<DbTableField> { new DbTableField { FieldName = "PwdPolicy" }, new DbTableField { FieldName = "LicInfo" } }, null).Rows[0];
                Assert.Equal("L", company["PwdPolicy"]);
                Assert.Equal("N", company["LicInfo"]);
                Assert.Equal(new Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors.TordeniaStringEncryptionConvertor().PasswordEncrypt("Reset2026"),
                    DbConn.GetFieldValue(m_company, "OUSR", "PASSWORD", "USER_CODE", "manager", OrderBy.No));
            }
            finally
            {
                DbConn.UpdateTable(m_company, "OUSR", new Dictionary<string, object> { { "PASSWORD", password } }, "USER_CODE", "manager");
            }
        }
    }
}
