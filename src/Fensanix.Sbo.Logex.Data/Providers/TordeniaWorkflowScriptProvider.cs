using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using SevenZip;
using SevenZip.Compression.LZMA;
using static System.Reflection.MethodBase;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider class for accessing TORDENIA_WFSC tables
    /// </summary>
    public class TordeniaWorkflowScriptProvider : TordeniaWorkflowBaseProvider<TordeniaWorkflowScript>
    {
        #region Logging

        private static readonly ILog s_log = LogProvider.GetLogger(GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public TordeniaWorkflowScriptProvider() { }

        /// <summary>
        /// Constructor with connection initialization
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaWorkflowScriptProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets new instance of workflow script
        /// </summary>
        /// <returns>Returns new instance of workflow script</returns>
        public override TordeniaWorkflowScript GetNewBO()
        {
            var item = base.GetNewBO();
            // Marks the new workflow as a script entry; IsHookFlowCustomized only loads scripts
            // whose workflow has this object type.
            item.Workflow.ObjType = "TORDENIA_WFSC";
            // New scripts are created as sub flows, not as standalone workflows.
            item.Workflow.ExecutionType = "SUB_FLOW";
            return item;
        }

        /// <summary>
        /// Gets the binary code of the TordeniaWorkflowScript
        /// </summary>
        /// <param name="searchBo">Key field must be set</param>
        /// <param name="dbConn">Database connection</param>
        /// <returns>Binary code byte array. If empty, it returns null.</returns>
        public byte[] GetBinaryCode(TordeniaWorkflowScript searchBo, TordeniaDbConnection dbConn)
        {
            byte[] binaryCode = null;
            var queryStr = SboCommands.GetQueryGetWorkflowScriptBinaryCode(searchBo.InternalKey, dbConn.DbCultureInfo);
            DataTable dataTable = dbConn.CreateCommand(queryStr).ExecuteDataTable();
            if (dataTable.Rows.Count > 0)
            {
                var binaryCodeObj = dataTable.Rows[0]["BinaryCode"];
                // A missing row, a NULL column or a DBNull value all give null, so callers must
                // check for null rather than for an empty array.
                binaryCode = binaryCodeObj == null || binaryCodeObj == DBNull.Value ? null : (byte[])binaryCodeObj;
            }
            return binaryCode;
        }

        /// <summary>
        /// Updates source and binary code for given hook
        /// </summary>
        public void UpdateSourceAndBinaryCode(TordeniaWorkflowScript bo, string sourceCode, byte[] binaryCode, TordeniaDbConnectionDirect dbConn)
        {
            UpdateSourceAndBinaryCode(bo, sourceCode, binaryCode, dbConn, false);
        }
        /// <summary>
        /// Updates source and binary code for given hook
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="sourceCode"></param>
        /// <param name="binaryCode"></param>
        /// <param name="dbConn"></param>
        /// <param name="setDefaultCode"> if true source code is new default code</param>
        /// <returns></returns>
        public void UpdateSourceAndBinaryCode(TordeniaWorkflowScript bo, string sourceCode, byte[] binaryCode, TordeniaDbConnectionDirect dbConn, bool setDefaultCode)
        {
            // Source and binary must both be present and the binary must have at least one byte;
            // an empty compile result is rejected before anything is written.
            Validate.IsNotNullOrEmpty(sourceCode, "sourceCode");
            Validate.IsNotNull(binaryCode, "binaryCode");
            Validate.IsGreater(binaryCode.Length, "binaryCode.Length", 0);
            //UpdatesTordeniaWorkflowScript
            UpdateBO(bo, false, false);

            DbQueryBuilder sb = dbConn.DbTool.GetQueryBuilder(false);
            sb.Append("UPDATE ");
            sb.Append(sb.AsIdentifier("TORDENIA_WFSC"));
            sb.Append(" SET ");
            sb.Append(sb.AsIdentifier("SourceCode"));
            sb.Append(" = ");
            sb.Append(sb.ParamToken("@SourceCode"));
            sb.Append(", ");
            sb.Append(sb.AsIdentifier("BinaryCode"));
            sb.Append(" = ");
            sb.Append(sb.ParamToken("@BinaryCode"));

            // DefaultCode is only overwritten on request, and then it gets the same text as
            // SourceCode, which makes the script count as not customized.
            if (setDefaultCode)
            {
                sb.Append(" ,");
                sb.Append(sb.AsIdentifier("DefaultCode"));
                sb.Append(" = ");
                sb.Append(sb.ParamToken("@DefaultCode"));
            }
            
            sb.Append(" WHERE ");
            sb.Append(sb.AsIdentifier("InternalKey"));
            sb.Append(" = ");
            // The key is appended as a literal rather than a parameter; it is an integer taken
            // from the business object.
            sb.Append(bo.InternalKey);

            DbCommand c = dbConn.CreateCommand(sb);
            DbParameter p = c.CreateParameter();
            p.ParameterName = "@SourceCode";
            p.Value = sourceCode;
            c.Parameters.Add(p);

            p = c.CreateParameter();
            p.ParameterName = "@BinaryCode";
            p.Value = binaryCode;
            c.Parameters.Add(p);

            if (setDefaultCode)
            {
                p = c.CreateParameter();
                p.ParameterName = "@DefaultCode";
                // The same source text is bound a second time under its own parameter name, since
                // each token in the statement needs its own parameter.
                p.Value = sourceCode;
                c.Parameters.Add(p);
            }

            c.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates the default code of the hook script.
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="sourceCode"></param>
        /// <param name="dbConn"></param>
        public void UpdateDefaultCode(TordeniaWorkflowScript bo, string sourceCode, TordeniaDbConnectionDirect dbConn)
        {
            Validate.IsNotNullOrEmpty(sourceCode, "sourceCode");
            // As with the source update, the business object is saved before DefaultCode is
            // written.
            UpdateBO(bo, false, false);

            DbQueryBuilder sb = dbConn.DbTool.GetQueryBuilder(false);

            sb.Append("UPDATE ");
            sb.Append(sb.AsIdentifier("TORDENIA_WFSC"));
            sb.Append(" SET ");
            sb.Append(sb.AsIdentifier("DefaultCode"));
            sb.Append(" = ");
            sb.Append(sb.ParamToken("@DefaultCode"));

            sb.Append(" WHERE ");
            sb.Append(sb.AsIdentifier("InternalKey"));
            sb.Append(" = ");
            sb.Append(bo.InternalKey);

            DbCommand c = dbConn.CreateCommand(sb);
            DbParameter p = c.CreateParameter();
            p.ParameterName = "@DefaultCode";
            p.Value = sourceCode;
            c.Parameters.Add(p);

            c.ExecuteNonQuery();
        }



        /// <summary>
        /// Sets source code to the entry, using the script from the given file path
        /// </summary>
        public void UpdateSourceFromFileAndCompile(TordeniaWorkflowScript bo, string sourceFilePath, TordeniaDbConnectionDirect dbConn)
        {
            string script = File.ReadAllText(sourceFilePath);
            //set the source code and compile it to the BinaryCode
            UpdateSourceFromCodeAndCompile(bo, script, dbConn);
        }

        /// <summary>
        /// Parses the given workflow script contents for external assemblies and returns them in a list.
        /// </summary>
        /// <param name="sourceCode"></param>
        /// <returns>Returns the referenced assemblies extracted from the script as a string list.</returns>
        public static List<string> GetReferencedAssembliesFromScript(string sourceCode)
        {
            List<string> referencedAssemblies = new List<string>();
            // Matches whole lines that start with "//css_ref", in any letter case, anywhere in the
            // script because of Multiline.
            Regex regExReference = new Regex("^\\/\\/css_ref .*", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matches = regExReference.Matches(sourceCode);
            foreach (Match match in matches)
            {
                // Only references naming a .dll or .exe are kept; other css_ref lines are ignored.
                if (match.Value.Contains(".dll") || match.Value.Contains(".exe"))
                {
                    // The prefix is removed in lowercase only, so a line written as "//CSS_REF "
                    // matches but keeps its prefix. Semicolons and carriage returns are stripped,
                    // e.g. "//css_ref Foo.dll;\r" gives "Foo.dll".
                    referencedAssemblies.Add(match.Value.Replace(";", "").Replace("//css_ref ", "").Replace("\r", ""));
                }
            }

            return referencedAssemblies;
        }

        /// <summary>
        /// Compiles the given sourceCode and returns the full file path of the compiled assembly.
        /// </summary>
        /// <param name="sourceCode"></param>
        /// <param name="assemblyFileName"></param>
        /// <returns>Returns the full file path of the compiled assembly.</returns>
        public string Compile(string sourceCode, string assemblyFileName)
        {
            // The returned path can differ from the requested one, so callers must use the return
            // value.
            return TordeniaGeneralProvider.CompileCodeWithRoslyn(assemblyFileName, sourceCode);
        }

        /// <summary>
        /// Sets the source code to the entry compiling it problay
        /// </summary>
        public void UpdateSourceFromCodeAndCompile(TordeniaWorkflowScript bo, string sourceCode, TordeniaDbConnectionDirect dbConn)
        {
            UpdateSourceFromCodeAndCompile(bo, sourceCode, dbConn, false);
        }

        /// <summary>
        /// Sets the source code to the entry compiling it problay
        /// </summary>
        public void UpdateSourceFromCodeAndCompile(TordeniaWorkflowScript bo, string sourceCode, TordeniaDbConnectionDirect dbConn, bool setDefaultCode)
        {
            // The doubled braces write a literal "{Version}" into the file name; Compile returns
            // the final path.
            string compiledDllPath = Path.Combine(Path.GetTempPath(), $"WorkflowScript_{bo.Name}_v{{Version}}.dll");
            compiledDllPath = Compile(sourceCode, compiledDllPath);

            // The pdb is expected beside the compiled dll, with the same name.
            string pdbPath = Path.ChangeExtension(compiledDllPath, ".pdb");
            try
            {
                if (File.Exists(pdbPath))
                {
                    byte[] dllBytes = File.ReadAllBytes(compiledDllPath);
                    byte[] pdbBytes = File.ReadAllBytes(pdbPath);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        BinaryWriter bw = new System.IO.BinaryWriter(ms);
                        // Each payload is prefixed with its length, so the reader can split the
                        // dll from the pdb: int length, dll bytes, int length, pdb bytes.
                        bw.Write(dllBytes.Length);
                        bw.Write(dllBytes);
                        bw.Write(pdbBytes.Length);
                        bw.Write(pdbBytes);

                        //compress
                        CoderPropID[] properties = { CoderPropID.DictionarySize };
                        // The dictionary is 1 MiB (1 << 20 = 1,048,576 bytes).
                        object[] values = { 1 << 20 };
                        Encoder encoder = new Encoder();
                        encoder.SetCoderProperties(properties, values);
                        using (MemoryStream output = new MemoryStream())
                        {
                            //set LZMA signature
                            BinaryWriter outPutWriter = new BinaryWriter(output);
                            // The header is the 4 ASCII bytes "LZMA" followed by a ushort 1.
                            // Together they mark a packed dll and pdb, as opposed to the raw dll
                            // bytes stored when no pdb exists.
                            outPutWriter.Write(new char[] { 'L', 'Z', 'M', 'A' });
                            outPutWriter.Write((ushort)1);

                            //set compression properties
                            using (MemoryStream propertiesStream = new MemoryStream())
                            {
                                encoder.WriteCoderProperties(propertiesStream);
                                // The coder properties are written after a ushort length, so a
                                // reader can load them before decoding.
                                outPutWriter.Write((ushort)propertiesStream.Length);
                                outPutWriter.Write(propertiesStream.ToArray());
                            }

                            //set data
                            outPutWriter.Write((int)ms.Length);
                            // Rewinds the buffer, because writing left the position at the end and
                            // the encoder would otherwise read nothing.
                            ms.Seek(0, SeekOrigin.Begin);
                            // -1 for both sizes makes the encoder consume the input stream to its
                            // end.
                            encoder.Code(ms, output, -1, -1, null);
                            UpdateSourceAndBinaryCode(bo, sourceCode, output.ToArray(), dbConn, setDefaultCode);
                        }
                    }
                }
                else
                {
                    // Without a pdb the plain dll bytes are stored, uncompressed and without a
                    // header.
                    UpdateSourceAndBinaryCode(bo, sourceCode, File.ReadAllBytes(compiledDllPath), dbConn, setDefaultCode);
                }


            }
            finally
            {
                // Cleanup failures are swallowed so that they never hide the result of the store
                // or an earlier exception.
                try
                {
                    File.Delete(compiledDllPath);
                    // File.Delete does not throw when the file is missing, so deleting a pdb that
                    // was never produced is harmless.
                    File.Delete(pdbPath);
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns the source code of given entry
        /// </summary>
        public string GetSourceCode(int workflowKey, TordeniaDbConnection connection)
        {
            string sourceCode = null;
            var dt = connection.CreateCommand(SboCommands.GetAllWorkflowScripts(workflowKey, connection.DbTool)).ExecuteDataTable();
            if (dt.Rows.Count > 0)
                sourceCode = dt.Rows[0]["SourceCode"] as string;

            return sourceCode;
        }

        /// <summary>
        /// Get default source code of the hook script.
        /// </summary>
        /// <param name="internalKey"></param>
        public string GetDefaultCode(int internalKey, TordeniaDbConnectionDirect connection)
        {
            var sb = connection.DbTool.GetQueryBuilder(false);
            sb.Append("SELECT ");
            sb.Append(sb.AsIdentifier("DefaultCode"));
            sb.Append(" FROM ");
            sb.Append("TORDENIA_WFSC");
            sb.Append(" WHERE ");
            sb.Append(sb.AsIdentifier("InternalKey"));
            sb.Append(" = ");
            sb.Append(sb.ParamToken("@InternalKey"));

            DbCommand command = connection.CreateCommand(sb);
            DbParameter parameterInternalKey = command.CreateParameter();
            parameterInternalKey.ParameterName = "@InternalKey";
            parameterInternalKey.Value = internalKey;
            command.Parameters.Add(parameterInternalKey);

            // When no row matches, ExecuteScalar returns null and ToString throws. A DBNull value
            // gives an empty string.
            return command.ExecuteScalar().ToString();
        }

        /// <summary>
        /// Get default source code and actual source code of the hook script.
        /// </summary>
        /// <param name="internalKey"></param>
        public DataTable GetDefaultAndActualCode(int internalKey, TordeniaDbConnectionDirect connection)
        {
            var sb = connection.DbTool.GetQueryBuilder(false);
            sb.Append("SELECT ");
            sb.Append(sb.AsIdentifier("DefaultCode"));
            // SourceCode is read through Left(..., 2000000000) so that it comes back as a string
            // value the provider can compare with DefaultCode.
            sb.Append(", Left( " + sb.AsIdentifier("SourceCode") + ", 2000000000) AS ");
            sb.Append(SqlCommandHelper.EscapeColumnName("SourceCode"));
            // A tab separates the column list from FROM; it serves only as whitespace.
            sb.Append("\tFROM ");
            sb.Append("TORDENIA_WFSC");
            sb.Append(" WHERE ");
            sb.Append(sb.AsIdentifier("InternalKey"));
            sb.Append(" = ");
            sb.Append(sb.ParamToken("@InternalKey"));

            DbCommand command = connection.CreateCommand(sb);
            DbParameter parameterInternalKey = command.CreateParameter();
            parameterInternalKey.ParameterName = "@InternalKey";
            parameterInternalKey.Value = internalKey;
            command.Parameters.Add(parameterInternalKey);

            return command.ExecuteDataTable();
        }

        /// <summary>
        /// Returns true, if hookflow with given name is already customized (source code differs from default code).
        /// </summary>                
        /// <param name="workflowName"></param>
        public bool IsHookFlowCustomized(string workflowName)
        {
            var workflowProv = new TordeniaWorkflowProvider(Connection);
            TordeniaWorkflow w = workflowProv.GetWorkflowByName(workflowName);

            TordeniaWorkflowScript bo = null;
            // Only workflows of type TORDENIA_WFSC have a script row, so other types are never
            // customized.
            if (w != null && w.ObjType == "TORDENIA_WFSC")
            {
                bo = GetBO(w.InternalKey);
            }

            if (bo != null)
            {
                // This cast needs Connection to be a direct connection, otherwise it throws
                // InvalidCastException.
                DataTable dt = GetDefaultAndActualCode(bo.InternalKey, (TordeniaDbConnectionDirect)Connection);
                // Convert.ToString turns DBNull into an empty string, so a NULL source and a NULL
                // default count as equal.
                if (dt != null && dt.Rows.Count > 0 && Convert.ToString(dt.Rows[0]["SourceCode"]) != Convert.ToString(dt.Rows[0]["DefaultCode"]))
                {
                    //hook is customized
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
