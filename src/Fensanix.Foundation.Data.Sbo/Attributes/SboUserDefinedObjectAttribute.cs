using System;

using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    /// <summary>
    /// Attribute for defining user defined objects associated with the business objects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboUserDefinedObjectAttribute : Attribute
    {
        /// <summary>
        /// Code of the user defined object.
        /// </summary>
        private string m_code;

        /// <summary>
        /// Name of the user defined object.
        /// </summary>
        private string m_name;

        /// <summary>
        /// Specifies whether we can cancel a selected object.
        /// </summary>
        private bool m_canCancel;

		/// <summary>
		/// Specifies whether we can close a selected object.
		/// </summary>
		private bool m_canClose;
		
        /// <summary>
		/// Specifies whether we can automatically create a form.
		/// </summary>
		private bool m_canCreateDefaultForm;

        /// <summary>
		/// Specifies whether we can delete a selected object.
		/// </summary>
		private bool m_canDelete;

		/// <summary>
		/// Specifies whether we can find all objects in this table.
		/// </summary>
        private bool m_canFind;

		/// <summary>
		/// Specifies whether we can log any changes which will be done to any field of objects in this table.
		/// </summary>
		private bool m_canLog;

		/// <summary>
		/// Specifies whether a year transfer is allowed.
		/// </summary>
		private bool m_canYearTransfer;

		/// <summary>
		/// The name of a table that is to be used as a log table for user defined fields of this class.
		/// </summary>
		private string m_logTableName;

		/// <summary>
		/// Specifies whether we can manage a series for the user defined object.
		/// </summary>
		private bool m_manageSeries;

        /// <summary>
        /// Specifies whether the enhanced form is enabled for the user defined object.
        /// </summary>
        private bool m_enableEnhancedForm;

        /// <summary>
        /// Constructs a UDO attribute.
        /// </summary>
        /// <param name="code">Code of the user defined object.</param>
        /// <param name="name">Name of the user defined object.</param>
        public SboUserDefinedObjectAttribute(string code, string name)
        {
            m_code = SboUserMDHelper.GetUserTableNameWithoutAt(code);
            m_name = name;
            m_canClose = true;
            m_canDelete = true;
            m_logTableName = "";
            m_manageSeries = true;
        }

        /// <summary>
        /// Gets the code of the business object.
        /// </summary>
        public string Code
        {
            get { return m_code; }
        }

        /// <summary>
        /// Gets the name of the business object.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets/sets whether we can manage a series for the business object.
        /// </summary>
        public bool ManageSeries
        {
            get { return m_manageSeries; }
            set { m_manageSeries = value; }
        }

        /// <summary>
        /// Gets/sets the name of a table that is to be used as a log table for user defined fields of this class.
        /// </summary>
        public string LogTableName
        {
            get { return m_logTableName; }
            set { m_logTableName = value; }
        }

        /// <summary>
        /// Gets/sets whether the business object allows for year transfers.
        /// </summary>
        public bool CanYearTransfer
        {
            get { return m_canYearTransfer; }
            set { m_canYearTransfer = value; }
        }

        /// <summary>
        /// Gets/sets whether we want to log all changes to user defined fields of business objects.
        /// </summary>
        public bool CanLog
        {
            get { return m_canLog; }
            set { m_canLog = value; }
        }

        /// <summary>
        /// Gets/sets whether we will be able to find all objects of this type.
        /// </summary>
        public bool CanFind
        {
            get { return m_canFind; }
            set { m_canFind = value; }
        }

        /// <summary>
        /// Gets/sets whether we can delete the business object.
        /// </summary>
        public bool CanDelete
        {
            get { return m_canDelete; }
            set { m_canDelete = value; }
        }

        /// <summary>
        /// Gets/sets whether we can create form for the business object automatically.
        /// </summary>
        public bool CanCreateDefaultForm
        {
            get { return m_canCreateDefaultForm; }
            set { m_canCreateDefaultForm = value; }
        }

        /// <summary>
        /// Gets/sets whether we can close the business object.
        /// </summary>
        public bool CanClose
        {
            get { return m_canClose; }
            set { m_canClose = value; }
        }

        /// <summary>
        /// Gets/sets whether we can cancel the business object.
        /// </summary>
        public bool CanCancel
        {
            get { return m_canCancel; }
            set { m_canCancel = value; }
        }

        /// <summary>
        /// Gets/sets whether we enable enhanced form.
        /// </summary>
        public bool EnableEnhancedForm {
            get { return m_enableEnhancedForm; }
            set { m_enableEnhancedForm = value; }
        }
    }
}
