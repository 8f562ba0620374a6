// Stand-in for the ERP client's UI API: the entry object (SboGuiApi), the Application with its
// event delegates and open forms, the company of the session, the status bar, progress bar and
// desktop. It keeps what is set on it; events are raised by whoever drives it.

using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SAPbouiCOM
{
    public delegate void _IApplicationEvents_ItemEventEventHandler(string FormUID, ref ItemEvent pVal, out bool BubbleEvent);
    public delegate void _IApplicationEvents_MenuEventEventHandler(ref MenuEvent pVal, out bool BubbleEvent);
    public delegate void _IApplicationEvents_AppEventEventHandler(BoAppEventTypes EventType);
    public delegate void _IApplicationEvents_FormDataEventEventHandler(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_RightClickEventEventHandler(ref ContextMenuInfo eventInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_PrintEventEventHandler(ref PrintEventInfo eventInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_ProgressBarEventEventHandler(ref ProgressBarEvent pVal, out bool BubbleEvent);

    /// <summary>Entry object: connects to the running client and hands out its Application.</summary>
    public class SboGuiApi
    {
        private Application m_application;

        public string AddonIdentifier { get; set; }

        public string ConnectionString { get; private set; }

        public void Connect(string connectionString)
        {
            ConnectionString = connectionString;
            m_application = new Application { AddonIdentifier = AddonIdentifier };
        }

        public Application GetApplication()
        {
            if (m_application == null)
                throw new InvalidOperationException("Connect must be called before GetApplication.");
            return m_application;
        }
    }

    public interface IApplication
    {
        Menus Menus { get; }
    }

    public class Application : IApplication
    {
        private readonly List<string> m_activatedMenus = new List<string>();
        private readonly List<string> m_sentKeys = new List<string>();
        private readonly List<string> m_batchActions = new List<string>();

        public Application()
        {
            Forms = new Forms(this);
            Menus = new Menus(this);
            StatusBar = new StatusBar();
            Desktop = new Desktop();
            Company = new Company();
            Language = BoLanguages.ln_English;
            AppId = 1;
        }

        public event _IApplicationEvents_ItemEventEventHandler ItemEvent;
        public event _IApplicationEvents_MenuEventEventHandler MenuEvent;
        public event _IApplicationEvents_AppEventEventHandler AppEvent;
        public event _IApplicationEvents_FormDataEventEventHandler FormDataEvent;
        public event _IApplicationEvents_RightClickEventEventHandler RightClickEvent;
        public event _IApplicationEvents_PrintEventEventHandler PrintEvent;
        public event _IApplicationEvents_ProgressBarEventEventHandler ProgressBarEvent;

        public string AddonIdentifier { get; set; }

        public Forms Forms { get; }

        public Menus Menus { get; }

        public StatusBar StatusBar { get; }

        public Desktop Desktop { get; }

        public Company Company { get; }

        public BoLanguages Language { get; set; }

        public int AppId { get; set; }

        /// <summary>Menu ids activated through ActivateMenuItem, oldest first.</summary>
        public IList<string> ActivatedMenuItems => m_activatedMenus;

        /// <summary>Key strings sent through SendKeys, oldest first.</summary>
        public IList<string> SentKeys => m_sentKeys;

        /// <summary>Batch action XML documents loaded through LoadBatchActions, oldest first.</summary>
        public IList<string> BatchActions => m_batchActions;

        /// <summary>Answers MessageBox: gets the text, default button and button captions and returns the button pressed (1-based).</summary>
        public Func<string, int, string[], int> MessageBoxHandler { get; set; }

        /// <summary>Runs the SQL of DataTable.ExecuteQuery against the company database.</summary>
        public Func<string, System.Data.DataTable> QueryHandler { get; set; }

        /// <summary>Reads the rows of a table that meet the conditions, for DBDataSource.Query.</summary>
        public Func<string, Conditions, System.Data.DataTable> DBDataSourceQueryHandler { get; set; }

        public object CreateObject(BoCreatableObjectType objectType)
        {
            switch (objectType)
            {
                case BoCreatableObjectType.cot_FormCreationParams:
                    return new FormCreationParams();
                case BoCreatableObjectType.cot_MenuCreationParams:
                    return new MenuCreationParams();
                case BoCreatableObjectType.cot_ChooseFromListCreationParams:
                    return new ChooseFromListCreationParams();
                default:
                    throw new ArgumentOutOfRangeException(nameof(objectType), objectType, "Object type cannot be created.");
            }
        }

        public void ActivateMenuItem(string MenuUID)
        {
            if (!Menus.Exists(MenuUID))
                throw new ArgumentException("Menu '" + MenuUID + "' does not exist.", nameof(MenuUID));
            m_activatedMenus.Add(MenuUID);
        }

        public void SendKeys(string Keys)
        {
            m_sentKeys.Add(Keys);
        }

        public int MessageBox(string Text, int DefaultBtn = 1, string Btn1Caption = "Ok", string Btn2Caption = "", string Btn3Caption = "")
        {
            StatusBar.LastMessageBoxText = Text;
            if (MessageBoxHandler != null)
                return MessageBoxHandler(Text, DefaultBtn, new[] { Btn1Caption, Btn2Caption, Btn3Caption });
            return DefaultBtn;
        }

        public void SetStatusBarMessage(string Text, BoMessageTime Seconds = BoMessageTime.bmt_Short, bool IsError = true)
        {
            StatusBar.SetText(Text, Seconds, IsError ? BoStatusBarMessageType.smt_Error : BoStatusBarMessageType.smt_Warning);
        }

        /// <summary>Runs the form actions of the XML; a failure is reported in GetLastBatchResults.</summary>
        public void LoadBatchActions(ref string XmlStr)
        {
            m_batchActions.Add(XmlStr);
            var result = new XElement("result", new XElement("errors"));
            try
            {
                FormXml.ApplyBatch(Forms, XmlStr);
            }
            catch (Exception ex)
            {
                result.Element("errors").Add(new XElement("error", new XAttribute("code", -1), new XAttribute("descr", ex.Message)));
            }
            LastBatchResults = result.ToString(SaveOptions.DisableFormatting);
        }

        public string LastBatchResults { get; private set; }

        public string GetLastBatchResults()
        {
            return LastBatchResults;
        }
    }

    /// <summary>The company the client is logged on to.</summary>
    public class Company
    {
        public string Name { get; set; }

        public string DatabaseName { get; set; }

        public string ServerName { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Login context for the data API: the given cookie with the server, database and user of
        /// this session, as "Cookie=…;Server=…;Database=…;UserName=…".
        /// </summary>
        public string GetConnectionContext(string sCookie)
        {
            return "Cookie=" + sCookie + ";Server=" + ServerName + ";Database=" + DatabaseName + ";UserName=" + UserName;
        }
    }

    public class Desktop
    {
        public int Width { get; set; } = 1280;

        public int Height { get; set; } = 1024;
    }

    public class StatusBar
    {
        public string LastText { get; private set; }

        public BoMessageTime LastTime { get; private set; }

        public BoStatusBarMessageType LastType { get; private set; }

        public string LastMessageBoxText { get; internal set; }

        public void SetText(string Text, BoMessageTime Seconds = BoMessageTime.bmt_Short, BoStatusBarMessageType Type = BoStatusBarMessageType.smt_Error)
        {
            LastText = Text;
            LastTime = Seconds;
            LastType = Type;
        }

        /// <summary>A message in the system message log, pointing at a cell of a form (or nowhere).</summary>
        public void SetSystemMessage(string Text, BoMessageTime Seconds, BoStatusBarMessageType Type, string FormUID, string ItemUID, string ColUID, int Row)
        {
            SetText(Text, Seconds, Type);
            LastSystemMessageTarget = FormUID + "/" + ItemUID + "/" + ColUID + "/" + Row;
        }

        /// <summary>Form, item, column and row of the last system message, as "form/item/column/row".</summary>
        public string LastSystemMessageTarget { get; private set; }

        /// <summary>The progress bar shown, until it is stopped.</summary>
        public ProgressBar ProgressBar { get; private set; }

        /// <summary>Shows a progress bar; the client shows one at a time.</summary>
        public ProgressBar CreateProgressBar(string Text, int Maximum, bool Stoppable)
        {
            if (ProgressBar != null && !ProgressBar.Stopped)
                throw new InvalidOperationException("A progress bar is already shown.");
            ProgressBar = new ProgressBar { Text = Text, Maximum = Maximum, Stoppable = Stoppable };
            return ProgressBar;
        }
    }

    public class ProgressBar
    {
        public string Text { get; set; }

        public int Maximum { get; set; }

        public int Value { get; set; }

        public bool Stoppable { get; set; }

        public bool Stopped { get; private set; }

        public void Stop()
        {
            Stopped = true;
        }
    }
}
