// Stand-in for the ERP client's UI API: the open forms (Forms), a form with its settings, the
// parameters to create one, and its items (Items, Item). A form created from XML gets the items
// and data sources the XML describes (see FormXml.cs).

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SAPbouiCOM
{
    public interface IForms
    {
        Form ActiveForm { get; }
    }

    public class Forms : IForms, IEnumerable
    {
        private readonly List<Form> m_forms = new List<Form>();
        private Form m_activeForm;
        private int m_lastUniqueNumber;

        internal Forms(Application application)
        {
            Application = application;
        }

        public Application Application { get; }

        public int Count => m_forms.Count;

        /// <summary>The active form: the one last activated, else the one last opened.</summary>
        public Form ActiveForm
        {
            get
            {
                if (m_activeForm != null && m_forms.Contains(m_activeForm))
                    return m_activeForm;
                if (m_forms.Count == 0)
                    throw new InvalidOperationException("No form is open.");
                return m_forms[m_forms.Count - 1];
            }
            internal set { m_activeForm = value; }
        }

        public Form Item(object Index)
        {
            if (Index is string uid)
            {
                var form = m_forms.FirstOrDefault(f => f.UniqueID == uid);
                // A form that is not open, or an index out of range, raises an ArgumentException
                // or ArgumentOutOfRangeException here. The COM UI API reports such errors as a
                // COMException.
                if (form == null)
                    throw new ArgumentException("Form '" + uid + "' is not open.", nameof(Index));
                return form;
            }
            int i = Convert.ToInt32(Index);
            if (i < 0 || i >= m_forms.Count)
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "No form at this index.");
            return m_forms[i];
        }

        /// <summary>The TypeCount-th open form (1-based, in opening order) of the given type.</summary>
        public Form GetForm(string Type, int TypeCount)
        {
            var form = m_forms.Where(f => f.TypeEx == Type).Skip(TypeCount - 1).FirstOrDefault();
            if (form == null)
                throw new ArgumentException("Form of type '" + Type + "' number " + TypeCount + " is not open.", nameof(Type));
            return form;
        }

        public Form GetFormByTypeAndCount(int Type, int TypeCount)
        {
            return GetForm(Type.ToString(), TypeCount);
        }

        public Form AddEx(FormCreationParams creationPackage)
        {
            // Unique id and type not given in the package come from the form XML.
            string uid = creationPackage.UniqueID;
            string type = creationPackage.FormType;
            if (!string.IsNullOrEmpty(creationPackage.XmlData))
                FormXml.Identify(creationPackage.XmlData, ref uid, ref type);
            if (string.IsNullOrEmpty(uid))
                uid = "F_" + NextUniqueNumber();
            if (m_forms.Any(f => f.UniqueID == uid))
                throw new ArgumentException("Form '" + uid + "' is already open.", nameof(creationPackage));

            // As in the client, a new form is hidden until its XML or the add-on shows it.
            var form = new Form(this, uid, type ?? "")
            {
                Visible = false,
                Modal = creationPackage.Modality == BoFormModality.fm_Modal,
                BorderStyle = creationPackage.BorderStyle,
                ObjectType = creationPackage.ObjectType
            };
            if (!string.IsNullOrEmpty(creationPackage.XmlData))
                FormXml.Apply(this, form, creationPackage.XmlData);
            Open(form);
            return form;
        }

        /// <summary>Opens a form built elsewhere (a system form, a form from batch XML).</summary>
        public void Open(Form form)
        {
            if (!m_forms.Contains(form))
                m_forms.Add(form);
            m_activeForm = form;
        }

        internal void Remove(Form form)
        {
            m_forms.Remove(form);
            if (m_activeForm == form)
                m_activeForm = null;
        }

        internal Form Find(string uid) => m_forms.FirstOrDefault(f => f.UniqueID == uid);

        /// <summary>Number for the unique id of a form the client names itself ("F_" and the number).</summary>
        internal int NextUniqueNumber() => ++m_lastUniqueNumber;

        /// <summary>Next instance number of a form type (TypeCount of a new form).</summary>
        internal int NextTypeCount(string type) => m_forms.Count(f => f.TypeEx == type) + 1;

        public IEnumerator GetEnumerator() => m_forms.ToList().GetEnumerator();
    }

    public class FormCreationParams
    {
        public string UniqueID { get; set; }

        public string FormType { get; set; }

        public string XmlData { get; set; }

        public string ObjectType { get; set; }

        public int BorderStyle { get; set; }

        public BoFormModality Modality { get; set; }
    }

    public interface IFormSettings
    {
        bool Enabled { get; set; }

        string MatrixUID { get; set; }
    }

    public class FormSettings : IFormSettings
    {
        public bool Enabled { get; set; }

        public string MatrixUID { get; set; }
    }

    public class FormBusinessObject
    {
        public string Type { get; set; }

        /// <summary>Key of the current record as XML.</summary>
        public string Key { get; set; }
    }

    public interface IForm
    {
        string UniqueID { get; }

        string ActiveItem { get; set; }

        int SupportedModes { get; set; }

        FormSettings Settings { get; }
    }

    public class Form : IForm
    {
        private readonly Forms m_forms;
        private readonly HashSet<string> m_disabledMenus = new HashSet<string>();
        private BoFormMode m_mode = BoFormMode.fm_OK_MODE;
        private int m_freezeCount;
        private bool m_closing;
        private bool m_visible;

        /// <summary>A form of the given unique id and type, not yet opened (see Forms.Open).</summary>
        public Form(Forms forms, string uniqueID, string formType)
        {
            m_forms = forms;
            UniqueID = uniqueID;
            TypeEx = formType;
            TypeCount = forms.NextTypeCount(formType);
            Items = new Items(this);
            DataSources = new DataSource(this);
            ChooseFromLists = new ChooseFromListCollection();
            Settings = new FormSettings();
            Visible = true;
            SupportedModes = (int)BoAutoFormMode.afm_All;
            PaneLevel = 1;
        }

        public Application Application => m_forms.Application;

        public string UniqueID { get; }

        public string TypeEx { get; }

        public int Type => int.TryParse(TypeEx, out int type) ? type : 0;

        public int TypeCount { get; }

        public Items Items { get; }

        public DataSource DataSources { get; }

        /// <summary>The business object shown on the form and the key of its current record.</summary>
        public FormBusinessObject BusinessObject { get; } = new FormBusinessObject();

        public ChooseFromListCollection ChooseFromLists { get; }

        public FormSettings Settings { get; }

        public string Title { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int ClientWidth { get; set; }

        public int ClientHeight { get; set; }

        /// <summary>Shown state; an open form being shown raises form visible (after) as in the client.</summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                bool shown = value && !m_visible;
                m_visible = value;
                if (shown && m_forms.Find(UniqueID) == this)
                    Application.RaiseItemEvent(this, BoEventTypes.et_FORM_VISIBLE, false);
            }
        }

        public bool Modal { get; internal set; }

        public int BorderStyle { get; set; }

        public string ObjectType { get; set; }

        public bool IsSystem { get; set; }

        public int PaneLevel { get; set; }

        public bool AutoManaged { get; set; }

        public int SupportedModes { get; set; }

        public string DefButton { get; set; }

        public string ActiveItem { get; set; }

        public bool Selected => m_forms.Find(UniqueID) != null && m_forms.ActiveForm == this;

        public bool Frozen => m_freezeCount > 0;

        public bool Closed { get; private set; }

        /// <summary>
        /// Form mode; with AutoManaged on, each item takes the visible and editable state set for the
        /// new mode through Item.SetAutoManagedAttribute.
        /// </summary>
        public BoFormMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                if (AutoManaged)
                    foreach (Item item in Items)
                        item.ApplyAutoManaged(value);
            }
        }

        public void Freeze(bool newVal)
        {
            if (newVal)
                m_freezeCount++;
            else if (m_freezeCount > 0)
                m_freezeCount--;
        }

        /// <summary>
        /// This does nothing in the stub. In the client, Update redraws the form after changes made
        /// to it.
        /// </summary>
        public void Update()
        {
        }

        public void Select()
        {
            m_forms.ActiveForm = this;
        }

        public void Resize(int lWidth, int lHeight)
        {
            Width += lWidth;
            Height += lHeight;
        }

        public void EnableMenu(string MenuUID, bool EnableFlag)
        {
            if (EnableFlag)
                m_disabledMenus.Remove(MenuUID);
            else
                m_disabledMenus.Add(MenuUID);
        }

        public bool IsMenuEnabled(string MenuUID) => !m_disabledMenus.Contains(MenuUID);

        /// <summary>
        /// Closes the form as the client does: form close before (a cancel keeps it open) and after,
        /// then form unload before and after, the form removed in between.
        /// </summary>
        public void Close()
        {
            if (Closed || m_closing)
                return;
            var application = Application;
            m_closing = true;
            try
            {
                if (!application.ItemAction(this, BoEventTypes.et_FORM_CLOSE, "", null))
                    return;
                application.ItemAction(this, BoEventTypes.et_FORM_UNLOAD, "", () =>
                {
                    Closed = true;
                    Visible = false;
                    m_forms.Remove(this);
                });
            }
            finally
            {
                m_closing = false;
            }
        }
    }

    public class Items : NamedCollection<Item>
    {
        internal Items(Form form)
        {
            Form = form;
        }

        internal Form Form { get; }

        protected override string KeyOf(Item item) => item.UniqueID;

        public Item Add(string UniqueID, BoFormItemTypes Type)
        {
            if (string.IsNullOrEmpty(UniqueID))
                throw new ArgumentException("An item needs a unique id.", nameof(UniqueID));
            return AddItem(new Item(Form, UniqueID, Type));
        }

        /// <summary>The item of the given unique id (string) or index (number); throws if there is none.</summary>
        public Item Item(object Index) => Get(Index);
    }

    public class Item
    {
        private readonly Dictionary<BoAutoManagedAttr, Dictionary<int, BoModeVisualBehavior>> m_autoManaged =
            new Dictionary<BoAutoManagedAttr, Dictionary<int, BoModeVisualBehavior>>();
        private object m_specific;

        internal Item(Form form, string uniqueID, BoFormItemTypes type)
        {
            Form = form;
            UniqueID = uniqueID;
            Type = type;
            Visible = true;
            Enabled = true;
            AffectsFormMode = true;
        }

        public Form Form { get; }

        public string UniqueID { get; }

        public BoFormItemTypes Type { get; }

        /// <summary>The object of the item's kind: EditText, Button, Matrix, Grid, …</summary>
        public object Specific => m_specific ?? (m_specific = CreateSpecific());

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public int FromPane { get; set; }

        public int ToPane { get; set; }

        public string LinkTo { get; set; }

        public string Description { get; set; }

        public bool RightJustified { get; set; }

        public bool DisplayDesc { get; set; }

        public bool AffectsFormMode { get; set; }

        public int ForeColor { get; set; }

        public int BackColor { get; set; }

        public int FontSize { get; set; }

        public int TextStyle { get; set; }

        /// <summary>Number of Click calls made on this item.</summary>
        public int ClickCount { get; private set; }

        public BoCellClickType LastClickType { get; private set; }

        /// <summary>
        /// Here Click only counts the call and keeps the click type. In the client, Click simulates
        /// a user click on the item and raises its item events. ClickCount and LastClickType are
        /// not members of the UI API's Item.
        /// </summary>
        public void Click(BoCellClickType ClickType = BoCellClickType.ct_Regular)
        {
            ClickCount++;
            LastClickType = ClickType;
        }

        /// <summary>Sets how an attribute behaves in the modes of the BoAutoFormMode mask.</summary>
        public void SetAutoManagedAttribute(BoAutoManagedAttr AttribID, int ModesMask, BoModeVisualBehavior Value)
        {
            Dictionary<int, BoModeVisualBehavior> modes;
            if (!m_autoManaged.TryGetValue(AttribID, out modes))
                m_autoManaged[AttribID] = modes = new Dictionary<int, BoModeVisualBehavior>();
            foreach (BoAutoFormMode mode in new[] { BoAutoFormMode.afm_Ok, BoAutoFormMode.afm_Add, BoAutoFormMode.afm_Find, BoAutoFormMode.afm_View, BoAutoFormMode.afm_Update })
                if ((ModesMask & (int)mode) != 0)
                    modes[(int)mode] = Value;
        }

        public BoModeVisualBehavior GetAutoManagedAttribute(BoAutoManagedAttr AttribID, BoAutoFormMode Mode)
        {
            Dictionary<int, BoModeVisualBehavior> modes;
            BoModeVisualBehavior value;
            if (m_autoManaged.TryGetValue(AttribID, out modes) && modes.TryGetValue((int)Mode, out value))
                return value;
            return BoModeVisualBehavior.mvb_Default;
        }

        internal void ApplyAutoManaged(BoFormMode formMode)
        {
            BoAutoFormMode mode;
            switch (formMode)
            {
                case BoFormMode.fm_ADD_MODE: mode = BoAutoFormMode.afm_Add; break;
                case BoFormMode.fm_FIND_MODE: mode = BoAutoFormMode.afm_Find; break;
                case BoFormMode.fm_VIEW_MODE: mode = BoAutoFormMode.afm_View; break;
                case BoFormMode.fm_UPDATE_MODE: mode = BoAutoFormMode.afm_Update; break;
                // OK and print mode behave as OK mode.
                default: mode = BoAutoFormMode.afm_Ok; break;
            }
            var visible = ModeBehavior(BoAutoManagedAttr.ama_Visible, mode);
            if (visible != BoModeVisualBehavior.mvb_Default)
                Visible = visible == BoModeVisualBehavior.mvb_True;
            var editable = ModeBehavior(BoAutoManagedAttr.ama_Editable, mode);
            if (editable != BoModeVisualBehavior.mvb_Default)
                Enabled = editable == BoModeVisualBehavior.mvb_True;
        }

        /// <summary>Behaviour in a mode; update mode without its own setting takes the OK mode's.</summary>
        private BoModeVisualBehavior ModeBehavior(BoAutoManagedAttr attr, BoAutoFormMode mode)
        {
            var value = GetAutoManagedAttribute(attr, mode);
            if (value == BoModeVisualBehavior.mvb_Default && mode == BoAutoFormMode.afm_Update)
                value = GetAutoManagedAttribute(attr, BoAutoFormMode.afm_Ok);
            return value;
        }

        private object CreateSpecific()
        {
            switch (Type)
            {
                case BoFormItemTypes.it_BUTTON: return new Button(this);
                case BoFormItemTypes.it_STATIC: return new StaticText(this);
                case BoFormItemTypes.it_EDIT:
                case BoFormItemTypes.it_EXTEDIT: return new EditText(this);
                case BoFormItemTypes.it_FOLDER: return new Folder(this);
                case BoFormItemTypes.it_RECTANGLE: return new ItemSpecific(this);
                case BoFormItemTypes.it_ACTIVE_X: return new ActiveX(this);
                case BoFormItemTypes.it_COMBO_BOX:
                case BoFormItemTypes.it_PANE_COMBO_BOX: return new ComboBox(this);
                case BoFormItemTypes.it_LINKED_BUTTON: return new LinkedButton(this);
                case BoFormItemTypes.it_PICTURE: return new PictureBox(this);
                case BoFormItemTypes.it_CHECK_BOX: return new CheckBox(this);
                case BoFormItemTypes.it_OPTION_BUTTON: return new OptionBtn(this);
                case BoFormItemTypes.it_MATRIX: return new Matrix(this);
                case BoFormItemTypes.it_GRID: return new Grid(this);
                case BoFormItemTypes.it_BUTTON_COMBO: return new ButtonCombo(this);
                default: throw new NotSupportedException("Item type " + Type + " has no specific object.");
            }
        }
    }
}
