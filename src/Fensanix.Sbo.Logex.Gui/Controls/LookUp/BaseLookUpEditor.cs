using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Gui.Controls.LookUp
{
	/// <summary>
	/// Base class for the lookup edit fields where the user has to type in or search for the 
	/// given value using a lookup box
	/// </summary>
    public partial class BaseLookUpEditor : UserControl
    {
        /// <summary>
        /// Is this lookup used for a line lookup ? The line field will be displayed using a different way etc. 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsForLineLookup { get; set; }

        /// <summary>
        /// Changing the object type drops the key and description, since they belong to the old
        /// type; assigning the same value keeps them.
        /// </summary>
        private string m_objType;
        /// <summary>
        /// The used objecttype for the lookup screen System and the dotNet lookup screen
        /// </summary>
        public string ObjType
        {
            get { return m_objType; }
            set
            {
                if (m_objType != value)
                {
                    m_objType = value;
                    Key = null;
                    Description = null;
                }
            }
        }

        /// <summary>
        /// m_lastKey and m_lastLineNum hold the values last confirmed by a lookup, so Leave can
        /// skip a database load when nothing has changed.
        /// </summary>
        private string m_key;
        private string m_lastKey;
        private int? m_lastLineNum;
        /// <summary>
        /// The value of the key field of the selected object type
        /// </summary>
        public string Key
        {
            get { return m_key; }
            set
            {
                // Every key change rebuilds the shown text. The arrow shows only when there is a
                // key, and its VisibleChanged handler widens or collapses the first column.
                m_key = value;
                BuildText();
                m_pbArrow.Visible = !String.IsNullOrEmpty(m_key);
            }
        }

        private string m_description;
        /// <summary>
        /// Value of the description field of the selected object type
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; BuildText(); }
        }
              

        private int? m_lineNum;
        /// <summary>
        /// line number
        /// </summary>
        public int? LineNum
        {
            get { return m_lineNum; }
            set
            {
                m_lineNum = value;
                BuildText();
            }
        }


        
        /// <summary>
        /// Gets or sets the used key column name
        /// </summary>
        protected string m_keyColumnName;
        /// <summary>
        /// Gets or sets the used line number column name, used for child object types (document lines for example)
        /// </summary>
        protected string m_lineNumColumnName;

        /// <summary>
        /// description column name
        /// </summary>
        protected string m_descriptionColumnName;
        /// <summary>
        /// Where clause used for the lookup screen 
        /// </summary>
        protected string m_whereClause;

        /// <summary>
        /// Define which columns to use on the search screen (on the left side when searching)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Collection<ColumnDefinition> SearchColumnDefinitions { get; set; }
        
        /// <summary>
        /// Extra where clause to be used.
        /// </summary>
        public string ExtendedWhereClause { get; set; }


        // true when before it leaves, we have focus on the textbox
        private bool m_justFocusedTextBox;
        // true when we looked up an item and we had to close the search screen
        private bool m_justLookedUp;

        /// <summary>
        /// is raised when the user has selected an item on the seach window
        /// </summary>
        public event EventHandler<EventArgs> LookedUp;
        /// <summary>
        /// Guards LookUp against re-entry while it runs; a nested call returns true without
        /// querying or opening a second dialog.
        /// </summary>
        private bool m_lock;

        void OnLookedUp(EventArgs e)
        {
            if (LookedUp != null)
            {
                LookedUp(this, e);
            }
        }

		/// <summary>
		/// Constructor for the base class.
		/// </summary>
        public BaseLookUpEditor()
        {           
            InitializeComponent();
            // The arrow starts hidden, so its column starts at zero width;
            // m_pbArrow_VisibleChanged sets it to 20 once a key is present.
            m_tlpLookUp.ColumnStyles[0].Width = 0;
            // The unfocused background matches the textbox so the control looks like one field.
            BackColor = m_txtBase.BackColor;
        }

        /// <summary>
        /// Paints the control
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        private void m_pbArrow_Click(object sender, EventArgs e)
        {
            int objType = 0;

            // A non-numeric object type opens no system form, but the owner window may still be
            // minimized below.
            if (int.TryParse(m_objType, out objType))
            {
                // For object types 17, 20 and 22 the system form is opened with the description
                // value instead of the key.
                if ((objType == 17) || (objType == 20) || (objType == 22))
                {
                    LogexGuiData.GI.SboAddOn.ShowSystemForm((SboObjectType)objType, default(SboObjectType), m_description, false);
                }
                else
                {
                    LogexGuiData.GI.SboAddOn.ShowSystemForm((SboObjectType)objType, default(SboObjectType), m_key, false);
                }
            }

            // Walks up the parents to the nearest BaseUserControl to get its add-on. If none is
            // found, or embedding is off, the parent form is minimized.
            SboAddOn ownerAddOn = null;
            Control owner = Parent;
            while (ownerAddOn == null && owner != null)
            {
                if (owner is BaseUserControl)
                {
                    ownerAddOn = ((BaseUserControl)owner).SboAddOn;
                }
                owner = owner.Parent;
            }
            if (ownerAddOn == null || !ownerAddOn.IsDotNetFormEmbeddingEnabled)
            {
                //minimize current screen, and show sys screen
                this.ParentForm.WindowState = FormWindowState.Minimized;
            }
        }


        private void m_btnLookUp_Click(object sender, EventArgs e)
        {
            //if we did not just focus the textbox when we clicked on the search button, then the previously
            //shown text needs to be cleared, so that the search window won't be opened with the
            //previously entered key
            if (!m_justFocusedTextBox && !String.IsNullOrEmpty(m_key))
            {
                m_txtBase.Text = "";
            }

            //do the lookup
            LookUp(true, false);
            // Restores the formatted display text, since the text may have been cleared above or
            // shown as the raw key since Enter.
            BuildText();
        }

        private void BaseLookUpEditor_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(m_txtBase.Text))
            {
                //user has removed text from the control, so we need to remove the key and description as well

                Clear();
            }
            else if ((m_lastKey == Key) && !String.IsNullOrEmpty(Key) && (m_lastLineNum == LineNum) && (!IsForLineLookup || LineNum != null))
            {
                //we have not changed the value, we won't do a database load
            }
            else
            {                
                //we have changed key value
                //start a server side lookup
                //results in key search screen

                //if user has clicked on the lookup button, then the search window will already be opened
                //in this case we should not open it again
                //only if user has entered a key and pressed tab, or clicked in many other parts
                //of the ERP.

                m_justFocusedTextBox = false;

                // forceShowScreen is false here, so the dialog opens only when InitData returns
                // DialogResult.None.
                LookUp(false, false);                
            }
        }


        private void m_pbArrow_VisibleChanged(object sender, EventArgs e)
        {
            // 20 matches the absolute width given to this column in the designer.
            m_tlpLookUp.ColumnStyles[0].Width = m_pbArrow.Visible ? 20 : 0;
        }

        private void m_txtBase_Enter(object sender, EventArgs e)
        {
            # region when the user focuses the textbox, we remove any previous values from the description and the linenum
                      
            // Enter shows the raw key instead of "Description(Code)" so the user edits just the
            // code. m_justLookedUp is cleared so the next Validating looks up again.
            m_justFocusedTextBox = true;
            m_justLookedUp = false;
            if (!String.IsNullOrEmpty(m_key))
            {
                m_txtBase.Text = m_key;
            }
            #endregion

            //apply the backcolor for focused controls
            BackColor = m_txtBase.FocusColor;
        }

        private void m_txtBase_Leave(object sender, EventArgs e)
        {
            //restore the backcolor for unfocused controls
            BackColor = m_txtBase.BackColor;
        }

        private void m_txtBase_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(m_txtBase.Text))
            { 
                // Empty text clears key, description and line number.
                Clear();    
            }
            else if (!m_justLookedUp)
            {
                //our value was not valid, and the user wants to close this form
                e.Cancel = !this.LookUp(true, false);
                // LookUp returns false only when the search was aborted with text still present.
                // Cancelling then keeps focus in the field.
                if (!e.Cancel)
                {
                    m_justFocusedTextBox = false;
                    BuildText();
                }
            }
        }

        /// <summary>
        /// Sets the where clause on the derived type
        /// </summary>
        protected virtual void SetWhereClause()
        {
        }


        /// <summary>
        /// Sets the where clause provided by the derived type (SetWhereClause) and the field provided by user
        /// </summary>
        void SetFullWhereClause()
        {
            // The derived type writes m_whereClause first, then ExtendedWhereClause is ANDed on.
            // With "A" and "B" the result is " ( A ) AND ( B )". With an empty derived clause it
            // is just ExtendedWhereClause.
            SetWhereClause();

            if (String.IsNullOrEmpty(m_whereClause))
            {
                m_whereClause = ExtendedWhereClause;
            }
            else
            {
                if (!String.IsNullOrEmpty(ExtendedWhereClause))
                {
                    m_whereClause = " ( " + m_whereClause + " ) AND ( " + ExtendedWhereClause + " )";
                }
            }
        }

        /// <summary>
        /// Used to set a new lookup for example when there is only one object in the database
        /// </summary>
        public bool ForceLookup(string key)
        {
            // After this, with an empty description, the text equals Key. forceLookup is needed to
            // get past the unchanged-text shortcut in LookUp.
            Key = key;
            Description = "";
            BuildText();
            bool lookupResult = LookUp(false, true);
            BuildText();
            return lookupResult;
        }

        protected virtual bool LookUp(bool forceShowScreen, bool forceLookup)
        {
            if (m_lock)
            {
                return true;
            }
            m_lock = true;
            try
            {
                // Only raw key text matches here. Formatted text such as "Acme(C001)" never equals
                // Key "C001", so it always goes to the search.
                if ((m_txtBase.Text == Key) && !forceLookup)
                {
                    //text typed in textbox has not changed, we don't need to do any lookup
                    //meaning no query done on the server
                    return true;
                }

                SetFullWhereClause();
                LookUpSearchScreen usc = new LookUpSearchScreen();

                //set the correct backcolor
                usc.BackColor = BackColor;

                // The form is created before InitData so it can be shown modally if InitData
                // leaves the result open.
                System.Windows.Forms.Form frm = LogexGuiData.GI.SboAddOn.CreateForm(usc);

                DialogResult dr = usc.InitData(m_whereClause, m_objType, SearchColumnDefinitions,m_keyColumnName,
                   m_descriptionColumnName, m_txtBase.Text, forceShowScreen, IsForLineLookup, m_lineNumColumnName, forceLookup);
                // None means InitData did not settle the result itself, so the user must choose;
                // any other result is used as is.
                if (dr == DialogResult.None)
                {
                    // The parent form is sent back while the modal dialog shows and brought
                    // forward after it closes.
                    ParentForm?.SendToBack();
                    dr = frm.ShowDialog();
                    ParentForm?.BringToFront();
                }

                if (dr == DialogResult.OK)
                {
                    // Each setter rebuilds the text, so the last one assigned leaves the final
                    // display text. m_justLookedUp stops the following Validating from looking up
                    // again.
                    Key = usc.SelectedKey;
                    m_lastKey = Key;
                    m_lastLineNum = usc.SelectedLineNum;
                    Description = usc.SelectedDescription;
                    LineNum = usc.SelectedLineNum;
                    m_justLookedUp = true;
                    OnLookedUp(new EventArgs());
                }
                else if (dr == DialogResult.Abort)
                {
                    //user has cancelled search screen
                    //remove any previous key and description value
                    string currentValue = m_txtBase.Text;
                    // An abort with empty text keeps the values and returns true. With text, the
                    // key is dropped but the typed text is put back, and false is returned to
                    // cancel Validating.
                    if (!string.IsNullOrEmpty(currentValue))
                    {
                        Key = null;
                        m_lastKey = Key;
                        Description = null;
                        LineNum = null;
                        m_lastLineNum = LineNum;
                        m_justLookedUp = false;

                        //set the text to what the ueser has typed in
                        m_txtBase.Text = currentValue;
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                // Released in finally so an exception during the search does not block every later
                // lookup.
                m_lock = false;
            }
        }

        /// <summary>
        /// Clear the lookupeditor.
        /// </summary>
        public void Clear()
        {
            // The last-confirmed values are reset too, so the next Leave with text always looks
            // up.
            Key = null;
            Description = null;
            LineNum = null;
            m_lastKey = null;
            m_lastLineNum = null;
            m_txtBase.Text = "";
        }

        /// <summary>
        /// Builds the text to be shown in the lookup text box
        /// </summary>
        void BuildText()
        {
            if (!String.IsNullOrEmpty(m_description))
            {
                if (IsForLineLookup && m_lineNum != null)
                {
                    //Description(Code-linenr)
                    m_txtBase.Text = string.Format("{0}({1}-{2})", m_description, m_key, m_lineNum.Value);
                }
                else
                {
                    //Description(Code)
                    m_txtBase.Text = m_description + "(" + m_key + ")";
                }
            }
            else
            {
                m_txtBase.Text = m_key;
            }
        }
    }
}
