using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;

namespace Fensanix.Foundation.SboGui.Utilities
{
    /// <summary>
    /// Helper class for reading Fensanix attributes.
    /// </summary>
    public static class SboAttributeHelper
    {
        #region private methods

        /// <summary>
        /// Gets the SboFormAttribute of the given form object.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <returns></returns>
        public static SboFormAttribute GetSboFormAttribute(Type form)
        {
            return Attribute.GetCustomAttribute(form, typeof(SboFormAttribute)) as SboFormAttribute;
        }

        /// <summary>
        /// Gets the SboControlAttribute of the given control type.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        public static SboControlAttribute GetSboControlAttribute(Type control)
        {
            return Attribute.GetCustomAttribute(control, typeof(SboControlAttribute)) as SboControlAttribute;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Gets the type of the form load.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <returns></returns>
        public static SboFormLoadType GetFormLoadType(Type form)
        {
            SboFormAttribute attribute = GetSboFormAttribute(form);
            return attribute == null ? SboFormLoadType.None : attribute.LoadType;
        }

        /// <summary>
        /// Gets the form type.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <returns></returns>
        public static String GetFormType(Type form)
        {
            SboFormAttribute attribute = GetSboFormAttribute(form);
            return attribute == null ? null : attribute.FormType;
        }

        /// <summary>
        /// Gets the subscribed menu UID.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <returns>The subscribed menu UID.</returns>
        public static Collection<string> GetSubscribedMenuUID(Type form)
        {
            SboFormAttribute attribute = GetSboFormAttribute(form);
            var collection = new Collection<string>();
            if (attribute == null)
            {
                return collection;
            }

            //Base menu.
            collection.Add(attribute.SubscribedMenuUID);

            //Menu clones.
            if (!string.IsNullOrEmpty(attribute.ExtraSubscribedMenuUID))
            {
                string[] clonedMenuIds = attribute.ExtraSubscribedMenuUID.Split(new char[] { '|' });
                foreach (string clonedMenuId in clonedMenuIds)
                {
                    if (!collection.Contains(clonedMenuId))
                    {
                        collection.Add(clonedMenuId);
                    }
                }
            }

            return collection;
        }

        /// <summary>
        /// Gets the Menu UID associated with the UID of a form that was created intercom.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <returns></returns>
        public static string GetInternalFormCreationMenuUID(Type form)
        {
            SboFormAttribute attribute = GetSboFormAttribute(form);
            return attribute == null ? null : attribute.InternalFormCreationMenuUID;
        }

        /// <summary>
        /// Gets the type of the control.
        /// </summary>
        /// <param name="control">The SboControl.</param>
        /// <returns></returns>
        public static SboControlType? GetControlType(Type control)
        {
            var attribute = GetSboControlAttribute(control);
            return attribute == null ? null : attribute.ControlType;
        }
        #endregion

        #region extensions

        #region SboFormAttribute

        /// <summary>
        /// Gets the type of the form load.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <returns></returns>
        public static SboFormLoadType GetFormLoadType(SboForm form)
        {
            Validate.IsNotNull(form, "SboForm");
            return SboAttributeHelper.GetFormLoadType(form.GetType());
        }

        /// <summary>
        /// Gets the form type.
        /// </summary>
        /// <exception cref="FensanixException"></exception>
        public static String GetFormType(SboForm form)
        {
            Validate.IsNotNull(form, "SboForm");
            return SboAttributeHelper.GetFormType(form.GetType());
        }

        /// <summary>
        /// Gets the subscribed menu UID.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <exception cref="FensanixException"></exception>
        /// <returns>The subscribed menu uid.</returns>
        public static Collection<string> SubscribedMenuUID(SboForm form)
        {
            Validate.IsNotNull(form, "SboForm");
            return SboAttributeHelper.GetSubscribedMenuUID(form.GetType());
        }

        /// <summary>
        /// Gets the Menu UID associated with the UID of a form that was created intercom.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <exception cref="FensanixException"></exception>
        /// <returns></returns>
        public static string GetInternalFormCreationMenuUID(SboForm form)
        {
            Validate.IsNotNull(form, "SboForm");
            return SboAttributeHelper.GetInternalFormCreationMenuUID(form.GetType());
        }
        #endregion

        #region SboControlAttribute

        /// <summary>
        /// Gets the type of the control.
        /// </summary>
        /// <param name="control">The SboControl.</param>
        /// <returns></returns>
        public static SboControlType? GetControlType(SboControl control)
        {
            Validate.IsNotNull(control, "SboControl");
            return SboAttributeHelper.GetControlType(control.GetType());
        }

        /// <summary>
        /// Gets the type of the control.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        public static SboControlType? GetControlType(SboMatrixColumn column)
        {
            Validate.IsNotNull(column, "SboMatrixColumn");
            return SboAttributeHelper.GetControlType(column.GetType());
        }
        #endregion

        #endregion
    }
}
