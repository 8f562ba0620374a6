/*
 * Wraps a picture form item, fetching its specific UI API picture object on first access and
 * caching it for later calls.
 */
using System;
using SAPbouiCOM;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui;

namespace Fensanix.Foundation.SboGui.Controls
{    
    [SboControl(SboControlType.Picture)]
    public class SboPictureBox : SboControl
    {
        public SboPictureBox()
            : base()
        {
        }
        
        [CLSCompliant(false)]
        protected internal PictureBox InternalSboPictureObject
        {
            get
            {
                if (m_internalObject == null)
                {
                    m_internalObject = GetSpecificSboItemObject<PictureBox>();
                }

                return m_internalObject;
            }
        }
        private PictureBox m_internalObject = null;

        /// <summary>
        /// Returns true for every item event without looking at it, so this control never cancels
        /// an event on a picture.
        /// </summary>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            return true;
        }
    }
}
