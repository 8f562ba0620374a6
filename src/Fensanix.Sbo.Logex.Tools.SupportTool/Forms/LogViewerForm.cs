/*
 * Reads a text log file line by line and shows each entry as a row of a grid, with its timestamp,
 * time until the next entry, id, type text and details. An entry starts at a line whose first 23
 * characters look like a timestamp. Each later line is added to the current entry's details until
 * the next entry line. The first line is split on spaces into the columns, and the entry is kept
 * only if it passes the optional from-date, keyword and level-checkbox filters. The window's
 * position and size live in static fields shared by all instances: they are saved on closing,
 * restored when the form is shown, and exchanged with a ChildForm through IFormSettingsBackup.
 */
using log4net.Core;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public partial class LogViewerForm : Foundation.WinGui.Sbo.Form, IFormSettingsBackup
    {
        #region Constants

        /// <summary>
        /// Identifies this form's ChildForm record; PerformSettings accepts only a record carrying
        /// this id.
        /// </summary>
        private const string CS_FORM_ID = "LogViewer";

        #endregion


        #region PUBLIC MEMBERS

        public LogViewerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file name is fixed for the form's lifetime; Load does nothing when it is null or
        /// empty, so the parameterless constructor gives an empty viewer.
        /// </summary>
        public LogViewerForm(string filename) : this()
        {
            this.m_logFileName = filename;
        }

        #endregion

        #region PRIVATE MEMBERS

        /// <summary>   File name of the log file. </summary>
        private readonly string m_logFileName;

        #endregion

        #region EVENTS

        private void LogViewerForm_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.m_logFileName))
            {
                // DropDown lets the user type any keyword besides the presets; index 0 ("not set")
                // means no keyword.
                this.cbxKeywords.DropDownStyle = ComboBoxStyle.DropDown;
                this.cbxKeywords.SelectedIndex = 0;
                this.Text = this.Text + " - " + this.m_logFileName;

                // The designer leaves the date picker unchecked, so the first load has no date
                // filter.
                this.LoadLogData();

                if (this.dgvLog.DataSource != null)
                {
                    // Only the first four columns are fitted to their content; the Details column
                    // keeps its width.
                    this.dgvLog.AutoResizeColumn(0);
                    this.dgvLog.AutoResizeColumn(1);
                    this.dgvLog.AutoResizeColumn(2);
                    this.dgvLog.AutoResizeColumn(3);
                }

                // Setting SelectedIndex above raises cbxKeywords_SelectedIndexChanged, which
                // enables this button, so it must be disabled after that.
                this.btnClearFilter.Enabled = false;
                // Defaults the date to today but leaves the filter off until the user ticks the
                // box.
                this.dtDateFrom.Value = DateTime.Now.Date;
                this.dtDateFrom.Checked = false;
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Rebuilds the whole table from disk on each call, so filter changes only show after Load,
        /// Set filter or Clear filter.
        /// </summary>
        private void LoadLogData()
        {
            this.dgvLog.DataSource = this.GetLogData();
        }

        /// <summary>
        /// Gets the relevant log data from the opened log file.
        /// </summary>
        /// <returns>Filtered log data.</returns>
        private DataTable GetLogData()
        {
            bool isDateFilter = this.dtDateFrom.Checked;
            string filterDate = null;
            if (isDateFilter)
            {
                // Produces e.g. "2019-04-08", compared ordinally with the entry line's first
                // token, so "2019-04-08" and later dates pass and "2019-04-07" does not.
                filterDate = $"{this.dtDateFrom.Value.Year:D4}-{this.dtDateFrom.Value.Month:D2}-{this.dtDateFrom.Value.Day:D2}";
            }

            // Any index other than 0 uses the box's current text as the keyword.
            string keyword = this.cbxKeywords.SelectedIndex != 0 ? this.cbxKeywords.Text : null;
            if (isDateFilter || !string.IsNullOrEmpty(keyword))
            {
                // Only ever enables the button here; disabling is left to Load and Clear filter.
                this.btnClearFilter.Enabled = true;
            }

            var fileContent = new DataTable();
            fileContent.Columns.Add("Timestamp");
            fileContent.Columns.Add("Duration Time");
            fileContent.Columns.Add("Id");
            // Column 1, "Duration Time", is written later by going back to the previous row once
            // the next timestamp is known.
            fileContent.Columns.Add("Type / Location / Message");
            fileContent.Columns.Add("Details");

            try
            {
                // ReadWrite sharing lets the file be read while another process still has it open
                // for writing.
                using (FileStream fs = File.Open(this.m_logFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fs))
                {
                    string line;
                    // State for the entry being built: its fields, its details in lineSB, whether
                    // it passed the date and keyword tests, the last parsed time, and the row
                    // count at which a duration was last written.
                    string timestamp_Line = null;
                    string location_Line = null;
                    string log_Type_and_SomethingLine = null;
                    var lineSB = new StringBuilder();
                    bool isLogIncluded = false;
                    int lookUpCountLastTime = 0;
                    DateTime? previousTime = null;

                    while ((line = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            if (IsNewLogItem(line))
                            {
                                // The previous entry becomes a row only now, when the next entry
                                // begins; its duration stays empty until the next timestamp is
                                // parsed.
                                if (isLogIncluded)
                                {
                                    if (IsLogTypeFiltered(log_Type_and_SomethingLine))
                                    {
                                        fileContent.Rows.Add(timestamp_Line, string.Empty, location_Line,
                                            log_Type_and_SomethingLine, lineSB.ToString());
                                    }
                                }

                                // Repeated spaces give empty tokens; they still count as positions
                                // here and are only skipped in the details loop.
                                var tmpLine = line.Split(new char[] { ' ' });
                                timestamp_Line = null;
                                location_Line = null;
                                log_Type_and_SomethingLine = null;
                                lineSB.Clear();
                                isLogIncluded = false;

                                // An entry failing the date test or with fewer than four tokens
                                // keeps a null timestamp, so its continuation lines are dropped
                                // too.
                                if ((!isDateFilter || string.Compare(tmpLine[0], filterDate, StringComparison.Ordinal) >= 0)
                                    && tmpLine.Length >= 4)
                                {
                                    int index = 1;
                                    // Three shapes: "2019-04-08-10:15:30,123:" gives "2019-04-08
                                    // 10:15:30,123" with index 1; separate date and time tokens
                                    // are joined and index becomes 2; if token 1 starts with
                                    // MESSAGE, token 0 has 'T' replaced by a space and index
                                    // becomes 2, skipping that token.
                                    timestamp_Line = !tmpLine[1].StartsWith("MESSAGE", StringComparison.OrdinalIgnoreCase)
                                        ? tmpLine[0].Length > 10 && tmpLine[0].ElementAt(10) == '-'
                                            ? tmpLine[0].Substring(0, 10) + " " +
                                              tmpLine[0].Substring(11).Trim(':')
                                            : tmpLine[0] + " " + tmpLine[index++]
                                        : tmpLine[index++ - 1].Replace('T', ' ');

                                    DateTime time;
                                    TimeSpan timeDiff;
                                    if (Regex.Matches(timestamp_Line, @"(\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},\d{3})").Count > 0)
                                    {
                                        // The first parsed time, or any time before a row exists,
                                        // only seeds previousTime.
                                        if (!previousTime.HasValue || fileContent.Rows.Count == 0)
                                        {
                                            previousTime = DateTime.ParseExact(timestamp_Line, "yyyy-MM-dd HH:mm:ss,fff",
                                                null /* not working for current culture apparently*/ );
                                        }
                                        else
                                        {
                                            time = DateTime.ParseExact(timestamp_Line, "yyyy-MM-dd HH:mm:ss,fff",
                                                null /* not working for current culture apparently*/ );

                                            //update previous line with current diff time
                                            if (lookUpCountLastTime != fileContent.Rows.Count)
                                            {
                                                // Example: 10:15:30,123 then 10:15:31,456 gives
                                                // "00:00:01,333"; gaps of ten minutes or more show
                                                // the dashed placeholder.
                                                timeDiff = time - previousTime.Value;

                                                //in case we dump some time into logs, we want to hide the time difference
                                                fileContent.Rows[fileContent.Rows.Count - 1][1] = timeDiff.TotalMinutes < 10
                                                    ? timeDiff.ToString(@"hh\:mm\:ss\,fff")
                                                    : "--:--:--,---";
                                                lookUpCountLastTime = fileContent.Rows.Count;
                                            }

                                            previousTime = time;
                                        }
                                    }

                                    // Id field: a bracketed group, possibly spread over several
                                    // tokens and joined without spaces, a token starting with a
                                    // digit, or a "|" separator that is skipped.
                                    if (tmpLine[index].StartsWith("["))
                                    {
                                        for (; index < tmpLine.Length; index++)
                                        {
                                            lineSB.Append(tmpLine[index]);
                                            if (tmpLine[index].Contains(']'))
                                            {
                                                index++;
                                                break;
                                            }
                                        }

                                        location_Line = lineSB.ToString();
                                    }
                                    else if (char.IsDigit(tmpLine[index].ElementAt(0)))
                                    {
                                        location_Line = tmpLine[index++];
                                    }
                                    else if (tmpLine[index] == "|") index++; // delimiter for employee id

                                    lineSB.Clear();
                                    // When the next two tokens are identical, the first is skipped
                                    // so the type text starts at the second.
                                    if (index + 1 < tmpLine.Length && tmpLine[index] == tmpLine[index + 1]) index++;

                                    if (tmpLine[index].StartsWith("Page="))
                                    {
                                        // Such text starts with no level name, so
                                        // IsLogTypeFiltered rejects these entries.
                                        log_Type_and_SomethingLine = tmpLine[index++];
                                    }
                                    else
                                    {
                                        // Type text runs until a "-" or "|" token, which is not
                                        // kept, or through the third token ending in "]"; e.g.
                                        // "ERROR [Main] [Form1] [Load] x" stops after "[Load]".
                                        lineSB.Append(tmpLine[index]);
                                        var endBracketsCount = tmpLine[index].EndsWith("]") ? 1 : 0;
                                        index++;
                                        for (; index < tmpLine.Length; index++)
                                        {
                                            if (tmpLine[index] == "-" || tmpLine[index] == "|")
                                            {
                                                index++;
                                                break;
                                            }

                                            if (tmpLine[index].EndsWith("]"))
                                            {
                                                endBracketsCount++;
                                            }

                                            lineSB.Append(" " + tmpLine[index]);
                                            if (endBracketsCount == 3)
                                            {
                                                index++;
                                                break;
                                            }
                                        }

                                        log_Type_and_SomethingLine = lineSB.ToString();
                                        lineSB.Clear();
                                    }

                                    // Everything after the type text becomes the first line of
                                    // Details, each token prefixed by a space.
                                    for (; index < tmpLine.Length; index++)
                                    {
                                        if (string.IsNullOrEmpty(tmpLine[index])) continue;
                                        lineSB.Append(" " + tmpLine[index]);
                                    }

                                    // Case-sensitive search in the whole raw line, timestamp
                                    // included; any line of the entry can satisfy it.
                                    if (string.IsNullOrEmpty(keyword) || line.Contains(keyword))
                                    {
                                        isLogIncluded = true;
                                    }
                                }
                            }
                            else if (timestamp_Line != null)
                            {
                                // Continuation lines keep their line breaks in Details.
                                lineSB.Append(Environment.NewLine + line);
                                if (string.IsNullOrEmpty(keyword) || line.Contains(keyword))
                                {
                                    isLogIncluded = true;
                                }
                            }
                        }
                    }

                    // Flushes the last entry; with no following timestamp its duration is the
                    // placeholder, or empty if no time was parsed.
                    if (isLogIncluded)
                    {
                        if (IsLogTypeFiltered(log_Type_and_SomethingLine))
                        {
                            fileContent.Rows.Add(timestamp_Line, previousTime == null ? string.Empty : "--:--:--,---", location_Line,
                                log_Type_and_SomethingLine, lineSB.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the rows collected so far are still returned and bound.
                MessageBox.Show("The file '" + this.m_logFileName + "' could not be read:" + Environment.NewLine + ex.Message);
            }

            return fileContent;
        }

        /// <summary>
        /// True only when the type text starts with a log4net level name (ERROR, WARN, INFO, DEBUG)
        /// whose checkbox is ticked; null and other levels are rejected.
        /// </summary>
        private bool IsLogTypeFiltered(string logTypeAndSomething)
        {
            if (logTypeAndSomething == null)
            {
                return false;
            }

            if ((logTypeAndSomething.StartsWith(Level.Error.Name) && IsErrorChecked)
                || (logTypeAndSomething.StartsWith(Level.Warn.Name) && IsWarnChecked)
                || (logTypeAndSomething.StartsWith(Level.Info.Name) && IsInfoChecked)
                || (logTypeAndSomething.StartsWith(Level.Debug.Name) && IsDebugChecked)
            )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Read live from the checkboxes, so level changes take effect on the next reload only.
        /// </summary>
        private bool IsErrorChecked => this.chbError.Checked;

        private bool IsWarnChecked => this.chbWarn.Checked;

        private bool IsInfoChecked => this.chbInfo.Checked;

        private bool IsDebugChecked => this.chbDebug.Checked;

        /// <summary>
        /// Checks if the line starts the new log item.
        /// </summary>
        /// <param name="line">Line to check.</param>
        /// <returns>True if the log item was found, otherwise false.</returns>
        private static bool IsNewLogItem(string line)
        {
            // 23 is the length of "yyyy-MM-dd HH:mm:ss,fff"; "2019-04-08 10:15:30,123" has 17
            // digits and 6 other characters, passing the 14 and 5 minimums.
            if (line.Length >= 23)
            {
                if (char.IsDigit(line.ElementAt(0)))
                {
                    int numbersCount = 0;
                    int otherCount = 0;
                    for (int i = 0; i < 23; i++)
                    {
                        if (char.IsDigit(line.ElementAt(i)))
                        {
                            numbersCount++;
                        }
                        else
                        {
                            otherCount++;
                        }
                    }

                    return (numbersCount >= 14 && otherCount >= 5);
                }
            }

            return false;
        }

        private void btnSetFilter_Click(object sender, EventArgs e)
        {
            // Also runs on Enter, as this button is the form's AcceptButton.
            this.LoadLogData();
        }

        private void dgvLog_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex >= 0 excludes the header row; the modal viewer shows every column except
            // the duration.
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0)
            {
                var tvf = new TextViewerForm();
                tvf.SetTextForView("Log item details",
                    this.dgvLog.Rows[e.RowIndex].Cells[0].Value?.ToString() + Environment.NewLine +
                    this.dgvLog.Rows[e.RowIndex].Cells[2].Value?.ToString() + Environment.NewLine +
                    this.dgvLog.Rows[e.RowIndex].Cells[3].Value?.ToString() + Environment.NewLine +
                    Environment.NewLine +
                    this.dgvLog.Rows[e.RowIndex].Cells[4].Value?.ToString());
                tvf.ShowDialog();
            }
        }

        private void btnClearFilter_Click(object sender, EventArgs e)
        {
            this.dtDateFrom.Checked = false;
            // Raises SelectedIndexChanged, which enables the button, so the disable must come
            // after it; the level checkboxes are left as they are.
            this.cbxKeywords.SelectedIndex = 0;
            this.btnClearFilter.Enabled = false;
            this.LoadLogData();
        }

        private void cbxKeywords_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires for programmatic changes too, including those made in Load and Clear filter.
            this.btnClearFilter.Enabled = true;
        }

        /// <summary>
        /// Returns true if an entry line appears among the first twelve non-blank lines; blank
        /// lines are not counted, and any open or read error returns false.
        /// </summary>
        public static bool IsLogFile(string fileName)
        {
            try
            {
                using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fs))
                {
                    string line;
                    int tries = 0;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            if (IsNewLogItem(line))
                            {
                                return true;
                            }

                            //first few lines can be invalid
                            if (tries++ > 10) break;
                        }
                    }
                }
            }
            catch
            {
                //not log file
            }

            return false;
        }

        private void LogViewerForm_Shown(object sender, EventArgs e)
        {
            // -1 means no position was saved yet; the size is raised to MinimumSize and the raised
            // value is also kept in the static field.
            if (s_sm_Location.X > -1 && s_sm_Location.Y > -1)
            {
                //set location
                this.Location = new Point(s_sm_Location.X, s_sm_Location.Y);
                //set size
                if (this.MinimumSize.Width > s_sm_Size.X)
                    s_sm_Size.X = this.MinimumSize.Width;
                if (this.MinimumSize.Height > s_sm_Size.Y)
                    s_sm_Size.Y = this.MinimumSize.Height;
                this.Size = new Size(s_sm_Size);
            }

            this.Refresh();
        }

        private void LogViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored in statics so the next instance, or GetSettings, sees this window's last
            // bounds.
            s_sm_Location = new Point(this.Location.X, this.Location.Y);
            s_sm_Size = new Point(this.Size);
        }

        #endregion

        #region IFormSettingsBackup

        /// <summary>
        /// Shared by all instances; the size is held in a Point with X as width and Y as height.
        /// </summary>
        private static Point s_sm_Location = new Point(-1, -1);
        private static Point s_sm_Size = new Point(-1, -1);

        public ChildForm GetSettings()
        {
            // May return the -1 values when no form has been closed or settings applied.
            return new ChildForm { FormId = CS_FORM_ID, FormLocation = s_sm_Location, FormSize = s_sm_Size };
        }

        public bool PerformSettings(ChildForm child)
        {
            // Applies only a record with this form's id and reports whether it did.
            if (child != null && child.FormId == CS_FORM_ID)
            {
                s_sm_Location = child.FormLocation;
                s_sm_Size = child.FormSize;
                return true;
            }

            return false;
        }

        private void dtDateFrom_EnabledChanged(object sender, EventArgs e)
        {
            // Any change of the picker's Enabled state makes Clear filter available.
            this.btnClearFilter.Enabled = true;
        }

        #endregion

        #region IFormPersonalSettings

        public void ResetTopLeftPosition()
        {
            // Only the saved position moves to 0,0, and only when one exists; the size is kept,
            // and it takes effect when the next form is shown.
            if (s_sm_Location.X >= 0) //reset only form opened
                s_sm_Location = new Point(0, 0);
        }

        #endregion

    }

}
