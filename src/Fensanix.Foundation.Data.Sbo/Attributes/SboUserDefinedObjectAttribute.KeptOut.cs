/*
 * Attribute for classes that describes a user-defined object: a code, a name, and flags for the
 * operations and forms it supports. The constructor normalises the code through
 * SboUserMDHelper.GetUserTableNameWithoutAt. CanClose, CanDelete and ManageSeries start true and
 * LogTableName starts empty. CanCancel, CanCreateDefaultForm, CanFind, CanLog, CanYearTransfer and
 * EnableEnhancedForm keep the bool default false. Code and Name are fixed once constructed, while
 * every flag and LogTableName can be set through named arguments.
 */
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class SboUserDefinedObjectAttribute : System.Attribute
    {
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

        public SboUserDefinedObjectAttribute(string code, string name)
        {
            // Code returns the helper's result, not the raw argument, so any comparison against
            // Code should use that same normalised form.
            m_code = SboUserMDHelper.GetUserTableNameWithoutAt(code);
            m_name = name;
            this.m_canClose = true;
            this.m_canDelete = true;
            // LogTableName starts as an empty string rather than null, so reading its length needs
            // no null check unless a null is assigned later.
            this.m_logTableName = "";
            this.m_manageSeries = true;           
        }

        public string Code
        {
            get
            {
                return m_code;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }            
        }
         
        /// <summary>
        /// ManageSeries starts true, so a class has to pass ManageSeries = false to turn it off.
        /// </summary>
        public bool ManageSeries
        {
            get
            {
                return this.m_manageSeries;
            }
            set
            {
                this.m_manageSeries = value;
            }
        }

        /// <summary>
        /// LogTableName and CanLog are stored separately, and setting one never changes the other.
        /// </summary>
        public string LogTableName
        {
            get
            {
                return this.m_logTableName;
            }
            set
            {
                this.m_logTableName = value;
            }
        }

        public bool CanYearTransfer
        {
            get
            {
                return this.m_canYearTransfer;
            }
            set
            {
                this.m_canYearTransfer = value;
            }
        }

        public bool CanLog
        {
            get
            {
                return this.m_canLog;
            }
            set
            {
                this.m_canLog = value;
            }
        }

        public bool CanFind
        {
            get
            {
                return this.m_canFind;
            }
            set
            {
                this.m_canFind = value;
            }
        }

        public bool CanDelete
        {
            get
            {
                return this.m_canDelete;
            }
            set
            {
                this.m_canDelete = value;
            }
        }

        public bool CanCreateDefaultForm
        {
            get
            {
                return this.m_canCreateDefaultForm;
            }
            set
            {
                this.m_canCreateDefaultForm = value;
            }
        }

        public bool CanClose
        {
            get
            {
                return this.m_canClose;
            }
            set
            {
                this.m_canClose = value;
            }
        }

        public bool CanCancel
        {
            get
            {
                return this.m_canCancel;
            }
            set
            {
                this.m_canCancel = value;
            }
        }

        public bool EnableEnhancedForm
        {
            get
            {
                return this.m_enableEnhancedForm;
            }

            set
            {
                this.m_enableEnhancedForm = value;
            }
        }
    }
}
