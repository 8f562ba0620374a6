/*
 * Applies the base localizer to an SboForm and, unless told not to, to each control in the form's
 * KnownControls list; the one-argument overload is recursive. Both entry points check their
 * argument with Validate.IsNotNull before localizing anything.
 */
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Controls;

namespace Fensanix.Foundation.SboGui.Globalization
{
   public class SboLocalizer : Localizer
   {
      public SboLocalizer(IResourceStore resourceStore)
         : base(resourceStore)
      {
      }

      public void LocalizeSboForm(SboForm form)
      {
         this.LocalizeSboForm(form, true);
      }

      public void LocalizeSboForm(SboForm form, bool recursive)
      {
         Validate.IsNotNull(form, "SboForm");

         LocalizeObject(form);

         if (recursive)
         {
            foreach (SboControl control in form.Controls.KnownControls)
            {
               this.LocalizeSboControl(control);
            }
         }
      }

      public void LocalizeSboControl(SboControl sboControl)
      {
         Validate.IsNotNull(sboControl, "SboControl");

         LocalizeObject(sboControl);
      }
   }
}
