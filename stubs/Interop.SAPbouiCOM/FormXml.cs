// Stand-in for the ERP client's UI API: reading the client's form XML (Application/forms/action/
// form with datasources, items, columns, valid values, choose-from-lists) into forms, as the
// client does for FormCreationParams.XmlData and Application.LoadBatchActions.

using System;
using System.Globalization;
using System.Xml;

namespace SAPbouiCOM
{
    /// <summary>
    /// Reads form XML into stub forms. Apply and Identify use the first form element found anywhere
    /// in the document. ApplyBatch walks Application/forms/action: under an add action it creates
    /// and opens a new form for each form element. Under any other action type it looks up the open
    /// form by uid and throws if there is none. ApplyForm sets the form's properties, data sources,
    /// data tables, choose-from-lists and items, and passes each item to ApplyItem, which fills the
    /// item's specific object according to its kind. A missing attribute leaves the current value
    /// unchanged.
    /// </summary>
    internal static class FormXml
    {
        /// <summary>Applies the form XML of a creation package to a new form (the first form element found).</summary>
        public static void Apply(Forms forms, Form form, string xml)
        {
            var doc = Load(xml);
            var element = doc.SelectSingleNode("//form") as XmlElement;
            if (element != null)
                ApplyForm(form, element);
        }

        /// <summary>Fills in the unique id and form type from the first form element where they are empty.</summary>
        public static void Identify(string xml, ref string uid, ref string type)
        {
            var element = Load(xml).SelectSingleNode("//form") as XmlElement;
            if (element == null)
                return;
            if (string.IsNullOrEmpty(uid))
                uid = Attr(element, "uid");
            if (string.IsNullOrEmpty(type))
                type = Attr(element, "FormType") ?? Attr(element, "appformnumber");
        }

        /// <summary>Runs the add and update actions of a batch: adds forms, changes open ones.</summary>
        public static void ApplyBatch(Forms forms, string xml)
        {
            var doc = Load(xml);
            foreach (XmlElement action in doc.SelectNodes("/Application/forms/action"))
            {
                bool add = action.GetAttribute("type") == "add";
                foreach (XmlElement element in action.SelectNodes("form"))
                {
                    string uid = element.GetAttribute("uid");
                    if (add)
                    {
                        string type = Attr(element, "FormType") ?? Attr(element, "appformnumber") ?? "";
                        var form = new Form(forms, string.IsNullOrEmpty(uid) ? "F_" + forms.NextUniqueNumber() : uid, type);
                        ApplyForm(form, element);
                        forms.Open(form);
                    }
                    else
                    {
                        var form = forms.Find(uid);
                        if (form == null)
                            throw new ArgumentException("Form '" + uid + "' is not open.");
                        ApplyForm(form, element);
                    }
                }
            }
        }

        private static XmlDocument Load(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        private static void ApplyForm(Form form, XmlElement element)
        {
            form.Title = Attr(element, "title") ?? form.Title;
            form.Left = Int(element, "left", form.Left);
            form.Top = Int(element, "top", form.Top);
            form.Width = Int(element, "width", form.Width);
            form.Height = Int(element, "height", form.Height);
            form.ClientWidth = Int(element, "client_width", form.ClientWidth);
            form.ClientHeight = Int(element, "client_height", form.ClientHeight);
            form.Visible = Bool(element, "visible", form.Visible);
            form.AutoManaged = Bool(element, "AutoManaged", form.AutoManaged);
            form.SupportedModes = Int(element, "SupportedModes", form.SupportedModes);
            form.DefButton = Attr(element, "default_button") ?? form.DefButton;
            form.PaneLevel = Int(element, "pane", form.PaneLevel);
            form.ObjectType = Attr(element, "ObjectType") ?? form.ObjectType;

            var sources = form.DataSources;
            foreach (XmlElement ds in element.SelectNodes("datasources/dbdatasources/action[@type='add']/datasource"))
                sources.DBDataSources.Add(ds.GetAttribute("tablename"));
            foreach (XmlElement ds in element.SelectNodes("datasources/userdatasources/action[@type='add']/datasource"))
                sources.UserDataSources.Add(ds.GetAttribute("uid"), (BoDataType)Int(ds, "type", (int)BoDataType.dt_SHORT_TEXT), Int(ds, "size", 0));
            foreach (XmlElement dt in element.SelectNodes("datasources/DataTables/DataTable"))
            {
                var table = sources.DataTables.Add(dt.GetAttribute("Uid"));
                foreach (XmlElement column in dt.SelectNodes("Columns/Column"))
                    table.Columns.Add(column.GetAttribute("Uid"), (BoFieldsType)Int(column, "Type", (int)BoFieldsType.ft_AlphaNumeric), Int(column, "MaxLength", 0));
            }

            foreach (XmlElement cfl in element.SelectNodes("ChooseFromListCollection/action[@type='add']/ChooseFromList"))
                form.ChooseFromLists.Add(new ChooseFromListCreationParams
                {
                    UniqueID = cfl.GetAttribute("UniqueID"),
                    ObjectType = cfl.GetAttribute("ObjectType"),
                    MultiSelection = Bool(cfl, "MultiSelection", false)
                });

            foreach (XmlElement action in element.SelectNodes("items/action"))
            {
                bool add = action.GetAttribute("type") == "add";
                foreach (XmlElement itemElement in action.SelectNodes("item"))
                {
                    string uid = itemElement.GetAttribute("uid");
                    var item = add ? form.Items.Add(uid, (BoFormItemTypes)Int(itemElement, "type", (int)BoFormItemTypes.it_EDIT)) : form.Items.Item(uid);
                    ApplyItem(item, itemElement);
                }
            }

            var settings = element.SelectSingleNode("Settings") as XmlElement;
            if (settings != null)
            {
                form.Settings.Enabled = Bool(settings, "Enabled", form.Settings.Enabled);
                form.Settings.MatrixUID = Attr(settings, "MatrixUID") ?? form.Settings.MatrixUID;
            }
        }

        private static void ApplyItem(Item item, XmlElement element)
        {
            item.Left = Int(element, "left", item.Left);
            item.Top = Int(element, "top", item.Top);
            item.Width = Int(element, "width", item.Width);
            item.Height = Int(element, "height", item.Height);
            item.Visible = Bool(element, "visible", item.Visible);
            item.Enabled = Bool(element, "enabled", item.Enabled);
            item.FromPane = Int(element, "from_pane", item.FromPane);
            item.ToPane = Int(element, "to_pane", item.ToPane);
            item.LinkTo = Attr(element, "linkto") ?? item.LinkTo;
            item.Description = Attr(element, "description") ?? item.Description;
            item.RightJustified = Bool(element, "right_just", item.RightJustified);
            item.DisplayDesc = Bool(element, "disp_desc", item.DisplayDesc);
            item.AffectsFormMode = Bool(element, "AffectsFormMode", item.AffectsFormMode);
            item.TextStyle = Int(element, "text_style", item.TextStyle);

            foreach (XmlElement attribute in element.SelectNodes("AutoManagedAttribute/Attribute"))
            {
                var id = (BoAutoManagedAttr)Int(attribute, "id", 0);
                SetMode(item, id, attribute, "modeOk", BoAutoFormMode.afm_Ok);
                SetMode(item, id, attribute, "modeAdd", BoAutoFormMode.afm_Add);
                SetMode(item, id, attribute, "modeFind", BoAutoFormMode.afm_Find);
                SetMode(item, id, attribute, "modeView", BoAutoFormMode.afm_View);
            }

            var specific = element.SelectSingleNode("specific") as XmlElement;
            if (specific == null)
                return;
            string caption = Attr(specific, "caption");
            var bind = specific.SelectSingleNode("databind") as XmlElement;
            switch (item.Specific)
            {
                case EditText edit:
                    ApplyBind(edit.DataBind, bind);
                    edit.TabOrder = Int(specific, "TabOrder", edit.TabOrder);
                    edit.ChooseFromListUID = Attr(specific, "ChooseFromListUID") ?? edit.ChooseFromListUID;
                    edit.ChooseFromListAlias = Attr(specific, "ChooseFromListAlias") ?? edit.ChooseFromListAlias;
                    edit.IsPassword = Bool(specific, "IsPassword", edit.IsPassword);
                    break;
                case StaticText text:
                    text.Caption = caption ?? text.Caption;
                    break;
                case Button button:
                    button.Caption = caption ?? button.Caption;
                    button.Type = (BoButtonTypes)Int(specific, "type", (int)button.Type);
                    break;
                case ButtonCombo buttonCombo:
                    buttonCombo.Caption = caption ?? buttonCombo.Caption;
                    ApplyValidValues(buttonCombo.ValidValues, specific);
                    break;
                case ComboBox combo:
                    ApplyBind(combo.DataBind, bind);
                    ApplyValidValues(combo.ValidValues, specific);
                    break;
                case CheckBox check:
                    check.Caption = caption ?? check.Caption;
                    check.ValOn = Attr(specific, "val_on") ?? check.ValOn;
                    check.ValOff = Attr(specific, "val_off") ?? check.ValOff;
                    ApplyBind(check.DataBind, bind);
                    break;
                case OptionBtn option:
                    option.Caption = caption ?? option.Caption;
                    option.ValOn = Attr(specific, "val_on") ?? option.ValOn;
                    option.ValOff = Attr(specific, "val_off") ?? option.ValOff;
                    ApplyBind(option.DataBind, bind);
                    break;
                case Folder folder:
                    folder.Caption = caption ?? folder.Caption;
                    folder.ValOn = Attr(specific, "val_on") ?? folder.ValOn;
                    folder.ValOff = Attr(specific, "val_off") ?? folder.ValOff;
                    ApplyBind(folder.DataBind, bind);
                    break;
                case LinkedButton link:
                    link.LinkedObjectType = Attr(specific, "LinkedObjectType") ?? Attr(specific, "linkedObject") ?? link.LinkedObjectType;
                    break;
                case PictureBox picture:
                    picture.Picture = Attr(specific, "picture") ?? picture.Picture;
                    break;
                case Matrix matrix:
                    matrix.SelectionMode = (BoMatrixSelect)Int(specific, "SelectionMode", (int)matrix.SelectionMode);
                    matrix.Layout = (BoMatrixLayoutType)Int(specific, "layout", (int)matrix.Layout);
                    foreach (XmlElement action in specific.SelectNodes("columns/action"))
                    {
                        bool add = action.GetAttribute("type") == "add";
                        foreach (XmlElement columnElement in action.SelectNodes("column"))
                        {
                            string uid = columnElement.GetAttribute("uid");
                            var column = add
                                ? matrix.Columns.Add(uid, (BoFormItemTypes)Int(columnElement, "type", (int)BoFormItemTypes.it_EDIT))
                                : matrix.Columns.Item(uid);
                            ApplyColumn(column, columnElement);
                        }
                    }
                    break;
                case Grid grid:
                    grid.SelectionMode = (BoMatrixSelect)Int(specific, "SelectionMode", (int)grid.SelectionMode);
                    grid.CollapseLevel = Int(specific, "CollapseLevel", grid.CollapseLevel);
                    string table = Attr(specific, "DataTable");
                    if (!string.IsNullOrEmpty(table))
                        grid.DataTable = item.Form.DataSources.DataTables.Item(table);
                    break;
            }
        }

        private static void ApplyColumn(Column column, XmlElement element)
        {
            column.Title = Attr(element, "title") ?? column.Title;
            column.Description = Attr(element, "description") ?? column.Description;
            column.Width = Int(element, "width", column.Width);
            column.Visible = Bool(element, "visible", column.Visible);
            column.Editable = Bool(element, "editable", column.Editable);
            column.RightJustified = Bool(element, "right_just", column.RightJustified);
            column.DisplayDesc = Bool(element, "disp_desc", column.DisplayDesc);
            column.AffectsFormMode = Bool(element, "AffectsFormMode", column.AffectsFormMode);
            column.ValOn = Attr(element, "val_on") ?? column.ValOn;
            column.ValOff = Attr(element, "val_off") ?? column.ValOff;
            ApplyBind(column.DataBind, element.SelectSingleNode("databind") as XmlElement);
            var extended = element.SelectSingleNode("ExtendedObject") as XmlElement;
            if (extended != null && column.ExtendedObject is LinkedButton link)
                link.LinkedObjectType = Attr(extended, "LinkedObjectType") ?? Attr(extended, "linkedObjectType") ?? Attr(extended, "linkedObject") ?? link.LinkedObjectType;
            ApplyValidValues(column.ValidValues, element);
        }

        private static void ApplyBind(DataBind bind, XmlElement element)
        {
            if (element == null)
                return;
            var table = element.SelectSingleNode("DataTable") as XmlElement;
            if (table != null)
                bind.Bind(table.GetAttribute("UniqueId"), table.GetAttribute("ColumnUID"));
            else
                bind.SetBound(Bool(element, "databound", false), element.GetAttribute("table"), element.GetAttribute("alias"));
        }

        private static void ApplyValidValues(ValidValues values, XmlElement parent)
        {
            foreach (XmlElement action in parent.SelectNodes("ValidValues/action"))
            {
                string type = action.GetAttribute("type");
                foreach (XmlElement value in action.SelectNodes("ValidValue"))
                {
                    string key = value.GetAttribute("value");
                    if (type == "add")
                        values.Add(key, value.GetAttribute("description"));
                    else if (type == "delete" && values.Find(key) != null)
                        values.Remove(key, BoSearchKey.psk_ByValue);
                }
            }
        }

        private static void SetMode(Item item, BoAutoManagedAttr id, XmlElement attribute, string name, BoAutoFormMode mode)
        {
            string value = Attr(attribute, name);
            if (!string.IsNullOrEmpty(value))
                item.SetAutoManagedAttribute(id, (int)mode, (BoModeVisualBehavior)int.Parse(value, CultureInfo.InvariantCulture));
        }

        private static string Attr(XmlElement element, string name) => element.HasAttribute(name) ? element.GetAttribute(name) : null;

        private static int Int(XmlElement element, string name, int defaultValue)
        {
            string value = Attr(element, name);
            int result;
            return value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        private static bool Bool(XmlElement element, string name, bool defaultValue)
        {
            string value = Attr(element, name);
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "Y", StringComparison.OrdinalIgnoreCase);
        }
    }
}
