// Stand-in for the ERP client's UI API: what the client itself does around the add-on. It runs once
// per process, holds its own menus (the ids the project's code hangs its menus under and activates)
// and its main menu form, opens its own (system) forms from its menus (and the user-defined fields
// form, type "-" and the active form's type, from menu 6913), switches the active form's mode from
// the data menus, and raises the Application's events before and after each action as the
// client does; a handler answering BubbleEvent false cancels the action.

using System;
using System.Collections.Generic;

namespace SAPbouiCOM
{
    public partial class Application
    {
        private static Application s_running;

        /// <summary>The client running in this process, if one was started.</summary>
        internal static Application Running => s_running;

        /// <summary>The connection string the running client was started with.</summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Starts the client of this process from a connection string (see SboGuiApi.Connect); a client
        /// running already is replaced, its session ended.
        /// </summary>
        internal static Application Start(string connectionString)
        {
            var application = new Application { ConnectionString = connectionString ?? "" };
            application.Company.Logon(connectionString);
            s_running?.Company.Logoff();
            s_running = application;
            return application;
        }

        /// <summary>
        /// Form XML of the client's own forms by form type, used when the client opens one; a type
        /// without XML opens as an empty form.
        /// </summary>
        public IDictionary<string, string> SystemFormXml { get; } = new Dictionary<string, string>();

        #region Raising events

        /// <summary>Sends an item event to every handler; false if one answered BubbleEvent false.</summary>
        public bool RaiseItemEvent(string FormUID, ItemEvent pVal)
        {
            bool bubble = true;
            foreach (_IApplicationEvents_ItemEventEventHandler handler in Handlers(ItemEvent))
            {
                bool answer;
                handler(FormUID, ref pVal, out answer);
                bubble &= answer;
            }
            return bubble;
        }

        public bool RaiseMenuEvent(MenuEvent pVal)
        {
            bool bubble = true;
            foreach (_IApplicationEvents_MenuEventEventHandler handler in Handlers(MenuEvent))
            {
                bool answer;
                handler(ref pVal, out answer);
                bubble &= answer;
            }
            return bubble;
        }

        public void RaiseAppEvent(BoAppEventTypes EventType)
        {
            foreach (_IApplicationEvents_AppEventEventHandler handler in Handlers(AppEvent))
                handler(EventType);
        }

        public bool RaiseFormDataEvent(BusinessObjectInfo BusinessObjectInfo)
        {
            bool bubble = true;
            foreach (_IApplicationEvents_FormDataEventEventHandler handler in Handlers(FormDataEvent))
            {
                bool answer;
                handler(ref BusinessObjectInfo, out answer);
                bubble &= answer;
            }
            return bubble;
        }

        public bool RaiseRightClickEvent(ContextMenuInfo eventInfo)
        {
            bool bubble = true;
            foreach (_IApplicationEvents_RightClickEventEventHandler handler in Handlers(RightClickEvent))
            {
                bool answer;
                handler(ref eventInfo, out answer);
                bubble &= answer;
            }
            return bubble;
        }

        public bool RaisePrintEvent(PrintEventInfo eventInfo)
        {
            bool bubble = true;
            foreach (_IApplicationEvents_PrintEventEventHandler handler in Handlers(PrintEvent))
            {
                bool answer;
                handler(ref eventInfo, out answer);
                bubble &= answer;
            }
            return bubble;
        }

        public bool RaiseProgressBarEvent(ProgressBarEvent pVal)
        {
            bool bubble = true;
            foreach (_IApplicationEvents_ProgressBarEventEventHandler handler in Handlers(ProgressBarEvent))
            {
                bool answer;
                handler(ref pVal, out answer);
                bubble &= answer;
            }
            return bubble;
        }

        private static Delegate[] Handlers(Delegate handlers) => handlers?.GetInvocationList() ?? new Delegate[0];

        /// <summary>An item event of a form as the client fills it in, sent to the handlers.</summary>
        internal bool RaiseItemEvent(Form form, BoEventTypes type, bool before, string itemUid = "", string colUid = "", int row = -1, bool itemChanged = false, bool actionSuccess = true, int charPressed = 0)
        {
            var pVal = new ItemEvent
            {
                FormUID = form.UniqueID,
                FormTypeEx = form.TypeEx,
                FormTypeCount = form.TypeCount,
                FormMode = (int)form.Mode,
                ItemUID = itemUid ?? "",
                ColUID = colUid ?? "",
                Row = row,
                EventType = type,
                BeforeAction = before,
                ActionSuccess = !before && actionSuccess,
                ItemChanged = itemChanged,
                CharPressed = charPressed
            };
            return RaiseItemEvent(form.UniqueID, pVal);
        }

        /// <summary>
        /// Runs an action between the item event before it and the one after it; false (and no
        /// action, no after event) if a handler cancels the before event.
        /// </summary>
        internal bool ItemAction(Form form, BoEventTypes type, string itemUid, Action action, string colUid = "", int row = -1, bool itemChanged = false)
        {
            if (!RaiseItemEvent(form, type, true, itemUid, colUid, row, itemChanged))
                return false;
            action?.Invoke();
            RaiseItemEvent(form, type, false, itemUid, colUid, row, itemChanged);
            return true;
        }

        #endregion

        #region The client's menus and forms

        /// <summary>Menus of the client that open one of its forms: menu id and form type.</summary>
        internal static readonly Dictionary<string, string> FormOfMenu = new Dictionary<string, string>
        {
            { "2050", "139" }, { "2051", "140" }, { "2052", "180" }, { "2053", "133" }, { "2055", "179" }, { "2056", "60091" },
            { "2305", "142" }, { "2306", "143" }, { "2307", "182" }, { "2308", "141" }, { "2309", "181" },
            { "2561", "134" }, { "3073", "150" }, { "3078", "721" }, { "3079", "720" }, { "3080", "940" },
            { "3590", "60100" }, { "4369", "65211" }, { "4370", "65214" }, { "4371", "65213" },
            { "8201", "60059" }, { "8202", "60058" }
        };

        /// <summary>The data menus and the mode each puts the active form in.</summary>
        private static readonly Dictionary<string, BoFormMode> s_modeOfMenu = new Dictionary<string, BoFormMode>
        {
            { "1281", BoFormMode.fm_FIND_MODE }, { "1282", BoFormMode.fm_ADD_MODE }
        };

        /// <summary>The client's own menus: modules (with the add-ons' menu), data and tools, and the main menu form.</summary>
        private void AddClientMenus()
        {
            var modules = Menus.AddEx(Popup("43520", "Modules"));
            modules.SubMenus.AddEx(Popup("43523", "Add-Ons"));
            foreach (string uid in new[] { "2050", "2051", "2052", "2053", "2055", "2056", "2305", "2306", "2307", "2308", "2309", "2561", "2563", "3073", "3078", "3079", "3080", "3587", "3590", "4369", "4370", "4371", "5961", "6913", "8201", "8202", "8449", "8459" })
                modules.SubMenus.AddEx(new MenuCreationParams { UniqueID = uid, String = uid, Type = BoMenuType.mt_STRING, Enabled = true });
            var data = Menus.AddEx(Popup("1280", "Data"));
            foreach (string uid in new[] { "1281", "1282", "1283", "1284", "1286", "1288", "1289", "1290", "1291", "1292", "1293", "1304", "5907" })
                data.SubMenus.AddEx(new MenuCreationParams { UniqueID = uid, String = uid, Type = BoMenuType.mt_STRING, Enabled = true });
            Menus.AddEx(Popup("4864", "Tools"));
            Forms.Open(new Form(Forms, "0", "169") { IsSystem = true, Title = "Main Menu" });
        }

        private static MenuCreationParams Popup(string uid, string text) =>
            new MenuCreationParams { UniqueID = uid, String = text, Type = BoMenuType.mt_POPUP, Enabled = true };

        /// <summary>What the client does itself when one of its menus is clicked.</summary>
        private void RunClientMenu(string menuUid)
        {
            string formType;
            BoFormMode mode;
            if (FormOfMenu.TryGetValue(menuUid, out formType))
                OpenSystemForm(formType);
            else if (s_modeOfMenu.TryGetValue(menuUid, out mode))
            {
                // The client switches its own forms and business object forms; other forms are the add-on's to switch.
                var form = Forms.ActiveForm;
                if (form.IsSystem ? form.TypeEx != "169" : !string.IsNullOrEmpty(form.ObjectType ?? form.BusinessObject.Type))
                    form.Mode = mode;
            }
            else if (menuUid == "1286")
                Forms.ActiveForm.Close();
            else if (menuUid == "6913" && Forms.ActiveForm.TypeEx != "169")
                OpenSystemForm("-" + Forms.ActiveForm.TypeEx);
        }

        /// <summary>
        /// Opens a form of the client, built from SystemFormXml, on an empty record: form load before (the form can be
        /// reached through Forms already; a cancel closes it again) and after.
        /// </summary>
        public Form OpenSystemForm(string formType)
        {
            var form = new Form(Forms, "F_" + Forms.NextUniqueNumber(), formType) { IsSystem = true };
            string xml;
            if (SystemFormXml.TryGetValue(formType, out xml))
                FormXml.Apply(Forms, form, xml);
            // The form opens on the record being entered: one empty record in each of its tables.
            foreach (DBDataSource table in form.DataSources.DBDataSources)
                if (table.Size == 0)
                    table.InsertRecord(0);
            Forms.Open(form);
            if (!RaiseItemEvent(form, BoEventTypes.et_FORM_LOAD, true))
            {
                Forms.Remove(form);
                return null;
            }
            RaiseItemEvent(form, BoEventTypes.et_FORM_LOAD, false);
            return form;
        }

        #endregion
    }
}
