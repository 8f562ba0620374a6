/*
 * Registers logic-only handling for the system form with type "149" and creates its logger; the
 * nested constants name the row matrix and its item code and quantity columns by their UIDs.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "149")]
    public class TordeniaSalesQuoteForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaSalesQuoteForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        { }

        /// <summary>
        /// These UIDs must match the system form's own item and column UIDs.
        /// </summary>
        private static class Defs
        {
            public const string ORDER_LINES_MATRIX_ID = "38";
            public const string ORDER_LINES_ITEMCODE_COLUMN_ID = "1";
            public const string ORDER_LINES_QTY_COLUMN_ID = "11";
        }
    }
}
