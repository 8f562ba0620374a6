// Stand-in for the ERP client's UI API: the entry object (SboGuiApi), the Application with its
// event delegates and open forms, the company of the session, the status bar, progress bar and
// desktop. It keeps what is set on it and raises its events as the client does (see Client.cs);
// the user's part is played by SAPbouiCOM.Driver.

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

        /// <summary>
        /// Connects to the client running in this process (one Application per process). With none
        /// running, the client is started from the connection string, which gives the session as
        /// "Server=…;Database=…;DbServerType=…;UserName=…;CompanyName=…" (see Company.Logon).
        /// A client started with another connection string refuses the connection.
        /// </summary>
        public void Connect(string connectionString)
        {
            var running = Application.Running;
            if (running == null)
                running = Application.Start(connectionString);
            else if (!string.IsNullOrEmpty(connectionString) && connectionString != running.ConnectionString)
                throw new ArgumentException("No client of this connection string is running.", nameof(connectionString));
            ConnectionString = connectionString;
            running.AddonIdentifier = AddonIdentifier;
            m_application = running;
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

    public partial class Application : IApplication
    {
        private readonly List<string> m_activatedMenus = new List<string>();
        private readonly List<string> m_sentKeys = new List<string>();
        private readonly List<string> m_batchActions = new List<string>();

        public Application()
        {
            Forms = new Forms(this);
            Menus = new Menus(this);
            StatusBar = new StatusBar { Application = this };
            Desktop = new Desktop();
            Company = new Company();
            Language = BoLanguages.ln_English;
            AppId = 1;
            AddClientMenus();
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

        /// <summary>Texts of the message boxes shown, oldest first.</summary>
        public IList<string> MessageBoxTexts { get; } = new List<string>();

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

        /// <summary>
        /// Clicks a menu as the user would: the menu event before the action, the client's own action
        /// for its menus (see Client.cs), the menu event after it; a handler answering BubbleEvent
        /// false stops the action and the after event.
        /// </summary>
        public void ActivateMenuItem(string MenuUID)
        {
            if (!Menus.Exists(MenuUID))
                throw new ArgumentException("Menu '" + MenuUID + "' does not exist.", nameof(MenuUID));
            m_activatedMenus.Add(MenuUID);
            if (!RaiseMenuEvent(new MenuEvent { MenuUID = MenuUID, BeforeAction = true }))
                return;
            RunClientMenu(MenuUID);
            RaiseMenuEvent(new MenuEvent { MenuUID = MenuUID, BeforeAction = false });
        }

        public void SendKeys(string Keys)
        {
            m_sentKeys.Add(Keys);
        }

        public int MessageBox(string Text, int DefaultBtn = 1, string Btn1Caption = "Ok", string Btn2Caption = "", string Btn3Caption = "")
        {
            StatusBar.LastMessageBoxText = Text;
            MessageBoxTexts.Add(Text);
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

    /// <summary>
    /// The company the client is logged on to. The client reads the company database through a
    /// data API (DI) company of its own session, connected with the same settings.
    /// </summary>
    public class Company
    {
        private SAPbobsCOM.Company m_dataCompany;

        /// <summary>Whether the data API company is the session's own (connected by the client), not one attached.</summary>
        private bool m_ownDataCompany;

        public string Name { get; set; }

        public string DatabaseName { get; set; }

        public string ServerName { get; set; }

        public string UserName { get; set; }

        /// <summary>Type of the database server the company database runs on.</summary>
        public SAPbobsCOM.BoDataServerTypes DbServerType { get; set; }

        /// <summary>Database login of the session; empty for the data API's own default.</summary>
        public string DbUserName { get; set; }

        public string DbPassword { get; set; }

        /// <summary>
        /// Takes the session from a connection string of "key=value" pairs separated by ';': Server,
        /// Database, DbServerType (name or number), UserName, CompanyName, DbUserName, DbPassword.
        /// </summary>
        internal void Logon(string connectionString)
        {
            foreach (var pair in Pairs(connectionString))
            {
                switch (pair.Key)
                {
                    case "Server": ServerName = pair.Value; break;
                    case "Database": DatabaseName = pair.Value; break;
                    case "UserName": UserName = pair.Value; break;
                    case "CompanyName": Name = pair.Value; break;
                    case "DbUserName": DbUserName = pair.Value; break;
                    case "DbPassword": DbPassword = pair.Value; break;
                    case "DbServerType":
                        DbServerType = (SAPbobsCOM.BoDataServerTypes)Enum.Parse(typeof(SAPbobsCOM.BoDataServerTypes), pair.Value);
                        break;
                    default:
                        throw new ArgumentException("Unknown key '" + pair.Key + "' in the connection string.", nameof(connectionString));
                }
            }
        }

        internal static IEnumerable<KeyValuePair<string, string>> Pairs(string text)
        {
            foreach (string part in (text ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = part.IndexOf('=');
                if (at < 1)
                    throw new ArgumentException("'" + part + "' is no key=value pair.", nameof(text));
                yield return new KeyValuePair<string, string>(part.Substring(0, at).Trim(), part.Substring(at + 1));
            }
        }

        /// <summary>
        /// Login context for the data API: the given cookie with the session, as
        /// "Cookie=…;Server=…;Database=…;DbServerType=…;UserName=…;CompanyName=…", the server type as
        /// its number, followed by ";DbUserName=…;DbPassword=…" where a database login is set.
        /// </summary>
        public string GetConnectionContext(string sCookie)
        {
            string context = "Cookie=" + sCookie + ";Server=" + ServerName + ";Database=" + DatabaseName
                + ";DbServerType=" + (int)DbServerType + ";UserName=" + UserName + ";CompanyName=" + Name;
            if (!string.IsNullOrEmpty(DbUserName))
                context += ";DbUserName=" + DbUserName + ";DbPassword=" + DbPassword;
            return context;
        }

        /// <summary>
        /// The data API company of the client's own session: the one attached (see Attach), else one
        /// connected on first use with the settings of this session.
        /// </summary>
        public SAPbobsCOM.Company DataCompany
        {
            get
            {
                if (m_dataCompany == null)
                {
                    var company = new SAPbobsCOM.Company
                    {
                        Server = ServerName ?? "",
                        CompanyDB = DatabaseName ?? "",
                        DbServerType = DbServerType,
                        UserName = UserName ?? "",
                        DbUserName = DbUserName ?? "",
                        DbPassword = DbPassword ?? ""
                    };
                    // The user is signed in already: the session goes over as a login context.
                    company.SetSboLoginContext(GetConnectionContext(company.GetContextCookie()));
                    if (company.Connect() != 0)
                        throw new InvalidOperationException("The client cannot reach the company database: " + company.GetLastErrorDescription());
                    m_dataCompany = company;
                    m_ownDataCompany = true;
                }
                return m_dataCompany;
            }
        }

        /// <summary>Lets the client read the company database through a data API company already connected.</summary>
        public void Attach(SAPbobsCOM.Company dataCompany)
        {
            m_dataCompany = dataCompany;
            m_ownDataCompany = false;
        }

        /// <summary>Ends the session: the data API company the client connected for it gives its connection back.</summary>
        internal void Logoff()
        {
            if (m_ownDataCompany)
                m_dataCompany.Disconnect();
            m_dataCompany = null;
            m_ownDataCompany = false;
        }

        /// <summary>Runs a statement on the company database and returns its result as a table.</summary>
        public System.Data.DataTable Query(string statement)
        {
            var recordset = (SAPbobsCOM.Recordset)DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            recordset.DoQuery(statement);
            var table = new System.Data.DataTable();
            var fields = recordset.Fields;
            // A query may name two columns alike (read by position); the repeat gets a number after its name
            for (int i = 0; i < fields.Count; i++)
            {
                string name = fields.Item(i).Name;
                for (int k = 1; table.Columns.Contains(name); k++)
                    name = fields.Item(i).Name + k;
                table.Columns.Add(name, TypeOf(fields.Item(i).Type)).Caption = fields.Item(i).Name;
            }
            for (recordset.MoveFirst(); !recordset.EoF; recordset.MoveNext())
            {
                var row = table.NewRow();
                for (int i = 0; i < fields.Count; i++)
                    row[i] = fields.Item(i).Value ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>All rows of a table of the company database.</summary>
        internal System.Data.DataTable ReadTable(string tableName)
        {
            return Query("SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\"");
        }

        private static Type TypeOf(SAPbobsCOM.BoFieldTypes type)
        {
            switch (type)
            {
                case SAPbobsCOM.BoFieldTypes.db_Numeric: return typeof(int);
                case SAPbobsCOM.BoFieldTypes.db_Float: return typeof(double);
                case SAPbobsCOM.BoFieldTypes.db_Date: return typeof(DateTime);
                default: return typeof(string);
            }
        }
    }

    public class Desktop
    {
        public int Width { get; set; } = 1280;

        public int Height { get; set; } = 1024;
    }

    public class StatusBar
    {
        /// <summary>Texts shown on the status bar, oldest first.</summary>
        public IList<string> Texts { get; } = new List<string>();

        public string LastText { get; private set; }

        public BoMessageTime LastTime { get; private set; }

        public BoStatusBarMessageType LastType { get; private set; }

        public string LastMessageBoxText { get; internal set; }

        internal Application Application { get; set; }

        public void SetText(string Text, BoMessageTime Seconds = BoMessageTime.bmt_Short, BoStatusBarMessageType Type = BoStatusBarMessageType.smt_Error)
        {
            Texts.Add(Text);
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

        /// <summary>Shows a progress bar; the client shows one at a time and tells the add-ons (pbet_ProgressBarCreate).</summary>
        public ProgressBar CreateProgressBar(string Text, int Maximum, bool Stoppable)
        {
            if (ProgressBar != null && !ProgressBar.Stopped)
                throw new InvalidOperationException("A progress bar is already shown.");
            ProgressBar = new ProgressBar { Text = Text, Maximum = Maximum, Stoppable = Stoppable, Application = Application };
            Application?.RaiseProgressBarEvent(new ProgressBarEvent { EventType = BoProgressBarEventTypes.pbet_ProgressBarCreate, BeforeAction = false });
            return ProgressBar;
        }
    }

    public class ProgressBar
    {
        internal Application Application { get; set; }

        public string Text { get; set; }

        public int Maximum { get; set; }

        public int Value { get; set; }

        public bool Stoppable { get; set; }

        public bool Stopped { get; private set; }

        /// <summary>Removes the progress bar; the client tells the add-ons (pbet_ProgressBarRelease).</summary>
        public void Stop()
        {
            if (Stopped)
                return;
            Stopped = true;
            Application?.RaiseProgressBarEvent(new ProgressBarEvent { EventType = BoProgressBarEventTypes.pbet_ProgressBarRelease, BeforeAction = false });
        }
    }
}
