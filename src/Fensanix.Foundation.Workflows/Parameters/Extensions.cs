/*
 * Null-tolerant readers for the two binder kinds. A missing binder gives default(T) for value
 * types or null for reference types, and HasValue is true only when the binder exists and its
 * current value is not null. Every overload calls Get, so a member-bound binder reads the owner's
 * live value by reflection each time.
 */
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Workflows.Parameters
{
    public static class Extensions
    {
        #region Not null-able
        public static T GetValueOrDefault<T>(this ReadOnlyBinder<T> binder) where T : struct
        {
            return binder != null ? binder.Get() : default(T);
        }

        public static T GetValueOrDefault<T>(this ReadWriteBinder<T> binder) where T : struct
        {
            return binder != null ? binder.Get() : default(T);
        }
        #endregion

        #region Class types
        public static T GetValueOrNull<T>(this ReadOnlyBinder<T> binder) where T : class
        {
            return binder != null ? binder.Get() : null;
        }

        public static T GetValueOrNull<T>(this ReadWriteBinder<T> binder) where T : class
        {
            return binder != null ? binder.Get() : null;
        }

        public static bool HasValue<T>(this ReadOnlyBinder<T> binder) where T : class
        {
            return (binder != null) && (binder.Get() != null);
        }

        public static bool HasValue<T>(this ReadWriteBinder<T> binder) where T : class
        {
            return (binder != null) && (binder.Get() != null);
        }
        #endregion
    }
}
