/*
 * Compiles C# script source into a DLL and PDB on disk with Roslyn and loads the result. The
 * reference list is built from framework assemblies, from the add-on's own libraries beside this
 * assembly, and from assemblies the script itself names. The provider also loads the archiving
 * settings into the process-wide ArchivingInfo. It creates archiving and document-series
 * controllers whose type names are read from configured extensions once and then cached in static
 * fields shared by every instance. GetDocumentSeries builds a controller, reads the DSCTRL
 * parameters and passes them to that controller to get the series number.
 */
using System;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.ArchivingController;
using Fensanix.Sbo.Logex.Data.Generators.DocumentSeriesController;
using Fensanix.Sbo.Logex.Data.Utilities;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using System.Collections.Immutable;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaGeneralProvider : TordeniaGeneralProviderBase
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public TordeniaGeneralProvider()
        {
        }

        public TordeniaGeneralProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        /// <summary>
        /// Loads the assembly from the path CompileCodeWithRoslyn returns. A failed compile throws
        /// first, so nothing is loaded in that case.
        /// </summary>
        public static Assembly CompileCode(string filePath, string sourceCode)
        {
            return Assembly.LoadFrom(CompileCodeWithRoslyn(filePath, sourceCode));
        }

        
        /// <summary>
        /// The .dll and .pdb are placed beside filePath whatever its extension: "C:\S\Rule.cs"
        /// gives "C:\S\Rule.dll" and "C:\S\Rule.pdb". File.Create overwrites existing files, and
        /// the method returns the DLL path.
        /// </summary>
        public static string CompileCodeWithRoslyn(string filePath, string sourceCode)
        {
            // Without a path, a new GUID-based name is used, so each such call writes a separate
            // DLL into the fixed folder.
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = string.Format("C:\\Fensanix\\ScriptAssemblies\\NoFileName{0}.dll", Guid.NewGuid());
            }

            var dllPath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + ".dll");
            var pdbPath = Path.ChangeExtension(dllPath, "pdb");
            
            // This is the runtime's framework directory, taken from the location of the assembly
            // that defines object; it is the base for the system references below.
            var executingPath = Path.GetDirectoryName(typeof(object).Assembly.Location);
            var referencePath = new List<string>();
            referencePath.Add(typeof(object).Assembly.Location);
            referencePath.Add(Path.Combine(executingPath, "System.dll"));
            referencePath.Add(Path.Combine(executingPath, "System.Core.dll"));
            referencePath.Add(Path.Combine(executingPath, "System.Data.DataSetExtensions.dll"));
            referencePath.Add(Path.Combine(executingPath, "System.Data.dll"));
            referencePath.Add(Path.Combine(executingPath, "System.Transactions.dll"));
            referencePath.Add(Path.Combine(executingPath, "System.Xml.dll"));
            // Mono keeps netstandard.dll with the other facade assemblies in Facades/.
            var netstandardPath = Path.Combine(executingPath, "netstandard.dll");
            referencePath.Add(File.Exists(netstandardPath) ? netstandardPath : Path.Combine(executingPath, "Facades", "netstandard.dll"));
            // Every Fensanix library beside this assembly is referenced, letting scripts use the
            // add-on's own types without naming them.
            var probaliDependencies = Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Fensanix.*.dll");
            referencePath.AddRange(probaliDependencies);

            var sapReferences = Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Interop.SAP*.dll");
            if (sapReferences.Length > 0)
            {
                referencePath.AddRange(sapReferences);
            }

            var log4NetRef = Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*log4Net*.dll");
            if (log4NetRef.Length > 0)
            {
                referencePath.AddRange(log4NetRef);
            }

            try
            {
                // The resolve handler stays attached while references are gathered and the
                // compilation runs. The finally block removes it even when parsing, reference
                // loading or compilation throws.
                AppDomain.CurrentDomain.AssemblyResolve += TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve;
                var scriptAssemblies = TordeniaWorkflowScriptProvider.GetReferencedAssembliesFromScript(sourceCode);
                //Add referenced assemblies
                if (scriptAssemblies != null && scriptAssemblies.Count > 0)
                {
                    // A name from the script is added only if no reference already ends with it as
                    // a whole file name. "X.dll" matches "...\X.dll" but not "...\MyX.dll":
                    // EndsWith passes there, but the backslash check fails.
                    foreach (var scriptAssembly in scriptAssemblies)
                    {
                        bool found = false;
                        foreach (var reference in referencePath)
                        {
                            if (reference.EndsWith(scriptAssembly))
                            {
                                if (reference == scriptAssembly || reference.EndsWith("\\" + scriptAssembly))
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                        if (!found)
                        {
                            // Lookup order is: an existing path or a "System." name, taken
                            // relative to the framework directory (an absolute path stays
                            // unchanged, because Path.Combine returns a rooted second part as is);
                            // then the folder of this assembly; then its Custom.CSScripts
                            // subfolder. A name found nowhere is skipped and only shows up as a
                            // compile error.
                            if (File.Exists(scriptAssembly) || scriptAssembly.StartsWith("System."))
                            {
                                referencePath.Add(Path.Combine(executingPath, scriptAssembly));
                            }
                            else if (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), scriptAssembly)))
                            {
                                referencePath.Add(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), scriptAssembly));
                            }
                            else if (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Custom.CSScripts", scriptAssembly)))
                            {
                                referencePath.Add(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Custom.CSScripts", scriptAssembly));                                
                            }
                        }
                    }
                }
                
                // Overflow checks make the script's integer arithmetic throw OverflowException
                // instead of wrapping. The desktop identity comparer matches references by .NET
                // Framework assembly identity rules.
                var options = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary)
                    .WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default)
                    .WithOverflowChecks(true)
                    .WithOptimizationLevel(OptimizationLevel.Release);

                var encoding = Encoding.Unicode;
                
                // The source is parsed as C# 7, so later language features are reported as compile
                // errors.
                var parsedSyntaxTree = SyntaxFactory.ParseSyntaxTree(sourceCode, CSharpParseOptions.Default.WithLanguageVersion(LanguageVersion.CSharp7), "", encoding);
                
                // Each path is read as metadata here, so a listed file that does not exist throws
                // at this point, still inside the try.
                var references = referencePath.Select(x => MetadataReference.CreateFromFile(x)).ToArray();                
                // Mono cannot write Windows PDBs: there the debug information is written portable.
                var emitOptions = new EmitOptions(debugInformationFormat: Type.GetType("Mono.Runtime") != null ? DebugInformationFormat.PortablePdb : DebugInformationFormat.Pdb);
                EmitResult result;
                // Both streams are closed before the result is inspected, so a successful DLL is
                // fully written before CompileCode loads it.
                using (var dllStream = File.Create(dllPath))
                using (var pdbStream = File.Create(pdbPath))
                {
                    result = CSharpCompilation.Create(Path.GetFileName(dllPath), new[] { parsedSyntaxTree }, references, options)
                        .Emit(dllStream, pdbStream, options: emitOptions);
                }
                
                // Only Error-severity diagnostics go into the exception message, one per line;
                // warnings never fail the compile.
                if (!result.Success)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var diagnostic in result.Diagnostics)
                    {
                        if (diagnostic.Severity == DiagnosticSeverity.Error)
                        {
                            sb.AppendLine(diagnostic.ToString());
                        }
                    }
                    throw new Exception(sb.ToString());
                }                
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve;
            }
            return dllPath;
        }
        
        /// <summary>
        /// Reads the archiving parameters into the process-wide ArchivingInfo; AR-SEPDB moves the
        /// archive into a separate database named after the company database, AR-GLA lets the forms
        /// look documents up in the archive too.
        /// </summary>
        public void InitArchiving()
        {
            var par = GetParametersForArchiving();
            
            TordeniaParameterValue parValue;
            // With AR-SEPDB true and company database "SBODEMO", the archive database becomes
            // "SBODEMO.TORDENIA_AR". When the parameter is missing or false, null is passed. The
            // value must be a boxed bool, or the cast throws.
            string db = par.TryGetValue("AR-SEPDB", out parValue) && (bool)parValue.ParameterValueObject ? Connection.ConnectionStringObject.CompanyDB + ".TORDENIA_AR" : null;
            bool docLine = par.TryGetValue("AR-GLA", out parValue) && (bool)parValue.ParameterValueObject;
            ArchivingInfo.GI.Set(db, Connection.DbTool);
            // AR-GLA selects whether archive lookups cover document lines as well as headers.
            ArchivingInfo.GI.Use = docLine ? ArchiveUse.HeaderAndLine : ArchiveUse.HeaderOnly;
        }

        /// <summary>
        /// The cache is shared by all instances for the life of the process. Once set it is never
        /// read again from configuration. While no extension is found it stays null, so the lookup
        /// is retried on the next call.
        /// </summary>
        private static string s_archivingControllerTypeName = null;
        public IArchivingController CreateArchivingController()
        {
            // Double-checked locking on the runtime Type object: only one thread reads the
            // ARCHCTRL property and extension, and later calls skip the lock once the name is
            // cached.
            if (s_archivingControllerTypeName == null)
            {
                lock (GetType())
                {
                    if (s_archivingControllerTypeName == null)
                    {
                        var propertyProvider = new TordeniaPropertyProvider(Connection);
                        var prop = propertyProvider.GetBO("ARCHCTRL");
                        using (var exten = new TordeniaExtensionProvider(Connection).GetBO(prop.ExtensionCode))
                        {
                            if (exten != null)
                            {
                                s_archivingControllerTypeName = exten.Type;
                            }
                        }
                    }
                }
            }
            if (s_archivingControllerTypeName == null)
            {
                s_log.Error("No ArchivingController has been configured.");
                return null;
            }

            // If the cached name does not resolve to a type, null is returned after logging.
            // Callers must handle a missing controller.
            Type type = TypeResolver.GetType(s_archivingControllerTypeName, false);
            if (type == null)
            {
                s_log.ErrorFormat("The ArchivingController of type '{0}' can NOT be found.", s_archivingControllerTypeName);
                return null;
            }

            // Each call creates a new controller with freshly read ARCHCTRL parameters, so
            // parameter changes take effect without a restart even though the type name is cached.
            IArchivingController archivingController = (IArchivingController)Activator.CreateInstance(type);
            var parValueProvider = new TordeniaParameterValueProvider(Connection);
            archivingController.Parameters = parValueProvider.GetParameterValuesAsDictionary("ARCHCTRL", fillParameterValueObject: true);
            return archivingController;
        }

        private static string s_documentSeriesControllerTypeName = null;
        /// <summary>
        /// Same cached-name pattern as the archiving controller, using the DSCTRL property. The new
        /// controller gets this provider's connection.
        /// </summary>
        private IDocumentSeriesController CreateDocumentSeriesController()
        {
            if (s_documentSeriesControllerTypeName == null)
            {
                lock (GetType())
                {
                    if (s_documentSeriesControllerTypeName == null)
                    {
                        var propertyProvider = new TordeniaPropertyProvider(Connection);
                        var prop = propertyProvider.GetBO("DSCTRL");
                        using (var exten = new TordeniaExtensionProvider(Connection).GetBO(prop.ExtensionCode))
                        {
                            if (exten != null)
                            {
                                s_documentSeriesControllerTypeName = exten.Type;
                            }
                        }
                    }
                }
            }
            
            Type type = TypeResolver.GetType(s_documentSeriesControllerTypeName, false);
            if (type == null)
            {
                s_log.ErrorFormat("DocumentSeriesController - The DocumentSeriesControler of type '{0}' can NOT be found.", s_documentSeriesControllerTypeName);
                return null;
            }

            IDocumentSeriesController documentSeriesController = (IDocumentSeriesController)Activator.CreateInstance(type);
            documentSeriesController.Connection = Connection;
            
            return documentSeriesController;
        }

        /// <summary>
        /// Returns null when no controller can be created; otherwise it returns whatever the
        /// controller reports for the object type and first item code. The DSCTRL parameters are
        /// read on every call.
        /// </summary>
        public int? GetDocumentSeries(string objectType, string firstItemCode)
        {
            var documentSeriesController = CreateDocumentSeriesController();
            var parValueProvider = new TordeniaParameterValueProvider(Connection);
            var par = parValueProvider.GetParameterValuesAsDictionary("DSCTRL", fillParameterValueObject: true);
            
            int? documentSeries = null;
            if (documentSeriesController != null)
            {
                documentSeriesController.Connection = Connection;
                documentSeries = documentSeriesController.GetDocumentSeries(par, objectType, firstItemCode);
            }
            return documentSeries;
        }
    }
}
