/*
 * Produces workflow instances from compiled script assemblies, keyed by workflow name plus
 * version. CreateForDevice maps a device id to its workflow name through the database and passes
 * it to Create. Create looks up the current version and tries, in order, the base cache, a local
 * debug build when a debugger is attached, a DLL already stored in the configured folder, and
 * finally the binary kept in the database. That binary, optionally LZMA-packed together with a
 * PDB, is written to the folder, loaded, searched for the script class and added to the base
 * cache, so later calls for the same version skip the disk and database work.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Workflows;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Wwf
{
    public class TordeniaConfigWorkflowInstanceFactory : WorkflowInstanceFactory
    {
        private static class Definitions
        {
            public const string SCRIPT_ASSEMBLIES_PATH_CONFIG_KEY = "Fensanix.ScriptAssembliesPath";

            public const string WORKFLOW_SCRIPT_CLASS_NAME = "WorkflowScript";
        }

        #region [ ----- Class members ----- ]

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Per-company folder: the configured root plus a subfolder named after the filename-safe
        /// company database name, so companies sharing a root keep separate DLLs.
        /// </summary>
        private string m_assembliesPath;
        private IResourceStore m_resourceStore;

        #endregion
        #region [ ----- Class methods ----- ]

        public TordeniaConfigWorkflowInstanceFactory(IResourceStore resourceStore)
        {
            m_resourceStore = resourceStore;

            m_assembliesPath = ConfigurationManager.AppSettings[Definitions.SCRIPT_ASSEMBLIES_PATH_CONFIG_KEY];

            if (m_assembliesPath == null)
            {
                throw new FensanixException(Fensanix.Foundation.FensanixErrors.AppConfigKeyNotFound(s_log, Definitions.SCRIPT_ASSEMBLIES_PATH_CONFIG_KEY, typeof(string)));
            }
            m_assembliesPath = System.IO.Path.Combine(m_assembliesPath, StringHelper.MakeValidFileName(TordeniaDbConnectionMgr.GI.GetSboConnectionStringForDirectConnection(null).CompanyDB));

            // Creates every missing level and does nothing if the folder already exists.
            System.IO.Directory.CreateDirectory(m_assembliesPath);
        }

        public override WorkflowInstanceBase CreateForDevice(string deviceInstanceId)
        {
            string flwName = null;
            // Both lookups share one transaction scope, completed only after both succeed; a throw
            // disposes it uncompleted. Create then runs outside the scope on its own connection.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                {
                    TordeniaOseThinClient tordeniaOseThinClient = new TordeniaOseThinClientProvider(dbConn).GetBO(deviceInstanceId);
                    // An unregistered device id gets its own error instead of reaching the
                    // workflow lookup.
                    if (tordeniaOseThinClient == null)
                    {
                        throw new FensanixException(Fensanix.Foundation.SlimScreen.FensanixErrors.UnknownDeviceInstanceId(s_log, deviceInstanceId));
                    }
                    TordeniaWorkflow wflow = new TordeniaWorkflowProvider(dbConn).GetBO(tordeniaOseThinClient.WorkflowCode);
                    Foundation.Validate.IsNotNull(wflow, "flow");
                    flwName = wflow.Name;
                }

                scope.Complete();
            }

            // Only the name is passed on; Create reads the record again by name to get its version
            // and definition.
            return this.Create(null, flwName);
        }

        private Type LoadFromAssembly(string assemblyFileName, string flowName)
        {
            bool foo;
            return this.LoadFromAssembly(assemblyFileName, flowName, out foo);
        }

        /// <summary>
        /// Returns the first exported type named exactly WorkflowScript, or WorkflowScript_ plus
        /// the filename-safe flow name; for flow 'Picking' that is WorkflowScript_Picking. The
        /// comparison is case-sensitive. assemblyLoaded becomes true only after LoadFile succeeds,
        /// which lets Create tell an unreadable file from a loaded assembly that lacks the class.
        /// When nothing matches, the exception lists every exported type name seen.
        /// </summary>
        private Type LoadFromAssembly(string assemblyFileName, string flowName, out bool assemblyLoaded)
        {
            assemblyLoaded = false;
            string typeName1 = Definitions.WORKFLOW_SCRIPT_CLASS_NAME;
            string typeName2 = String.Format("{0}_{1}", Definitions.WORKFLOW_SCRIPT_CLASS_NAME, StringHelper.MakeValidFileName(flowName));
            var assembly = System.Reflection.Assembly.LoadFile(assemblyFileName);
            assemblyLoaded = true;
            StringBuilder allNames = new StringBuilder();
            foreach (var type in assembly.GetExportedTypes())
            {
                if (String.Compare(type.Name, typeName1) == 0 || String.Compare(type.Name, typeName2) == 0)
                {
                    return type;
                }
                allNames.AppendFormat("'{0}', ", type.Name);
            }

            throw new FensanixException(String.Format("Found type(s) {0} instead of '{1}' or '{2}' in {3}", allNames.ToString(),
                Definitions.WORKFLOW_SCRIPT_CLASS_NAME, typeName2, assemblyFileName));
        }

        public override WorkflowInstanceBase Create(WorkflowInstanceBase parent, string flowName)
        {
            WorkflowInstanceBase workflow = null;
            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                TordeniaWorkflowProvider workflowProvider = new TordeniaWorkflowProvider(dbConn);

                //retrieve the workflow definition
                var wflow = workflowProvider.GetWorkflowByName(flowName);
                if (wflow == null)
                {
                    throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.WorkflowNotFoundWithName(s_log, flowName));
                }

                // Flow name for WorkflowInstanceFactory cache must coresponds to XmlDefinition (not code definition).
                string flwName = flowName + "_v" + wflow.Version.ToString();
                string assemblyFileName = StringHelper.MakeValidFileName(String.Format("WorkflowScript_{0}.dll", flwName));

                //Load the DLL from inside config assemblies
                workflow = base.Create(parent, flwName);
                // Debug probing happens only under an attached debugger and skips workflows whose
                // execution type is HOOK_FLOW.
                if (workflow == null && Debugger.IsAttached)
                {
                    if (wflow.ExecutionType != "HOOK_FLOW")
                    {
                        String entryAseebly = Assembly.GetEntryAssembly().Location;
                        // Example: an entry assembly at C:\src\Logex\Host\app.exe puts idx at
                        // '\Logex\', and Substring(0, idx + 7) keeps 'C:\src\Logex\' because that
                        // marker is 7 characters long. The shared bin\Debug folder is tried first,
                        // then a per-flow project folder.
                        int idx = entryAseebly.IndexOf("\\Logex\\");
                        if (idx >= 0)
                        {
                            string debugAssemblyFileName = System.IO.Path.Combine(entryAseebly.Substring(0, idx + 7), "Fensanix.Sbo.Logex.WorkflowScripts\\bin\\Debug\\" + assemblyFileName);
                            if (!System.IO.File.Exists(debugAssemblyFileName))
                            {
                                debugAssemblyFileName = System.IO.Path.Combine(entryAseebly.Substring(0, idx + 7), "Fensanix.Sbo.Logex.WorkflowScripts\\WorkflowScript_" + StringHelper.MakeValidFileName(flowName) + "\\bin\\Debug\\" + assemblyFileName);
                            }
                            if (System.IO.File.Exists(debugAssemblyFileName))
                            {
                                try
                                {
                                    var loadedType = LoadFromAssembly(debugAssemblyFileName, flowName);
                                    base.AddToCache(flwName, false, loadedType); //Key is Workflow.Version
                                    workflow = base.Create(parent, flwName);
                                }
                                catch (Exception loadEx)
                                {
                                    s_log.Error("WorkflowScript load from assembly failed", loadEx);
                                }
                            }
                        }
                    }
                }

                Exception inDeleprelError = null;
                if (workflow == null)
                {
                    // From here on assemblyFileName is the full path in the company folder, which
                    // the rebuild branch below also writes to.
                    assemblyFileName = System.IO.Path.Combine(m_assembliesPath, assemblyFileName);

                    //if the same version of a workflow exists inside the config assemblies, dynamically load a type that uses this assembly

                    if (System.IO.File.Exists(assemblyFileName))
                    {
                        Type loadedType = null;
                        bool assemblyLoaded = false;
                        try
                        {
                            loadedType = LoadFromAssembly(assemblyFileName, flowName, out assemblyLoaded);

                            base.AddToCache(flwName, false, loadedType); //Key is Workflow.Version

                            workflow = base.Create(parent, flwName);
                        }
                        catch (Exception workFlowLoadEx)
                        {
                            // Three outcomes. If a type was found but caching or instantiation
                            // failed, the error is kept in inDeleprelError and the DLL is rebuilt
                            // from the database. If the file loaded but had no matching class, the
                            // exception is rethrown unchanged. If the file itself failed to load,
                            // the error is logged and the rebuild goes ahead.
                            if (loadedType != null)
                            {
                                inDeleprelError = workFlowLoadEx;
                            }
                            else if (assemblyLoaded) // preserve original stack trace of error message
                            {
                                throw;
                            }

                            //ignore workflow load error in case when type is loaded but cant be instantiated.
                            s_log.Error("WorkflowScript load from assembly failed", workFlowLoadEx);
                        }
                    }
                }

                //otherwise compile the workflow source and store the dll inside the config directory

                if (workflow == null)
                {
                    //retrieve the concrete wflow subtype instance
                    TordeniaWorkflowBase concreteWflow = workflowProvider.GetSpecializedWorkflow(wflow.InternalKey);

                    //depending on the type of the concrete wflow instance, compile the source into the wflow headless assembly
                    Type type = null;
                    // A workflow with no specialized record is treated as a plain TordeniaWorkflow,
                    // which ends in the no-convertor error.
                    if (concreteWflow == null)
                    {
                        type = typeof(TordeniaWorkflow);
                    }
                    else
                    {
                        type = concreteWflow.GetType();
                    }
                    // Only script workflows can be built. WWF records throw
                    // NotImplementedException, and every other type, including the plain-record
                    // fallback, throws the no-convertor error.
                    if (type == typeof(TordeniaWorkflowScript))
                    {
                        TordeniaWorkflowScriptProvider scriptProvider = new TordeniaWorkflowScriptProvider(dbConn);
                        var concreteWflowScript = (TordeniaWorkflowScript)concreteWflow;
                        scriptProvider.GetSourceCode(concreteWflowScript.InternalKey, dbConn);
                        byte[] sourceCode = scriptProvider.GetBinaryCode(concreteWflowScript, dbConn);

                        // Packet layout read below: a 4-byte signature, an Int16 packet version,
                        // an Int16 length followed by that many LZMA property bytes, an Int32
                        // uncompressed size, then compressed data to the end of the stream.
                        if (sourceCode[0] == 'L' && sourceCode[1] == 'Z' && sourceCode[2] == 'M' && sourceCode[3] == 'A')
                        {
                            // Prior version 3.31 specific metadata were not set. Decompress only library so it will
                            // be processed as is any other library - will be executed from database
                            SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
                            using (MemoryStream msInp = new MemoryStream(sourceCode))
                            using (MemoryStream msOut = new MemoryStream())
                            {
                                BinaryReader binReadInp = new BinaryReader(msInp);
                                // BinaryReader's default UTF-8 encoding makes these 4 ASCII
                                // characters consume exactly 4 bytes.
                                binReadInp.ReadChars(4); // skip file signature
                                int packetVer = binReadInp.ReadInt16();
                                if (packetVer == 1) // SevenZippHelper.PACKET_VERSION
                                {
                                    byte[] properties = binReadInp.ReadBytes(binReadInp.ReadInt16());
                                    coder.SetDecoderProperties(properties);
                                    int origSize = binReadInp.ReadInt32();
                                    coder.Code(msInp, msOut, msInp.Length - msInp.Position, origSize, null);
                                    BinaryReader binRead = new BinaryReader(msOut);
                                    msOut.Seek(0, SeekOrigin.Begin);
                                    // The decompressed content is length-prefixed: an Int32 DLL
                                    // length and the DLL bytes, then an Int32 PDB length and the
                                    // PDB bytes, which are read further down from the same reader.
                                    byte[] dll = binRead.ReadBytes(binRead.ReadInt32()); // original file size
                                    // Update version reference in file (assembly must have same version name as is set in server database)
                                    byte[] find = Encoding.ASCII.GetBytes("_v{Version}.pdb");
                                    // Finds the first occurrence of the 15-byte marker and
                                    // overwrites it in place with '_v', the database version and
                                    // '.pdb', padded with NUL bytes to the same length; version 3
                                    // gives '_v3.pdb' followed by 8 NULs. Only the first match is
                                    // replaced, and nothing changes if the marker is absent.
                                    for (int index = 0; index < dll.Length - find.Length; index++)
                                    {
                                        bool matching = true;
                                        for (int j = 0; j < find.Length; j++)
                                        {
                                            if (find[j] != dll[index + j])
                                            {
                                                matching = false;
                                                break;
                                            }
                                        }
                                        if (matching)
                                        {
                                            byte[] repl = Encoding.ASCII.GetBytes(("_v" + wflow.Version.ToString() + ".pdb").PadRight(find.Length, '\0'));
                                            for (int j = 0; j < repl.Length; j++)
                                            {
                                                dll[index + j] = repl[j];
                                            }
                                            break;
                                        }
                                    }
                                    // An existing DLL here means the disk load above did not
                                    // produce an instance; if it found the type but failed to
                                    // instantiate it, that error is rethrown instead of replacing
                                    // the file.
                                    if (File.Exists(assemblyFileName))
                                    {
                                        if (inDeleprelError != null) throw inDeleprelError;

                                        try
                                        {
                                            // Appends ' [backup ', a millisecond timestamp and ']'
                                            // to the name; rename failures are ignored, and the
                                            // write below then overwrites the file in place.
                                            var ts = DateTime.Now.ToString("' [backup 'yyyyMMdd_HHmmssfff']'");
                                            File.Move(assemblyFileName, assemblyFileName + ts);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    string pdbName = Path.ChangeExtension(assemblyFileName, ".pdb");
                                    if (File.Exists(Path.ChangeExtension(assemblyFileName, ".pdb")))
                                    {
                                        if (inDeleprelError != null) throw inDeleprelError;

                                        // Debugger run locks dll file so rename from previous run can be used
                                        try
                                        {
                                            var ts = DateTime.Now.ToString("' [backup 'yyyyMMdd_HHmmssfff']'");
                                            File.Move(pdbName, pdbName + ts);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // The DLL is written first, then the PDB from the bytes that
                                    // follow it in the decompressed stream.
                                    File.WriteAllBytes(assemblyFileName, dll);
                                    File.WriteAllBytes(pdbName, binRead.ReadBytes(binRead.ReadInt32()));
                                }
                                else
                                {
                                    // Only packet version 1 is read; any other value stops before
                                    // anything is written.
                                    throw new FensanixException(Fensanix.Foundation.FensanixErrors.CreateError(s_log, 0,
                                        "Unsupported LZMA file packet version {0} for {1}", packetVer, flowName));
                                }
                            }
                        } // END if LZMA
                        else
                        {
                            // Unpacked bytes are written unchanged as the DLL, with no PDB and no
                            // backup of an existing file.
                            File.WriteAllBytes(assemblyFileName, sourceCode);
                        }

                        //create the instance of the type for the wflow
                        type = LoadFromAssembly(assemblyFileName, flowName);

                        base.AddToCache(flwName, false, type); //Key is Workflow.Version

                        workflow = base.Create(parent, flwName);
                    }
                    else if (type == typeof(TordeniaWorkflowWwf))
                    {
                        throw new NotImplementedException("Windows work flows are not supported anymore. Please use the script flows.");
                    }
                    else
                    {
                        throw new FensanixException(Fensanix.Foundation.FensanixErrors.NoConvertorForType(s_log, type.Name));
                    }
                }

                Foundation.Validate.IsNotNull(workflow, "instance");

                // Set on every returned instance, including ones served straight from the cache.
                workflow.ResourceStore = m_resourceStore;
            }
            return workflow;
        }

        #endregion
    }
}
