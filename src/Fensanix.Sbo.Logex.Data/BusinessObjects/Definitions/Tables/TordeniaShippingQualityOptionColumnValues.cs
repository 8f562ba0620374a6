/*
 * Lists three values for a shipping quality option, each nested class pairing the stored VALUE
 * text with its display DESCR.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaShippingQualityOptionColumnValues
    {
        public class Released
        {
            public const String VALUE = "RELEASED";
            public const String DESCR = "Released";
        }

        public class CanUseSUQ
        {
            public const String VALUE = "CAN_USE_SUQ";
            public const String DESCR = "Released or SUQ";
        }

        public class MustUseSUQ
        {
            public const String VALUE = "MUST_USE_SUQ";
            public const String DESCR = "Shipping under quarantine";
        }
    }
}
