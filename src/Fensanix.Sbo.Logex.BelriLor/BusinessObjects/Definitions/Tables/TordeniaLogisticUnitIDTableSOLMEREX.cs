using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Adds dimension, weight and carrier columns to the logistic unit definition. These are
    /// declared by name only, with no type or size.
    /// </summary>
    public class TordeniaLogisticUnitIDTableSOLMEREX : TordeniaLogisticUnitIDTable
    {
           #region Columns

        public new class Columns : TordeniaLogisticUnitIDTable.Columns
        {
            #region Height

            /// <summary>
            /// These names start with SOLMEREX_ rather than U_, so they are not user-field names. Always
            /// refer to them through NAME.
            /// </summary>
            public static class SOLMEREX_Height
            {
                public const string NAME = "SOLMEREX_Height";
                public const string DESCR = "Height";
            }

            #endregion

            #region Length

            public static class SOLMEREX_Length
            {
                public const string NAME = "SOLMEREX_Length";
                public const string DESCR = "Length";
            }

            #endregion

            #region Weight

            public static class SOLMEREX_Weight
            {
                public const string NAME = "SOLMEREX_Weight";
                public const string DESCR = "Weight";
            }

            #endregion

            #region Width

            public static class SOLMEREX_Width
            {
                public const string NAME = "SOLMEREX_Width";
                public const string DESCR = "Width";
            }

            #endregion

             #region Transporter

            /// <summary>
            /// The class is named Transporter but the column is SOLMEREX_Transporter, so use NAME and
            /// not the class name.
            /// </summary>
            public static class Transporter
            {
                public const string NAME = "SOLMEREX_Transporter";
                public const string DESCR = "Transporter";
            }

            #endregion
        }

        #endregion
    }
}
