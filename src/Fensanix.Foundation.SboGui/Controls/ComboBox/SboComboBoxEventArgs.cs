/*
 * Wraps a combo box item event as cancellable arguments. BeforeAction is copied from the given
 * ItemEventArgs once, at construction, and Cancel comes from CancelEventArgs and starts false.
 */
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using SAPbouiCOM;
using System;
using System.ComponentModel;
using System.Security.Permissions;

namespace Fensanix.Foundation.SboGui.Controls.ComboBox
{
    public class SboComboBoxEventArgs : CancelEventArgs
    {
        private bool m_beforeAction;

        [CLSCompliant(false)]
        public SboComboBoxEventArgs(ItemEventArgs args)
        {
            m_beforeAction = args.BeforeAction;
        }

        public bool BeforeAction
        {
            get
            {
                return m_beforeAction;
            }
        }
    }
}
