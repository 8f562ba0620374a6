/*
 * Wraps one resource COM object, object type "290" on table ORSC, served by SboResourceProvider.
 * Code and Name are read-only and mapped to the columns ResCode, which is the primary key, and
 * ResName. The string indexer reads and writes user-defined fields by name. Dispose releases the
 * COM object.
 */
using System;

using SAPbobsCOM;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboObjectType("290")]
    [SboTableDefinition("ORSC")]
    [SboBusinessObject(typeof(SboResourceProvider), false)]
    public class SboResource : SboBusinessObject
    {
        private Resource m_resource;

        [CLSCompliant(false)]
        protected internal SboResource(Resource res)
        {
            m_resource = res;
        }

        [CLSCompliant(false)]
        public Resource SboObject
        {
            get
            {
                return m_resource;
            }
        }

        [SboColumnDefinition("ResCode", IsPrimaryKey = true)]
        public string Code
        {
            get
            {
                return SboObject.Code;
            }
        }

        [SboColumnDefinition("ResName")]
        public string Name
        {
            get
            {
                return SboObject.Name;
            }
        }

        /// <summary>
        /// The name goes straight to UserFields.Item, and values pass as object in both directions
        /// with no conversion, so the caller must supply a type the field accepts.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return m_resource.UserFields.Item(name).Value;
            }
            set
            {
                m_resource.UserFields.Item(name).Value = value;
            }
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_resource != null)
                {
                    // Nulling the field after the release makes a second Dispose skip it.
                    Marshal.ReleaseComObject(m_resource);
                    m_resource = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
