using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Represents a generic collection of user permission forms.
    /// </summary>
    /// <typeparam name="T">User permission form type <see cref="SboUserPermissionForm"/></typeparam>
    public class SboUserPermissionFormCollection<T> : Collection<T> where T : SboUserPermissionForm
    {
        #region Members
        private IUserPermissionForms m_userPermissionForms;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs an instance of <see cref="SboUserPermissionFormCollection{T}"/> for the given user permission form
        /// </summary>
        /// <param name="userPermissionForms">The user permission forms for which to create the <see cref="SboUserPermissionFormCollection{T}"/></param>
        [CLSCompliant(false)]
        protected internal SboUserPermissionFormCollection(IUserPermissionForms userPermissionForms)
            : base()
        {
            // A null argument is rejected here, so through this constructor the field is never
            // null and the append-only check above always applies.
            Validate.IsNotNull(userPermissionForms, "IUserPermissionForms");

            m_userPermissionForms = userPermissionForms;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Inserts an element into the <see cref="Collection&lt;T&gt;"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert. The value can be null for reference types.</param>
        protected override void InsertItem(int index, T item)
        {
            // The rule applies only when a forms object is attached. Add uses index == Count, so
            // appending is always allowed and inserting in the middle is not.
            if (m_userPermissionForms != null && index < Count)
            {
                throw new Exception("Can only add user permission forms at the end of the collection");
            }

            base.InsertItem(index, item);
        }

        #endregion
    }
}
