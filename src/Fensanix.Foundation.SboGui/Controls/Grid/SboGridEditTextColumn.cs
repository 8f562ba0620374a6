/*
 * Grid edit text column that passes its choose-from-list and linked object settings straight
 * through to the SAP edit text column, with nothing cached.
 */
namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    using System;

    using Fensanix.Foundation.SboGui.Attributes;

    public class SboGridEditTextColumn : SboGridColumn
    {
        public SboGridEditTextColumn()
        {
        }

        [CLSCompliant(false)]
        protected SAPbouiCOM.EditTextColumn InternalSboEditTextColumnObject
        {
            get
            {
                // Cast on each access; the column collection creates this class only for
                // gct_EditText columns, and the cast fails for any other SAP column.
                return (SAPbouiCOM.EditTextColumn)InternalSboColumnObject;
            }
        }

        public string ChooseFromListUID
        {
            get { return InternalSboEditTextColumnObject.ChooseFromListUID; }
            set { InternalSboEditTextColumnObject.ChooseFromListUID = value; }
        }

        public string ChooseFromListAlias
        {
            get { return InternalSboEditTextColumnObject.ChooseFromListAlias; }
            set { InternalSboEditTextColumnObject.ChooseFromListAlias = value; }
        }

        public string LinkedObjectType
        {
            get { return InternalSboEditTextColumnObject.LinkedObjectType; }
            set { InternalSboEditTextColumnObject.LinkedObjectType = value; }
        }
    }
}
