/*
 * Serializable carrier for one purchase delivery line: open quantity, full open quantity, line
 * number, LUID, unit of measure and quantity per unit. Only QuantityPerUom has logic.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class OpenQuantityByPurchaseDeliveryLineNum
    {
        private double m_openQuantity;
        private double m_fullOpenQuantity;
        private double m_quantityPerUom;
        private int m_lineNum;
        private int? m_luid;
        
        public double OpenQuantity
        {
            get { return m_openQuantity; }
            set { m_openQuantity = value; }
        }

        public double FullOpenQuantity
        {
            get { return m_fullOpenQuantity; }
            set { m_fullOpenQuantity = value; }
        }

        public int LineNum
        {
            get { return m_lineNum; }
            set { m_lineNum = value; }
        }

        public int? LUID
        {
            get { return m_luid; }
            set { m_luid = value; }
        }

        public double QuantityPerUom
        {
            get
            {
                // A zero factor is reported as 1, so an unset value (0) reads as 1 while 12 reads
                // as 12; any non-zero value, negative included, is returned as stored.
                if (m_quantityPerUom != 0)
                {
                    return m_quantityPerUom;
                }
                else
                {
                    return 1;
                }
            }
            set { m_quantityPerUom = value; }
        }

        public string Uom
        {
            get; set;
        }

        public OpenQuantityByPurchaseDeliveryLineNum()
        {
        }

        /// <summary>
        /// Sets only the line number and open quantity; FullOpenQuantity stays 0, LUID and Uom stay
        /// null, and QuantityPerUom reads as 1.
        /// </summary>
        public OpenQuantityByPurchaseDeliveryLineNum(int lineNum, double openQuantity)
        {
            m_openQuantity = openQuantity;
            m_lineNum = lineNum;
        }
    }
}
