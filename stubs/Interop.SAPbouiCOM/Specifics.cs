// Stand-in for the ERP client's UI API: the Specific objects of the simple item kinds (EditText,
// StaticText, Button, ButtonCombo, ComboBox, CheckBox, OptionBtn, Folder, LinkedButton,
// PictureBox, ActiveX), their valid values and data binding. A bound item reads and
// writes its value through the form's data source.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SAPbouiCOM
{
    /// <summary>
    /// Binding of an item or column to a data source: a user data source (table ""), a column of a
    /// DB data source (table and alias) or a column of a data table (Bind).
    /// </summary>
    public class DataBind
    {
        private readonly Form m_form;

        internal DataBind(Form form)
        {
            m_form = form;
        }

        public bool DataBound { get; private set; }

        public string TableName { get; private set; }

        /// <summary>Same as TableName.</summary>
        public string Table
        {
            get { return TableName; }
            set { TableName = value; }
        }

        public string Alias { get; private set; }

        public string DataTable { get; private set; }

        public string ColumnUID { get; private set; }

        public void SetBound(bool Bound, string TableName = "", string Alias = "")
        {
            DataBound = Bound;
            this.TableName = TableName;
            this.Alias = Alias;
            DataTable = null;
            ColumnUID = null;
        }

        public void Bind(string UID, string columnUid)
        {
            DataBound = true;
            DataTable = UID;
            ColumnUID = columnUid;
            TableName = null;
            Alias = null;
        }

        public void UnBind()
        {
            DataBound = false;
            DataTable = null;
            ColumnUID = null;
            TableName = null;
            Alias = null;
        }

        /// <summary>Value in the bound source at the given row (data sources: -1 for the current offset), or null if not bound.</summary>
        internal string Read(int row = -1)
        {
            if (!DataBound || m_form == null)
                return null;
            if (DataTable != null)
            {
                var table = m_form.DataSources.DataTables.Find(DataTable);
                if (table == null || table.Rows.Count == 0)
                    return null;
                return SAPbouiCOM.DataTable.ToText(table.GetValue(ColumnUID, row < 0 ? 0 : row));
            }
            if (string.IsNullOrEmpty(TableName))
                return m_form.DataSources.UserDataSources.Find(Alias)?.ValueEx;
            var db = m_form.DataSources.DBDataSources.Find(TableName);
            if (db == null || db.Size == 0)
                return null;
            return db.GetValue(Alias, row < 0 ? db.Offset : row);
        }

        /// <summary>Writes the value to the bound source; false if not bound.</summary>
        internal bool Write(string value, int row = -1)
        {
            if (!DataBound || m_form == null)
                return false;
            if (DataTable != null)
            {
                var table = m_form.DataSources.DataTables.Find(DataTable);
                if (table == null || table.Rows.Count == 0)
                    return false;
                table.SetValue(ColumnUID, row < 0 ? 0 : row, value);
                return true;
            }
            if (string.IsNullOrEmpty(TableName))
            {
                var uds = m_form.DataSources.UserDataSources.Find(Alias);
                if (uds == null)
                    return false;
                uds.ValueEx = value;
                return true;
            }
            var db = m_form.DataSources.DBDataSources.Find(TableName);
            if (db == null || db.Size == 0)
                return false;
            db.SetValue(Alias, row < 0 ? db.Offset : row, value);
            return true;
        }
    }

    /// <summary>Base of the Specific objects: the item they belong to. A rectangle's Specific is a plain ItemSpecific.</summary>
    public class ItemSpecific
    {
        protected internal ItemSpecific(Item item)
        {
            Item = item;
        }

        public Item Item { get; }

        public int TabOrder { get; set; }

        /// <summary>Whether the item has the focus on its form.</summary>
        public bool Active
        {
            get { return Item != null && Item.Form.ActiveItem == Item.UniqueID; }
            set
            {
                if (value && Item != null)
                    Item.Form.ActiveItem = Item.UniqueID;
            }
        }
    }

    public class EditText : ItemSpecific
    {
        private string m_value = "";

        internal EditText(Item item) : base(item)
        {
            DataBind = new DataBind(item?.Form);
        }

        public DataBind DataBind { get; }

        /// <summary>The text, kept in the bound data source where the item is bound.</summary>
        public string Value
        {
            get { return DataBind.Read() ?? m_value; }
            set
            {
                m_value = value ?? "";
                DataBind.Write(m_value);
            }
        }

        /// <summary>The text as displayed; same as Value here.</summary>
        public string String
        {
            get { return Value; }
            set { Value = value; }
        }

        public string ChooseFromListUID { get; set; }

        public string ChooseFromListAlias { get; set; }

        public bool IsPassword { get; set; }

        public int ScrollBars { get; set; }

        public bool SuppressZeros { get; set; }
    }

    public class StaticText : ItemSpecific
    {
        internal StaticText(Item item) : base(item)
        {
        }

        public string Caption { get; set; }
    }

    public class Button : ItemSpecific
    {
        internal Button(Item item) : base(item)
        {
        }

        public string Caption { get; set; }

        public BoButtonTypes Type { get; set; }

        public string Image { get; set; }

        public string ChooseFromListUID { get; set; }
    }

    public class ValidValue
    {
        internal ValidValue(string value, string description)
        {
            Value = value;
            Description = description;
        }

        public string Value { get; }

        public string Description { get; }
    }

    public class ValidValues : IEnumerable
    {
        private readonly List<ValidValue> m_values = new List<ValidValue>();

        public int Count => m_values.Count;

        public ValidValue Add(string Value, string Description)
        {
            if (m_values.Any(v => v.Value == Value))
                throw new ArgumentException("Valid value '" + Value + "' already exists.", nameof(Value));
            var validValue = new ValidValue(Value, Description);
            m_values.Add(validValue);
            return validValue;
        }

        /// <summary>The valid value at an index (number) or of a value (string).</summary>
        public ValidValue Item(object Index)
        {
            return m_values[IndexOf(Index, BoSearchKey.psk_ByValue)];
        }

        /// <summary>Removes a valid value; one not found fails with the client's error -7017.</summary>
        public void Remove(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index)
        {
            int i;
            try
            {
                i = IndexOf(Index, SearchKey);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
            {
                throw new System.Runtime.InteropServices.COMException("Valid value '" + Index + "' not found.", -7017);
            }
            m_values.RemoveAt(i);
        }

        internal int IndexOf(object index, BoSearchKey searchKey)
        {
            int i;
            if (searchKey == BoSearchKey.psk_Index || !(index is string))
            {
                i = Convert.ToInt32(index);
                if (i < 0 || i >= m_values.Count)
                    throw new ArgumentOutOfRangeException(nameof(index), index, "No valid value at this index.");
                return i;
            }
            string key = (string)index;
            i = searchKey == BoSearchKey.psk_ByDescription
                ? m_values.FindIndex(v => v.Description == key)
                : m_values.FindIndex(v => v.Value == key);
            if (i < 0)
                throw new ArgumentException("Valid value '" + key + "' not found.", nameof(index));
            return i;
        }

        internal ValidValue Find(string value) => m_values.FirstOrDefault(v => v.Value == value);

        internal void Clear() => m_values.Clear();

        public IEnumerator GetEnumerator() => m_values.ToList().GetEnumerator();
    }

    public interface IComboBox
    {
        ValidValues ValidValues { get; }

        ValidValue Selected { get; }

        string Value { get; }

        void Select(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index);
    }

    public class ComboBox : ItemSpecific, IComboBox
    {
        private string m_value;

        internal ComboBox(Item item) : this(item, new ValidValues())
        {
        }

        /// <summary>A combo box whose valid values are shared (the cells of a matrix column).</summary>
        internal ComboBox(Item item, ValidValues validValues) : base(item)
        {
            DataBind = new DataBind(item?.Form);
            ValidValues = validValues;
        }

        public DataBind DataBind { get; }

        public ValidValues ValidValues { get; }

        /// <summary>Value of the selection, kept in the bound data source where the item is bound.</summary>
        public string Value => DataBind.Read() ?? m_value ?? "";

        /// <summary>The selected valid value, or null when nothing (or a value not in the list) is selected.</summary>
        public ValidValue Selected => ValidValues.Find(Value);

        public int ExpandType { get; set; }

        public void Select(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index)
        {
            SetValue(ValidValues.Item(ValidValues.IndexOf(Index, SearchKey)).Value);
        }

        /// <summary>Selects one value; a combo box holds one selection, so this is Select.</summary>
        public void SelectExclusive(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index)
        {
            Select(Index, SearchKey);
        }

        /// <summary>Sets the value without checking it against the valid values.</summary>
        internal void SetValue(string value)
        {
            m_value = value;
            DataBind.Write(value);
        }
    }

    public class ButtonCombo : ItemSpecific
    {
        private string m_value;

        internal ButtonCombo(Item item) : base(item)
        {
            ValidValues = new ValidValues();
        }

        public string Caption { get; set; }

        public ValidValues ValidValues { get; }

        public ValidValue Selected => m_value == null ? null : ValidValues.Find(m_value);

        public int ExpandType { get; set; }

        public void Select(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index)
        {
            m_value = ValidValues.Item(ValidValues.IndexOf(Index, SearchKey)).Value;
        }

        /// <summary>Selects one value; a button combo holds one selection, so this is Select.</summary>
        public void SelectExclusive(object Index, BoSearchKey SearchKey = BoSearchKey.psk_Index)
        {
            Select(Index, SearchKey);
        }
    }

    public class CheckBox : ItemSpecific
    {
        private bool m_checked;

        internal CheckBox(Item item) : base(item)
        {
            DataBind = new DataBind(item?.Form);
            ValOn = "Y";
            ValOff = "N";
        }

        public DataBind DataBind { get; }

        public string Caption { get; set; }

        public string ValOn { get; set; }

        public string ValOff { get; set; }

        /// <summary>Checked state; where bound, the data source holds ValOn or ValOff.</summary>
        public bool Checked
        {
            get
            {
                string bound = DataBind.Read();
                return bound == null ? m_checked : bound == ValOn;
            }
            set
            {
                m_checked = value;
                DataBind.Write(value ? ValOn : ValOff);
            }
        }
    }

    public class OptionBtn : ItemSpecific
    {
        private bool m_selected;

        internal OptionBtn(Item item) : base(item)
        {
            DataBind = new DataBind(item?.Form);
            ValOn = "1";
            ValOff = "0";
        }

        public DataBind DataBind { get; }

        public string Caption { get; set; }

        public string ValOn { get; set; }

        public string ValOff { get; set; }

        public string GroupedWith { get; private set; }

        /// <summary>Selected state; setting it selects this option (clearing its group) or clears it.</summary>
        public bool Selected
        {
            get
            {
                string bound = DataBind.Read();
                return bound == null ? m_selected : bound == ValOn;
            }
            set
            {
                if (value)
                    Select();
                else
                {
                    m_selected = false;
                    DataBind.Write(ValOff);
                }
            }
        }

        /// <summary>Joins the group; an option whose value is taken in the group gets the group's next number, as the client numbers them.</summary>
        public void GroupWith(string ItemUID)
        {
            GroupedWith = ItemUID;
            var others = Group().Where(o => o != this).ToList();
            if (others.Any(o => o.ValOn == ValOn))
            {
                int number;
                ValOn = (others.Select(o => int.TryParse(o.ValOn, out number) ? number : 0).Max() + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Selects this option and clears the others of its group (and their bound sources).</summary>
        public void Select()
        {
            foreach (var other in Group())
                if (other != this)
                {
                    other.m_selected = false;
                    if (other.DataBind.Read() == other.ValOn)
                        other.DataBind.Write(other.ValOff);
                }
            m_selected = true;
            DataBind.Write(ValOn);
        }

        private IEnumerable<OptionBtn> Group()
        {
            var group = new List<OptionBtn> { this };
            if (Item == null)
                return group;
            bool grew = true;
            while (grew)
            {
                grew = false;
                foreach (Item item in Item.Form.Items)
                {
                    if (item.Type != BoFormItemTypes.it_OPTION_BUTTON)
                        continue;
                    var option = (OptionBtn)item.Specific;
                    if (group.Contains(option))
                        continue;
                    if (group.Any(g => g.GroupedWith == item.UniqueID || g.Item.UniqueID == option.GroupedWith))
                    {
                        group.Add(option);
                        grew = true;
                    }
                }
            }
            return group;
        }
    }

    public class Folder : ItemSpecific
    {
        internal Folder(Item item) : base(item)
        {
            DataBind = new DataBind(item?.Form);
        }

        public DataBind DataBind { get; }

        public string Caption { get; set; }

        public string ValOn { get; set; }

        public string ValOff { get; set; }

        public string GroupedWith { get; private set; }

        public bool Selected { get; private set; }

        public void GroupWith(string ItemUID)
        {
            GroupedWith = ItemUID;
        }

        /// <summary>Selects this folder and unselects the other folders of the form.</summary>
        public void Select()
        {
            if (Item != null)
                foreach (Item item in Item.Form.Items)
                    if (item.Type == BoFormItemTypes.it_FOLDER && item != Item)
                        ((Folder)item.Specific).Selected = false;
            Selected = true;
            DataBind.Write(ValOn);
        }
    }

    public class LinkedButton : ItemSpecific
    {
        internal LinkedButton(Item item) : base(item)
        {
        }

        public BoLinkedObject LinkedObject { get; set; }

        public string LinkedObjectType { get; set; }
    }

    public class PictureBox : ItemSpecific
    {
        internal PictureBox(Item item) : base(item)
        {
        }

        public string Picture { get; set; }
    }

    public class ActiveX : ItemSpecific
    {
        internal ActiveX(Item item) : base(item)
        {
        }

        public string ClassID { get; set; }

        /// <summary>The control object hosted by this item.</summary>
        public object Object { get; set; }
    }
}
