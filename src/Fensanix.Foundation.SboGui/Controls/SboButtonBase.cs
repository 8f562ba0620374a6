/*
 * Common base for the button controls; it declares the ItemPressed, Click and ChooseFromList
 * events and raises each through a protected virtual On method, which passes this control as
 * sender and does nothing when no handler is attached.
 */
using System;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Controls
{
    /// <summary>
    /// Shared base of the button controls: raises the pressed, click and choose from list events.
    /// </summary>
    public abstract class SboButtonBase : SboControl
    {
        public SboButtonBase() : base() { }

        /// <summary>
        /// The base constructor adds the control to coll under uid.
        /// </summary>
        public SboButtonBase(SboControlCollection coll, string uid) : base(coll, uid) { }

        public event EventHandler<SboButtonEventArgs> ItemPressed;

        public event EventHandler<SboButtonEventArgs> Click;

        public event EventHandler<SboChooseFromListEventArgs> ChooseFromList;

        protected virtual void OnItemPressed(SboButtonEventArgs e)
        {
            // The null-conditional call reads the delegate once.
            ItemPressed?.Invoke(this, e);
        }

        protected virtual void OnClick(SboButtonEventArgs e)
        {
            Click?.Invoke(this, e);
        }

        protected virtual void OnChooseFromList(SboChooseFromListEventArgs e)
        {
            ChooseFromList?.Invoke(this, e);
        }
    }
}
