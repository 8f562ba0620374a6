/*
 * Wraps an SAP Business One SDK query category. Code is read-only, while Name and Permissions read
 * and write straight through to the COM object. The type is bound to the OQCN table and
 * SboUserQueryCategoryProvider but carries no object-type attribute. Dispose releases the COM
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
    /// This class is a wrapper around SAPbobsCOM.IQueryCategories interface
    /// </summary>
    [SboTableDefinition("OQCN")]
    [SboBusinessObject(typeof(SboUserQueryCategoryProvider), false)]
    public class SboUserQueryCategory : SboBusinessObject
    {
        private SapBusinessObjects.IQueryCategories m_category;

        [CLSCompliant(false)]
        protected internal SboUserQueryCategory(SapBusinessObjects.IQueryCategories category)
        {
            this.m_category = category;
        }

        [CLSCompliant(false)]
        protected internal SapBusinessObjects.IQueryCategories SboObject
        {
            get { return this.m_category; }
        }

        public int Code
        {
            get { return this.m_category.Code; }
        }

        public string Name
        {
            get { return this.m_category.Name; }
            set { this.m_category.Name = value; }
        }

        /// <summary>
        /// Passed through as a raw string; this wrapper neither parses nor checks its contents.
        /// </summary>
        public string Permissions
        {
            get { return this.m_category.Permissions; }
            set { this.m_category.Permissions = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.m_category != null)
                {
                    // Clearing the field after release makes any later property access throw
                    // NullReferenceException.
                    Marshal.ReleaseComObject(this.m_category);
                    this.m_category = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
