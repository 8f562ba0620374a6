/*
 * Finds the open documents screen controller through the extension set on property ODOCTRL and
 * asks it for a document type's view name, ordering and caption key. The controller type is
 * resolved once under a lock and kept in a static field for the whole process. Each call then
 * creates a fresh controller bound to this connection. The three getters return null when no
 * controller is set, and otherwise pass the ODOCTRL parameter values, read again on every call, to
 * the controller.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The open documents screen's view, ordering and caption, from the controller set on property ODOCTRL.
    /// </summary>
    public partial class TordeniaGeneralProvider
    {
        /// <summary>
        /// Null means not yet resolved. The field is shared by all instances, so a changed ODOCTRL
        /// setting takes effect only after restart.
        /// </summary>
        private static Type s_openDocumentsScreenControllerType;

        public IOpenDocumentsScreenController GetOpenDocumentsScreenController()
        {
            // A missing extension is cached as typeof(DBNull), so "no controller" is remembered.
            if (s_openDocumentsScreenControllerType == null)
            {
                lock (s_log)
                {
                    // The second test stops two threads from both loading the type.
                    if (s_openDocumentsScreenControllerType == null)
                    {
                        // ExtensionCode is read without a null test, so the ODOCTRL property must
                        // exist.
                        var prop = new TordeniaPropertyProvider(this.Connection).GetBO("ODOCTRL");
                        using (var extension = new TordeniaExtensionProvider(this.Connection).GetBO(prop.ExtensionCode))
                        {
                            if (extension == null)
                            {
                                s_openDocumentsScreenControllerType = typeof(DBNull);
                                s_log.InfoFormat("Open documents screen - No controller is set.");
                                return null;
                            }
                            // When the name does not resolve, the field stays null before the
                            // throw, so the next call tries the lookup again.
                            s_openDocumentsScreenControllerType = Type.GetType(extension.Type);
                            if (s_openDocumentsScreenControllerType == null)
                            {
                                throw new FensanixException("Open documents screen - The controller of type '" + extension.Type + "' can NOT be found.");
                            }
                        }
                    }
                }
            }
            if (s_openDocumentsScreenControllerType == typeof(DBNull))
            {
                return null;
            }
            // The type needs a public parameterless constructor and must implement
            // IOpenDocumentsScreenController, or this line throws.
            var controller = (IOpenDocumentsScreenController)Activator.CreateInstance(s_openDocumentsScreenControllerType);
            controller.Connection = this.Connection;
            return controller;
        }

        public TordeniaDictionary<String, TordeniaParameterValue> GetParametersOpenDocumentsScreenController()
        {
            return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("ODOCTRL", true, true, true, true);
        }

        public string GetOpenDocumentScreenViewName(OpenDocumentsScreenDocumentType documentType)
        {
            var controller = GetOpenDocumentsScreenController();
            return controller == null ? null : controller.GetViewName(GetParametersOpenDocumentsScreenController(), documentType);
        }

        public string GetOpenDocumentScreenOrderBy(OpenDocumentsScreenDocumentType documentType)
        {
            var controller = GetOpenDocumentsScreenController();
            return controller == null ? null : controller.GetOrderBy(GetParametersOpenDocumentsScreenController(), documentType);
        }

        public string GetOpenDocumentScreenLocalizationKey(OpenDocumentsScreenDocumentType documentType)
        {
            var controller = GetOpenDocumentsScreenController();
            return controller == null ? null : controller.GetLocalizationKey(GetParametersOpenDocumentsScreenController(), documentType);
        }
    }
}
