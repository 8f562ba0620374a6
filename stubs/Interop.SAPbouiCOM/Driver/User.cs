// Stand-in for the ERP client's UI API: the user at the client. It does what a user does (click a
// menu, press a button, type a value, choose from a list, close a form, …) through the client, which
// raises the events before and after each action; each action returns false where an add-on
// cancelled it. Message boxes are answered from a queue; texts shown are recorded on the
// Application (MessageBoxTexts, StatusBar.Texts). Nothing is shown on screen.

using System;
using System.Collections.Generic;
using System.Linq;

namespace SAPbouiCOM.Driver
{
    public class User
    {
        /// <summary>Plays the user at a client, e.g. one an add-on was handed.</summary>
        public User(Application application)
        {
            Application = application;
            Application.MessageBoxHandler = Answer;
        }

        /// <summary>
        /// Starts the client of this process with the session of the connection string (see
        /// SboGuiApi.Connect) and plays its user; an add-on connecting with that string gets this client.
        /// </summary>
        public static User StartClient(string connectionString)
        {
            return new User(Application.Start(connectionString));
        }

        public Application Application { get; }

        /// <summary>Buttons (1-based) the user presses in the next message boxes; when empty, the default button.</summary>
        public Queue<int> MessageBoxAnswers { get; } = new Queue<int>();

        /// <summary>Tables of the client's objects, by object type, for choose-from-lists.</summary>
        public IDictionary<string, string> ObjectTables { get; } = new Dictionary<string, string>();

        private int Answer(string text, int defaultButton, string[] captions)
        {
            return MessageBoxAnswers.Count > 0 ? MessageBoxAnswers.Dequeue() : defaultButton;
        }

        /// <summary>Clicks a menu: the menu event before and after, with the client's own action between.</summary>
        public void ClickMenu(string menuUid)
        {
            Application.ActivateMenuItem(menuUid);
        }

        /// <summary>Brings a form to the front: the active form is deactivated, this one activated.</summary>
        public void ActivateForm(string formUid)
        {
            var form = Application.Forms.Item(formUid);
            var previous = Application.Forms.ActiveForm;
            if (previous == form)
                return;
            Application.RaiseItemEvent(previous, BoEventTypes.et_FORM_DEACTIVATE, false);
            form.Select();
            Application.RaiseItemEvent(form, BoEventTypes.et_FORM_ACTIVATE, false);
        }

        /// <summary>
        /// Presses an item: click, then item pressed. A check box toggles, an option button or folder
        /// is selected. Button "1" adds or updates the form's record in add or update mode and closes
        /// the form in OK mode; button "2" closes the form.
        /// </summary>
        public bool PressButton(string formUid, string itemUid)
        {
            var form = Application.Forms.Item(formUid);
            var item = Usable(form, itemUid);
            ActivateForm(formUid);
            // the mode the button was pressed in: an add-on may switch the form to OK mode after its add
            bool close = itemUid == "2" || (itemUid == "1" && form.Mode == BoFormMode.fm_OK_MODE && item.Type == BoFormItemTypes.it_BUTTON);
            if (!Application.ItemAction(form, BoEventTypes.et_CLICK, itemUid, null))
                return false;
            if (!Application.ItemAction(form, BoEventTypes.et_ITEM_PRESSED, itemUid, () => Press(form, item)))
                return false;
            if (close)
                form.Close();
            return true;
        }

        private void Press(Form form, Item item)
        {
            switch (item.Type)
            {
                case BoFormItemTypes.it_CHECK_BOX:
                    var checkBox = (CheckBox)item.Specific;
                    checkBox.Checked = !checkBox.Checked;
                    break;
                case BoFormItemTypes.it_OPTION_BUTTON:
                    ((OptionBtn)item.Specific).Select();
                    break;
                case BoFormItemTypes.it_FOLDER:
                    ((Folder)item.Specific).Select();
                    break;
                case BoFormItemTypes.it_BUTTON:
                    if (item.UniqueID == "1" && (form.Mode == BoFormMode.fm_ADD_MODE || form.Mode == BoFormMode.fm_UPDATE_MODE))
                        SaveRecord(form);
                    break;
            }
        }

        /// <summary>Adds or updates the form's business object: the form data event before and after; an update returns to OK mode.</summary>
        private void SaveRecord(Form form)
        {
            bool add = form.Mode == BoFormMode.fm_ADD_MODE;
            var info = new BusinessObjectInfo
            {
                FormUID = form.UniqueID,
                FormTypeEx = form.TypeEx,
                EventType = add ? BoEventTypes.et_FORM_DATA_ADD : BoEventTypes.et_FORM_DATA_UPDATE,
                BeforeAction = true,
                Type = form.BusinessObject.Type ?? form.ObjectType,
                ObjectKey = form.BusinessObject.Key
            };
            if (!Application.RaiseFormDataEvent(info))
                return;
            info = new BusinessObjectInfo
            {
                FormUID = info.FormUID, FormTypeEx = info.FormTypeEx, EventType = info.EventType, BeforeAction = false,
                ActionSuccess = true, Type = info.Type, ObjectKey = info.ObjectKey
            };
            Application.RaiseFormDataEvent(info);
            if (!add)
                form.Mode = BoFormMode.fm_OK_MODE;
        }

        /// <summary>
        /// Types a value into an edit text: got focus, the value with validate before and after, lost
        /// focus; a form in OK mode goes to update mode. False if the validation was cancelled (the
        /// value stays typed, as in the client).
        /// </summary>
        public bool TypeValue(string formUid, string itemUid, string value)
        {
            var form = Application.Forms.Item(formUid);
            var item = Usable(form, itemUid);
            var editText = (EditText)item.Specific;
            ActivateForm(formUid);
            Application.RaiseItemEvent(form, BoEventTypes.et_GOT_FOCUS, false, itemUid);
            bool changed = editText.Value != value;
            editText.Value = value;
            if (changed && item.AffectsFormMode && form.Mode == BoFormMode.fm_OK_MODE)
                form.Mode = BoFormMode.fm_UPDATE_MODE;
            if (!Application.ItemAction(form, BoEventTypes.et_VALIDATE, itemUid, null, itemChanged: changed))
                return false;
            Application.RaiseItemEvent(form, BoEventTypes.et_LOST_FOCUS, false, itemUid);
            return true;
        }

        /// <summary>
        /// Types text into an edit text key by key: got focus, for each key the key down event before
        /// (a cancel drops the key) and after it, with the key in the edit text; then validate and lost
        /// focus as TypeValue.
        /// </summary>
        public bool TypeKeys(string formUid, string itemUid, string text)
        {
            var form = Application.Forms.Item(formUid);
            var item = Usable(form, itemUid);
            var editText = (EditText)item.Specific;
            ActivateForm(formUid);
            Application.RaiseItemEvent(form, BoEventTypes.et_GOT_FOCUS, false, itemUid);
            string before = editText.Value;
            foreach (char key in text)
            {
                if (!Application.RaiseItemEvent(form, BoEventTypes.et_KEY_DOWN, true, itemUid, charPressed: key))
                    continue;
                editText.Value += key;
                if (item.AffectsFormMode && form.Mode == BoFormMode.fm_OK_MODE)
                    form.Mode = BoFormMode.fm_UPDATE_MODE;
                Application.RaiseItemEvent(form, BoEventTypes.et_KEY_DOWN, false, itemUid, charPressed: key);
            }
            if (!Application.ItemAction(form, BoEventTypes.et_VALIDATE, itemUid, null, itemChanged: editText.Value != before))
                return false;
            Application.RaiseItemEvent(form, BoEventTypes.et_LOST_FOCUS, false, itemUid);
            return true;
        }

        /// <summary>Clicks (or double-clicks) a cell of a matrix column (row from 1; 0 is the column title): click before and after.</summary>
        public bool ClickCell(string formUid, string matrixUid, string columnUid, int row, bool doubleClick = false)
        {
            var form = Application.Forms.Item(formUid);
            Usable(form, matrixUid);
            ActivateForm(formUid);
            return Application.ItemAction(form, doubleClick ? BoEventTypes.et_DOUBLE_CLICK : BoEventTypes.et_CLICK, matrixUid, null, columnUid, row);
        }

        /// <summary>Types a value into a cell of a matrix column (row from 1), validated as TypeValue.</summary>
        public bool TypeCell(string formUid, string matrixUid, string columnUid, int row, string value)
        {
            var form = Application.Forms.Item(formUid);
            var matrix = (Matrix)Usable(form, matrixUid).Specific;
            var cell = (EditText)matrix.GetCellSpecific(columnUid, row);
            ActivateForm(formUid);
            Application.RaiseItemEvent(form, BoEventTypes.et_GOT_FOCUS, false, matrixUid, columnUid, row);
            bool changed = cell.Value != value;
            cell.Value = value;
            if (changed && form.Mode == BoFormMode.fm_OK_MODE)
                form.Mode = BoFormMode.fm_UPDATE_MODE;
            if (!Application.ItemAction(form, BoEventTypes.et_VALIDATE, matrixUid, null, columnUid, row, changed))
                return false;
            Application.RaiseItemEvent(form, BoEventTypes.et_LOST_FOCUS, false, matrixUid, columnUid, row);
            return true;
        }

        /// <summary>Selects a value of a combo box or button combo: combo select before and after.</summary>
        public bool SelectValue(string formUid, string itemUid, string value)
        {
            var form = Application.Forms.Item(formUid);
            var item = Usable(form, itemUid);
            var comboBox = item.Specific as ComboBox;
            var buttonCombo = item.Specific as ButtonCombo;
            ActivateForm(formUid);
            bool changed = (comboBox != null ? comboBox.Value : buttonCombo.Selected?.Value) != value;
            return Application.ItemAction(form, BoEventTypes.et_COMBO_SELECT, itemUid, () =>
            {
                if (buttonCombo != null)
                    buttonCombo.Select(value, BoSearchKey.psk_ByValue);
                else
                    comboBox.Select(value, BoSearchKey.psk_ByValue);
                if (changed && item.AffectsFormMode && form.Mode == BoFormMode.fm_OK_MODE)
                    form.Mode = BoFormMode.fm_UPDATE_MODE;
            }, itemChanged: changed);
        }

        /// <summary>
        /// Opens the choose-from-list of an item and chooses rows: the list shows the rows of the table of
        /// its object type (ObjectTables) that meet its conditions; choose picks from them (none picked
        /// closes the list without a choice). Choose from list before and after, the chosen rows in
        /// SelectedObjects of the after event. With a column, the list of that matrix column's cell in the row (from 1).
        /// </summary>
        public bool ChooseFromList(string formUid, string itemUid, Func<System.Data.DataRow, bool> choose, string columnUid = "", int row = -1)
        {
            var form = Application.Forms.Item(formUid);
            var item = Usable(form, itemUid);
            string listUid = columnUid != "" ? ((Matrix)item.Specific).Columns.Item(columnUid).ChooseFromListUID :
                (item.Specific as EditText)?.ChooseFromListUID ?? (item.Specific as Button)?.ChooseFromListUID;
            var list = form.ChooseFromLists.Item(listUid);
            ActivateForm(formUid);
            var pVal = ListEvent(form, itemUid, listUid, true, columnUid, row);
            if (!Application.RaiseItemEvent(formUid, pVal))
                return false;
            string table;
            if (!ObjectTables.TryGetValue(list.ObjectType, out table))
                throw new InvalidOperationException("No table is known for object type '" + list.ObjectType + "' (User.ObjectTables).");
            var shown = list.GetConditions().Filter(Application.Company.ReadTable(table));
            var chosen = shown.Clone();
            foreach (System.Data.DataRow line in shown.Rows)
                if (choose(line) && (list.MultiSelection || chosen.Rows.Count == 0))
                    chosen.ImportRow(line);
            pVal = ListEvent(form, itemUid, listUid, false, columnUid, row);
            if (chosen.Rows.Count > 0)
            {
                pVal.SelectedObjects = new DataTable(form, listUid);
                pVal.SelectedObjects.Load(chosen);
            }
            Application.RaiseItemEvent(formUid, pVal);
            return true;
        }

        private static ItemEvent ListEvent(Form form, string itemUid, string listUid, bool before, string columnUid, int row)
        {
            return new ItemEvent
            {
                FormUID = form.UniqueID, FormTypeEx = form.TypeEx, FormTypeCount = form.TypeCount, FormMode = (int)form.Mode,
                ItemUID = itemUid, ColUID = columnUid, Row = row, EventType = BoEventTypes.et_CHOOSE_FROM_LIST,
                BeforeAction = before, ActionSuccess = !before, ChooseFromListUID = listUid
            };
        }

        /// <summary>Closes a form (its close box); false if an add-on kept it open.</summary>
        public bool CloseForm(string formUid)
        {
            var form = Application.Forms.Item(formUid);
            form.Close();
            return form.Closed;
        }

        /// <summary>Right-clicks an item (or a cell): the right click event before and after.</summary>
        public bool RightClick(string formUid, string itemUid, string columnUid = "", int row = -1)
        {
            ActivateForm(formUid);
            var info = new ContextMenuInfo { FormUID = formUid, ItemUID = itemUid, ColUID = columnUid, Row = row, EventType = BoEventTypes.et_RIGHT_CLICK, BeforeAction = true };
            if (!Application.RaiseRightClickEvent(info))
                return false;
            Application.RaiseRightClickEvent(new ContextMenuInfo { FormUID = formUid, ItemUID = itemUid, ColUID = columnUid, Row = row, EventType = BoEventTypes.et_RIGHT_CLICK, ActionSuccess = true });
            return true;
        }

        /// <summary>
        /// Presses the link arrow of a matrix or grid cell: matrix link pressed before and after; the before
        /// event can be cancelled (an add-on that opens its own form for the link does). A read-only (disabled)
        /// matrix or grid keeps its link arrows.
        /// </summary>
        public bool PressLink(string formUid, string itemUid, string columnUid, int row)
        {
            var form = Application.Forms.Item(formUid);
            if (!form.Items.Item(itemUid).Visible)
                throw new InvalidOperationException("Item '" + itemUid + "' of form '" + formUid + "' cannot be used (hidden).");
            ActivateForm(formUid);
            return Application.ItemAction(form, BoEventTypes.et_MATRIX_LINK_PRESSED, itemUid, null, columnUid, row);
        }

        /// <summary>Prints (or previews) the active form: the print event before and after.</summary>
        public bool Print(bool preview)
        {
            var form = Application.Forms.ActiveForm;
            var type = preview ? BoPrintEventTypes.pet_Preview : BoPrintEventTypes.pet_Print;
            var info = new PrintEventInfo { FormUID = form.UniqueID, EventType = BoEventTypes.et_PRINT, PrintEventType = type, BeforeAction = true, NumberOfCopies = 1 };
            if (!Application.RaisePrintEvent(info))
                return false;
            Application.RaisePrintEvent(new PrintEventInfo { FormUID = form.UniqueID, EventType = BoEventTypes.et_PRINT, PrintEventType = type, ActionSuccess = true, NumberOfCopies = 1, Printed = !preview });
            return true;
        }

        /// <summary>Presses the stop button of the progress bar: progress bar stop before and after.</summary>
        public bool StopProgressBar()
        {
            var progressBar = Application.StatusBar.ProgressBar;
            if (progressBar == null || progressBar.Stopped || !progressBar.Stoppable)
                throw new InvalidOperationException("No progress bar that can be stopped is shown.");
            if (!Application.RaiseProgressBarEvent(new ProgressBarEvent { EventType = BoProgressBarEventTypes.pbet_ProgressBarStop, BeforeAction = true }))
                return false;
            progressBar.Stop();
            Application.RaiseProgressBarEvent(new ProgressBarEvent { EventType = BoProgressBarEventTypes.pbet_ProgressBarStop, BeforeAction = false });
            return true;
        }

        /// <summary>Switches the client's language: the language changed application event.</summary>
        public void ChangeLanguage(BoLanguages language)
        {
            Application.Language = language;
            Application.RaiseAppEvent(BoAppEventTypes.aet_LanguageChanged);
        }

        /// <summary>Switches the company: the company changed application event.</summary>
        public void ChangeCompany()
        {
            Application.RaiseAppEvent(BoAppEventTypes.aet_CompanyChanged);
        }

        /// <summary>Ends the client: the shut down application event.</summary>
        public void ShutDown()
        {
            Application.RaiseAppEvent(BoAppEventTypes.aet_ShutDown);
        }

        /// <summary>An item the user can reach: present (else the client's error), visible and enabled.</summary>
        private static Item Usable(Form form, string itemUid)
        {
            var item = form.Items.Item(itemUid);
            if (!item.Visible || !item.Enabled)
                throw new InvalidOperationException("Item '" + itemUid + "' of form '" + form.UniqueID + "' cannot be used (hidden or disabled).");
            return item;
        }
    }
}
