/*
 * Maps a log entry to the TORDENIA_LOGT table: a creation date, thread, level, logger, message,
 * exception text, domain, user and session names, plus an optional start date. Every property is a
 * plain field-backed accessor with no checks. The class derives directly from SboBusinessObject,
 * not from a Tordenia key base. Only the Date column carries a field function and a converter.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition(@"TORDENIA_LOGT")]
    public class TordeniaLogTime : SboBusinessObject
    {
        /// <summary>
        /// Backing fields, set only through the matching properties below.
        /// </summary>
        private DateTime m_date;
        private string m_thread;
        private string m_level;
        private string m_logger;
        private string m_message;
        private string m_exception;
        private string m_domainName;
        private string m_userName;
        private string m_sessionName;

        ///<summary>
        /// The property maps the database column Date.
        /// </summary>
        [SboColumnDefinition("Date", FieldFunctionType = TordeniaFieldFunctionType.CreateDateTime, SboBOColumnConverterType = typeof(SboDateTimeConvertor))]
        public DateTime Date
        {
            // The Date column is marked with the CreateDateTime field function and converted with
            // SboDateTimeConvertor; until a value is set the field holds DateTime.MinValue.
            get { return m_date; }
            set { m_date = value; }
        }

        /// <summary>
        /// From here through SessionName every column is a nullable string with no field size
        /// given.
        /// </summary>
        [SboColumnDefinition("Thread", CanBeNull = true)]
        public string Thread
        {
            get { return m_thread; }
            set { m_thread = value; }
        }

        [SboColumnDefinition("Level", CanBeNull = true)]
        public string Level
        {
            get { return m_level; }
            set { m_level = value; }
        }

        [SboColumnDefinition("Logger", CanBeNull = true)]
        public string Logger
        {
            get { return m_logger; }
            set { m_logger = value; }
        }

        [SboColumnDefinition("Message", CanBeNull = true)]
        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        [SboColumnDefinition("Exception", CanBeNull = true)]
        public string Exception
        {
            get { return m_exception; }
            set { m_exception = value; }
        }

        [SboColumnDefinition("DomainName", CanBeNull = true)]
        public string DomainName
        {
            get { return m_domainName; }
            set { m_domainName = value; }
        }

        [SboColumnDefinition("UserName", CanBeNull = true)]
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        [SboColumnDefinition("SessionName", CanBeNull = true)]
        public string SessionName
        {
            get { return m_sessionName; }
            set { m_sessionName = value; }
        }

        /// <summary>
        /// Declared as DateTime? so an absent start date stays null, unlike Date, which always
        /// holds a value.
        /// </summary>
        private DateTime? m_startDate;

        /// <summary>
        /// Gets or sets the StartDate value that is of type DateTime in database.
        /// </summary>
        [SboColumnDefinition("StartDate")]
        public DateTime? StartDate
        {
            // The StartDate column definition sets neither CanBeNull nor a converter.
            get { return m_startDate; }
            set { m_startDate = value; }
        }
    }
}
