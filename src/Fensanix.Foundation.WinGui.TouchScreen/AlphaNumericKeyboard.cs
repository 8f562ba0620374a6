/*
 * A touch-screen keyboard control made of KeyboardButton keys, each with a numeric KeyCode, set in
 * a table panel that fills the 744×300 control. Each of the five rows is 20 percent, or 60 px,
 * high. The key spans in every row add up to exactly 106 columns, so the last default-style column
 * stays empty.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.WinGui.TouchScreen
{
    public class AlphaNumericKeyboard : Keyboard
    {
        public AlphaNumericKeyboard()
        {
            // Maps the no-modifier state and the Shift state to their key layouts.
            KeyMappings.Add(KeyboardStates.None, DefaultKeyBehavior.QwertyNormal);
            KeyMappings.Add(KeyboardStates.Shift, DefaultKeyBehavior.QwertyShift);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this null check is what keeps
            // Dispose from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs whether or not components exists, so the base still disposes its child
            // controls, including the table panel and its keys.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;

        /// <summary>
        /// FixedSize growth keeps the grid from adding rows or columns, so any new key must fit the
        /// existing 107 by 5 cells.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        /// <summary>
        /// Row 0 alternates spans of 8 and 7 columns, giving eight keys of 56 px and six of 49 px:
        /// 64 + 42 = 106.
        /// </summary>
        private KeyboardButton m_btn110;
        private KeyboardButton m_btn3;
        private KeyboardButton m_btn4;
        private KeyboardButton m_btn5;
        private KeyboardButton m_btn6;
        private KeyboardButton m_btn7;
        private KeyboardButton m_btn8;
        private KeyboardButton m_btn9;
        private KeyboardButton m_btn10;
        private KeyboardButton m_btn11;
        private KeyboardButton m_btn12;
        private KeyboardButton m_btn13;

        private KeyboardButton m_btn2;
        private KeyboardButton m_btn15;
        /// <summary>
        /// Row 1 starts with a 10-column key (70 px) followed by twelve 8-column keys: 10 + 96 =
        /// 106.
        /// </summary>
        private KeyboardButton m_btn16;
        private KeyboardButton m_btn17;
        private KeyboardButton m_btn18;
        private KeyboardButton m_btn19;
        private KeyboardButton m_btn20;
        private KeyboardButton m_btn21;
        private KeyboardButton m_btn22;
        private KeyboardButton m_btn23;
        private KeyboardButton m_btn24;
        private KeyboardButton m_btn25;
        private KeyboardButton m_btn26;
        private KeyboardButton m_btn27;
        private KeyboardButton m_btn28;

        /// <summary>
        /// Row 2 has a 12-column key, then eleven 8-column keys ending at column 100, then the
        /// 6-column m_btn56_2: 12 + 88 + 6 = 106.
        /// </summary>
        private KeyboardButton m_btn30;
        private KeyboardButton m_btn31;
        private KeyboardButton m_btn32;
        private KeyboardButton m_btn33;
        private KeyboardButton m_btn34;
        private KeyboardButton m_btn35;
        private KeyboardButton m_btn36;
        private KeyboardButton m_btn37;
        private KeyboardButton m_btn38;
        private KeyboardButton m_btn39;
        private KeyboardButton m_btn40;
        private KeyboardButton m_btn41;

        /// <summary>
        /// Row 3 has m_btn44 spanning 14 columns (98 px), ten 8-column keys, and m_btn56 spanning
        /// 12: 14 + 80 + 12 = 106.
        /// </summary>
        private KeyboardButton m_btn46;
        private KeyboardButton m_btn47;
        private KeyboardButton m_btn48;
        private KeyboardButton m_btn49;
        private KeyboardButton m_btn50;
        private KeyboardButton m_btn51;
        private KeyboardButton m_btn52;
        private KeyboardButton m_btn53;
        private KeyboardButton m_btn54;
        private KeyboardButton m_btn55;
        private KeyboardButton m_btn56;
        private KeyboardButton m_btn44;

        /// <summary>
        /// Row 4 has two 8-column keys, then m_btn61 spanning 58 columns (406 px), then four
        /// 8-column keys: 16 + 58 + 32 = 106.
        /// </summary>
        private KeyboardButton m_btn1;
        private KeyboardButton m_btn29;
        private KeyboardButton m_btn61;
        private KeyboardButton m_btn84;
        private KeyboardButton m_btn83;
        private KeyboardButton m_btn79;
        private KeyboardButton m_btn89;
        /// <summary>
        /// This second button also has key code 56, so both send the same code. It sits at column
        /// 100 of row 2 with a 0.01-point font.
        /// </summary>
        private KeyboardButton m_btn56_2;

        /// <summary>
        /// The 106 percent columns at 0.9433962% each sum to 100%, and the 107th column keeps the
        /// default style. Key width is set by column span, so at 744 px a span of 8 is about 56 px.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn16 = new KeyboardButton();
            this.m_btn15 = new KeyboardButton();
            this.m_btn2 = new KeyboardButton();
            this.m_btn3 = new KeyboardButton();
            this.m_btn4 = new KeyboardButton();
            this.m_btn5 = new KeyboardButton();
            this.m_btn6 = new KeyboardButton();
            this.m_btn7 = new KeyboardButton();
            this.m_btn8 = new KeyboardButton();
            this.m_btn9 = new KeyboardButton();
            this.m_btn10 = new KeyboardButton();
            this.m_btn11 = new KeyboardButton();
            this.m_btn12 = new KeyboardButton();
            this.m_btn13 = new KeyboardButton();
            this.m_btn110 = new KeyboardButton();
            this.m_btn17 = new KeyboardButton();
            this.m_btn18 = new KeyboardButton();
            this.m_btn19 = new KeyboardButton();
            this.m_btn20 = new KeyboardButton();
            this.m_btn21 = new KeyboardButton();
            this.m_btn22 = new KeyboardButton();
            this.m_btn23 = new KeyboardButton();
            this.m_btn24 = new KeyboardButton();
            this.m_btn25 = new KeyboardButton();
            this.m_btn26 = new KeyboardButton();
            this.m_btn27 = new KeyboardButton();
            this.m_btn28 = new KeyboardButton();
            this.m_btn30 = new KeyboardButton();
            this.m_btn31 = new KeyboardButton();
            this.m_btn32 = new KeyboardButton();
            this.m_btn33 = new KeyboardButton();
            this.m_btn34 = new KeyboardButton();
            this.m_btn35 = new KeyboardButton();
            this.m_btn36 = new KeyboardButton();
            this.m_btn37 = new KeyboardButton();
            this.m_btn38 = new KeyboardButton();
            this.m_btn39 = new KeyboardButton();
            this.m_btn40 = new KeyboardButton();
            this.m_btn41 = new KeyboardButton();
            this.m_btn46 = new KeyboardButton();
            this.m_btn47 = new KeyboardButton();
            this.m_btn48 = new KeyboardButton();
            this.m_btn49 = new KeyboardButton();
            this.m_btn50 = new KeyboardButton();
            this.m_btn51 = new KeyboardButton();
            this.m_btn52 = new KeyboardButton();
            this.m_btn53 = new KeyboardButton();
            this.m_btn54 = new KeyboardButton();
            this.m_btn55 = new KeyboardButton();
            this.m_btn56 = new KeyboardButton();
            this.m_btn44 = new KeyboardButton();
            this.m_btn1 = new KeyboardButton();
            this.m_btn29 = new KeyboardButton();
            this.m_btn61 = new KeyboardButton();
            this.m_btn84 = new KeyboardButton();
            this.m_btn83 = new KeyboardButton();
            this.m_btn79 = new KeyboardButton();
            this.m_btn89 = new KeyboardButton();
            this.m_btn56_2 = new KeyboardButton();
            this.m_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 107;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.9433962F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanel.Controls.Add(this.m_btn16, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn15, 98, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn2, 8, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn3, 16, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn4, 23, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn5, 31, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn6, 38, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn7, 46, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn8, 53, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn9, 61, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn10, 68, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn11, 76, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn12, 83, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn13, 91, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn110, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn17, 10, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn18, 18, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn19, 26, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn20, 34, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn21, 42, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn22, 50, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn23, 58, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn24, 66, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn25, 74, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn26, 82, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn27, 90, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn28, 98, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn30, 0, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn31, 12, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn32, 20, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn33, 28, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn34, 36, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn35, 44, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn36, 52, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn37, 60, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn38, 68, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn39, 76, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn40, 84, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn41, 92, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn46, 14, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn47, 22, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn48, 30, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn49, 38, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn50, 46, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn51, 54, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn52, 62, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn53, 70, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn54, 78, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn55, 86, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn56, 94, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn44, 0, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn1, 0, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn29, 8, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn61, 16, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn84, 74, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn83, 82, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn79, 90, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn89, 98, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_btn56_2, 100, 2);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 5;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(744, 300);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // m_btn16
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn16, 10);
            this.m_btn16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn16.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn16.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn16.KeyCode = 16;
            this.m_btn16.LocalizationKey = null;
            this.m_btn16.Location = new System.Drawing.Point(0, 60);
            this.m_btn16.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn16.Name = "m_btn16";
            this.m_btn16.Size = new System.Drawing.Size(70, 60);
            this.m_btn16.TabIndex = 17;
            this.m_btn16.UseVisualStyleBackColor = true;
            // 
            // m_btn15
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn15, 8);
            this.m_btn15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn15.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn15.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn15.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn15.KeyCode = 15;
            this.m_btn15.LocalizationKey = null;
            this.m_btn15.Location = new System.Drawing.Point(686, 0);
            this.m_btn15.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn15.Name = "m_btn15";
            this.m_btn15.Size = new System.Drawing.Size(56, 60);
            this.m_btn15.TabIndex = 16;
            this.m_btn15.UseVisualStyleBackColor = true;
            // 
            // m_btn2
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn2, 8);
            this.m_btn2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.KeyCode = 2;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(56, 0);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Size = new System.Drawing.Size(56, 60);
            this.m_btn2.TabIndex = 1;
            this.m_btn2.UseVisualStyleBackColor = true;
            // 
            // m_btn3
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn3, 7);
            this.m_btn3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn3.KeyCode = 3;
            this.m_btn3.LocalizationKey = null;
            this.m_btn3.Location = new System.Drawing.Point(112, 0);
            this.m_btn3.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn3.Name = "m_btn3";
            this.m_btn3.Size = new System.Drawing.Size(49, 60);
            this.m_btn3.TabIndex = 13;
            this.m_btn3.UseVisualStyleBackColor = true;
            // 
            // m_btn4
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn4, 8);
            this.m_btn4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn4.KeyCode = 4;
            this.m_btn4.LocalizationKey = null;
            this.m_btn4.Location = new System.Drawing.Point(161, 0);
            this.m_btn4.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn4.Name = "m_btn4";
            this.m_btn4.Size = new System.Drawing.Size(56, 60);
            this.m_btn4.TabIndex = 12;
            this.m_btn4.UseVisualStyleBackColor = true;
            // 
            // m_btn5
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn5, 7);
            this.m_btn5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn5.KeyCode = 5;
            this.m_btn5.LocalizationKey = null;
            this.m_btn5.Location = new System.Drawing.Point(217, 0);
            this.m_btn5.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn5.Name = "m_btn5";
            this.m_btn5.Size = new System.Drawing.Size(49, 60);
            this.m_btn5.TabIndex = 11;
            this.m_btn5.UseVisualStyleBackColor = true;
            // 
            // m_btn6
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn6, 8);
            this.m_btn6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn6.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn6.KeyCode = 6;
            this.m_btn6.LocalizationKey = null;
            this.m_btn6.Location = new System.Drawing.Point(266, 0);
            this.m_btn6.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn6.Name = "m_btn6";
            this.m_btn6.Size = new System.Drawing.Size(56, 60);
            this.m_btn6.TabIndex = 10;
            this.m_btn6.UseVisualStyleBackColor = true;
            // 
            // m_btn7
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn7, 7);
            this.m_btn7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn7.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn7.KeyCode = 7;
            this.m_btn7.LocalizationKey = null;
            this.m_btn7.Location = new System.Drawing.Point(322, 0);
            this.m_btn7.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn7.Name = "m_btn7";
            this.m_btn7.Size = new System.Drawing.Size(49, 60);
            this.m_btn7.TabIndex = 9;
            this.m_btn7.UseVisualStyleBackColor = true;
            // 
            // m_btn8
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn8, 8);
            this.m_btn8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn8.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn8.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn8.KeyCode = 8;
            this.m_btn8.LocalizationKey = null;
            this.m_btn8.Location = new System.Drawing.Point(371, 0);
            this.m_btn8.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn8.Name = "m_btn8";
            this.m_btn8.Size = new System.Drawing.Size(56, 60);
            this.m_btn8.TabIndex = 8;
            this.m_btn8.UseVisualStyleBackColor = true;
            // 
            // m_btn9
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn9, 7);
            this.m_btn9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn9.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn9.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn9.KeyCode = 9;
            this.m_btn9.LocalizationKey = null;
            this.m_btn9.Location = new System.Drawing.Point(427, 0);
            this.m_btn9.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn9.Name = "m_btn9";
            this.m_btn9.Size = new System.Drawing.Size(49, 60);
            this.m_btn9.TabIndex = 7;
            this.m_btn9.UseVisualStyleBackColor = true;
            // 
            // m_btn10
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn10, 8);
            this.m_btn10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn10.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn10.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn10.KeyCode = 10;
            this.m_btn10.LocalizationKey = null;
            this.m_btn10.Location = new System.Drawing.Point(476, 0);
            this.m_btn10.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn10.Name = "m_btn10";
            this.m_btn10.Size = new System.Drawing.Size(56, 60);
            this.m_btn10.TabIndex = 6;
            this.m_btn10.UseVisualStyleBackColor = true;
            // 
            // m_btn11
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn11, 7);
            this.m_btn11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn11.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn11.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn11.KeyCode = 11;
            this.m_btn11.LocalizationKey = null;
            this.m_btn11.Location = new System.Drawing.Point(532, 0);
            this.m_btn11.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn11.Name = "m_btn11";
            this.m_btn11.Size = new System.Drawing.Size(49, 60);
            this.m_btn11.TabIndex = 5;
            this.m_btn11.UseVisualStyleBackColor = true;
            // 
            // m_btn12
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn12, 8);
            this.m_btn12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn12.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn12.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn12.KeyCode = 12;
            this.m_btn12.LocalizationKey = null;
            this.m_btn12.Location = new System.Drawing.Point(581, 0);
            this.m_btn12.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn12.Name = "m_btn12";
            this.m_btn12.Size = new System.Drawing.Size(56, 60);
            this.m_btn12.TabIndex = 4;
            this.m_btn12.UseVisualStyleBackColor = true;
            // 
            // m_btn13
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn13, 7);
            this.m_btn13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn13.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn13.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn13.KeyCode = 13;
            this.m_btn13.LocalizationKey = null;
            this.m_btn13.Location = new System.Drawing.Point(637, 0);
            this.m_btn13.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn13.Name = "m_btn13";
            this.m_btn13.Size = new System.Drawing.Size(49, 60);
            this.m_btn13.TabIndex = 3;
            this.m_btn13.UseVisualStyleBackColor = true;
            // 
            // m_btn110
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn110, 8);
            this.m_btn110.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn110.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn110.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn110.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn110.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn110.KeyCode = 110;
            this.m_btn110.LocalizationKey = null;
            this.m_btn110.Location = new System.Drawing.Point(0, 0);
            this.m_btn110.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn110.Name = "m_btn110";
            this.m_btn110.Size = new System.Drawing.Size(56, 60);
            this.m_btn110.TabIndex = 0;
            this.m_btn110.UseVisualStyleBackColor = true;
            // 
            // m_btn17
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn17, 8);
            this.m_btn17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn17.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn17.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn17.KeyCode = 17;
            this.m_btn17.LocalizationKey = null;
            this.m_btn17.Location = new System.Drawing.Point(70, 60);
            this.m_btn17.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn17.Name = "m_btn17";
            this.m_btn17.Size = new System.Drawing.Size(56, 60);
            this.m_btn17.TabIndex = 18;
            this.m_btn17.UseVisualStyleBackColor = true;
            // 
            // m_btn18
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn18, 8);
            this.m_btn18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn18.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn18.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn18.KeyCode = 18;
            this.m_btn18.LocalizationKey = null;
            this.m_btn18.Location = new System.Drawing.Point(126, 60);
            this.m_btn18.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn18.Name = "m_btn18";
            this.m_btn18.Size = new System.Drawing.Size(56, 60);
            this.m_btn18.TabIndex = 19;
            this.m_btn18.UseVisualStyleBackColor = true;
            // 
            // m_btn19
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn19, 8);
            this.m_btn19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn19.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn19.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn19.KeyCode = 19;
            this.m_btn19.LocalizationKey = null;
            this.m_btn19.Location = new System.Drawing.Point(182, 60);
            this.m_btn19.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn19.Name = "m_btn19";
            this.m_btn19.Size = new System.Drawing.Size(56, 60);
            this.m_btn19.TabIndex = 20;
            this.m_btn19.UseVisualStyleBackColor = true;
            // 
            // m_btn20
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn20, 8);
            this.m_btn20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn20.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn20.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn20.KeyCode = 20;
            this.m_btn20.LocalizationKey = null;
            this.m_btn20.Location = new System.Drawing.Point(238, 60);
            this.m_btn20.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn20.Name = "m_btn20";
            this.m_btn20.Size = new System.Drawing.Size(56, 60);
            this.m_btn20.TabIndex = 21;
            this.m_btn20.UseVisualStyleBackColor = true;
            // 
            // m_btn21
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn21, 8);
            this.m_btn21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn21.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn21.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn21.KeyCode = 21;
            this.m_btn21.LocalizationKey = null;
            this.m_btn21.Location = new System.Drawing.Point(294, 60);
            this.m_btn21.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn21.Name = "m_btn21";
            this.m_btn21.Size = new System.Drawing.Size(56, 60);
            this.m_btn21.TabIndex = 22;
            this.m_btn21.UseVisualStyleBackColor = true;
            // 
            // m_btn22
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn22, 8);
            this.m_btn22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn22.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn22.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn22.KeyCode = 22;
            this.m_btn22.LocalizationKey = null;
            this.m_btn22.Location = new System.Drawing.Point(350, 60);
            this.m_btn22.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn22.Name = "m_btn22";
            this.m_btn22.Size = new System.Drawing.Size(56, 60);
            this.m_btn22.TabIndex = 23;
            this.m_btn22.UseVisualStyleBackColor = true;
            // 
            // m_btn23
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn23, 8);
            this.m_btn23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn23.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn23.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn23.KeyCode = 23;
            this.m_btn23.LocalizationKey = null;
            this.m_btn23.Location = new System.Drawing.Point(406, 60);
            this.m_btn23.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn23.Name = "m_btn23";
            this.m_btn23.Size = new System.Drawing.Size(56, 60);
            this.m_btn23.TabIndex = 24;
            this.m_btn23.UseVisualStyleBackColor = true;
            // 
            // m_btn24
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn24, 8);
            this.m_btn24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn24.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn24.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn24.KeyCode = 24;
            this.m_btn24.LocalizationKey = null;
            this.m_btn24.Location = new System.Drawing.Point(462, 60);
            this.m_btn24.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn24.Name = "m_btn24";
            this.m_btn24.Size = new System.Drawing.Size(56, 60);
            this.m_btn24.TabIndex = 25;
            this.m_btn24.UseVisualStyleBackColor = true;
            // 
            // m_btn25
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn25, 8);
            this.m_btn25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn25.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn25.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn25.KeyCode = 25;
            this.m_btn25.LocalizationKey = null;
            this.m_btn25.Location = new System.Drawing.Point(518, 60);
            this.m_btn25.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn25.Name = "m_btn25";
            this.m_btn25.Size = new System.Drawing.Size(56, 60);
            this.m_btn25.TabIndex = 26;
            this.m_btn25.UseVisualStyleBackColor = true;
            // 
            // m_btn26
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn26, 8);
            this.m_btn26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn26.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn26.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn26.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn26.KeyCode = 26;
            this.m_btn26.LocalizationKey = null;
            this.m_btn26.Location = new System.Drawing.Point(574, 60);
            this.m_btn26.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn26.Name = "m_btn26";
            this.m_btn26.Size = new System.Drawing.Size(56, 60);
            this.m_btn26.TabIndex = 27;
            this.m_btn26.UseVisualStyleBackColor = true;
            // 
            // m_btn27
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn27, 8);
            this.m_btn27.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn27.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn27.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn27.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn27.KeyCode = 27;
            this.m_btn27.LocalizationKey = null;
            this.m_btn27.Location = new System.Drawing.Point(630, 60);
            this.m_btn27.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn27.Name = "m_btn27";
            this.m_btn27.Size = new System.Drawing.Size(56, 60);
            this.m_btn27.TabIndex = 28;
            this.m_btn27.UseVisualStyleBackColor = true;
            // 
            // m_btn28
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn28, 8);
            this.m_btn28.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn28.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn28.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn28.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn28.KeyCode = 28;
            this.m_btn28.LocalizationKey = null;
            this.m_btn28.Location = new System.Drawing.Point(686, 60);
            this.m_btn28.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn28.Name = "m_btn28";
            this.m_btn28.Size = new System.Drawing.Size(56, 60);
            this.m_btn28.TabIndex = 29;
            this.m_btn28.UseVisualStyleBackColor = true;
            // 
            // m_btn30
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn30, 12);
            this.m_btn30.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn30.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn30.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn30.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn30.KeyCode = 30;
            this.m_btn30.LocalizationKey = null;
            this.m_btn30.Location = new System.Drawing.Point(0, 120);
            this.m_btn30.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn30.Name = "m_btn30";
            this.m_btn30.Size = new System.Drawing.Size(84, 60);
            this.m_btn30.TabIndex = 30;
            this.m_btn30.UseVisualStyleBackColor = true;
            // 
            // m_btn31
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn31, 8);
            this.m_btn31.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn31.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn31.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn31.KeyCode = 31;
            this.m_btn31.LocalizationKey = null;
            this.m_btn31.Location = new System.Drawing.Point(84, 120);
            this.m_btn31.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn31.Name = "m_btn31";
            this.m_btn31.Size = new System.Drawing.Size(56, 60);
            this.m_btn31.TabIndex = 31;
            this.m_btn31.UseVisualStyleBackColor = true;
            // 
            // m_btn32
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn32, 8);
            this.m_btn32.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn32.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn32.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn32.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn32.KeyCode = 32;
            this.m_btn32.LocalizationKey = null;
            this.m_btn32.Location = new System.Drawing.Point(140, 120);
            this.m_btn32.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn32.Name = "m_btn32";
            this.m_btn32.Size = new System.Drawing.Size(56, 60);
            this.m_btn32.TabIndex = 32;
            this.m_btn32.UseVisualStyleBackColor = true;
            // 
            // m_btn33
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn33, 8);
            this.m_btn33.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn33.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn33.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn33.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn33.KeyCode = 33;
            this.m_btn33.LocalizationKey = null;
            this.m_btn33.Location = new System.Drawing.Point(196, 120);
            this.m_btn33.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn33.Name = "m_btn33";
            this.m_btn33.Size = new System.Drawing.Size(56, 60);
            this.m_btn33.TabIndex = 33;
            this.m_btn33.UseVisualStyleBackColor = true;
            // 
            // m_btn34
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn34, 8);
            this.m_btn34.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn34.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn34.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn34.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn34.KeyCode = 34;
            this.m_btn34.LocalizationKey = null;
            this.m_btn34.Location = new System.Drawing.Point(252, 120);
            this.m_btn34.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn34.Name = "m_btn34";
            this.m_btn34.Size = new System.Drawing.Size(56, 60);
            this.m_btn34.TabIndex = 34;
            this.m_btn34.UseVisualStyleBackColor = true;
            // 
            // m_btn35
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn35, 8);
            this.m_btn35.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn35.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn35.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn35.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn35.KeyCode = 35;
            this.m_btn35.LocalizationKey = null;
            this.m_btn35.Location = new System.Drawing.Point(308, 120);
            this.m_btn35.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn35.Name = "m_btn35";
            this.m_btn35.Size = new System.Drawing.Size(56, 60);
            this.m_btn35.TabIndex = 35;
            this.m_btn35.UseVisualStyleBackColor = true;
            // 
            // m_btn36
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn36, 8);
            this.m_btn36.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn36.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn36.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn36.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn36.KeyCode = 36;
            this.m_btn36.LocalizationKey = null;
            this.m_btn36.Location = new System.Drawing.Point(364, 120);
            this.m_btn36.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn36.Name = "m_btn36";
            this.m_btn36.Size = new System.Drawing.Size(56, 60);
            this.m_btn36.TabIndex = 36;
            this.m_btn36.UseVisualStyleBackColor = true;
            // 
            // m_btn37
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn37, 8);
            this.m_btn37.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn37.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn37.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn37.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn37.KeyCode = 37;
            this.m_btn37.LocalizationKey = null;
            this.m_btn37.Location = new System.Drawing.Point(420, 120);
            this.m_btn37.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn37.Name = "m_btn37";
            this.m_btn37.Size = new System.Drawing.Size(56, 60);
            this.m_btn37.TabIndex = 37;
            this.m_btn37.UseVisualStyleBackColor = true;
            // 
            // m_btn38
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn38, 8);
            this.m_btn38.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn38.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn38.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn38.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn38.KeyCode = 38;
            this.m_btn38.LocalizationKey = null;
            this.m_btn38.Location = new System.Drawing.Point(476, 120);
            this.m_btn38.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn38.Name = "m_btn38";
            this.m_btn38.Size = new System.Drawing.Size(56, 60);
            this.m_btn38.TabIndex = 38;
            this.m_btn38.UseVisualStyleBackColor = true;
            // 
            // m_btn39
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn39, 8);
            this.m_btn39.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn39.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn39.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn39.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn39.KeyCode = 39;
            this.m_btn39.LocalizationKey = null;
            this.m_btn39.Location = new System.Drawing.Point(532, 120);
            this.m_btn39.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn39.Name = "m_btn39";
            this.m_btn39.Size = new System.Drawing.Size(56, 60);
            this.m_btn39.TabIndex = 39;
            this.m_btn39.UseVisualStyleBackColor = true;
            // 
            // m_btn40
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn40, 8);
            this.m_btn40.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn40.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn40.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn40.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn40.KeyCode = 40;
            this.m_btn40.LocalizationKey = null;
            this.m_btn40.Location = new System.Drawing.Point(588, 120);
            this.m_btn40.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn40.Name = "m_btn40";
            this.m_btn40.Size = new System.Drawing.Size(56, 60);
            this.m_btn40.TabIndex = 40;
            this.m_btn40.UseVisualStyleBackColor = true;
            // 
            // m_btn41
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn41, 8);
            this.m_btn41.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn41.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn41.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn41.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn41.KeyCode = 41;
            this.m_btn41.LocalizationKey = null;
            this.m_btn41.Location = new System.Drawing.Point(644, 120);
            this.m_btn41.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn41.Name = "m_btn41";
            this.m_btn41.Size = new System.Drawing.Size(56, 60);
            this.m_btn41.TabIndex = 41;
            this.m_btn41.UseVisualStyleBackColor = true;
            // 
            // m_btn46
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn46, 8);
            this.m_btn46.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn46.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn46.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn46.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn46.KeyCode = 46;
            this.m_btn46.LocalizationKey = null;
            this.m_btn46.Location = new System.Drawing.Point(98, 180);
            this.m_btn46.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn46.Name = "m_btn46";
            this.m_btn46.Size = new System.Drawing.Size(56, 60);
            this.m_btn46.TabIndex = 43;
            this.m_btn46.UseVisualStyleBackColor = true;
            // 
            // m_btn47
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn47, 8);
            this.m_btn47.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn47.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn47.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn47.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn47.KeyCode = 47;
            this.m_btn47.LocalizationKey = null;
            this.m_btn47.Location = new System.Drawing.Point(154, 180);
            this.m_btn47.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn47.Name = "m_btn47";
            this.m_btn47.Size = new System.Drawing.Size(56, 60);
            this.m_btn47.TabIndex = 44;
            this.m_btn47.UseVisualStyleBackColor = true;
            // 
            // m_btn48
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn48, 8);
            this.m_btn48.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn48.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn48.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn48.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn48.KeyCode = 48;
            this.m_btn48.LocalizationKey = null;
            this.m_btn48.Location = new System.Drawing.Point(210, 180);
            this.m_btn48.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn48.Name = "m_btn48";
            this.m_btn48.Size = new System.Drawing.Size(56, 60);
            this.m_btn48.TabIndex = 45;
            this.m_btn48.UseVisualStyleBackColor = true;
            // 
            // m_btn49
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn49, 8);
            this.m_btn49.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn49.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn49.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn49.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn49.KeyCode = 49;
            this.m_btn49.LocalizationKey = null;
            this.m_btn49.Location = new System.Drawing.Point(266, 180);
            this.m_btn49.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn49.Name = "m_btn49";
            this.m_btn49.Size = new System.Drawing.Size(56, 60);
            this.m_btn49.TabIndex = 46;
            this.m_btn49.UseVisualStyleBackColor = true;
            // 
            // m_btn50
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn50, 8);
            this.m_btn50.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn50.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn50.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn50.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn50.KeyCode = 50;
            this.m_btn50.LocalizationKey = null;
            this.m_btn50.Location = new System.Drawing.Point(322, 180);
            this.m_btn50.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn50.Name = "m_btn50";
            this.m_btn50.Size = new System.Drawing.Size(56, 60);
            this.m_btn50.TabIndex = 47;
            this.m_btn50.UseVisualStyleBackColor = true;
            // 
            // m_btn51
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn51, 8);
            this.m_btn51.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn51.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn51.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn51.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn51.KeyCode = 51;
            this.m_btn51.LocalizationKey = null;
            this.m_btn51.Location = new System.Drawing.Point(378, 180);
            this.m_btn51.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn51.Name = "m_btn51";
            this.m_btn51.Size = new System.Drawing.Size(56, 60);
            this.m_btn51.TabIndex = 48;
            this.m_btn51.UseVisualStyleBackColor = true;
            // 
            // m_btn52
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn52, 8);
            this.m_btn52.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn52.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn52.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn52.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn52.KeyCode = 52;
            this.m_btn52.LocalizationKey = null;
            this.m_btn52.Location = new System.Drawing.Point(434, 180);
            this.m_btn52.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn52.Name = "m_btn52";
            this.m_btn52.Size = new System.Drawing.Size(56, 60);
            this.m_btn52.TabIndex = 49;
            this.m_btn52.UseVisualStyleBackColor = true;
            // 
            // m_btn53
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn53, 8);
            this.m_btn53.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn53.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn53.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn53.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn53.KeyCode = 53;
            this.m_btn53.LocalizationKey = null;
            this.m_btn53.Location = new System.Drawing.Point(490, 180);
            this.m_btn53.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn53.Name = "m_btn53";
            this.m_btn53.Size = new System.Drawing.Size(56, 60);
            this.m_btn53.TabIndex = 50;
            this.m_btn53.UseVisualStyleBackColor = true;
            // 
            // m_btn54
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn54, 8);
            this.m_btn54.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn54.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn54.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn54.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn54.KeyCode = 54;
            this.m_btn54.LocalizationKey = null;
            this.m_btn54.Location = new System.Drawing.Point(546, 180);
            this.m_btn54.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn54.Name = "m_btn54";
            this.m_btn54.Size = new System.Drawing.Size(56, 60);
            this.m_btn54.TabIndex = 51;
            this.m_btn54.UseVisualStyleBackColor = true;
            // 
            // m_btn55
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn55, 8);
            this.m_btn55.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn55.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn55.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn55.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn55.KeyCode = 55;
            this.m_btn55.LocalizationKey = null;
            this.m_btn55.Location = new System.Drawing.Point(602, 180);
            this.m_btn55.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn55.Name = "m_btn55";
            this.m_btn55.Size = new System.Drawing.Size(56, 60);
            this.m_btn55.TabIndex = 52;
            this.m_btn55.UseVisualStyleBackColor = true;
            // 
            // m_btn56
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn56, 12);
            this.m_btn56.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn56.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn56.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn56.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn56.KeyCode = 56;
            this.m_btn56.LocalizationKey = null;
            this.m_btn56.Location = new System.Drawing.Point(658, 180);
            this.m_btn56.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn56.Name = "m_btn56";
            this.m_btn56.Size = new System.Drawing.Size(84, 60);
            this.m_btn56.TabIndex = 53;
            this.m_btn56.UseVisualStyleBackColor = true;
            // 
            // m_btn44
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn44, 14);
            this.m_btn44.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn44.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn44.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn44.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn44.KeyCode = 44;
            this.m_btn44.LocalizationKey = null;
            this.m_btn44.Location = new System.Drawing.Point(0, 180);
            this.m_btn44.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn44.Name = "m_btn44";
            this.m_btn44.Size = new System.Drawing.Size(98, 60);
            this.m_btn44.TabIndex = 42;
            this.m_btn44.UseVisualStyleBackColor = true;
            // 
            // m_btn1
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn1, 8);
            this.m_btn1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.KeyCode = 1;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(0, 240);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Size = new System.Drawing.Size(56, 60);
            this.m_btn1.TabIndex = 54;
            this.m_btn1.UseVisualStyleBackColor = true;
            // 
            // m_btn29
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn29, 8);
            this.m_btn29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn29.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn29.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn29.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn29.KeyCode = 29;
            this.m_btn29.LocalizationKey = null;
            this.m_btn29.Location = new System.Drawing.Point(56, 240);
            this.m_btn29.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn29.Name = "m_btn29";
            this.m_btn29.Size = new System.Drawing.Size(56, 60);
            this.m_btn29.TabIndex = 55;
            this.m_btn29.UseVisualStyleBackColor = true;
            // 
            // m_btn61
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn61, 58);
            this.m_btn61.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn61.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn61.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn61.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn61.KeyCode = 61;
            this.m_btn61.LocalizationKey = null;
            this.m_btn61.Location = new System.Drawing.Point(112, 240);
            this.m_btn61.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn61.Name = "m_btn61";
            this.m_btn61.Size = new System.Drawing.Size(406, 60);
            this.m_btn61.TabIndex = 56;
            this.m_btn61.UseVisualStyleBackColor = true;
            // 
            // m_btn84
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn84, 8);
            this.m_btn84.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn84.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn84.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn84.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn84.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn84.KeyCode = 84;
            this.m_btn84.LocalizationKey = null;
            this.m_btn84.Location = new System.Drawing.Point(518, 240);
            this.m_btn84.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn84.Name = "m_btn84";
            this.m_btn84.Size = new System.Drawing.Size(56, 60);
            this.m_btn84.TabIndex = 57;
            this.m_btn84.UseVisualStyleBackColor = true;
            // 
            // m_btn83
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn83, 8);
            this.m_btn83.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn83.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn83.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn83.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn83.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn83.KeyCode = 83;
            this.m_btn83.LocalizationKey = null;
            this.m_btn83.Location = new System.Drawing.Point(574, 240);
            this.m_btn83.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn83.Name = "m_btn83";
            this.m_btn83.Size = new System.Drawing.Size(56, 60);
            this.m_btn83.TabIndex = 58;
            this.m_btn83.UseVisualStyleBackColor = true;
            // 
            // m_btn79
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn79, 8);
            this.m_btn79.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn79.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn79.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn79.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn79.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn79.KeyCode = 79;
            this.m_btn79.LocalizationKey = null;
            this.m_btn79.Location = new System.Drawing.Point(630, 240);
            this.m_btn79.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn79.Name = "m_btn79";
            this.m_btn79.Size = new System.Drawing.Size(56, 60);
            this.m_btn79.TabIndex = 59;
            this.m_btn79.UseVisualStyleBackColor = true;
            // 
            // m_btn89
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn89, 8);
            this.m_btn89.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn89.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn89.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn89.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn89.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn89.KeyCode = 89;
            this.m_btn89.LocalizationKey = null;
            this.m_btn89.Location = new System.Drawing.Point(686, 240);
            this.m_btn89.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn89.Name = "m_btn89";
            this.m_btn89.Size = new System.Drawing.Size(56, 60);
            this.m_btn89.TabIndex = 60;
            this.m_btn89.UseVisualStyleBackColor = true;
            // 
            // m_btn56_2
            // 
            this.m_tableLayoutPanel.SetColumnSpan(this.m_btn56_2, 6);
            this.m_btn56_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn56_2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.m_btn56_2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btn56_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn56_2.Font = new System.Drawing.Font("Verdana", 0.01F);
            this.m_btn56_2.KeyCode = 56;
            this.m_btn56_2.LocalizationKey = null;
            this.m_btn56_2.Location = new System.Drawing.Point(700, 120);
            this.m_btn56_2.Margin = new System.Windows.Forms.Padding(0);
            this.m_btn56_2.Name = "m_btn56_2";
            this.m_btn56_2.Size = new System.Drawing.Size(42, 60);
            this.m_btn56_2.TabIndex = 61;
            this.m_btn56_2.Text = "x";
            this.m_btn56_2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.m_btn56_2.UseVisualStyleBackColor = true;
            // 
            // AlphaNumericKeyboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Name = "AlphaNumericKeyboard";
            this.Size = new System.Drawing.Size(744, 300);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
