/*
 * Gives print event handlers a copy of a SAPbouiCOM.PrintEventInfo. The constructor reads every
 * value into a field once, and each property only returns its field, so later changes on the COM
 * object are not seen. Unlike FormDataEventArgs, no reference to the COM object is kept. Cancel
 * comes from CancelEventArgs, so a handler can ask to stop the print.
 */
using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SboGui {
	public class PrintEventArgs : CancelEventArgs {
		private bool m_actionSucces;
		private bool m_beforeAction;
		private SboItemEventType m_eventType;
		private string m_formUID;
		private string m_colUID;
		private bool m_draftDoc;
		private string m_itemUID;
		private int m_numberOfCopies;
		private bool m_printed;
		private SboPrintEventType m_printEventType;
		private string m_reportCode;
		private string m_reportTemplate;
		private int m_row;
		private bool m_withPrinterPreferences;


        [System.CLSCompliant(false)]
		public PrintEventArgs(SAPbouiCOM.PrintEventInfo pVal) {
			m_actionSucces = pVal.ActionSuccess;
			m_beforeAction = pVal.BeforeAction;
			// Casting keeps the numeric code, so an event type with no named SboItemEventType
			// member passes through as an unnamed enum value.
			m_eventType = (SboItemEventType)pVal.EventType;
			m_formUID = pVal.FormUID;
			m_colUID = pVal.ColUID;
			m_draftDoc = pVal.DraftDoc;
			m_itemUID = pVal.ItemUID;
            m_numberOfCopies = pVal.NumberOfCopies;
			m_printed = pVal.Printed;
			// The same rule applies to print event types: the COM value is cast to
			// SboPrintEventType without any check against the named members.
			m_printEventType = (SboPrintEventType)pVal.PrintEventType;
			m_reportCode = pVal.ReportCode;
			m_reportTemplate = pVal.ReportTemplate;
			m_row = pVal.Row;
			m_withPrinterPreferences = pVal.WithPrinterPreferences;
		}
		public bool WithPrinterPreferences {
			get {
				return m_withPrinterPreferences;
			}
		}
		public int Row {
			get {
				return m_row;
			}
		}
		public string ReportTemplate {
			get {
				return m_reportTemplate;
			}
		}
		public string ReportCode {
			get {
				return m_reportCode;
			}
		}
		public SboPrintEventType PrintEventType {
			get {
				return m_printEventType;
			}
		}
		public bool Printed {
			get {
				return m_printed;
			}
		}
		public int NumberOfCopies {
			get {
				return m_numberOfCopies;
			}
		}
		public string ItemUID {
			get {
				return m_itemUID;
			}
		}
		public bool DraftDoc {
			get {
				return m_draftDoc;
			}
		}
		public string ColUID {
			get {
				return m_colUID;
			}
		}
		public bool ActionSucces {
			get {
				return m_actionSucces;
			}
		}
		public bool BeforeAction {
			get {
				return m_beforeAction;
			}
		}
		public SboItemEventType EventType {
			get {
				return m_eventType;
			}
		}
		public string FormUID {
			get {
				return m_formUID;
			}
		}
	}
}
