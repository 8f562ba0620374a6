/*
 * Enumerates a form's controls by walking the UI API item list of the form and asking the owning
 * control collection for the wrapper that matches each item's unique id. MoveNext and Reset pass
 * straight through to the item enumerator taken in the constructor, so controls come back in the
 * form's item order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls
{
    internal class SboControlCollectionEnumerator : IEnumerator<SboControl>
    {
        private SAPbouiCOM.Form m_form = null;
        private IEnumerator m_enumerator = null;
        private SboControlCollection m_controlColl = null;

        public SboControlCollectionEnumerator(SAPbouiCOM.Form form, SboControlCollection controlCollection)
        {
            m_form = form;
            m_controlColl = controlCollection;
            m_enumerator = m_form.Items.GetEnumerator();
        }

        #region IEnumerator<SboControl> Members

        public SboControl Current
        {
            get
            {
                SAPbouiCOM.Item item = (SAPbouiCOM.Item)m_enumerator.Current;
                // Current is not stored: every read casts the current item again and makes a new
                // Get call on the collection.
                return m_controlColl.Get<SboControl>(item.UniqueID);
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IEnumerator Members

        object IEnumerator.Current
        {
            get { return this.Current; }
        }

        public bool MoveNext()
        {
            return m_enumerator.MoveNext();
        }

        public void Reset()
        {
            m_enumerator.Reset();
        }

        #endregion
    }
}
