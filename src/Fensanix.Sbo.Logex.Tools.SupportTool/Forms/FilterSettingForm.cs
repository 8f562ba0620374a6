/*
 * A modal dialog edits a table's query options (TOP count, WHERE filter and ORDER BY expression)
 * held in a DbTable. SetControlsContent fills the controls from a DbTable and a field list, and
 * GetControlsContent writes the control state back into a DbTable. The checkbox handlers show or
 * hide each clause's controls. isWhereClauseInFocus, set by the ORDER BY checkbox and by entering
 * either clause box, decides which clause a double-clicked field is added to. btnOk_Click runs an
 * injection check on the enabled clauses and is the only place that sets an OK result.
 */
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public class FilterSettingForm : Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// True sends double-clicked fields to the WHERE clause, false to the ORDER BY clause.
        /// </summary>
        private bool isWhereClauseInFocus = true;

        public FilterSettingForm()
        {
            this.InitializeComponent();

            // Designer sets these boxes Multiline, probably for sizing, so this helper is used to
            // keep them to a single line.
            WinGuiHelper.NoMultiLineTextBoxes(new List<Foundation.WinGui.Sbo.TextBox> { this.tbWhereClause, this.tbOrderByClause, this.tbTableName, this.tbTopValue });
        }

        public void SetControlsContent(DbTable dt, List<string> fields)
        {
            // A missing or zero TOP value leaves the TOP option off.
            this.chbxTop.Checked = dt.TopRecordNum.GetValueOrDefault() > 0;
            // Handlers are called directly with null arguments because setting Checked to the
            // value it already has raises no CheckedChanged. Without these calls the label and box
            // visibility could miss the loaded state.
            this.chbxTop_CheckedChanged(null, null);

            this.chbxWhere.Checked = dt.IsTableFiltered && !string.IsNullOrEmpty(dt.FilterExpression);
            this.chbxWhere_CheckedChanged(null, null);

            this.chbxOrderBy.Checked = dt.IsTableOrdered && !string.IsNullOrEmpty(dt.OrderByExpression);
            // This handler runs last, so a table loaded with ORDER BY on starts with
            // double-clicked fields going to the ORDER BY clause.
            this.chbxOrderBy_CheckedChanged(null, null);

            this.tbTableName.Text = dt.TableName;
            // The stored TOP value is shown even when it is zero and the option is off.
            if (dt.TopRecordNum.HasValue) this.tbTopValue.Text = dt.TopRecordNum.Value.ToString();
            // An empty stored expression leaves whatever text the box already holds rather than
            // clearing it.
            if (!string.IsNullOrEmpty(dt.FilterExpression)) this.tbWhereClause.Text = dt.FilterExpression;
            if (!string.IsNullOrEmpty(dt.OrderByExpression)) this.tbOrderByClause.Text = dt.OrderByExpression;

            // The double-click handler uses only the text before the first tab of each entry, so
            // entries may carry further tab-separated columns.
            this.lbxFields.DataSource = fields;
        }

        /// <summary>
        /// All five DbTable properties are overwritten from the controls, whatever their previous
        /// values.
        /// </summary>
        public void GetControlsContent(DbTable dt)
        {
            // Text that does not parse as an int clears the TOP value, as does an unchecked box,
            // so bad input is dropped silently.
            if (this.chbxTop.Checked && int.TryParse(this.tbTopValue.Text, out int topNum))
            {
                // With TOP checked, "25" stores 25 and "abc" stores null. TryParse also accepts
                // "0" or "-5" and stores them as given, and SetControlsContent then loads such a
                // value with TOP unchecked because it is not above zero.
                dt.TopRecordNum = topNum;
            }
            else
            {
                dt.TopRecordNum = null;
            }

            // The clause texts are saved even when their checkbox is off, so unchecking keeps the
            // text for the next time the dialog opens.
            dt.IsTableFiltered = this.chbxWhere.Checked;
            dt.IsTableOrdered = this.chbxOrderBy.Checked;
            dt.FilterExpression = this.tbWhereClause.Text;
            dt.OrderByExpression = this.tbOrderByClause.Text;
        }

        private void chbxTop_CheckedChanged(object sender, EventArgs e)
        {
            // With TOP on the row reads "SELECT TOP [n] ...", and with it off the number box and
            // trailing dots are hidden and the label alone shows "SELECT ...".
            this.lblSelect.Text = this.chbxTop.Checked ? "SELECT TOP" : "SELECT ...";
            this.tbTopValue.Visible = this.chbxTop.Checked;
            this.lblThreeDot.Visible = this.chbxTop.Checked;
        }

        private void chbxWhere_CheckedChanged(object sender, EventArgs e)
        {
            this.lblWhere.Visible = this.chbxWhere.Checked;
            this.tbWhereClause.Visible = this.chbxWhere.Checked;
        }

        private void chbxOrderBy_CheckedChanged(object sender, EventArgs e)
        {
            this.lblOrderBy.Visible = this.chbxOrderBy.Checked;
            this.tbOrderByClause.Visible = this.chbxOrderBy.Checked;
            // Turning ORDER BY on makes double-clicked fields go to ORDER BY, and turning it off
            // sends them back to WHERE. Entering either text box overrides this again.
            this.isWhereClauseInFocus = !this.chbxOrderBy.Checked;
        }

        /// <summary>
        /// Double-clicking a field row takes the text before the first tab, wraps it in double
        /// quotes, puts it on the clipboard and appends it to whichever clause was last entered.
        /// The WHERE clause gets "AND field = " and the ORDER BY clause gets ", field".
        /// </summary>
        private void lbxFields_DoubleClick(object sender, EventArgs e)
        {
            if (this.lbxFields.SelectedItem == null) return;

            // For an entry "Name\tnvarchar", rows[0] is "Name" and the clipboard gets "\"Name\""
            // including the quotes.
            string[] rows = this.lbxFields.SelectedItem.ToString().Split('\t');
            if (rows.Length > 0)
            {
                string clipboard = $"\"{rows[0]}\"";
                Clipboard.SetText(clipboard);

                if (this.isWhereClauseInFocus)
                {
                    if (!this.chbxWhere.Checked)
                    {
                        // Setting Checked raises chbxWhere_CheckedChanged, which shows the WHERE
                        // box before text is put into it.
                        this.chbxWhere.Checked = true;
                        // This branch replaces any text left in the hidden WHERE box instead of
                        // appending to it, giving "\"Name\" = ".
                        this.tbWhereClause.Text = clipboard + " = ";
                    }
                    else
                    {
                        // An empty or null clause starts fresh, otherwise trailing blanks are
                        // trimmed so the AND joins cleanly.
                        if (string.IsNullOrEmpty(this.tbWhereClause.Text)) this.tbWhereClause.Text = clipboard + " = ";
                        else this.tbWhereClause.Text = this.tbWhereClause.Text.Trim() + " AND " + clipboard + " = ";
                    }
                    // Moving focus into the WHERE box raises tbWhereClause_Enter, which keeps the
                    // next double-click going to WHERE and leaves the cursor ready for the value.
                    this.tbWhereClause.Focus();
                }
                else
                {
                    // When ORDER BY is off, the field is only copied to the clipboard and neither
                    // text box changes.
                    if (this.chbxOrderBy.Checked)
                    {
                        // Successive double-clicks build "\"A\"" and then "\"A\", \"B\"". Focus
                        // stays on the list here, unlike the WHERE branch.
                        if (string.IsNullOrEmpty(this.tbOrderByClause.Text)) this.tbOrderByClause.Text = clipboard;
                        else this.tbOrderByClause.Text = this.tbOrderByClause.Text.Trim() + ", " + clipboard;
                    }
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Clauses are checked only when enabled, and the dialog stays open on the first
            // suspect one.
            if (this.chbxWhere.Checked && SqlHelper.IsPossibleSqlInjection(this.tbWhereClause.Text))
            {
                MessageBox.Show("Maybe the WHERE clause contains an SQL injection!");
                return;
            }

            if (this.chbxOrderBy.Checked && SqlHelper.IsPossibleSqlInjection(this.tbOrderByClause.Text))
            {
                MessageBox.Show("Maybe the ORDER BY clause contains an SQL injection!");
                return;
            }

            // Only this path returns OK. Cancel and closing the window leave a different result,
            // so callers should read the settings only after OK.
            this.DialogResult = DialogResult.OK;
            // DialogResult is set before Close so that ShowDialog returns OK.
            Close();
        }

        /// <summary>
        /// This also runs when the double-click handler calls tbWhereClause.Focus.
        /// </summary>
        private void tbWhereClause_Enter(object sender, EventArgs e)
        {
            this.isWhereClauseInFocus = true;
        }

        private void tbOrderByClause_Enter(object sender, EventArgs e)
        {
            this.isWhereClauseInFocus = false;
        }

        /// <summary>
        /// This wiring is what connects the handlers above to their controls. btnOk is the
        /// AcceptButton, so the Enter key also runs the injection check. btnCancel is the
        /// CancelButton and carries DialogResult.Cancel, so Esc and Cancel close the dialog without
        /// any handler. Equal minimum and maximum sizes fix the window at 600 by 370.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new Foundation.WinGui.Sbo.Button();
            this.btnCancel = new Foundation.WinGui.Sbo.Button();
            this.groupBox1 = new Foundation.WinGui.Sbo.GroupBox();
            this.chbxTop = new Foundation.WinGui.Sbo.CheckBox();
            this.chbxOrderBy = new Foundation.WinGui.Sbo.CheckBox();
            this.chbxWhere = new Foundation.WinGui.Sbo.CheckBox();
            this.groupBox2 = new Foundation.WinGui.Sbo.GroupBox();
            this.lblThreeDot = new Foundation.WinGui.Sbo.Label();
            this.tbTopValue = new Foundation.WinGui.Sbo.TextBox();
            this.tbOrderByClause = new Foundation.WinGui.Sbo.TextBox();
            this.tbWhereClause = new Foundation.WinGui.Sbo.TextBox();
            this.tbTableName = new Foundation.WinGui.Sbo.TextBox();
            this.lblOrderBy = new Foundation.WinGui.Sbo.Label();
            this.lblWhere = new Foundation.WinGui.Sbo.Label();
            this.lblFrom = new Foundation.WinGui.Sbo.Label();
            this.lblSelect = new Foundation.WinGui.Sbo.Label();
            this.groupBox3 = new Foundation.WinGui.Sbo.GroupBox();
            this.lbxFields = new Foundation.WinGui.Sbo.ListBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.btnOk.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.btnOk.Image = null;
            this.btnOk.LocalizationKey = null;
            this.btnOk.Location = new System.Drawing.Point(20, 324);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.btnCancel.Image = null;
            this.btnCancel.LocalizationKey = null;
            this.btnCancel.Location = new System.Drawing.Point(504, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chbxTop);
            this.groupBox1.Controls.Add(this.chbxOrderBy);
            this.groupBox1.Controls.Add(this.chbxWhere);
            this.groupBox1.LocalizationKey = null;
            this.groupBox1.Location = new System.Drawing.Point(20, 40);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(308, 86);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Switch";
            // 
            // chbxTop
            // 
            this.chbxTop.AutoSize = true;
            this.chbxTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbxTop.LocalizationKey = null;
            this.chbxTop.Location = new System.Drawing.Point(21, 18);
            this.chbxTop.Name = "chbxTop";
            this.chbxTop.Size = new System.Drawing.Size(101, 17);
            this.chbxTop.TabIndex = 2;
            this.chbxTop.Text = "Use TOP clause";
            this.chbxTop.UseVisualStyleBackColor = true;
            this.chbxTop.CheckedChanged += new System.EventHandler(this.chbxTop_CheckedChanged);
            // 
            // chbxOrderBy
            // 
            this.chbxOrderBy.AutoSize = true;
            this.chbxOrderBy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbxOrderBy.LocalizationKey = null;
            this.chbxOrderBy.Location = new System.Drawing.Point(21, 64);
            this.chbxOrderBy.Name = "chbxOrderBy";
            this.chbxOrderBy.Size = new System.Drawing.Size(135, 17);
            this.chbxOrderBy.TabIndex = 1;
            this.chbxOrderBy.Text = "Use ORDER BY clause";
            this.chbxOrderBy.UseVisualStyleBackColor = true;
            this.chbxOrderBy.CheckedChanged += new System.EventHandler(this.chbxOrderBy_CheckedChanged);
            // 
            // chbxWhere
            // 
            this.chbxWhere.AutoSize = true;
            this.chbxWhere.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbxWhere.LocalizationKey = null;
            this.chbxWhere.Location = new System.Drawing.Point(21, 41);
            this.chbxWhere.Name = "chbxWhere";
            this.chbxWhere.Size = new System.Drawing.Size(120, 17);
            this.chbxWhere.TabIndex = 0;
            this.chbxWhere.Text = "Use WHERE clause";
            this.chbxWhere.UseVisualStyleBackColor = true;
            this.chbxWhere.CheckedChanged += new System.EventHandler(this.chbxWhere_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblThreeDot);
            this.groupBox2.Controls.Add(this.tbTopValue);
            this.groupBox2.Controls.Add(this.tbOrderByClause);
            this.groupBox2.Controls.Add(this.tbWhereClause);
            this.groupBox2.Controls.Add(this.tbTableName);
            this.groupBox2.Controls.Add(this.lblOrderBy);
            this.groupBox2.Controls.Add(this.lblWhere);
            this.groupBox2.Controls.Add(this.lblFrom);
            this.groupBox2.Controls.Add(this.lblSelect);
            this.groupBox2.LocalizationKey = null;
            this.groupBox2.Location = new System.Drawing.Point(20, 132);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(308, 180);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "SQL query";
            // 
            // lblThreeDot
            // 
            this.lblThreeDot.AutoSize = true;
            this.lblThreeDot.LocalizationKey = null;
            this.lblThreeDot.Location = new System.Drawing.Point(160, 24);
            this.lblThreeDot.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblThreeDot.Name = "lblThreeDot";
            this.lblThreeDot.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblThreeDot.Size = new System.Drawing.Size(16, 14);
            this.lblThreeDot.TabIndex = 8;
            this.lblThreeDot.Text = "...";
            this.lblThreeDot.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTopValue
            // 
            this.tbTopValue.BackColor = System.Drawing.Color.White;
            this.tbTopValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbTopValue.Location = new System.Drawing.Point(100, 19);
            this.tbTopValue.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.tbTopValue.MaxLength = 4;
            this.tbTopValue.Multiline = true;
            this.tbTopValue.Name = "tbTopValue";
            this.tbTopValue.Size = new System.Drawing.Size(54, 20);
            this.tbTopValue.TabIndex = 7;
            this.tbTopValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbOrderByClause
            // 
            this.tbOrderByClause.BackColor = System.Drawing.Color.White;
            this.tbOrderByClause.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbOrderByClause.Location = new System.Drawing.Point(21, 144);
            this.tbOrderByClause.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.tbOrderByClause.MaxLength = 200;
            this.tbOrderByClause.Multiline = true;
            this.tbOrderByClause.Name = "tbOrderByClause";
            this.tbOrderByClause.Size = new System.Drawing.Size(265, 20);
            this.tbOrderByClause.TabIndex = 6;
            this.tbOrderByClause.Enter += new System.EventHandler(this.tbOrderByClause_Enter);
            // 
            // tbWhereClause
            // 
            this.tbWhereClause.BackColor = System.Drawing.Color.White;
            this.tbWhereClause.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbWhereClause.Location = new System.Drawing.Point(21, 93);
            this.tbWhereClause.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.tbWhereClause.MaxLength = 200;
            this.tbWhereClause.Multiline = true;
            this.tbWhereClause.Name = "tbWhereClause";
            this.tbWhereClause.Size = new System.Drawing.Size(265, 20);
            this.tbWhereClause.TabIndex = 4;
            this.tbWhereClause.Enter += new System.EventHandler(this.tbWhereClause_Enter);
            // 
            // tbTableName
            // 
            this.tbTableName.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.tbTableName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbTableName.Location = new System.Drawing.Point(71, 50);
            this.tbTableName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.tbTableName.Multiline = true;
            this.tbTableName.Name = "tbTableName";
            this.tbTableName.ReadOnly = true;
            this.tbTableName.Size = new System.Drawing.Size(215, 20);
            this.tbTableName.TabIndex = 2;
            // 
            // lblOrderBy
            // 
            this.lblOrderBy.AutoSize = true;
            this.lblOrderBy.LocalizationKey = null;
            this.lblOrderBy.Location = new System.Drawing.Point(18, 128);
            this.lblOrderBy.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblOrderBy.Name = "lblOrderBy";
            this.lblOrderBy.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblOrderBy.Size = new System.Drawing.Size(63, 14);
            this.lblOrderBy.TabIndex = 5;
            this.lblOrderBy.Text = "ORDER BY";
            this.lblOrderBy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWhere
            // 
            this.lblWhere.AutoSize = true;
            this.lblWhere.LocalizationKey = null;
            this.lblWhere.Location = new System.Drawing.Point(18, 77);
            this.lblWhere.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblWhere.Name = "lblWhere";
            this.lblWhere.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblWhere.Size = new System.Drawing.Size(48, 14);
            this.lblWhere.TabIndex = 3;
            this.lblWhere.Text = "WHERE";
            this.lblWhere.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.LocalizationKey = null;
            this.lblFrom.Location = new System.Drawing.Point(18, 53);
            this.lblFrom.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblFrom.Size = new System.Drawing.Size(38, 14);
            this.lblFrom.TabIndex = 1;
            this.lblFrom.Text = "FROM";
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.LocalizationKey = null;
            this.lblSelect.Location = new System.Drawing.Point(18, 24);
            this.lblSelect.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblSelect.Size = new System.Drawing.Size(76, 14);
            this.lblSelect.TabIndex = 0;
            this.lblSelect.Text = "SELECT  TOP";
            this.lblSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lbxFields);
            this.groupBox3.LocalizationKey = null;
            this.groupBox3.Location = new System.Drawing.Point(344, 40);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(235, 272);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Field info";
            // 
            // lbxFields
            // 
            this.lbxFields.FormattingEnabled = true;
            this.lbxFields.LocalizationKey = null;
            this.lbxFields.Location = new System.Drawing.Point(15, 19);
            this.lbxFields.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lbxFields.Name = "lbxFields";
            this.lbxFields.Size = new System.Drawing.Size(206, 238);
            this.lbxFields.TabIndex = 0;
            this.lbxFields.DoubleClick += new System.EventHandler(this.lbxFields_DoubleClick);
            // 
            // FilterSettingForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(600, 370);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 370);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 370);
            this.Name = "FilterSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Setting";
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose call, not from the
            // finalizer path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The three checkboxes drive the visibility of the matching labels and text boxes through
        /// their CheckedChanged handlers, and lbxFields feeds field names into the clause boxes.
        /// </summary>
        private Foundation.WinGui.Sbo.Button btnOk;
        private Foundation.WinGui.Sbo.Button btnCancel;
        private Foundation.WinGui.Sbo.GroupBox groupBox1;
        private Foundation.WinGui.Sbo.CheckBox chbxOrderBy;
        private Foundation.WinGui.Sbo.CheckBox chbxWhere;
        private Foundation.WinGui.Sbo.GroupBox groupBox2;
        private Foundation.WinGui.Sbo.TextBox tbOrderByClause;
        private Foundation.WinGui.Sbo.TextBox tbWhereClause;
        private Foundation.WinGui.Sbo.TextBox tbTableName;
        private Foundation.WinGui.Sbo.Label lblOrderBy;
        private Foundation.WinGui.Sbo.Label lblWhere;
        private Foundation.WinGui.Sbo.Label lblFrom;
        private Foundation.WinGui.Sbo.Label lblSelect;
        private Foundation.WinGui.Sbo.GroupBox groupBox3;
        private Foundation.WinGui.Sbo.ListBox lbxFields;
        private Foundation.WinGui.Sbo.CheckBox chbxTop;
        private Foundation.WinGui.Sbo.Label lblThreeDot;
        private Foundation.WinGui.Sbo.TextBox tbTopValue;
    }
}
