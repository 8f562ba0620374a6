namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    using SapBusinessObjects = SAPbobsCOM;

    /// <summary>
    /// This class is a wrapper around SAPbobsCOM.IUserPermissionForms interface
    /// </summary>
    public class SboUserPermissionForm
    {
        /// <summary>
        /// Shared collection object; every line wrapper from the same tree holds this same instance
        /// and differs only by its line number.
        /// </summary>
        private SapBusinessObjects.IUserPermissionForms m_userPermissionForms;
        /// <summary>
        /// Index of the line this wrapper stands for; fixed at construction.
        /// </summary>
        private int m_lineNumber;

        [System.CLSCompliant(false)]
        protected internal SboUserPermissionForm(SapBusinessObjects.IUserPermissionForms userPermissionForms, int lineNumber)
        {
            this.m_userPermissionForms = userPermissionForms;
            this.m_lineNumber = lineNumber;
        }

        /// <summary>
        /// SboObject does not have a line number and it does not allow setting the current line number
        /// When the the value of the UserPermissionForm object is set outside the object it has to set the line number, that is indicated by the parent UserPermisionFormTree Object
        /// </summary>
        void SetLineNumber()
        {
            // Moves the shared collection to this wrapper's line; each accessor calls it first,
            // since another wrapper may have left the cursor on a different line.
            this.m_userPermissionForms.SetCurrentLine(this.m_lineNumber);
        }

        /// <summary>
        /// Gets the line number.
        /// </summary>
        public int LineNum
        {
            get { return this.m_lineNumber; }
        }

        /// <summary>
        /// Gets or sets the type of the form.
        /// </summary>
        public string FormType
        {
            get
            {
                // Cursor must be set before reading, or the value would come from whichever line
                // was selected last.
                this.SetLineNumber();
                return this.m_userPermissionForms.FormType;
            }
            set
            {
                this.SetLineNumber();
                this.m_userPermissionForms.FormType = value;
            }
        }

        /// <summary>
        /// Gets or sets the display order.
        /// </summary>
        public int DisplayOrder
        {
            get
            {
                this.SetLineNumber();
                return this.m_userPermissionForms.DisplayOrder;
            }
            set
            {
                this.SetLineNumber();
                this.m_userPermissionForms.DisplayOrder = value;
            }
        }

        /// <summary>
        /// User-field access also repositions the cursor first, for the same reason as the typed
        /// properties.
        /// </summary>
        public object this[string name]
        {
            get
            {
                this.SetLineNumber();
                return this.m_userPermissionForms.UserFields.Fields.Item(name).Value;
            }
            set
            {
                this.SetLineNumber();
                this.m_userPermissionForms.UserFields.Fields.Item(name).Value = value;
            }
        }
    }
}
