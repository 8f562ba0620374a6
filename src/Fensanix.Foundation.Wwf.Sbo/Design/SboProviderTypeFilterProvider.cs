/*
 * Design-time filter for the ProviderType picker. It accepts only types derived from SboProvider
 * and describes the filter in the dialog.
 */
namespace Fensanix.Foundation.Wwf.Sbo.Design
{
    using System;
    using System.Workflow.ComponentModel.Design;
    using Fensanix.Foundation.Data.Sbo.Providers;

    public class SboProviderTypeFilterProvider : ITypeFilterProvider
    {
        public SboProviderTypeFilterProvider() { }
        /// <summary>
        /// The service provider argument is ignored.
        /// </summary>
        public SboProviderTypeFilterProvider(IServiceProvider provider) {}
        public bool CanFilterType(Type type, bool throwOnError)
        {
            // IsSubclassOf is false for SboProvider itself, so the base class is rejected and only
            // derived provider types pass.
            bool ok = type.IsSubclassOf(typeof(SboProvider));
            if (throwOnError && !ok)
            {
                throw new ArgumentException("Type does not inherit from " + typeof(SboProvider).ToString());
            }
            return ok;
        }
        public string FilterDescription
        {
            get
            {
                return string.Format("Types that inherit from '{0}'", typeof(SboProvider));
            }
        }
    }
}
