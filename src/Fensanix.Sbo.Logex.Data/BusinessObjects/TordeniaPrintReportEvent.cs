/*
 * Holds one print-report event row in table TORDENIA_PRRP, registered through its attributes with
 * TordeniaPrintReportEventProvider. Each public property wraps one private field, and its
 * SboColumnDefinition names the column that property maps to.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_PRRP")]
    [SboTableDefinition("TORDENIA_PRRP")]
    [SboBusinessObject(typeof(TordeniaPrintReportEventProvider), true)]
    public class TordeniaPrintReportEvent : TordeniaDataInternalKey
    {       
        /// <summary>
        /// Backing fields start at 0, false or null until a loader or caller sets them.
        /// </summary>
        private int m_reportKey;
        private TordeniaPrintReportEventType m_printReportEventType;
        private int m_numberOfCopies;
        private string m_printReportFilterCode;
        private string m_filterParamValue;
        private bool m_askReprint;
        private bool m_askChoosePrinter;
       
        #region Properties           

        /// <summary>
        /// Declared not-null, so a never-set value is saved as 0 copies.
        /// </summary>
        [SboColumnDefinition("NumberOfCopies", CanBeNull=false)]
        public int NumberOfCopies
        {
            get { return m_numberOfCopies; }
            set { m_numberOfCopies = value; }
        }

        /// <summary>
        /// The enum is not stored as is: TordeniaPrintReportEventTypeConvertor translates between
        /// it and the EventTypeKey column value.
        /// </summary>
        [SboColumnDefinition("EventTypeKey", CanBeNull = false, SboBOColumnConverterType = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPrintReportEventTypeConvertor))]
        public TordeniaPrintReportEventType PrintReportEventType
        {
            get { return m_printReportEventType; }
            set { m_printReportEventType = value; }
        }

        [SboColumnDefinition("ReportKey", CanBeNull = false)]
        public int ReportKey
        {
            get { return m_reportKey; }
            set { m_reportKey = value; }
        }        
        
        /// <summary>
        /// Unlike the other columns, FilterCode and FilterParamValue are not marked
        /// CanBeNull=false, so either may stay null.
        /// </summary>
        [SboColumnDefinition("FilterCode")]
        public string PrintReportFilterCode
        {
            get { return m_printReportFilterCode; }
            set { m_printReportFilterCode = value; }
        }

        [SboColumnDefinition("FilterParamValue")]
        public string FilterParamValue
        {
            get { return m_filterParamValue; }
            set { m_filterParamValue = value; }
        }

        /// <summary>
        /// SboBooleanConvertor maps this bool to and from the stored column value, as it also does
        /// for AskChoosePrinter.
        /// </summary>
        [SboColumnDefinition("AskReprint", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskReprint
        {
            get { return m_askReprint; }
            set { m_askReprint = value; }
        }

        [SboColumnDefinition("AskChoosePrinter", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskChoosePrinter
        {
            get { return m_askChoosePrinter; }
            set { m_askChoosePrinter = value; }
        }
        #endregion
    }
}
