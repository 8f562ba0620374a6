/*
 * Exposes an SAPbobsCOM IAlternateCatNum record from the SAP Business One SDK as a managed object.
 * Its properties read and write straight through to the wrapped COM object and keep no local copy
 * of any value. The type attributes tie it to the alternate-items object type and the OSCN table,
 * and they mark ItemCode as that table's primary key. Dispose releases the COM reference once and
 * then defers to the base class.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    using System;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    using SapBusinessObjects = SAPbobsCOM;

    /// <summary>
    /// This class is a wrapper around SAP Business One SDK SAPbobsCOM.IAlternateCatNum interface
    /// </summary>
    [SboObjectType(SboObjectType.AlternateItems)]
    [SboTableDefinition("OSCN")]
    public class SboAlternateCatNum : SboBusinessObject
    {
        /// <summary>
        /// Set only by the constructor and cleared by Dispose; every property and the indexer
        /// dereference it, so any access after disposal throws NullReferenceException.
        /// </summary>
        private SapBusinessObjects.IAlternateCatNum m_altCatNum;

        [CLSCompliant(false)]
        protected internal SboAlternateCatNum(SapBusinessObjects.IAlternateCatNum altCatNum)
        {
            this.m_altCatNum = altCatNum;
        }

        [CLSCompliant(false)]
        protected internal SapBusinessObjects.IAlternateCatNum SboObject
        {
            get { return this.m_altCatNum; }
        }

        [SboColumnDefinition("ItemCode", IsPrimaryKey = true)]
        public string ItemCode
        {
            get
            {
                return this.SboObject.ItemCode;
            }
            set
            {
                this.SboObject.ItemCode = value;
            }
        }

        public string CardCode
        {
            get
            {
                return this.SboObject.CardCode;
            }
            set
            {
                this.SboObject.CardCode = value;
            }
        }

        public string Substitute
        {
            get
            {
                return this.SboObject.Substitute;
            }
            set
            {
                this.SboObject.Substitute = value;
            }
        }

        public object this[string name]
        {
            get { return this.m_altCatNum.UserFields.Fields.Item(name).Value; }
            set { this.m_altCatNum.UserFields.Fields.Item(name).Value = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.m_altCatNum != null)
                {
                    // The try/finally makes base.Dispose run even if the release throws, and
                    // nulling the field makes a second Dispose call skip the release.
                    Marshal.ReleaseComObject(this.m_altCatNum);
                    this.m_altCatNum = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
