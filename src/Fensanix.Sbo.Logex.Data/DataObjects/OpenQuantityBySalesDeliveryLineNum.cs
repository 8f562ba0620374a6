/*
 * Serializable carrier for one sales delivery line: open quantity, full open quantity, line number
 * and quantity per unit. The quantity per unit reads as 1 when it is stored as 0.
 */
using System;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class OpenQuantityBySalesDeliveryLineNum
    {
        private double m_openQuantity;
        private int m_lineNum;
        private double m_fullOpenQuantity;
        private double m_quantityPerUom;

        public double FullOpenQuantity
        {
            get { return m_fullOpenQuantity; }
            set { m_fullOpenQuantity = value; }
        }

        public double QuantityPerUom
        {
            get
            {
                // Example: a freshly built instance returns 1 here, and after setting 6 it returns
                // 6; any non-zero value, negative included, is returned as stored.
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

        public double OpenQuantity
        {
            get { return m_openQuantity; }
            set { m_openQuantity = value; }
        }

        public int LineNum
        {
            get { return m_lineNum; }
            set { m_lineNum = value; }
        }

        public OpenQuantityBySalesDeliveryLineNum()
        {
        }

        /// <summary>
        /// Leaves FullOpenQuantity at 0 and the stored QuantityPerUom at 0, which the getter
        /// reports as 1.
        /// </summary>
        public OpenQuantityBySalesDeliveryLineNum(int lineNum, double openQuantity)
        {
            m_openQuantity = openQuantity;
            m_lineNum = lineNum;
        }
    }
}
