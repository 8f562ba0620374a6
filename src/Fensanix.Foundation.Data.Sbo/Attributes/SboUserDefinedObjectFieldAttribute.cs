/*
 * Attribute for properties that holds two read-only flags for form visibility. The constructors
 * chain from no argument to one to two. One argument sets the default-form flag and leaves the
 * find form off, and two arguments set both flags.
 */
namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class SboUserDefinedObjectFieldAttribute : System.Attribute
    {
        private bool m_showInDefaultForm;
        private bool m_showInFindForm;

        public SboUserDefinedObjectFieldAttribute(bool showInDefaultForm, bool showInFindForm)
        {
            m_showInDefaultForm = showInDefaultForm;
            m_showInFindForm = showInFindForm;
        }

        /// <summary>
        /// Passing false here gives a field that is shown in neither the default form nor the find
        /// form.
        /// </summary>
        public SboUserDefinedObjectFieldAttribute(bool showInDefaultForm)
            : this(showInDefaultForm, false)
        {
        }

        /// <summary>
        /// The bare form marks a field of the default form, not of the find form.
        /// </summary>
        public SboUserDefinedObjectFieldAttribute()
            : this(true)
        {
        }

        public bool ShowInDefaultForm
        {
            get
            {
                return m_showInDefaultForm;
            }
        }

        public bool ShowInFindForm
        {
            get
            {
                return m_showInFindForm;
            }
        }
    }
}
