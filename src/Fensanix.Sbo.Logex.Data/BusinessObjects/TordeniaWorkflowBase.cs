using System;
using System.ComponentModel;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Document for managing an workflow structure.
    /// </summary>
    public abstract class TordeniaWorkflowBase
        : TordeniaDataInternalKey
    {
        #region Public properties

        /// <summary>
        /// Primary key field cannot be null
        /// </summary>
        [SboColumnDefinition("InternalKey", IsPrimaryKey = true, CanBeNull = false)]
        [Browsable(false)]
        public override int InternalKey
        {
            get { return base.InternalKey; }
            set 
            {
                base.InternalKey = value;
                // The key is copied to the attached workflow so both records share it; a workflow
                // attached later is not updated here.
                if (m_workflow != null)
                {
                    m_workflow.InternalKey = value;
                }
            }
        }

        /// <summary>
        /// Name of the workflow.
        /// </summary>
        public String Name
        {
            // Throws NullReferenceException if no workflow is attached; the same holds for the
            // other forwarding properties.
            get { return m_workflow.Name; }
            set { m_workflow.Name = value; }
        }

        /// <summary>
        /// Gets the version number of the workflow.
        /// </summary>
        [SboColumnDefinition("Version", CanBeNull = false)]
        public Int32 Version
        {
            get
            {
                if (m_workflow != null)
                {
                    return m_workflow.Version;
                }
                else
                {
                    // -1 marks a base with no workflow attached yet.
                    return -1;
                }
            }
            // The setter is empty, so values loaded into the Version column are discarded; the
            // version always comes from the workflow.
            set { }
        }

        /// <summary>
        /// Gets or sets the type of the execution.
        /// </summary>
        public String ExecutionType
        {
            get { return m_workflow.ExecutionType; }
            set { m_workflow.ExecutionType = value; }
        }

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        public String ObjType
        {
            get { return m_workflow.ObjType; }
        }

        /// <summary>
        /// The workflow document for the current business object.
        /// </summary>
        protected internal TordeniaWorkflow Workflow
        {
            get { return m_workflow; }
            // Assigning a workflow does not copy InternalKey to it; set InternalKey afterwards to
            // keep both in step.
            set { m_workflow = value; }
        }

        /// <summary>
        /// The objective of the process.
        /// </summary>
        public String Objective
        {
            get { return m_workflow.Objective; }
            set { m_workflow.Objective = value; }
        }

        /// <summary>
        /// The type of process.
        /// </summary>
        public String ProcessType
        {
            get { return m_workflow.ProcessType; }
            set { m_workflow.ProcessType = value; }
        }

        /// <summary>
        /// Entire details for the given process in an xml document. The content of the xml is to be parsed in the
        /// client application to be shown in a human readable friendly way.
        /// </summary>
        public String Details
        {
            get { return m_workflow.Details; }
            set { m_workflow.Details = value; }
        }
        #endregion Public properties

        #region Private fields

        /// <summary>
        /// The workflow of the current business object.
        /// </summary>
        private TordeniaWorkflow m_workflow;

        #endregion Private fields

        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected internal TordeniaWorkflowBase()
        {
        }
        #endregion Constructors and destructor
    }
}
