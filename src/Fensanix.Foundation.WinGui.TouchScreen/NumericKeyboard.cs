/*
 * Builds a number pad of twelve buttons on a 3×4 grid. Each button carries a key code from 1 to
 * 12, and the code is mapped to a character or backspace. The mapping is registered with the
 * Keyboard base class for the None state before the buttons exist.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// On-screen number pad: digits 7-8-9, 4-5-6, 1-2-3 in the first three rows, then 0, the
    /// decimal point and backspace. Keys are identified by KeyCode 1 to 12 in that order.
    /// </summary>
    public class NumericKeyboard : Keyboard
    {
        /// <summary>
        /// COLUMNS × ROWS must equal the twelve codes in NumericNormal, because one button is made
        /// per code.
        /// </summary>
        private const int COLUMNS = 3;
        private const int ROWS = 4;

        public NumericKeyboard()
        {
            // The mapping is added before InitializeComponent creates the buttons.
            KeyMappings.Add(KeyboardStates.None, NumericNormal);
            InitializeComponent();
        }

        /// <summary>
        /// Key code to behaviour of the number pad.
        /// </summary>
        private static IDictionary<int, KeyBehavior> NumericNormal
        {
            // Each read builds a new dictionary.
            get
            {
                IDictionary<int, KeyBehavior> mapping = new Dictionary<int, KeyBehavior>();
                mapping.Add(1, new KeyBehavior('7'));
                mapping.Add(2, new KeyBehavior('8'));
                mapping.Add(3, new KeyBehavior('9'));
                mapping.Add(4, new KeyBehavior('4'));
                mapping.Add(5, new KeyBehavior('5'));
                mapping.Add(6, new KeyBehavior('6'));
                mapping.Add(7, new KeyBehavior('1'));
                mapping.Add(8, new KeyBehavior('2'));
                mapping.Add(9, new KeyBehavior('3'));
                mapping.Add(10, new KeyBehavior('0'));
                mapping.Add(11, new KeyBehavior('.'));
                // Backspace is the only key sent as a key value with its own caption rather than
                // as a character.
                mapping.Add(12, new KeyBehavior((int)Keys.Back, "<-"));
                return mapping;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;

        private TableLayoutPanel m_tableLayoutPanel;

        /// <summary>
        /// Code k goes to column (k-1) % 3 and row (k-1) / 3. For example, code 11 lands at column
        /// 1, row 3, which puts '.' between 0 and backspace.
        /// </summary>
        private void InitializeComponent()
        {
            m_tableLayoutPanel = new TableLayoutPanel();
            m_tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            m_tableLayoutPanel.ColumnCount = COLUMNS;
            m_tableLayoutPanel.RowCount = ROWS;
            for (int column = 0; column < COLUMNS; column++)
            {
                m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / COLUMNS));
            }
            for (int row = 0; row < ROWS; row++)
            {
                m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / ROWS));
            }
            for (int keyCode = 1; keyCode <= COLUMNS * ROWS; keyCode++)
            {
                KeyboardButton button = new KeyboardButton();
                button.Dock = DockStyle.Fill;
                button.KeyCode = keyCode;
                button.Name = "m_btn" + keyCode;
                button.TabIndex = keyCode - 1;
                m_tableLayoutPanel.Controls.Add(button, (keyCode - 1) % COLUMNS, (keyCode - 1) / COLUMNS);
            }
            m_tableLayoutPanel.Dock = DockStyle.Fill;
            m_tableLayoutPanel.Margin = new Padding(0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            m_tableLayoutPanel.TabIndex = 0;
            // 
            // NumericKeyboard
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_tableLayoutPanel);
            Name = "NumericKeyboard";
            Size = new System.Drawing.Size(240, 300);
            m_tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
