/*
 * Cancellable event argument for a pressed link. It keeps the underlying item event object and
 * reads the before-action flag, row and column id from it on each access rather than copying them.
 */
using System;
using System.ComponentModel;
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls
{
    public class SboLinkPressedEventArgs : CancelEventArgs
    {
        private IItemEvent m_sboObject = null;

        public SboLinkPressedEventArgs(ItemEventArgs args)
        {
            this.m_sboObject = args.InternalSboItemEventObject;
        }

        public bool BeforeAction
        {
            get
            {
                return m_sboObject.BeforeAction;
            }
        }

        public int Row
        {
            get
            {
                return m_sboObject.Row;
            }
        }

        public string ColumnID
        {
            get
            {
                return m_sboObject.ColUID;
            }
        }

        /// <summary>
        /// Gives derived and same-assembly code the raw event for data these properties do not
        /// expose.
        /// </summary>
        [CLSCompliant(false)]
        protected internal IItemEvent InternalSboItemEventObject
        {
            get
            {
                return m_sboObject;
            }
        }
    }
}
