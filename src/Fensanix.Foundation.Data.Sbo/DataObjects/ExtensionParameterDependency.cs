/*
 * Holds three strings set together by the constructor: a trigger value, and the code and value of
 * another extension parameter tied to it. The fields stay public and writable afterwards.
 */
namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    public class ExtensionParameterDependency
    {
        public string TriggerValue;
        public string RequiredExtensionParameterCode;
        public string RequiredExtensionParameterValue;

        public ExtensionParameterDependency(string triggerValue, string requiredExtensionParameterCode, string requiredExtensionParameterValue)
        {
            TriggerValue = triggerValue;
            RequiredExtensionParameterCode = requiredExtensionParameterCode;
            RequiredExtensionParameterValue = requiredExtensionParameterValue;
        }
    }
}
