/*
 * Wraps one conversion definition of a unit-of-measure group. Unlike the cursor-based line
 * wrappers, it holds the definition object itself, either fetched by index through
 * SetObjectAndLineNum or created by CreateNewUomGroupLine. The properties therefore read and write
 * it directly with no repositioning. Until one of those methods runs, the field is null and every
 * property throws NullReferenceException.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboTableDefinition("UGP1")]
    public class SboUomGroupLine : SboBusinessObject
    {
        private IUoMGroupDefinition m_line;

        public SboUomGroupLine()
        {
        }

        public double AlternateQuantity
        {
            get
            {
                return m_line.AlternateQuantity;
            }
            set
            {
                m_line.AlternateQuantity = value;
            }
        }

        public int AlternateUom
        {
            get
            {
                return m_line.AlternateUoM;
            }
            set
            {
                m_line.AlternateUoM = value;
            }
        }

        public double BaseQuantity
        {
            get
            {
                return m_line.BaseQuantity;
            }
            set
            {
                m_line.BaseQuantity = value;
            }
        }

        [CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(IUoMGroupDefinitionCollection lines, int lineNum, bool isNewLine)
        {
            // Takes the definition at the given index from the collection and keeps it as this
            // line.
            m_line = lines.Item(lineNum);
        }

        [CLSCompliant(false)]
        protected internal void CreateNewUomGroupLine(IUoMGroupDefinitionCollection lines)
        {
            Fensanix.Foundation.Validate.IsNotNull(lines, "SboUomGroupLines");
            // Add returns the new definition, which this wrapper then holds.
            m_line = lines.Add();
        }

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            // Releases nothing; the definition object is left as it is.
            try
            {
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        // returns the IUoMGroupDefinition Sbo Object
        [CLSCompliant(false)]
        public IUoMGroupDefinition SboObject
        {
            get { return m_line; }
        }
    }
}
