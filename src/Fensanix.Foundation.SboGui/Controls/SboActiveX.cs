/*
 * Wraps an ActiveX form item as an SboControl. Its class id and hosted object are read through the
 * specific UI API ActiveX object, which is fetched from the item on first use and then cached.
 */
using System;
using SAPbouiCOM;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Controls
{
    [SboControl(SboControlType.ActiveX)]
    public class SboActiveX : SboControl
    {
        public SboActiveX()
            : base()
        {
        }

        [CLSCompliant(false)]
        protected internal ActiveX InternalSboActiveXObject
        {
            get
            {
                if (m_internalObject == null)
                {
                    m_internalObject = GetSpecificSboItemObject<ActiveX>();
                }

                return m_internalObject;
            }
        }

        /// <summary>
        /// Filled on the first access to InternalSboActiveXObject; every later ClassID or Object
        /// call reuses this reference instead of fetching it again.
        /// </summary>
        private ActiveX m_internalObject = null;

        public string ClassID
        {
            get { return InternalSboActiveXObject.ClassID; }
            set { InternalSboActiveXObject.ClassID = value; }
        }

        /// <summary>
        /// Read-only here; the hosted object comes straight from the underlying item on each read.
        /// </summary>
        public object Object
        {
            get { return InternalSboActiveXObject.Object; }
        }


        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
