/*
 * Edits one Query object: Load copies its properties, or the header lines and body of its .sql
 * file, into text boxes, and OK validates the boxes and writes them back unless ShowOnly is set.
 * Query and the mode flags must be set before the form loads. In dev mode the save button writes
 * the same "-- Name:" style header that LoadSqlFile reads. The refactor button reparses the
 * command with the MS SQL parser and, when DbName is set, corrects name case against that
 * database. The m_setSyntaxHighlighting flag lets bulk text changes be colored in one pass, and
 * static fields keep window position and size for every instance.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using gudusoft.gsqlparser;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using Button = Fensanix.Foundation.WinGui.Sbo.Button;
using CheckBox = Fensanix.Foundation.WinGui.Sbo.CheckBox;
using Form = Fensanix.Foundation.WinGui.Sbo.Form;
using GroupBox = Fensanix.Foundation.WinGui.Sbo.GroupBox;
using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using TextBox = Fensanix.Foundation.WinGui.Sbo.TextBox;
using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    /// <summary>
    /// Manage Query form.
    /// </summary>
    public class ManageQueryForm : Form, IFormSettingsBackup
    {
        #region Private Members

        /// <summary>
        /// Form id for local settings.
        /// </summary>
        private const string CS_FORM_ID = "QueryEditor";

        /// <summary>
        /// Stored location.
        /// </summary>
        private static Point s_sm_Location = new Point(-1, -1);

        /// <summary>
        /// Stored size.
        /// </summary>
        private static Point s_sm_Size = new Point(-1, -1);

        #endregion

        #region Public Members

        /// <summary>
        /// Query object.
        /// </summary>
        public Query Query;

        /// <summary>
        /// Is new query.
        /// </summary>
        public bool IsNewQuery;

        /// <summary>
        /// Is show only.
        /// </summary>
        public bool ShowOnly;

        /// <summary>
        /// Is dev mode.
        /// </summary>
        public bool IsDevMode;

        /// <summary>
        /// The database name
        /// </summary>
        public string DbName;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageQueryForm"/> class.
        /// </summary>
        public ManageQueryForm()
        {
            InitializeComponent();
            // Hands the eight single-line metadata and filter boxes, all created with Multiline =
            // true by the designer, to the shared helper; the SQL command RichTextBox is left out.
            WinGuiHelper.NoMultiLineTextBoxes(new List<TextBox> { txtDescription, txtFields, txtFile, txtName, txtOrderBy, txtTables, txtTop, txtWhere });
        }

        #endregion

        #region Private consts

        /// <summary>
        /// The NAME flag
        /// </summary>
        private const string NAME = "-- Name:";
        /// <summary>
        /// The DESCRIPTION flag
        /// </summary>
        private const string DESCRIPTION = "-- Description:";
        /// <summary>
        /// The RTABLES flag
        /// </summary>
        private const string RTABLES = "-- Required tables:";
        /// <summary>
        /// The FIELDS flag
        /// </summary>
        private const string FIELDS = "-- Fields:";
        /// <summary>
        /// The TOP flag
        /// </summary>
        private const string TOP = "-- Top:";
        /// <summary>
        /// The WHERE flag
        /// </summary>
        private const string WHERE = "-- Where:";
        /// <summary>
        /// The ORDERBY flag
        /// </summary>
        private const string ORDERBY = "-- OrderBy:";

        #endregion

        #region Private object

        /// <summary>
        /// The error message
        /// </summary>
        private string m_errorMessage;
        /// <summary>
        /// Is sql syntax error
        /// </summary>
        private bool m_isSyntaxError;

        #endregion

        #region Event Handlers

        /// <summary>
        /// The set syntax hightlighting.
        /// </summary>
        private bool m_setSyntaxHighlighting;

        /// <summary>
        /// Loads the query into the form.
        /// </summary>
        private void ManageQueryForm_Load(object sender, EventArgs e)
        {
            // A new ToolTip is built on each load: it appears after 1 s, stays 8 s, waits 0.5 s
            // between controls, and ShowAlways lets it show even while the form is not active.
            ToolTip toolTip = new ToolTip();
            toolTip.AutoPopDelay = 8000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(this.txtName, "The title of the query");
            toolTip.SetToolTip(this.txtTables, "To check the existence of some tables\n(most of the time it is enough to give one)\nThe names of the tables must be separated by commas");
            toolTip.SetToolTip(this.txtFields, "Comma separated list of field names\n(it is enough to specify only those that are worth writing to the where clause)");
            toolTip.SetToolTip(this.chbSqlFile, "Check this if the SQL command is in a file");
            toolTip.SetToolTip(this.btnFileBrowse, "Browse for SQL file");
            toolTip.SetToolTip(this.txtSqlCommand, "Press F1 for Table/Column selector");
            // In ShowOnly mode OK writes nothing back to Query, so its tooltip describes only
            // closing.
            toolTip.SetToolTip(this.btnOk, this.ShowOnly ? "Close the window" : "Save the content and close the window");
            // The save and refactor tooltips are set only when those buttons can be used; the save
            // button is visible only in dev mode and refactor only outside ShowOnly, as set at the
            // end of this method.
            if (!this.ShowOnly)
            {
                if (this.IsDevMode)
                {
                    toolTip.SetToolTip(this.btnSaveIntoSqlFile, "Save the content into a SQL file (e.g. for publishing)");
                }
                toolTip.SetToolTip(this.btnRefactorSqlCmd, "Refactor the SQL command for better compatibility");
            }
            // Query must already be assigned here, since every branch below reads it; a new query
            // leaves the name box empty even if Query.Name holds a value.
            if (!this.IsNewQuery)
            {
                this.txtName.Text = this.Query.Name;
            }
            // Each optional property is copied only when non-empty, so the designer's empty text
            // stays in place otherwise.
            if (!string.IsNullOrEmpty(this.Query.Description))
            {
                this.txtDescription.Text = this.Query.Description;
            }
            if (!string.IsNullOrEmpty(this.Query.RequiredTables))
            {
                this.txtTables.Text = this.Query.RequiredTables;
            }
            if (!string.IsNullOrEmpty(this.Query.Fields))
            {
                this.txtFields.Text = this.Query.Fields;
            }
            if (!string.IsNullOrEmpty(this.Query.Top))
            {
                this.txtTop.Text = this.Query.Top;
            }
            if (!string.IsNullOrEmpty(this.Query.Where))
            {
                this.txtWhere.Text = this.Query.Where;
            }
            if (!string.IsNullOrEmpty(this.Query.OrderBy))
            {
                this.txtOrderBy.Text = this.Query.OrderBy;
            }
            // Three sources for the command: inline SqlCommand when no file name is stored, the
            // file body when the file exists, or a placeholder when the stored path does not
            // exist.
            if (string.IsNullOrEmpty(this.Query.FileName))
            {
                if (!string.IsNullOrEmpty(this.Query.SqlCommand))
                {
                    this.txtSqlCommand.Text = Query.SqlCommand.Trim();
                }
                this.chbSqlFile.Checked = false;
            }
            else if (File.Exists(this.Query.FileName))
            {
                // firstLoad is false, so header lines in the file are dropped from the command but
                // do not overwrite the metadata just copied from Query.
                this.LoadSqlFile(this.Query.FileName, false);
                this.chbSqlFile.Checked = true;
            }
            else
            {
                this.txtFile.Text = this.Query.FileName;
                // The checkbox stays checked, so OK stores FileName again and never saves this
                // placeholder as the command.
                this.txtSqlCommand.Text = "-- Missing SQL file --";
                this.chbSqlFile.Checked = true;
            }

            // Line breaks are rewritten only when the text has no Environment.NewLine at all but
            // does contain "\n"; "a\nb" becomes "a" + NewLine + "b", while text already holding
            // one NewLine is left alone.
            if (this.txtSqlCommand.Text.IndexOf(Environment.NewLine) < 0 && this.txtSqlCommand.Text.IndexOf("\n") >= 0)
            {
                this.txtSqlCommand.Text = this.txtSqlCommand.Text.Replace("\n", Environment.NewLine);
            }

            // Switching between inline and file-based commands is allowed only in dev mode;
            // ShowOnly disables it again below.
            this.chbSqlFile.Enabled = this.IsDevMode;
            // Show-only: the boxes become read-only, and the Top, Where and OrderBy boxes are
            // disabled together through their group box.
            if (this.ShowOnly)
            {
                this.txtName.ReadOnly = true;
                this.txtDescription.ReadOnly = true;
                this.txtTables.ReadOnly = true;
                this.txtFields.ReadOnly = true;
                this.txtSqlCommand.ReadOnly = true;
                this.txtFile.ReadOnly = true;
                this.chbSqlFile.Enabled = false;
                this.btnFileBrowse.Enabled = false;
                this.gbFilters.Enabled = false;
                this.Text = "Query Details";
            }
            else
            {
                // Existing queries keep their name, since OK checks for duplicate names only when
                // IsNewQuery is set.
                this.txtName.ReadOnly = !this.IsNewQuery;
                // Setting Checked above raises CheckedChanged only when the value actually
                // changes, so the handler is called directly to apply the browse, read-only and
                // refactor states in every case; it ignores its arguments, so nulls are fine.
                this.chbSqlFile_CheckedChanged(null, null);
            }
            this.btnSaveIntoSqlFile.Visible = this.IsDevMode;
            this.btnRefactorSqlCmd.Visible = !this.ShowOnly;
            // File-based commands cannot be refactored; this repeats the checkbox handler's rule
            // and also covers ShowOnly, where the handler is not called.
            this.btnRefactorSqlCmd.Enabled = !this.chbSqlFile.Checked;
            // The flag starts false, so TextChanged raised by the assignments above (outside
            // LoadSqlFile, which colors by itself) did no line coloring; it is switched on for
            // typing and the whole text is colored once.
            this.m_setSyntaxHighlighting = true;
            this.SyntaxHighLighting();
        }

        /// <summary>
        /// Restores the stored location and size of the form.
        /// </summary>
        private void ManageQueryForm_Shown(object sender, EventArgs e)
        {
            // Restoring happens only when both stored coordinates are at least 0; the -1 start
            // value means nothing stored yet. The stored size is first raised to MinimumSize (640
            // x 480): a stored (500, 600) becomes (640, 600) and is written back into the static
            // field. Size is not restored without a stored location.
            if (ManageQueryForm.s_sm_Location.X > -1 && ManageQueryForm.s_sm_Location.Y > -1)
            {
                this.Location = new Point(ManageQueryForm.s_sm_Location.X, ManageQueryForm.s_sm_Location.Y);
                if (this.MinimumSize.Width > s_sm_Size.X)
                {
                    s_sm_Size.X = this.MinimumSize.Width;
                }
                if (this.MinimumSize.Height > s_sm_Size.Y)
                {
                    s_sm_Size.Y = this.MinimumSize.Height;
                }
                // The Point holding width and height is turned into a Size, matching how
                // FormClosing stores it.
                this.Size = new Size(s_sm_Size);
            }
        }

        /// <summary>
        /// Browses the SQL file.
        /// </summary>
        private void btnFileBrowse_Click(object sender, EventArgs e)
        {
            // The dialog accepts only existing files and starts at C:\; RestoreDirectory puts the
            // process's current directory back after it closes.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckFileExists = true;
            dialog.InitialDirectory = "C:\\";
            dialog.Multiselect = false;
            dialog.Title = "Select a SQL file";
            dialog.Filter = "SQL files (*.sql)|*.sql";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // firstLoad is true, so header lines of the chosen file fill the name,
                // description, table, field and filter boxes.
                this.LoadSqlFile(dialog.FileName, true);
                // After a file is chosen its text can be edited only in dev mode, and the checkbox
                // and browse button are locked so the file cannot be switched again while the form
                // is open.
                this.txtSqlCommand.ReadOnly = !IsDevMode;
                this.chbSqlFile.Enabled = false;
                this.btnFileBrowse.Enabled = false;
            }
            // Focus returns to the name box whether or not a file was chosen.
            this.txtName.Focus();
        }

        /// <summary>
        /// Loads the sql file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="firstLoad">if set to <c>true</c> [first load].</param>
        private void LoadSqlFile(string fileName, bool firstLoad)
        {
            // Each line is tested against the header prefixes in order, case-sensitively from its
            // first character; the first match wins and the line never reaches the command text,
            // even when firstLoad is false. Header lines may appear anywhere in the file, and a
            // line such as "  -- Name: x" with leading spaces stays in the code. For example "--
            // Top: 10" sets the Top box to "10".
            string[] lines = File.ReadAllLines(fileName);
            StringBuilder code = new StringBuilder();

            foreach (string line in lines)
            {
                if (line.StartsWith(ManageQueryForm.NAME))
                {
                    if (firstLoad)
                    {
                        this.txtName.Text = line.Substring(ManageQueryForm.NAME.Length).Trim();
                    }
                }
                else if (line.StartsWith(ManageQueryForm.DESCRIPTION))
                {
                    if (firstLoad)
                    {
                        this.txtDescription.Text = line.Substring(ManageQueryForm.DESCRIPTION.Length).Trim();
                    }
                }
                else if (line.StartsWith(ManageQueryForm.RTABLES))
                {
                    if (firstLoad)
                    {
                        this.txtTables.Text = line.Substring(ManageQueryForm.RTABLES.Length).Trim();
                    }
                }
                else if (line.StartsWith(ManageQueryForm.FIELDS))
                {
                    if (firstLoad)
                    {
                        this.txtFields.Text = line.Substring(ManageQueryForm.FIELDS.Length).Trim();
                    }
                }
                else if (line.StartsWith(ManageQueryForm.TOP))
                {
                    if (firstLoad)
                    {
                        this.txtTop.Text = line.Substring(ManageQueryForm.TOP.Length).Trim();
                    }
                }
                else if (line.StartsWith(ManageQueryForm.WHERE))
                {
                    if (firstLoad)
                    {
                        this.txtWhere.Text = line.Substring(ManageQueryForm.WHERE.Length).Trim();
                    }
                }
                else if (line.StartsWith(ManageQueryForm.ORDERBY))
                {
                    if (firstLoad)
                    {
                        this.txtOrderBy.Text = line.Substring(ManageQueryForm.ORDERBY.Length).Trim();
                    }
                }
                else
                {
                    // AppendLine ends every kept line with Environment.NewLine, so the command
                    // gains a trailing line break even if the file had none.
                    code.AppendLine(line);
                }
            }

            // The path is shown even when firstLoad is false, and OK later stores this box as
            // Query.FileName.
            this.txtFile.Text = fileName;
            // The flag is dropped while the text is replaced so TextChanged skips its single-line
            // coloring, then one full pass colors the new text.
            this.m_setSyntaxHighlighting = false;
            this.txtSqlCommand.Text = code.ToString();
            this.m_setSyntaxHighlighting = true;
            this.SyntaxHighLighting();
        }

        /// <summary>
        /// Save into SQL file button clicked.
        /// </summary>
        private void btnSaveIntoSqlFile_Click(object sender, EventArgs e)
        {
            // Name and command are required because the name becomes the "-- Name:" header line
            // and the command is the body of the file.
            if (string.IsNullOrWhiteSpace(this.txtName.Text))
            {
                MessageBox.Show("Missing Query Name");
                return;
            }
            if (string.IsNullOrWhiteSpace(this.txtSqlCommand.Text))
            {
                MessageBox.Show("Missing SQL command");
                return;
            }

            // The current file path, if any, is offered as the default, so saving a file-based
            // query overwrites its source unless another path is picked.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "SQL files (*.sql)|*.sql";
            saveFileDialog1.RestoreDirectory = true;
            if (!string.IsNullOrWhiteSpace(this.txtFile.Text))
            {
                saveFileDialog1.FileName = this.txtFile.Text;
            }
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Save code into the file
                StringBuilder code = new StringBuilder();

                // The header uses the exact prefix format LoadSqlFile parses, with a space after
                // the colon that the loader trims; Name is always written and the other lines only
                // when their box is not blank, so a saved file reloads into the same boxes.
                code.AppendLine("-- Name: " + this.txtName.Text);
                if (!string.IsNullOrWhiteSpace(this.txtDescription.Text))
                {
                    code.AppendLine("-- Description: " + this.txtDescription.Text);
                }
                if (!string.IsNullOrWhiteSpace(this.txtTables.Text))
                {
                    code.AppendLine("-- Required tables: " + this.txtTables.Text);
                }
                if (!string.IsNullOrWhiteSpace(this.txtFields.Text))
                {
                    code.AppendLine("-- Fields: " + this.txtFields.Text);
                }
                // Top is written only when MainFormProvider.GetTopValue returns a positive number,
                // the same test OK uses before storing Top.
                if (MainFormProvider.GetTopValue(this.txtTop.Text) > 0)
                {
                    code.AppendLine("-- Top: " + this.txtTop.Text);
                }
                if (!string.IsNullOrWhiteSpace(this.txtWhere.Text))
                {
                    code.AppendLine("-- Where: " + this.txtWhere.Text);
                }
                if (!string.IsNullOrWhiteSpace(this.txtOrderBy.Text))
                {
                    code.AppendLine("-- OrderBy: " + this.txtOrderBy.Text);
                }

                // The command follows the header as typed; any of its lines that start with a
                // header prefix will be read back as header lines on reload.
                code.AppendLine(this.txtSqlCommand.Text);
                File.WriteAllText(saveFileDialog1.FileName, code.ToString());
                // A query that had no file adopts the saved path and gets its checkbox enabled, so
                // it can then be switched to file-based; a query that already had a file keeps its
                // original path in the box even if another was chosen.
                if (string.IsNullOrEmpty(this.txtFile.Text))
                {
                    this.txtFile.Text = saveFileDialog1.FileName;
                    this.chbSqlFile.Enabled = true;
                }
            }
            // Focus returns to the name box whatever the dialog outcome.
            this.txtName.Focus();
        }

        /// <summary>
        /// OK button clicked.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // In ShowOnly mode OK skips validation and leaves Query untouched. Otherwise the
            // checks run in order (name, duplicate name for new queries, file when the checkbox is
            // set, command otherwise), and the first failure shows a message and keeps the form
            // open.
            if (!this.ShowOnly)
            {
                if (string.IsNullOrWhiteSpace(this.txtName.Text))
                {
                    MessageBox.Show("Missing Query Name");
                    this.txtName.Focus();
                    return;
                }
                // The trimmed name is compared against MainFormProvider.QueryTitles and the same
                // trimmed form is stored below, so surrounding spaces never take part in the
                // comparison or the stored name.
                if (this.IsNewQuery && MainFormProvider.QueryTitles.Contains(this.txtName.Text.Trim()))
                {
                    MessageBox.Show("Query Name already exists");
                    this.txtName.Focus();
                    return;
                }
                if (this.chbSqlFile.Checked && string.IsNullOrWhiteSpace(this.txtFile.Text))
                {
                    MessageBox.Show("Missing SQL file");
                    this.txtName.Focus();
                    return;
                }
                if (!this.chbSqlFile.Checked && string.IsNullOrWhiteSpace(this.txtSqlCommand.Text))
                {
                    MessageBox.Show("Missing SQL command");
                    this.txtSqlCommand.Focus();
                    return;
                }

                // Description, tables and fields are stored as typed, even as empty strings,
                // whereas Top, Where and OrderBy below become null when blank.
                this.Query.Name = this.txtName.Text.Trim();
                this.Query.Description = this.txtDescription.Text;
                this.Query.RequiredTables = this.txtTables.Text;
                this.Query.Fields = this.txtFields.Text;
                // Exactly one of FileName and SqlCommand is set and the other is cleared to null,
                // so a saved query is either file-based or inline.
                if (this.chbSqlFile.Checked)
                {
                    this.Query.FileName = this.txtFile.Text;
                    this.Query.SqlCommand = null;
                }
                else
                {
                    this.Query.FileName = null;
                    this.Query.SqlCommand = this.txtSqlCommand.Text;
                }
                // A Top value for which GetTopValue does not return a positive number is stored as
                // null rather than as text.
                this.Query.Top = MainFormProvider.GetTopValue(this.txtTop.Text) > 0 ? this.txtTop.Text : null;
                this.Query.Where = string.IsNullOrWhiteSpace(this.txtWhere.Text) ? null : this.txtWhere.Text;
                this.Query.OrderBy = string.IsNullOrWhiteSpace(this.txtOrderBy.Text) ? null : this.txtOrderBy.Text;
            }

            // Close the form with OK result
            this.DialogResult = DialogResult.OK;
            // Closing raises FormClosing, which stores the window position and size for the next
            // instance.
            this.Close();
        }

        /// <summary>
        /// Event if the is SQL file checkbox changed.
        /// </summary>
        private void chbSqlFile_CheckedChanged(object sender, EventArgs e)
        {
            // Called by the checkbox and directly from Load. Browse is enabled only for file-based
            // queries, their command is read-only except in dev mode, and refactoring is allowed
            // only for inline commands.
            this.btnFileBrowse.Enabled = this.chbSqlFile.Checked;
            this.txtSqlCommand.ReadOnly = this.chbSqlFile.Checked && !this.IsDevMode;
            this.btnRefactorSqlCmd.Enabled = !this.chbSqlFile.Checked;
        }

        /// <summary>
        /// Refactor the SQL command button click event
        /// </summary>
        private void btnRefactorSqlCmd_Click(object sender, EventArgs e)
        {
            // On a syntax error the command text and the metadata boxes stay as they were; only
            // the parser's message is shown.
            Tuple<string, string, string> result = this.CleanSqlCommand(this.txtSqlCommand.Text);
            if (this.m_isSyntaxError)
            {
                MessageBox.Show(this.m_errorMessage);
                return;
            }

            // Coloring is suspended while the text is replaced, then the whole result is colored
            // in one pass.
            this.m_setSyntaxHighlighting = false;
            this.txtSqlCommand.Text = result.Item1;
            this.m_setSyntaxHighlighting = true;
            this.SyntaxHighLighting();

            // Tables and fields are filled only when empty, so values typed by the user survive a
            // refactor; both results are empty strings unless DbName is set and the database
            // lookup ran.
            if (string.IsNullOrEmpty(this.txtTables.Text))
            {
                this.txtTables.Text = result.Item2;
            }
            if (string.IsNullOrEmpty(this.txtFields.Text))
            {
                this.txtFields.Text = result.Item3;
            }
        }

        /// <summary>
        /// Clean the SQL command.
        /// </summary>
        /// <param name="sqlCode">The SQL command.</param>
        /// <returns>The cleaned SQL command, the found tables and the found fields.</returns>
        private Tuple<string, string, string> CleanSqlCommand(string sqlCode)
        {
            // The error fields are reset on each call, so the caller reads only this call's
            // outcome.
            this.m_errorMessage = null;
            this.m_isSyntaxError = false;

            // dicDbo collects, in the first pass, each distinct name the parser tags as
            // dotConstraint, mapped to itself until the database lookup replaces the value with
            // the stored spelling.
            TordeniaDictionary<string, string> dicDbo = new TordeniaDictionary<string, string>();
            StringBuilder sb = new StringBuilder();
            List<string> tables = new List<string>();
            // tableAliases receives the resolved dotConstraint names of the second pass (returned
            // as Item2), tables the names found before FROM (returned as Item3).
            List<string> tableAliases = new List<string>();

            // First pass: parse with the MS SQL dialect and rebuild the text token by token,
            // dropping whitespace tokens, upper-casing keywords and wrapping identifiers in double
            // quotes.
            TGSqlParser parser = new TGSqlParser(EDbVendor.dbvmssql);
            parser.sqltext = sqlCode;
            if (parser.parse() == 0)
            {
                for (int i = 0; i < parser.sqlstatements.Count; i++)
                {
                    TCustomSqlStatement stmt = parser.sqlstatements[i];
                    for (int j = 0; j < stmt.sourcetokenlist.Count; j++)
                    {
                        TSourceToken token = stmt.sourcetokenlist[j];
                        // Line-break and semicolon tokens keep their text, and a semicolon also
                        // starts a new line, so "SELECT 1; SELECT 2" puts the second statement on
                        // its own line.
                        if (token.tokentype == ETokenType.ttreturn || token.tokentype == ETokenType.ttsemicolon)
                        {
                            sb.Append(token.astext + (token.tokentype == ETokenType.ttsemicolon ? Environment.NewLine : string.Empty));
                        }
                        else if (!string.IsNullOrWhiteSpace(token.astext))
                        {
                            switch (token.tokentype)
                            {
                                // Single-quoted literals are copied with their quotes and case
                                // untouched.
                                case ETokenType.ttsinglequotedstring:
                                    sb.Append(token.astext + " ");
                                    break;
                                case ETokenType.ttidentifier:
                                case ETokenType.ttidentifierchain:
                                case ETokenType.ttdoublequotedstring:
                                    // Identifiers are unquoted first, so an already quoted
                                    // "ItemCode" and a bare ItemCode both end as "ItemCode" after
                                    // EscapeString.
                                    string obj = token.toUnQuotedString();
                                    switch (token.DbObjType)
                                    {
                                        case EDbObjectType.dotConstraint:
                                            if (!dicDbo.ContainsKey(obj))
                                            {
                                                dicDbo.Add(obj, obj);
                                            }
                                            break;
                                        case EDbObjectType.variable:
                                            // Variables are upper-cased and, like every identifier
                                            // here, quoted.
                                            obj = obj.ToUpper(); // Upper case
                                            break;
                                        case EDbObjectType.table:
                                            // Nothing to do
                                            break;
                                        default:
                                            // Nothing to do
                                            break;
                                    }
                                    sb.Append(EscapeString(obj) + " ");
                                    break;
                                case ETokenType.ttkeyword:
                                    string keyword = token.toUnQuotedString().ToUpper(); // Upper case
                                    // Without a DbName, a line break goes before SELECT, FROM,
                                    // WHERE and the other IsSpecSqlKeyword keywords, but not
                                    // before the first token. With a DbName the second pass does
                                    // this layout, and that pass runs only when some dotConstraint
                                    // name was found.
                                    if (sb.Length > 0 && string.IsNullOrEmpty(this.DbName) && ManageQueryForm.IsSpecSqlKeyword(keyword))
                                    {
                                        sb.Append(Environment.NewLine);
                                    }
                                    sb.Append(keyword + " ");
                                    break;
                                default:
                                    sb.Append(token.toUnQuotedString() + " ");
                                    break;
                            }
                        }
                    }
                }

                // The second pass runs only with a database name and at least one collected name;
                // otherwise the first-pass text is returned after the quote tidying below.
                if (!string.IsNullOrEmpty(this.DbName) && dicDbo.Count > 0)
                {
                    // Get all tables and views of database
                    DataTable dt = DbConn.GetTablesAndViewsOfDatabase(this.DbName);
                    TordeniaDictionary<string, string> dicTbl = new TordeniaDictionary<string, string>();
                    TordeniaDictionary<string, string> dicCol = new TordeniaDictionary<string, string>();

                    // Lookup the table and view names in the written sequences
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each table or view name is keyed by its lower-cased form; a later name
                        // whose spelling differs from the value already stored under that key is
                        // also added under its exact spelling.
                        string tbl = dr["TABLE_NAME"].ToString();
                        string tblLower = tbl.ToLower();
                        if (dicTbl.ContainsKey(tblLower))
                        {
                            if (dicTbl[tblLower] != tbl && !dicTbl.ContainsKey(tbl))
                            {
                                dicTbl.Add(tbl, tbl); // Add mixed lower and upper case
                            }
                        }
                        else
                        {
                            dicTbl.Add(tblLower, tbl);
                        }
                    }

                    TordeniaDictionary<string, string> dicTable = new TordeniaDictionary<string, string>();
                    // Each collected name is looked up by its exact spelling first, then
                    // lower-cased; names not found keep their written form.
                    foreach (string tbl in dicDbo.Keys)
                    {
                        string tblLower = tbl.ToLower();
                        string realTbl = dicTbl.ContainsKey(tbl) ? dicTbl[tbl] : (dicTbl.ContainsKey(tblLower) ? dicTbl[tblLower] : "");
                        if (!string.IsNullOrEmpty(realTbl))
                        {
                            // dicTable remembers the resolved names, and they are copied into
                            // dicDbo after this loop rather than while its keys are being
                            // enumerated.
                            dicTable.Add(tbl, realTbl);

                            // Columns are read from the table, and from the view of that name when
                            // the table query returns null or no rows.
                            dt = DbConn.GetTableFields(this.DbName, realTbl);
                            if (dt == null || dt.Rows.Count == 0)
                            {
                                dt = DbConn.GetViewFields(this.DbName, realTbl);
                            }

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // Lookup the column names in the written sequences
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Column names of all resolved tables go into one shared
                                    // dictionary keyed like the table names, so a lower-cased
                                    // lookup returns the spelling met first, whichever table it
                                    // came from.
                                    string col = dr["COLUMN_NAME"].ToString();
                                    string colLower = col.ToLower();
                                    if (dicCol.ContainsKey(colLower))
                                    {
                                        if (dicCol[colLower] != col && !dicCol.ContainsKey(col))
                                        {
                                            dicCol.Add(col, col); // Add mixed lower and upper case
                                        }
                                    }
                                    else
                                    {
                                        dicCol.Add(colLower, col);
                                    }
                                }
                            }
                        }
                    }

                    foreach (KeyValuePair<string, string> d in dicTable)
                    {
                        dicDbo[d.Key] = d.Value;
                    }

                    // The first-pass text is parsed again, so this pass sees quoted identifiers
                    // and upper-cased keywords.
                    parser.sqltext = sb.ToString();
                    sb.Clear();

                    // isFrom is set once per call and never cleared, so only identifiers before
                    // the first FROM of the whole text feed the field list, even with several
                    // statements.
                    bool isFrom = false;
                    if (parser.parse() == 0)
                    {
                        // line holds the output line being built; it is flushed to sb at an
                        // IsSpecSqlKeyword keyword, at a semicolon, or when it grows beyond 120
                        // characters.
                        StringBuilder line = new StringBuilder();
                        for (int i = 0; i < parser.sqlstatements.Count; i++)
                        {
                            TCustomSqlStatement stmt = parser.sqlstatements[i];
                            for (int j = 0; j < stmt.sourcetokenlist.Count; j++)
                            {
                                TSourceToken token = stmt.sourcetokenlist[j];
                                if (token.tokentype == ETokenType.ttreturn || token.tokentype == ETokenType.ttsemicolon)
                                {
                                    // A break or semicolon that would push the line past 120
                                    // characters flushes the line first: a 119-character line
                                    // followed by a 2-character token starts a new line with that
                                    // token.
                                    if (line.Length + token.astext.Length > 120)
                                    {
                                        sb.Append(line + Environment.NewLine);
                                        line.Clear();
                                    }
                                    // A line-break token's text stays inside the current line
                                    // followed by a space; only a semicolon ends the line here.
                                    line.Append(token.astext);
                                    if (token.tokentype == ETokenType.ttsemicolon)
                                    {
                                        sb.Append(line + Environment.NewLine);
                                        line.Clear();
                                    }
                                    else
                                    {
                                        line.Append(" ");
                                    }
                                }

                                else if (!string.IsNullOrWhiteSpace(token.astext))
                                {
                                    switch (token.tokentype)
                                    {
                                        case ETokenType.ttsinglequotedstring:
                                            line.Append(token.astext + " ");
                                            break;
                                        case ETokenType.ttidentifier:
                                        case ETokenType.ttidentifierchain:
                                        case ETokenType.ttdoublequotedstring:
                                            string obj = token.toUnQuotedString();
                                            string objLower = obj.ToLower();
                                            // Names starting with "current_" in any case, and
                                            // names followed by "(", are appended unquoted and
                                            // unmapped, so a name used as a function call keeps
                                            // its bare form.
                                            if (!(objLower.StartsWith("current_") || (token.nextSolidToken() != null && token.nextSolidToken().toUnQuotedString() == "(")))
                                            {
                                                switch (token.DbObjType)
                                                {
                                                    // Tokens of the table type are mapped through the
                                                    // column dictionary, exact spelling first, then
                                                    // lower-cased.
                                                    case EDbObjectType.table:
                                                        // If the column name was in mixed case, use the mixed case name now as well
                                                        if (dicCol.ContainsKey(obj))
                                                        {
                                                            obj = dicCol[obj];
                                                        }
                                                        else if (dicCol.ContainsKey(objLower))
                                                        {
                                                            obj = dicCol[objLower];
                                                        }
                                                        break;
                                                    case EDbObjectType.dotConstraint:
                                                        // dotConstraint tokens take the spelling stored in
                                                        // dicDbo, and each distinct result is added to
                                                        // tableAliases.
                                                        obj = dicDbo[obj];
                                                        if (!tableAliases.Contains(obj))
                                                        {
                                                            tableAliases.Add(obj);
                                                        }
                                                        break;
                                                    default:
                                                        // Nothing to do
                                                        break;
                                                }
                                                line.Append(EscapeString(obj) + " ");
                                                // After a table or column token the line is flushed
                                                // once it exceeds 120 characters, so long name lists
                                                // wrap at a name boundary.
                                                if (token.DbObjType == EDbObjectType.table || token.DbObjType == EDbObjectType.column)
                                                {
                                                    if (line.Length > 120)
                                                    {
                                                        sb.Append(line + Environment.NewLine);
                                                        line.Clear();
                                                    }
                                                }

                                                // Before FROM every table or column token is added
                                                // to tables, but a column token first removes the
                                                // last entry. Tokens tagged table A, column B, table
                                                // C, column D give [A], [B], [B, C], [B, D],
                                                // returned as "B,D".
                                                if (!isFrom && (token.DbObjType == EDbObjectType.table || token.DbObjType == EDbObjectType.column))
                                                {
                                                    if (token.DbObjType == EDbObjectType.column && tables.Count > 0)
                                                    {
                                                        tables.RemoveAt(tables.Count - 1);
                                                    }

                                                    tables.Add(obj);
                                                }
                                            }
                                            else
                                            {
                                                // Current_... or function call
                                                line.Append(obj + " ");
                                            }
                                            break;
                                        case ETokenType.ttkeyword:
                                            string keyword = token.toUnQuotedString().ToUpper(); // Upper case
                                            // Here the break comes before every listed keyword
                                            // with no DbName check, since this pass only runs with
                                            // a DbName; an empty line is not flushed.
                                            if (line.Length > 0 && ManageQueryForm.IsSpecSqlKeyword(keyword))
                                            {
                                                sb.Append(line + Environment.NewLine);
                                                line.Clear();
                                            }
                                            line.Append(keyword + " ");
                                            if (keyword == "FROM")
                                            {
                                                isFrom = true;
                                            }
                                            break;
                                        default:
                                            line.Append(token.toUnQuotedString() + " ");
                                            break;
                                    }
                                }
                            }
                        }
                        // The last unfinished line is appended without a trailing break.
                        sb.Append(line.ToString());
                    }
                    else
                    {
                        // On a failed second parse sb was already cleared, so the returned text is
                        // empty; the caller checks m_isSyntaxError and ignores it.
                        this.m_errorMessage = "ERROR: " + parser.Errormessage;
                        this.m_isSyntaxError = true;
                    }
                }

                // Removes spaces the token rebuild put around quoted names: "T0" . "ItemCode" ,
                // becomes "T0"."ItemCode", and ( "X" ) becomes ("X").
                sb.Replace("\" . \"", "\".\"");
                sb.Replace("\" ,", "\",");
                sb.Replace(" ( \"", "(\"");
                sb.Replace("\" )", "\")");
            }
            else
            {
                // On a failed first parse all three results are empty strings.
                this.m_errorMessage = "ERROR: " + parser.Errormessage;
                this.m_isSyntaxError = true;
            }

            // Item1 is the rebuilt text, Item2 the comma-joined tableAliases, Item3 the
            // comma-joined tables, with no spaces after the commas.
            return new Tuple<string, string, string>(sb.ToString(), string.Join(",", tableAliases.ToArray()), string.Join(",", tables));
        }

        /// <summary>
        /// Check is the string the SQL keyword.
        /// </summary>
        /// <param name="sqlKeyword">The SQL keyword</param>
        /// <returns><c>true</c> if the keyword starts a new line.</returns>
        public static bool IsSpecSqlKeyword(string sqlKeyword)
        {
            // The list is rebuilt on each call and compared exactly, so callers must pass
            // upper-case text; both callers upper-case the keyword first.
            List<string> keyWords = new List<string> { "SELECT", "FROM", "LEFT", "RIGHT", "INNER", "WHERE", "GROUP", "ORDER", "UNION", "HAVING" };
            return keyWords.Contains(sqlKeyword);
        }

        /// <summary>
        /// Add double quote to string, to escap the string
        /// </summary>
        /// <param name="str">The string</param>
        /// <returns>The quoted string.</returns>
        public static string EscapeString(string str)
        {
            // Only adds the outer quotes; a double quote inside str is left as it is, so a"b
            // becomes "a"b".
            return "\"" + str + "\"";
        }

        #endregion

        #region Form IFormSettingsBackup Members

        /// <summary>
        /// Returns the static location and size shared by all instances; (-1, -1) means none stored
        /// yet.
        /// </summary>
        public ChildForm GetSettings()
        {
            return new ChildForm
            {
                FormId = ManageQueryForm.CS_FORM_ID,
                FormLocation = ManageQueryForm.s_sm_Location,
                FormSize = ManageQueryForm.s_sm_Size
            };
        }

        /// <summary>
        /// Only settings carrying this form's id are taken; null or another id returns false and
        /// leaves the stored values unchanged. Applied values take effect when the next instance is
        /// shown.
        /// </summary>
        public bool PerformSettings(ChildForm child)
        {
            if (child != null && child.FormId == ManageQueryForm.CS_FORM_ID)
            {
                ManageQueryForm.s_sm_Location = child.FormLocation;
                ManageQueryForm.s_sm_Size = child.FormSize;
                return true;
            }

            return false;
        }

        #endregion

        private void ManageQueryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored on every close, OK or Cancel, so the next instance opens where this one was;
            // the size is kept as a Point of width and height.
            ManageQueryForm.s_sm_Location = new Point(this.Location.X, this.Location.Y);
            ManageQueryForm.s_sm_Size = new Point(this.Size);
        }

        /// <summary>
        /// Reset top left position.
        /// </summary>
        public void ResetTopLeftPosition()
        {
            // Only a stored location is reset, to (0, 0); the -1 value stays so a form with
            // nothing stored still opens at its default place. The stored size is kept, and the
            // change applies at the next Shown.
            if (s_sm_Location.X >= 0)
            {
                s_sm_Location = new Point(0, 0);
            }
        }

        /// <summary>
        /// Text box SQL command text changed event.
        /// </summary>
        private void txtSqlCommand_TextChanged(object sender, EventArgs e)
        {
            // Finds the line around the caret: pos walks back from the character before the caret
            // to just after the previous '\n', staying 0 when none is found. For "ab\ncd" with the
            // caret at 5, pos stops at 3.
            int pos = 0;
            int end = 0;
            if (this.txtSqlCommand.SelectionStart > 0)
            {
                pos = this.txtSqlCommand.SelectionStart - 1;
                for (; pos > 0; pos--)
                {
                    if (this.txtSqlCommand.Text[pos] == '\n')
                    {
                        pos++;
                        break;
                    }
                }
            }

            // end walks forward from the caret to the next '\n' or the end of the text; in the
            // example above it stays 5, so "cd" is recolored starting at 3.
            end = this.txtSqlCommand.SelectionStart;
            for (; end < this.txtSqlCommand.Text.Length; end++)
            {
                if (this.txtSqlCommand.Text[end] == '\n')
                {
                    break;
                }
            }

            // Only the caret's line is recolored, so text pasted over several lines is colored
            // only on that line until a full pass.
            this.SyntaxHighLightingOneLine(this.txtSqlCommand.Text.Substring(pos, end - pos), pos, true);
        }

        /// <summary>
        /// Syntax highlighting for SQL commands
        /// </summary>
        private void SyntaxHighLighting()
        {
            // The text is split on '\n', and each piece starts at its predecessor's start plus its
            // length plus 1 for the removed separator: "ab\ncd" gives "ab" at 0 and "cd" at 3.
            int linePosition = 0;
            foreach (string line in this.txtSqlCommand.Text.Split('\n'))
            {
                this.SyntaxHighLightingOneLine(line, linePosition, false);
                linePosition += line.Length + 1;
            }
            // The selection moves to the start with black regular formatting, so text typed there
            // does not take the color of the last colored piece.
            this.txtSqlCommand.SelectionStart = 0;
            this.txtSqlCommand.SelectionLength = 0;
            this.txtSqlCommand.SelectionColor = Color.Black;
            this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Regular);
        }

        /// <summary>
        /// Syntax highlighting for one-one line of SQL command
        /// </summary>
        private void SyntaxHighLightingOneLine(string line, int position, bool realTime)
        {
            // Assignments to Text raise TextChanged; this flag lets callers switch line coloring
            // off while they replace text.
            if (!this.m_setSyntaxHighlighting)
            {
                return;
            }

            // While typing, drawing is held until the pass ends and the user's caret and selection
            // are restored, since coloring moves the selection piece by piece; a full pass resets
            // the selection itself.
            if (realTime)
            {
                this.txtSqlCommand.SuspendDrawing();
            }
            int startPos = this.txtSqlCommand.SelectionStart;
            int selectionLength = this.txtSqlCommand.SelectionLength;

            // The capturing group keeps each delimiter as its own piece: "a.b," splits into "a",
            // ".", "b", "," and a final empty piece, so the pieces join back into the line
            // exactly.
            string[] improvement = System.Text.RegularExpressions.Regex.Split(line, @"([ \t().,;'])");
            int currentPos = 0;
            bool doColoring = false;
            foreach (string str in improvement)
            {
                // Every piece is first reset to black regular, or red inside a single-quoted
                // string, so a word that lost its keyword status also loses its old color.
                this.txtSqlCommand.SelectionStart = position;
                this.txtSqlCommand.SelectionLength = str.Length;
                this.txtSqlCommand.SelectionColor = doColoring ? Color.Red : Color.Black;
                this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Regular);
                if (!string.IsNullOrWhiteSpace(str))
                {
                    // A piece starting with "--" colors the rest of the line green italic and ends
                    // the scan; this test comes before the string state, so it applies inside
                    // quotes too.
                    if (str.StartsWith("--"))
                    {
                        this.txtSqlCommand.SelectionLength = line.Length - currentPos;
                        this.txtSqlCommand.SelectionColor = Color.Green;
                        this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Italic);
                        break;
                    }
                    else if (str == "'")
                    {
                        // A single quote is red and toggles the string state, so everything up to
                        // the next quote on this line is red; the state does not carry over to the
                        // next line.
                        this.txtSqlCommand.SelectionColor = Color.Red;
                        doColoring = !doColoring;
                    }
                    else if (!doColoring && SqlHelper.IsSqlKeyword(str))
                    {
                        // Keyword, sub-keyword and function tests use SqlHelper and apply only
                        // outside strings, in that priority order.
                        this.txtSqlCommand.SelectionColor = Color.Blue;
                        this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Bold);
                    }
                    else if (!doColoring && SqlHelper.IsSqlSubKeyword(str))
                    {
                        this.txtSqlCommand.SelectionColor = Color.Gray;
                        this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Bold);
                    }
                    else if (!doColoring && SqlHelper.IsSqlFunction(str))
                    {
                        this.txtSqlCommand.SelectionColor = Color.DeepPink;
                        this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Bold);
                    }
                    else if (!doColoring && str.StartsWith("\"") && str.EndsWith("\""))
                    {
                        // A whole quoted identifier is steel blue; one containing a space splits
                        // into pieces such as "Item and Code" that match neither end test.
                        this.txtSqlCommand.SelectionColor = Color.SteelBlue;
                        this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Regular);
                    }
                    else if (!doColoring && (Char.IsDigit(str[0]) || (str.Length > 1 && str[0] == '-' && Char.IsDigit(str[1]))))
                    {
                        // Pieces starting with a digit, or with '-' followed by a digit, are red
                        // as numbers; "-5" arrives as one piece because '-' is not a delimiter.
                        this.txtSqlCommand.SelectionColor = Color.Red;
                        this.txtSqlCommand.SelectionFont = new Font("Consolas", 11.25F, FontStyle.Regular);
                    }
                }
                // Both counters advance by the piece length: position indexes the whole text box,
                // currentPos this line, for the comment length above.
                position += str.Length;
                currentPos += str.Length;
            }

            if (realTime)
            {
                this.txtSqlCommand.SelectionStart = startPos;
                this.txtSqlCommand.SelectionLength = selectionLength;
                this.txtSqlCommand.ResumeDrawing();
            }
        }

        /// <summary>
        /// Key down event of the SQL command text box.
        /// </summary>
        private void txtSqlCommand_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens the table and column selector for DbName and inserts its result at the
            // caret; the key press is suppressed even when the selector is cancelled.
            if (e.KeyCode == Keys.F1)
            {
                TabColSelectorForm dlg = new TabColSelectorForm(this.DbName);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The caret is saved because it is needed again after the whole text is
                    // replaced.
                    int pos = this.txtSqlCommand.SelectionStart;
                    // A space is added before the insert unless the caret is at the start or after
                    // whitespace, and after it unless the caret is at the end or before
                    // whitespace; inserting X between "SELECT" and "FROM" with no gap gives
                    // "SELECT X FROM".
                    string pre = " ";
                    if (this.txtSqlCommand.SelectionStart == 0 || char.IsWhiteSpace(this.txtSqlCommand.Text[this.txtSqlCommand.SelectionStart - 1]))
                    {
                        pre = string.Empty;
                    }
                    string ap = " ";
                    if (this.txtSqlCommand.SelectionStart == this.txtSqlCommand.TextLength || char.IsWhiteSpace(this.txtSqlCommand.Text[this.txtSqlCommand.SelectionStart]))
                    {
                        ap = string.Empty;
                    }
                    // Replacing Text drops all formatting, so coloring waits for the full pass
                    // once the new text is in place.
                    this.m_setSyntaxHighlighting = false;
                    this.txtSqlCommand.Text = this.txtSqlCommand.Text.Insert(this.txtSqlCommand.SelectionStart, pre + dlg.GetResult + ap);
                    this.txtSqlCommand.Refresh();
                    this.m_setSyntaxHighlighting = true;
                    this.btnRefactorSqlCmd.Focus();
                    this.SyntaxHighLighting();
                    this.txtSqlCommand.Focus();
                    // The caret lands right after the inserted text, added spaces included: for
                    // pos 6 and " X " it goes to 9.
                    this.txtSqlCommand.SelectionStart = pos + pre.Length + dlg.GetResult.Length + ap.Length;
                }

                e.SuppressKeyPress = true;
                return;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// OK is the form's AcceptButton and runs btnOk_Click for validation and saving.
        /// </summary>
        private Button btnOk;
        /// <summary>
        /// Cancel has no click handler; its DialogResult and the form's CancelButton setting close
        /// the dialog with Cancel without changing Query.
        /// </summary>
        private Button btnCancel;
        private Label lblName;
        private Label lblDescription;
        private Label lblTables;
        private Label lblFields;
        /// <summary>
        /// Checked means the command comes from txtFile's path; its state decides which of FileName
        /// and SqlCommand OK keeps.
        /// </summary>
        private CheckBox chbSqlFile;
        private TextBox txtName;
        private TextBox txtDescription;
        private TextBox txtTables;
        private TextBox txtFields;
        /// <summary>
        /// Read-only path box, filled only by LoadSqlFile, by the first save to a file, or by Load
        /// when the stored file does not exist.
        /// </summary>
        private TextBox txtFile;
        private Button btnFileBrowse;
        private Label lblSqlCommand;
        private Button btnSaveIntoSqlFile;
        /// <summary>
        /// Holds the Top, Where and OrderBy boxes, so disabling it in ShowOnly locks all three.
        /// </summary>
        private GroupBox gbFilters;
        private TextBox txtOrderBy;
        private TextBox txtWhere;
        private TextBox txtTop;
        private Label lblOrderBy;
        private Label lblWhere;
        private Label lblTop;
        private Button btnRefactorSqlCmd;
        /// <summary>
        /// A plain RichTextBox rather than the library TextBox, since highlighting colors ranges of
        /// the text; its MaxLength is 32767.
        /// </summary>
        private RichTextBox txtSqlCommand;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container when present, then lets the base form dispose its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.lblName = new Label();
            this.lblDescription = new Label();
            this.lblTables = new Label();
            this.lblFields = new Label();
            this.chbSqlFile = new CheckBox();
            this.txtName = new TextBox();
            this.txtDescription = new TextBox();
            this.txtTables = new TextBox();
            this.txtFields = new TextBox();
            this.txtFile = new TextBox();
            this.btnFileBrowse = new Button();
            this.lblSqlCommand = new Label();
            this.btnSaveIntoSqlFile = new Button();
            this.gbFilters = new GroupBox();
            this.txtOrderBy = new TextBox();
            this.txtWhere = new TextBox();
            this.txtTop = new TextBox();
            this.lblOrderBy = new Label();
            this.lblWhere = new Label();
            this.lblTop = new Label();
            this.btnRefactorSqlCmd = new Button();
            this.txtSqlCommand = new RichTextBox();
            this.gbFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOk.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnOk.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnOk.Image = null;
            this.btnOk.LocalizationKey = null;
            this.btnOk.Location = new Point(16, 521);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnCancel.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnCancel.Image = null;
            this.btnCancel.LocalizationKey = null;
            this.btnCancel.Location = new Point(549, 521);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.LocalizationKey = null;
            this.lblName.Location = new Point(16, 44);
            this.lblName.Margin = new Padding(0, 0, 0, 1);
            this.lblName.Name = "lblName";
            this.lblName.Padding = new Padding(0, 0, 0, 1);
            this.lblName.Size = new Size(35, 14);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.LocalizationKey = null;
            this.lblDescription.Location = new Point(16, 69);
            this.lblDescription.Margin = new Padding(0, 0, 0, 1);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new Padding(0, 0, 0, 1);
            this.lblDescription.Size = new Size(60, 14);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTables
            // 
            this.lblTables.AutoSize = true;
            this.lblTables.LocalizationKey = null;
            this.lblTables.Location = new Point(16, 94);
            this.lblTables.Margin = new Padding(0, 0, 0, 1);
            this.lblTables.Name = "lblTables";
            this.lblTables.Padding = new Padding(0, 0, 0, 1);
            this.lblTables.Size = new Size(81, 14);
            this.lblTables.TabIndex = 4;
            this.lblTables.Text = "Required tables";
            this.lblTables.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFields
            // 
            this.lblFields.AutoSize = true;
            this.lblFields.LocalizationKey = null;
            this.lblFields.Location = new Point(16, 119);
            this.lblFields.Margin = new Padding(0, 0, 0, 1);
            this.lblFields.Name = "lblFields";
            this.lblFields.Padding = new Padding(0, 0, 0, 1);
            this.lblFields.Size = new Size(34, 14);
            this.lblFields.TabIndex = 6;
            this.lblFields.Text = "Fields";
            this.lblFields.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chbSqlFile
            // 
            this.chbSqlFile.AutoSize = true;
            this.chbSqlFile.FlatStyle = FlatStyle.Flat;
            this.chbSqlFile.LocalizationKey = null;
            this.chbSqlFile.Location = new Point(19, 144);
            this.chbSqlFile.Name = "chbSqlFile";
            this.chbSqlFile.Size = new Size(82, 17);
            this.chbSqlFile.TabIndex = 8;
            this.chbSqlFile.Text = "Use SQL file";
            this.chbSqlFile.UseVisualStyleBackColor = true;
            this.chbSqlFile.CheckedChanged += new EventHandler(this.chbSqlFile_CheckedChanged);
            // 
            // txtName
            // 
            this.txtName.BackColor = Color.White;
            this.txtName.BorderStyle = BorderStyle.FixedSingle;
            this.txtName.Location = new Point(138, 43);
            this.txtName.Margin = new Padding(0, 0, 0, 1);
            this.txtName.Multiline = true;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(245, 20);
            this.txtName.TabIndex = 1;
            this.txtName.WordWrap = false;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.BackColor = Color.White;
            this.txtDescription.BorderStyle = BorderStyle.FixedSingle;
            this.txtDescription.Location = new Point(138, 68);
            this.txtDescription.Margin = new Padding(0, 0, 0, 1);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(486, 20);
            this.txtDescription.TabIndex = 3;
            this.txtDescription.WordWrap = false;
            // 
            // txtTables
            // 
            this.txtTables.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTables.BackColor = Color.White;
            this.txtTables.BorderStyle = BorderStyle.FixedSingle;
            this.txtTables.Location = new Point(138, 93);
            this.txtTables.Margin = new Padding(0, 0, 0, 1);
            this.txtTables.Multiline = true;
            this.txtTables.Name = "txtTables";
            this.txtTables.Size = new Size(486, 20);
            this.txtTables.TabIndex = 5;
            this.txtTables.WordWrap = false;
            // 
            // txtFields
            // 
            this.txtFields.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFields.BackColor = Color.White;
            this.txtFields.BorderStyle = BorderStyle.FixedSingle;
            this.txtFields.Location = new Point(138, 118);
            this.txtFields.Margin = new Padding(0, 0, 0, 1);
            this.txtFields.Multiline = true;
            this.txtFields.Name = "txtFields";
            this.txtFields.Size = new Size(486, 20);
            this.txtFields.TabIndex = 7;
            this.txtFields.WordWrap = false;
            // 
            // txtFile
            // 
            this.txtFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFile.BackColor = Color.FromArgb(231, 231, 231);
            this.txtFile.BorderStyle = BorderStyle.FixedSingle;
            this.txtFile.Location = new Point(138, 143);
            this.txtFile.Margin = new Padding(0, 0, 0, 1);
            this.txtFile.Multiline = true;
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new Size(435, 20);
            this.txtFile.TabIndex = 9;
            this.txtFile.TabStop = false;
            // 
            // btnFileBrowse
            // 
            this.btnFileBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFileBrowse.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnFileBrowse.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnFileBrowse.Image = null;
            this.btnFileBrowse.LocalizationKey = null;
            this.btnFileBrowse.Location = new Point(588, 142);
            this.btnFileBrowse.Name = "btnFileBrowse";
            this.btnFileBrowse.Size = new Size(36, 23);
            this.btnFileBrowse.TabIndex = 10;
            this.btnFileBrowse.Text = "...";
            this.btnFileBrowse.UseVisualStyleBackColor = true;
            this.btnFileBrowse.Click += new EventHandler(this.btnFileBrowse_Click);
            // 
            // lblSqlCommand
            // 
            this.lblSqlCommand.AutoSize = true;
            this.lblSqlCommand.LocalizationKey = null;
            this.lblSqlCommand.Location = new Point(16, 169);
            this.lblSqlCommand.Margin = new Padding(0, 0, 0, 1);
            this.lblSqlCommand.Name = "lblSqlCommand";
            this.lblSqlCommand.Padding = new Padding(0, 0, 0, 1);
            this.lblSqlCommand.Size = new Size(77, 14);
            this.lblSqlCommand.TabIndex = 11;
            this.lblSqlCommand.Text = "SQL command";
            this.lblSqlCommand.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnSaveIntoSqlFile
            // 
            this.btnSaveIntoSqlFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSaveIntoSqlFile.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnSaveIntoSqlFile.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnSaveIntoSqlFile.Image = null;
            this.btnSaveIntoSqlFile.LocalizationKey = null;
            this.btnSaveIntoSqlFile.Location = new Point(153, 521);
            this.btnSaveIntoSqlFile.Name = "btnSaveIntoSqlFile";
            this.btnSaveIntoSqlFile.Size = new Size(115, 23);
            this.btnSaveIntoSqlFile.TabIndex = 15;
            this.btnSaveIntoSqlFile.Text = "Save to SQL file";
            this.btnSaveIntoSqlFile.UseVisualStyleBackColor = false;
            this.btnSaveIntoSqlFile.Click += new EventHandler(this.btnSaveIntoSqlFile_Click);
            // 
            // gbFilters
            // 
            this.gbFilters.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbFilters.Controls.Add(this.txtOrderBy);
            this.gbFilters.Controls.Add(this.txtWhere);
            this.gbFilters.Controls.Add(this.txtTop);
            this.gbFilters.Controls.Add(this.lblOrderBy);
            this.gbFilters.Controls.Add(this.lblWhere);
            this.gbFilters.Controls.Add(this.lblTop);
            this.gbFilters.LocalizationKey = null;
            this.gbFilters.Location = new Point(16, 412);
            this.gbFilters.Margin = new Padding(0, 0, 0, 1);
            this.gbFilters.Name = "gbFilters";
            this.gbFilters.Size = new Size(506, 103);
            this.gbFilters.TabIndex = 16;
            this.gbFilters.TabStop = false;
            this.gbFilters.Text = "Additional Filters";
            // 
            // txtOrderBy
            // 
            this.txtOrderBy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtOrderBy.BackColor = Color.White;
            this.txtOrderBy.BorderStyle = BorderStyle.FixedSingle;
            this.txtOrderBy.Location = new Point(57, 70);
            this.txtOrderBy.Margin = new Padding(0, 0, 0, 1);
            this.txtOrderBy.Multiline = true;
            this.txtOrderBy.Name = "txtOrderBy";
            this.txtOrderBy.Size = new Size(438, 20);
            this.txtOrderBy.TabIndex = 6;
            this.txtOrderBy.WordWrap = false;
            // 
            // txtWhere
            // 
            this.txtWhere.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtWhere.BackColor = Color.White;
            this.txtWhere.BorderStyle = BorderStyle.FixedSingle;
            this.txtWhere.Location = new Point(57, 46);
            this.txtWhere.Margin = new Padding(0, 0, 0, 1);
            this.txtWhere.Multiline = true;
            this.txtWhere.Name = "txtWhere";
            this.txtWhere.Size = new Size(438, 20);
            this.txtWhere.TabIndex = 5;
            this.txtWhere.WordWrap = false;
            // 
            // txtTop
            // 
            this.txtTop.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtTop.BackColor = Color.White;
            this.txtTop.BorderStyle = BorderStyle.FixedSingle;
            this.txtTop.Location = new Point(57, 22);
            this.txtTop.Margin = new Padding(0, 0, 0, 1);
            this.txtTop.Multiline = true;
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new Size(87, 20);
            this.txtTop.TabIndex = 4;
            this.txtTop.WordWrap = false;
            // 
            // lblOrderBy
            // 
            this.lblOrderBy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblOrderBy.AutoSize = true;
            this.lblOrderBy.LocalizationKey = null;
            this.lblOrderBy.Location = new Point(5, 71);
            this.lblOrderBy.Margin = new Padding(0, 0, 0, 1);
            this.lblOrderBy.Name = "lblOrderBy";
            this.lblOrderBy.Padding = new Padding(0, 0, 0, 1);
            this.lblOrderBy.Size = new Size(48, 14);
            this.lblOrderBy.TabIndex = 3;
            this.lblOrderBy.Text = "Order By";
            this.lblOrderBy.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblWhere
            // 
            this.lblWhere.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblWhere.AutoSize = true;
            this.lblWhere.LocalizationKey = null;
            this.lblWhere.Location = new Point(5, 47);
            this.lblWhere.Margin = new Padding(0, 0, 0, 1);
            this.lblWhere.Name = "lblWhere";
            this.lblWhere.Padding = new Padding(0, 0, 0, 1);
            this.lblWhere.Size = new Size(39, 14);
            this.lblWhere.TabIndex = 2;
            this.lblWhere.Text = "Where";
            this.lblWhere.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTop
            // 
            this.lblTop.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblTop.AutoSize = true;
            this.lblTop.LocalizationKey = null;
            this.lblTop.Location = new Point(5, 23);
            this.lblTop.Margin = new Padding(0, 0, 0, 1);
            this.lblTop.Name = "lblTop";
            this.lblTop.Padding = new Padding(0, 0, 0, 1);
            this.lblTop.Size = new Size(26, 14);
            this.lblTop.TabIndex = 1;
            this.lblTop.Text = "Top";
            this.lblTop.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnRefactorSqlCmd
            // 
            this.btnRefactorSqlCmd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRefactorSqlCmd.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnRefactorSqlCmd.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnRefactorSqlCmd.Image = null;
            this.btnRefactorSqlCmd.LocalizationKey = null;
            this.btnRefactorSqlCmd.Location = new Point(367, 521);
            this.btnRefactorSqlCmd.Name = "btnRefactorSqlCmd";
            this.btnRefactorSqlCmd.Size = new Size(115, 23);
            this.btnRefactorSqlCmd.TabIndex = 17;
            this.btnRefactorSqlCmd.Text = "Refactor Sql Cmd";
            this.btnRefactorSqlCmd.UseVisualStyleBackColor = false;
            this.btnRefactorSqlCmd.Click += new EventHandler(this.btnRefactorSqlCmd_Click);
            // 
            // txtSqlCommand
            // 
            this.txtSqlCommand.AcceptsTab = true;
            this.txtSqlCommand.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSqlCommand.BorderStyle = BorderStyle.FixedSingle;
            this.txtSqlCommand.Font = new Font("Consolas", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtSqlCommand.Location = new Point(16, 187);
            this.txtSqlCommand.Margin = new Padding(1);
            this.txtSqlCommand.MaxLength = 32767;
            this.txtSqlCommand.Name = "txtSqlCommand";
            this.txtSqlCommand.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            this.txtSqlCommand.Size = new Size(608, 222);
            this.txtSqlCommand.TabIndex = 12;
            this.txtSqlCommand.Text = "";
            this.txtSqlCommand.WordWrap = false;
            this.txtSqlCommand.TextChanged += new EventHandler(this.txtSqlCommand_TextChanged);
            this.txtSqlCommand.KeyDown += new KeyEventHandler(this.txtSqlCommand_KeyDown);
            // 
            // ManageQueryForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(640, 560);
            this.Controls.Add(this.txtSqlCommand);
            this.Controls.Add(this.btnRefactorSqlCmd);
            this.Controls.Add(this.gbFilters);
            this.Controls.Add(this.btnSaveIntoSqlFile);
            this.Controls.Add(this.lblSqlCommand);
            this.Controls.Add(this.btnFileBrowse);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.txtFields);
            this.Controls.Add(this.txtTables);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.chbSqlFile);
            this.Controls.Add(this.lblFields);
            this.Controls.Add(this.lblTables);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(640, 480);
            this.Name = "ManageQueryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Manage Query";
            this.FormClosing += new FormClosingEventHandler(this.ManageQueryForm_FormClosing);
            this.Load += new EventHandler(this.ManageQueryForm_Load);
            this.Shown += new EventHandler(this.ManageQueryForm_Shown);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.lblTables, 0);
            this.Controls.SetChildIndex(this.lblFields, 0);
            this.Controls.SetChildIndex(this.chbSqlFile, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.txtDescription, 0);
            this.Controls.SetChildIndex(this.txtTables, 0);
            this.Controls.SetChildIndex(this.txtFields, 0);
            this.Controls.SetChildIndex(this.txtFile, 0);
            this.Controls.SetChildIndex(this.btnFileBrowse, 0);
            this.Controls.SetChildIndex(this.lblSqlCommand, 0);
            this.Controls.SetChildIndex(this.btnSaveIntoSqlFile, 0);
            this.Controls.SetChildIndex(this.gbFilters, 0);
            this.Controls.SetChildIndex(this.btnRefactorSqlCmd, 0);
            this.Controls.SetChildIndex(this.txtSqlCommand, 0);
            this.gbFilters.ResumeLayout(false);
            this.gbFilters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
