/*
 * Adds discount and surcharge values to the base document line, each kept in a private field and
 * mapped by an attribute to a database column that may not be null. Any caller can read both
 * values, but only derived types or code in the same assembly can set them.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects
{
    /// <summary>
    /// Parent abstract class for all companies SELNERIO documents.
    /// </summary>
    public abstract class TordeniaDocumentLineSELNERIO : TordeniaDocumentLine
    {
        private double m_discount;
        [Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinition("U_TORDENIA_SELNERIO_DISC", CanBeNull = false)]
        public double Discount
        {
            get { return m_discount; }
            protected internal set { m_discount = value; }
        }

        private double m_surcharge;
        [Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinition("U_TORDENIA_SELNERIO_SURC", CanBeNull = false)]
        public double Surcharge
        {
            get { return m_surcharge; }
            protected internal set { m_surcharge = value; }
        }
    }
}
