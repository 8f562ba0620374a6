// Stand-in for the ERP host's DI API: the company (connection settings, session state, last error,
// transactions) and the factory of business objects and services. Connected, it works on its company
// database (Database.cs, Tables.cs); objects of kinds that have no table there, and all objects of a
// company that is not connected, are kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace SAPbobsCOM
{
    public interface ICompany
    {
        CompanyService GetCompanyService();
    }

    /// <summary>The DI API's company: created with new Company() or new CompanyClass().</summary>
    public partial class Company : ICompany
    {
        private readonly Dictionary<string, Dictionary<string, DiObject>> m_tables = new Dictionary<string, Dictionary<string, DiObject>>();
        private readonly Dictionary<string, int> m_numbers = new Dictionary<string, int>();
        private int m_lastErrorCode;
        private string m_lastErrorDescription = string.Empty;
        private string m_newObjectKey = string.Empty;
        private string m_newObjectType = string.Empty;
        private Dictionary<string, Dictionary<string, DiObject>> m_transactionSnapshot;
        private CompanyService m_companyService;
        private readonly string m_contextCookie = Guid.NewGuid().ToString("N");

        #region Connection settings

        public string Server { get; set; } = string.Empty;
        public string CompanyDB { get; set; } = string.Empty;
        public bool UseTrusted { get; set; }
        public string DbUserName { get; set; } = string.Empty;
        public string DbPassword { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public BoDataServerTypes DbServerType { get; set; }
        public string LicenseServer { get; set; } = string.Empty;
        public string SLDServer { get; set; } = string.Empty;
        public string AddonIdentifier { get; set; } = string.Empty;
        public BoSuppLangs language { get; set; } = BoSuppLangs.ln_Null;

        /// <summary>Makes GetBusinessObjectFromXML read its argument as XML text instead of a file name.</summary>
        public bool XMLAsString { get; set; }

        public BoXmlExportTypes XmlExportType { get; set; } = BoXmlExportTypes.xet_AllNodes;

        /// <summary>The login context handed over by the UI API (see SetSboLoginContext).</summary>
        internal string LoginContext { get; private set; } = string.Empty;

        #endregion

        #region Session

        public bool Connected { get; private set; }

        /// <summary>The company's name as the database holds it; set by a connecting implementation.</summary>
        public string CompanyName { get; internal set; } = string.Empty;

        /// <summary>The internal key of the user logged on; set by a connecting implementation.</summary>
        public int UserSignature { get; internal set; }

        /// <summary>The version of the host the company runs on; set by a connecting implementation.</summary>
        public int Version { get; internal set; }

        public bool InTransaction => m_transactionSnapshot != null;

        /// <summary>
        /// Connects to the company database named by Server and CompanyDB (or by the login context the UI
        /// API handed over) and signs UserName in; returns 0 on success, else the error code.
        /// </summary>
        public int Connect()
        {
            if (Connected)
            {
                Disconnect();
            }
            var result = ConnectDatabase();
            if (result != 0)
            {
                return result;
            }
            Connected = true;
            return SetError(0, string.Empty);
        }

        public void Disconnect()
        {
            if (InTransaction)
            {
                EndTransaction(BoWfTransOpt.wf_RollBack);
            }
            DisconnectDatabase();
            Connected = false;
        }

        /// <summary>A cookie the UI API turns into a login context for this company.</summary>
        public string GetContextCookie()
        {
            return m_contextCookie;
        }

        public int SetSboLoginContext(string strContext)
        {
            LoginContext = strContext ?? string.Empty;
            return 0;
        }

        #endregion

        #region Errors and new objects

        public void GetLastError(out int errCode, out string errMsg)
        {
            errCode = m_lastErrorCode;
            errMsg = m_lastErrorDescription;
        }

        public int GetLastErrorCode()
        {
            return m_lastErrorCode;
        }

        public string GetLastErrorDescription()
        {
            return m_lastErrorDescription;
        }

        /// <summary>The key of the object added last through this company.</summary>
        public string GetNewObjectKey()
        {
            return m_newObjectKey;
        }

        public void GetNewObjectCode(out string errCode)
        {
            errCode = m_newObjectKey;
        }

        /// <summary>The object type (as its number) of the object added last.</summary>
        public string GetNewObjectType()
        {
            return m_newObjectType;
        }

        /// <summary>Keeps the error of the last call; returns the code so callers can return it.</summary>
        internal int SetError(int code, string description)
        {
            m_lastErrorCode = code;
            m_lastErrorDescription = description ?? string.Empty;
            return code;
        }

        internal void SetNewObject(BoObjectTypes type, object key)
        {
            m_newObjectType = ((int)type).ToString(CultureInfo.InvariantCulture);
            m_newObjectKey = Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Transactions

        public void StartTransaction()
        {
            if (InTransaction)
            {
                throw new InvalidOperationException("A transaction is already active on this company.");
            }
            m_transactionSnapshot = CopyTables();
            if (m_db != null)
            {
                lock (m_dbLock)
                {
                    m_dbTransaction = m_db.BeginTransaction();
                }
            }
        }

        /// <summary>Commits or rolls back what was stored since StartTransaction.</summary>
        public void EndTransaction(BoWfTransOpt endType)
        {
            if (!InTransaction)
            {
                throw new InvalidOperationException("No transaction is active on this company.");
            }
            if (m_dbTransaction != null)
            {
                lock (m_dbLock)
                {
                    if (endType == BoWfTransOpt.wf_RollBack)
                    {
                        m_dbTransaction.Rollback();
                    }
                    else
                    {
                        m_dbTransaction.Commit();
                    }
                    m_dbTransaction = null;
                }
            }
            if (endType == BoWfTransOpt.wf_RollBack)
            {
                m_tables.Clear();
                foreach (var table in m_transactionSnapshot)
                {
                    m_tables.Add(table.Key, table.Value);
                }
            }
            m_transactionSnapshot = null;
        }

        private Dictionary<string, Dictionary<string, DiObject>> CopyTables()
        {
            var copy = new Dictionary<string, Dictionary<string, DiObject>>();
            foreach (var table in m_tables)
            {
                var rows = new Dictionary<string, DiObject>();
                foreach (var row in table.Value)
                {
                    rows.Add(row.Key, row.Value.Clone());
                }
                copy.Add(table.Key, rows);
            }
            return copy;
        }

        #endregion

        #region Store

        /// <summary>The stored objects of one kind, by key.</summary>
        internal Dictionary<string, DiObject> Table(string name)
        {
            Dictionary<string, DiObject> table;
            if (!m_tables.TryGetValue(name, out table))
            {
                table = new Dictionary<string, DiObject>();
                m_tables.Add(name, table);
            }
            return table;
        }

        /// <summary>The next number of a numbered kind of object (document entries, codes).</summary>
        internal int NextNumber(string name)
        {
            int number;
            m_numbers.TryGetValue(name, out number);
            m_numbers[name] = ++number;
            return number;
        }

        /// <summary>
        /// Runs a statement for a recordset and loads its result; a company that is not connected has no
        /// database, so there the result has no columns and no rows.
        /// </summary>
        internal void RunQuery(string statement, RecordsetObject recordset)
        {
            if (HasDatabase)
            {
                RunDatabaseQuery(statement, recordset);
                return;
            }
            recordset.Load(new string[0], new BoFieldTypes[0], new object[0][]);
        }

        /// <summary>
        /// Answers a question of the bridge (SBObob) that the host answers from its database: the
        /// question's name and arguments go in, the result is loaded into the recordset. A company that
        /// is not connected has no database, so there the result has no columns and no rows.
        /// </summary>
        internal void RunBridgeQuestion(string question, object[] arguments, RecordsetObject result)
        {
            if (HasDatabase)
            {
                AnswerFromDatabase(question, arguments, result);
                return;
            }
            result.Load(new string[0], new BoFieldTypes[0], new object[0][]);
        }

        #endregion

        #region Factories

        public object GetBusinessObject(BoObjectTypes Object)
        {
            return BusinessObjectFactory.Create(this, Object);
        }

        public CompanyService GetCompanyService()
        {
            return m_companyService ?? (m_companyService = new CompanyServiceObject { Company = this });
        }

        /// <summary>
        /// Creates a business object from the DI API's XML (BOM/BO/AdmInfo/Object, then one element per
        /// table with row elements); the rows' values are kept under their element names.
        /// </summary>
        public object GetBusinessObjectFromXML(string FileName, int Index)
        {
            var xml = new XmlDocument();
            if (XMLAsString)
            {
                xml.LoadXml(FileName);
            }
            else
            {
                xml.Load(FileName);
            }
            var bos = xml.SelectNodes("/BOM/BO");
            if (Index < 0 || Index >= bos.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "The XML holds " + bos.Count + " business objects.");
            }
            var bo = bos[Index];
            var objectNode = bo.SelectSingleNode("AdmInfo/Object");
            if (objectNode == null)
            {
                throw new ArgumentException("The business object has no AdmInfo/Object element.", nameof(FileName));
            }
            var type = (BoObjectTypes)int.Parse(objectNode.InnerText.Trim(), CultureInfo.InvariantCulture);
            var result = (DiObject)GetBusinessObject(type);
            BusinessObjectFactory.LoadXml(result, bo);
            return result;
        }

        #endregion
    }

    /// <summary>The DI API's creatable class of the company.</summary>
    public class CompanyClass : Company
    {
    }
}
