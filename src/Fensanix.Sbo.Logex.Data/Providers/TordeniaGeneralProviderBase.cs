using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// General look-ups and settings shared by the product and the customer extensions: pick list
    /// type info, the variable GTIN configuration, the archiving parameters, and the resolver used
    /// while scripts are compiled.
    /// </summary>
    public class TordeniaGeneralProviderBase : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public TordeniaGeneralProviderBase()
        {
        }

        public TordeniaGeneralProviderBase(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Resolves an assembly a script or the compiler asks for from the folder of this
        /// assembly; null (the normal not-found path) when no such file is there.
        /// </summary>
        public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var missingAssemblyName = new AssemblyName(args.Name);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (string.Compare(assembly.GetName().Name, missingAssemblyName.Name, true) == 0)
                {
                    return assembly;
                }
            }

            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string path = Path.Combine(folder, missingAssemblyName.Name + ".dll");
            if (File.Exists(path))
            {
                s_log.DebugFormat("Resolving assembly '{0}' from '{1}'", args.Name, path);
                return Assembly.LoadFrom(path);
            }
            return null;
        }

        /// <summary>
        /// The pick list types a pick list of the given type is split into (full pallets, item
        /// picks); null when the type is not found.
        /// </summary>
        public PickListTypeInfo GetPickListTypeInfo(string pickListType)
        {
            string query = SboCommands.GetPickListTypeInfo(pickListType, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                if (rs.RecordCount == 0)
                {
                    return null;
                }
                return new PickListTypeInfo
                {
                    SplitPickListFullPalletPickListType = Convert.ToString(rs["U_TORDENIA_FullPalletPLTY"]),
                    SplitPickListItemPickPickListType = Convert.ToString(rs["U_TORDENIA_ItemPickPLTY"])
                };
            }
        }

        /// <summary>
        /// Loads the active variable GTIN configurations into GS1Helper, keyed by prefix, for the
        /// GS1 barcode parser.
        /// </summary>
        public void SetVariableGTINConfiguration()
        {
            var configurations = new TordeniaDictionary<string, VariableGTINConfiguration>();
            string query = SboCommands.GetVariableGTINConfiguration(Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                while (!rs.EoF)
                {
                    var configuration = new VariableGTINConfiguration
                    {
                        Prefix = Convert.ToString(rs["U_Prefix"]),
                        StartIndexVariablePart = Convert.ToInt32(rs["U_StartIndex"], CultureInfo.InvariantCulture),
                        LengthVariablePart = Convert.ToInt32(rs["U_Length"], CultureInfo.InvariantCulture),
                        NumberOfDecimals = Convert.ToInt32(rs["U_Decimals"], CultureInfo.InvariantCulture),
                        ValuePurpose = Convert.ToString(rs["U_ValuePurpose"])
                    };
                    configurations[configuration.Prefix] = configuration;
                    rs.MoveNext();
                }
            }
            GS1Helper.ListOfVariableGTINConfigurations = configurations;
        }

        /// <summary>
        /// The parameter values of the archiving controller (ARCHCTRL).
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersForArchiving()
        {
            var parValueProvider = new TordeniaParameterValueProvider(Connection);
            return parValueProvider.GetParameterValuesAsDictionary(TordeniaExtensionCodes.ARCHIVING_CONTROLLER, fillParameterValueObject: true);
        }
    }
}
