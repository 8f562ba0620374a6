/*
 * Gives form data event handlers a read-only copy of a SAPbouiCOM.BusinessObjectInfo. The
 * constructor reads each value once into a field, and the properties only return those fields. The
 * COM object itself stays reachable through EventData, and Cancel comes from CancelEventArgs.
 */
using System.ComponentModel;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui {

	public class FormDataEventArgs : CancelEventArgs {
		private bool m_actionSucces;
		private bool m_beforeAction;
		private SboItemEventType m_eventType;
		private string m_formType;
		private string m_formUID;
		private string m_objectKey;
        private string m_boType;

        private SAPbouiCOM.BusinessObjectInfo m_eventData;

        #region constructor
        [System.CLSCompliant(false)]
		public FormDataEventArgs(SAPbouiCOM.BusinessObjectInfo pVal) {
            // Kept so handlers can reach members of the COM object that are not copied into
            // properties.
            m_eventData = pVal;
			m_actionSucces = pVal.ActionSuccess;
			m_beforeAction = pVal.BeforeAction;
			// The cast keeps the raw numeric event code, so a code with no named SboItemEventType
			// member still becomes an unnamed enum value.
			m_eventType = (SboItemEventType)pVal.EventType;
			m_formType = pVal.FormTypeEx;
			m_formUID = pVal.FormUID;
			m_formType = pVal.FormTypeEx;
			m_objectKey = pVal.ObjectKey;
            m_boType = pVal.Type;
        }
        #endregion

        #region properties
        public bool ActionSucces {
			get { return m_actionSucces; }
		}

		public bool BeforeAction {
			get { return m_beforeAction; }
		}

		public SboItemEventType EventType {
			get { return m_eventType; }
		}

		public string FormType {
			get { return m_formType; }
		}

		public string FormUID {
			get { return m_formUID; }
		}

		public string ObjectKey {
			get { return m_objectKey; }
		}

        public string BusinessObjectType {
            get { return m_boType; }
        }

        [System.CLSCompliant(false)]
        public BusinessObjectInfo EventData {
            get { return m_eventData; }
        }
        #endregion
    }
}
