/*
 * Wraps an SAP Business One SDK user record. UserCode, UserName and named user-defined fields pass
 * straight through to the COM object, and InternalKey is read-only; the attributes map InternalKey
 * as the primary key of the OUSR table and register SboUserProvider for the type. Disposal
 * releases the COM reference and clears it.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Providers;

    using SapBusinessObjects = SAPbobsCOM;

    /// <summary>
    /// This class is a wrapper around SAP Business One SDK SAPbobsCOM.IUsers interface
    /// </summary>
    [SboObjectType(SboObjectType.Users)]
    [SboTableDefinition("OUSR")]
    [SboBusinessObject(typeof(SboUserProvider), false)]
    public class SboUser : SboBusinessObject
    {
        private SapBusinessObjects.IUsers m_user;

        [CLSCompliant(false)]
        protected internal SboUser(SapBusinessObjects.IUsers user)
        {
            this.m_user = user;
        }

        [CLSCompliant(false)]
        protected internal SapBusinessObjects.IUsers SboObject
        {
            get { return this.m_user; }
        }

        public string UserCode
        {
            get { return this.m_user.UserCode; }
            set { this.m_user.UserCode = value; }
        }

        public string UserName
        {
            get { return this.m_user.UserName; }
            set { this.m_user.UserName = value; }
        }

        [SboColumnDefinition("INTERNAL_K", IsPrimaryKey = true)]
        public int InternalKey
        {
            // Read-only here; the column attribute above makes this, not UserCode, the table's
            // primary key.
            get { return this.m_user.InternalKey; }
        }

        public object this[string name]
        {
            get { return this.m_user.UserFields.Fields.Item(name).Value; }
            set { this.m_user.UserFields.Fields.Item(name).Value = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.m_user != null)
                {
                    // Guarded by the null check and followed by nulling the field, so repeated
                    // Dispose calls release the COM reference only once; base.Dispose still runs
                    // in the finally block.
                    Marshal.ReleaseComObject(this.m_user);
                    this.m_user = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
