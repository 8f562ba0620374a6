using System;

using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    /// <summary>
    /// Specifies that the businessobject is a sbo user defined object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboUserDefinedObjectAttribute : Attribute
    {
        #region Private members
        private string m_code;
        private string m_name;
        private bool m_canCancel;
        private bool m_canClose;
        private bool m_canCreateDefaultForm;
        private bool m_canDelete;
        private bool m_canFind;
        private bool m_canLog;
        private bool m_canYearTransfer;
        private string m_logTableName;
        private bool m_manageSeries;
        private bool m_enableEnhancedForm;
     
        #endregion        
        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SboUserDefinedObjectAttribute"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="name">The name.</param>
        public SboUserDefinedObjectAttribute(string code, string name)
        {
            // The code is passed through the user table name helper before it is stored, so Code
            // can differ from the value written in the attribute.
            m_code = SboUserMDHelper.GetUserTableNameWithoutAt(code);
            m_name = name;
            // Close, delete and series management start enabled; every other capability flag
            // starts false until set as a named argument.
            m_canClose = true;
            m_canDelete = true;
            // An empty log table name is the default, so LogTableName is never null unless it is
            // set to null.
            m_logTableName = "";
            m_manageSeries = true;     
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Gets the code of the UDO.
        /// </summary>
        public string Code
        {
            get
            {
                return m_code;
            }
        }

        /// <summary>
        /// Gets the name of the udo.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// True if sap must manage series for this udo.
        /// </summary>
        public bool ManageSeries
        {
            get
            {
                return m_manageSeries;
            }
            set
            {
                m_manageSeries = value;
            }
        }

        /// <summary>
        /// The name of the log table for this UDO.
        /// </summary>
        public string LogTableName
        {
            get
            {
                return m_logTableName;
            }
            set
            {
                m_logTableName = value;
            }
        }

        /// <summary>
        /// True if year transfer should be allowed.
        /// </summary>
        public bool CanYearTransfer
        {
            get
            {
                return m_canYearTransfer;
            }
            set
            {
                m_canYearTransfer = value;
            }
        }

        /// <summary>
        /// True if changes to the object can be logged.
        /// </summary>
        public bool CanLog
        {
            get
            {
                return m_canLog;
            }
            set
            {
                m_canLog = value;
            }
        }

        /// <summary>
        /// True if the object can be found using the 'F7' key.
        /// </summary>
        public bool CanFind
        {
            get
            {
                return m_canFind;
            }
            set
            {
                m_canFind = value;
            }
        }

        /// <summary>
        /// True if this object can be deleted.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                return m_canDelete;
            }
            set
            {
                m_canDelete = value;
            }
        }

        /// <summary>
        /// True if the default form structure should be initialized.
        /// </summary>
        public bool CanCreateDefaultForm
        {
            get
            {
                return m_canCreateDefaultForm;
            }
            set
            {
                m_canCreateDefaultForm = value;
            }
        }

        /// <summary>
        /// True of the document can be closed.
        /// </summary>
        public bool CanClose
        {
            get
            {
                return m_canClose;
            }
            set
            {
                m_canClose = value;
            }
        }

        /// <summary>
        /// True if the document can be cancelled.
        /// </summary>
        public bool CanCancel
        {
            get
            {
                return m_canCancel;
            }
            set
            {
                m_canCancel = value;
            }
        }

        /// <summary>
        /// Defaults to false because the constructor never sets it.
        /// </summary>
        public bool EnableEnhancedForm 
        {
            get 
            {
                return m_enableEnhancedForm;
            }
            set 
            {
                m_enableEnhancedForm = value;
            }
        }
                
        #endregion
    }
}
