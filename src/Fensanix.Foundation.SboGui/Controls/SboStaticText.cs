using System;
using SAPbouiCOM;
using Fensanix.Foundation.SboGui.Attributes;
namespace Fensanix.Foundation.SboGui.Controls
{
    [SboControl(SboControlType.StaticText)]
    public class SboStaticText : SboControl
    {
        #region ctor
        /// <summary>
        /// Special ctor for ControlFactory.
        /// </summary>
        public SboStaticText()
            : base()
        {

        }

        /// <summary>
        /// Standard, user-defined ctor. The control 
        /// has to be added to a SboControlCollection.
        /// </summary>
        /// <param name="coll">Parent SboControlCollection object.</param>
        /// <param name="uid">New control's UID. Mustn't be empty!</param>
        public SboStaticText(SboControlCollection coll, string uid)
            : base(coll, uid)
        {

        }
        #endregion

        #region properties

        /// <summary>
        /// Returns the SAPbouiCOM.StaticText object.
        /// </summary>
        [CLSCompliant(false)]
        protected internal StaticText InternalSboStaticTextObject
        {
            get
            {
                // The typed StaticText object is fetched on first use only and cached, so every
                // later access returns that same object.
                if (m_internalObject == null)
                {
                    m_internalObject = GetSpecificSboItemObject<StaticText>();
                }
                return m_internalObject;
            }
        }

        /// <summary>
        /// Takes or puts the caption of the control.
        /// </summary>
        public String Caption
        {
            // Caption is never stored in this class; each read and each write goes straight to the
            // StaticText object.
            get
            {
                return InternalSboStaticTextObject.Caption;
            }
            set
            {
                InternalSboStaticTextObject.Caption = value;
            }
        }

        #endregion


        #region methods
        /// <summary>
        /// Generates item events of this SboStaticText instance. If the item event is 
        /// successfully handled, the method returns true.
        /// </summary>
        /// <param name="e">ItemEventArgs instance.</param>
        /// <param name="parent">Parent SboForm object.</param>
        /// <returns>True if the item event is handled.</returns>
        public override bool GenerateItemEvents(ItemEventArgs e, SboForm parent)
        {
            // nothing to do here
            return true;
        }

        /// <summary>
        /// Always returns the same shared attribute instance.
        /// </summary>
        public override SboControlAttribute GetSboControlAttribute()
        {
            return s_sboControlAttr;
        }
        #endregion

        SAPbouiCOM.StaticText m_internalObject;
        /// <summary>
        /// One static attribute serves every instance; its control type matches the one in the
        /// class attribute, so the two should change together.
        /// </summary>
        static SboControlAttribute s_sboControlAttr = new SboControlAttribute(SboControlType.StaticText);
    }
}
