// Stand-in for CrystalDecisions.Shared of the Crystal Reports runtime (no registry serves it): the
// connection, logon, parameter-value and print-option types the report printers set on a report.
using System.Collections;
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public enum PaperSize
    {
        DefaultPaperSize = 0,
        PaperLetter = 1,
        PaperLegal = 5,
        PaperA3 = 8,
        PaperA4 = 9,
        PaperA5 = 11
    }

    public enum PaperOrientation
    {
        DefaultPaperOrientation = 0,
        Portrait = 1,
        Landscape = 2
    }

    public enum ExportFormatType
    {
        NoFormat = 0,
        CrystalReport = 1,
        RichText = 2,
        WordForWindows = 3,
        Excel = 4,
        PortableDocFormat = 5
    }

    /// <summary>
    /// A name with a value; the value may itself be a DbConnectionAttributes.
    /// </summary>
    public class NameValuePair2
    {
        public NameValuePair2()
        {
        }

        public NameValuePair2(object name, object value)
        {
            Name = name;
            Value = value;
        }

        public object Name { get; set; }

        public object Value { get; set; }
    }

    public class NameValuePairs2 : List<NameValuePair2>
    {
        /// <summary>
        /// The value stored under the name, null when there is none.
        /// </summary>
        public object LookupNameValue(object name)
        {
            NameValuePair2 pair = Find(p => Equals(p.Name, name));
            return pair == null ? null : pair.Value;
        }
    }

    public class DbConnectionAttributes
    {
        private readonly NameValuePairs2 m_collection = new NameValuePairs2();

        public NameValuePairs2 Collection
        {
            get { return m_collection; }
        }
    }

    /// <summary>
    /// Where and how a report table logs on to its database.
    /// </summary>
    public class ConnectionInfo
    {
        private readonly NameValuePairs2 m_logonProperties = new NameValuePairs2();
        private readonly DbConnectionAttributes m_attributes = new DbConnectionAttributes();

        public ConnectionInfo()
        {
        }

        /// <summary>
        /// A copy of the given connection info, its properties and attributes included.
        /// </summary>
        public ConnectionInfo(ConnectionInfo source)
        {
            if (source == null)
                return;
            ServerName = source.ServerName;
            DatabaseName = source.DatabaseName;
            UserID = source.UserID;
            Password = source.Password;
            IntegratedSecurity = source.IntegratedSecurity;
            m_logonProperties.AddRange(source.LogonProperties);
            m_attributes.Collection.AddRange(source.Attributes.Collection);
        }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string UserID { get; set; }

        public string Password { get; set; }

        public bool IntegratedSecurity { get; set; }

        public NameValuePairs2 LogonProperties
        {
            get { return m_logonProperties; }
        }

        public DbConnectionAttributes Attributes
        {
            get { return m_attributes; }
        }
    }

    public class TableLogOnInfo
    {
        private ConnectionInfo m_connectionInfo = new ConnectionInfo();

        public string TableName { get; set; }

        public ConnectionInfo ConnectionInfo
        {
            get { return m_connectionInfo; }
            set { m_connectionInfo = value ?? new ConnectionInfo(); }
        }
    }

    public class ParameterValue
    {
        public object Value { get; set; }
    }

    public class ParameterDiscreteValue : ParameterValue
    {
    }

    /// <summary>
    /// The values given to a report parameter, in the order they were added.
    /// </summary>
    public class ParameterValues : IEnumerable<ParameterValue>
    {
        private readonly List<ParameterValue> m_values = new List<ParameterValue>();

        public int Count
        {
            get { return m_values.Count; }
        }

        public ParameterValue this[int index]
        {
            get { return m_values[index]; }
        }

        public void Add(ParameterValue value)
        {
            m_values.Add(value);
        }

        public void AddValue(object value)
        {
            m_values.Add(new ParameterDiscreteValue { Value = value });
        }

        public void Clear()
        {
            m_values.Clear();
        }

        public IEnumerator<ParameterValue> GetEnumerator()
        {
            return m_values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ParameterField
    {
        private readonly ParameterValues m_currentValues = new ParameterValues();

        public string Name { get; set; }

        public string ReportName { get; set; }

        public ParameterValues CurrentValues
        {
            get { return m_currentValues; }
        }
    }

    public class ParameterFields : List<ParameterField>
    {
        /// <summary>
        /// The parameter of that name in the given report ("" or null: the main report); null when
        /// the report has no such parameter.
        /// </summary>
        public ParameterField Find(string parameterName, string reportName)
        {
            return base.Find(p => string.Equals(p.Name, parameterName, System.StringComparison.OrdinalIgnoreCase)
                                  && string.Equals(p.ReportName ?? string.Empty, reportName ?? string.Empty, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
