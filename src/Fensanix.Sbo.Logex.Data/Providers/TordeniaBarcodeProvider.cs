/*
 * Picks the barcode controller implementation named in the database and builds an instance of it
 * for the provider's connection. The controller type name is found through the BCCTRL property,
 * which points to an extension record whose Type holds the name. That name is cached in a static
 * field shared by every instance, so the first successful lookup serves all later calls. Building
 * a controller also loads the BCCTRL parameter values and hands them to the new instance with the
 * connection.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaBarcodeProvider : SboProvider
    {


        #region STATIC FIELD

        private static readonly ILog s_log = LogProvider.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled once by GetBarCodeControllerTypeName and never cleared, so a later change to the
        /// extension record is not seen while the process runs.
        /// </summary>
        private static string s_barcodeControllerTypeName;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public TordeniaBarcodeProvider()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="conn">Conn<see cref="TordeniaDbConnection"/></param>
        public TordeniaBarcodeProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        #endregion

        #region METHODS

        public IBarcodeController GetBarcodeController()
        {
            TordeniaDictionary<string, TordeniaParameterValue> parameters;
            return GetBarcodeController(out parameters);
        }

        public bool IsGS1BarCodeController()
        {
            // This is an exact type match, so a subclass of GS1BarcodeController gives false.
            return Type.GetType(GetBarCodeControllerTypeName()) == typeof(GS1BarcodeController);
        }

        private string GetBarCodeControllerTypeName()
        {
            // The first check skips the lock once the name is cached; the second check inside the
            // lock stops two callers from both querying.
            if (s_barcodeControllerTypeName == null)
            {
                lock (this)
                {
                    if (s_barcodeControllerTypeName == null)
                    {
                        TordeniaProperty prop = new TordeniaPropertyProvider(Connection).GetBO("BCCTRL");
                        using (TordeniaExtension extension = new TordeniaExtensionProvider(Connection).GetBO(prop.ExtensionCode))
                        {
                            // When no extension is found the cache stays null, so the next call
                            // queries again.
                            if (extension != null)
                            {
                                s_barcodeControllerTypeName = extension.Type;
                            }

                        }
                    }
                }
            }

            return s_barcodeControllerTypeName;
        }


        public IBarcodeController GetBarcodeController(out TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            // Parameters are loaded first, so the out value is set even when null is returned.
            parameters = GetParametersBarcodeController();

            // find the correct barcode type...
            GetBarCodeControllerTypeName();
            // The name must be one Type.GetType can resolve, which for a type in another assembly
            // means an assembly-qualified name.
            Type t = Type.GetType(s_barcodeControllerTypeName);

            if (t == null)
            {
                s_log.ErrorFormat("BarcodeController - The BarcodeController of type '{0}' can NOT be found.", s_barcodeControllerTypeName);
            }
            else
            {
                IBarcodeController uc = Activator.CreateInstance(t) as IBarcodeController;
                // Activator.CreateInstance uses the parameterless constructor, so connection and
                // parameters can only be supplied afterwards.
                uc.Connection = Connection;
                uc.Parameters = parameters;
                return uc;
            }
            return null;
        }



        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersBarcodeController()
        {
            return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("BCCTRL", true, true, true, true);
        }

        #endregion
    }
}
