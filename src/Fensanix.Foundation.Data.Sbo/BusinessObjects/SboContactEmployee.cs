namespace Fensanix.Foundation.Data.Sbo.BusinessObjects {
	
	using SAPbobsCOM;
	
	
	/// <summary>
	///Wrapper for the SAP Business One Contact Employee.
	/// </summary>
	public class SboContactEmployee : SboBusinessObject {
		
		private IContactEmployees m_contactEmployee;
		
		private int m_internalCode;

		/// <summary>
		///Constructs SboContactEmployee.
		/// </summary>
		[System.CLSCompliant(false)]
		protected internal SboContactEmployee(IContactEmployees contactEmployee, int internalCode) {
			// The DI API exposes all contact persons through one cursor object, so each wrapper
			// remembers the InternalCode of its own row and repositions before every access.
			this.m_internalCode = internalCode;
			this.m_contactEmployee = contactEmployee;
		}
		
		/// <summary>
		///Constructs SboContactEmployee.
		/// </summary>
		public SboContactEmployee(SboBusinessPartner bp) {
			Fensanix.Foundation.Validate.IsNotNull(bp, "SboBusinessPartner");
			m_contactEmployee = bp.SboObject.ContactEmployees;
			// Add appends a new contact row and moves the cursor onto it, so InternalCode read
			// next belongs to the new row.
			m_contactEmployee.Add();
			m_internalCode = m_contactEmployee.InternalCode;
			bp.m_contactEmployees.Add(this);
		}
		
		/// <summary>
		///Sets contact employee to correct position with line number.
		/// </summary>
		private void SetLineNumber() {
			// Skipping SetCurrentLine when the cursor already sits on this row avoids a needless
			// COM call on every property access.
			if (m_contactEmployee.InternalCode == m_internalCode) {
				return;
			}
			// InternalCode is not a row position, so walk the rows until the matching code is found.
			for (int line = 0; line < m_contactEmployee.Count; line++) {
				m_contactEmployee.SetCurrentLine(line);
				if (m_contactEmployee.InternalCode == m_internalCode) {
					return;
				}
			}
		}
		
		/// <summary>
		///CardCode.
		/// </summary>
		public string CardCode {
			get {
				SetLineNumber();
				return m_contactEmployee.CardCode;
			}
		}
		
		/// <summary>
		///InternalCode.
		/// </summary>
		public int InternalCode {
			get {
				SetLineNumber();
				return m_contactEmployee.InternalCode;
			}
		}
		
		/// <summary>
		///Name.
		/// </summary>
		public string Name {
			get {
				SetLineNumber();
				return m_contactEmployee.Name;
			}
			set {
				SetLineNumber();
				m_contactEmployee.Name = value;
			}
		}
		
		/// <summary>
		///Disposes the contact employee wrapper instance.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				if ((m_contactEmployee != null)) {
					// The collection belongs to the business partner and is shared with other wrappers,
					// so only this reference is dropped here.
					m_contactEmployee = null;
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
	}
}
