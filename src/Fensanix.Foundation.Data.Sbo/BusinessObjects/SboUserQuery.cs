/*
 * Wraps an SAP Business One SDK user query record. The SQL text, description and category read and
 * write straight through to the COM object, and InternalKey is read-only. Attributes bind the type
 * to the queries object type, the OUQR table and SboUserQueryProvider. Dispose releases the COM
 * reference once and then calls the base implementation.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    using System;


    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Providers;

    using SapBusinessObjects = SAPbobsCOM;

    /// <summary>
    /// This class is a wrapper around SAPbobsCOM.IUserQueries interface
    /// </summary>
    [SboObjectType(SboObjectType.Queries)]
    [SboTableDefinition("OUQR")]
    [SboBusinessObject(typeof(SboUserQueryProvider), false)]
    public class SboUserQuery : SboBusinessObject
    {
        private SapBusinessObjects.IUserQueries m_query;

        [CLSCompliant(false)]
        protected internal SboUserQuery(SapBusinessObjects.IUserQueries query)
        {
            this.m_query = query;
        }

        [CLSCompliant(false)]
        protected internal SapBusinessObjects.IUserQueries SboObject
        {
            get { return this.m_query; }
        }

        /// <summary>
        /// Gets the code
        /// </summary>
        public int InternalKey
        {
            get { return this.m_query.InternalKey; }
        }

        /// <summary>
        /// Gets or sets the query.
        /// </summary>
        public string Query
        {
            get { return this.m_query.Query; }
            set { this.m_query.Query = value; }
        }

        /// <summary>
        /// Gets or sets the name of the query
        /// </summary>
        public string Name
        {
            // Name is this wrapper's name for the SDK QueryDescription property; no separate name
            // value exists.
            get { return this.m_query.QueryDescription; }
            set { this.m_query.QueryDescription = value; }
        }

        /// <summary>
        /// Gets or sets the category
        /// </summary>
        public int Category
        {
            // Stored as given, with no check here that the number matches an existing category.
            get { return this.m_query.QueryCategory; }
            set { this.m_query.QueryCategory = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.m_query != null)
                {
                    // Guarded by the null check and followed by clearing the field, so only the
                    // first Dispose releases the reference.
                    Marshal.ReleaseComObject(this.m_query);
                    this.m_query = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
