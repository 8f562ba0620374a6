/*
 * Builds, at run time, a class that implements a given interface by turning each call into a
 * Message and handing it to an IMessageSink. GenerateCode fills a C# template with one void method
 * per interface method and one property per property, including members of inherited interfaces.
 * CompileCode hashes that source into a file name and reuses a DLL of that name if one exists.
 * Otherwise it compiles one with CSharpCodeProvider, referencing the interface's assembly, this
 * assembly and what they reference. The output directory is chosen once per interface assembly and
 * kept in a shared, locked dictionary, so repeated calls for the same interface load the same
 * cached file.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.CSharp;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Messages
{
    public class MessageSinkProxyFactory
    {
        /// <summary>
        /// Returns the type only; it is constructed with the sink as its single constructor
        /// argument. Every interface method must return void, because each generated method is
        /// declared void and any other return type fails compilation. Properties are written as
        /// properties.
        /// </summary>
        public static Type Create( Type interfaceType )
        {
            string code = GenerateCode(interfaceType);
            Assembly compiledAssembly = CompileCode(interfaceType, code);
            // The class name comes from the template. A null result means the loaded assembly does
            // not contain the generated class, so the message names the proxy directory that holds
            // the file to remove.
            Type proxyType = compiledAssembly.GetType( "Fensanix.Foundation.Messages.InterfaceImplementation" );

            if ( proxyType == null )
            {
                string proxyDir = GetProxyDir( interfaceType );
                throw new Exception( "Invalid MessageSink. Remove directory " + proxyDir );
            }

            return proxyType;
        }

        static string GenerateCode( Type interfaceType )
        {
            // This assembly's version is written into the source, so a new version changes the
            // hash in CompileCode and with it the cached file name.
            string assemblyAttributes = "[assembly: AssemblyCompany( \"Fensanix\" )]" +
                                        Environment.NewLine + "[assembly: AssemblyCopyright( \"Copyright © 2004-2011\" )]" +
                                        Environment.NewLine + "[assembly: AssemblyVersion( \"" + Assembly.GetExecutingAssembly().GetName().Version.ToString() +
                                        "\" )]";

            // Tokens are replaced by plain string substitution. METHODS_AREA_TOKEN is filled
            // before the type-name tokens, so the type-name tokens written inside the generated
            // methods are replaced as well.
            string code =
@"using System;
using System.Reflection;

ASSEMBLY_ATTRIBUTES_TOKEN

namespace Fensanix.Foundation.Messages
{
    public class InterfaceImplementation : INTERFACE_TYPE_TOKEN
    {
        TYPENAME_IMESSAGESINK_TOKEN m_sink;

        public InterfaceImplementation( TYPENAME_IMESSAGESINK_TOKEN sink )
        {
            m_sink = sink;
        }

METHODS_AREA_TOKEN
    }
}
";


            code = code.Replace( "ASSEMBLY_ATTRIBUTES_TOKEN", assemblyAttributes );

            code = code.Replace( "INTERFACE_TYPE_TOKEN", interfaceType.FullName );

            StringBuilder methods = new StringBuilder();

            // GetMethods of an interface gives only its own methods, so those of the interfaces it
            // inherits are added.
            List<Type> interfaceTypes = new List<Type>( interfaceType.GetInterfaces() );
            // The interface itself comes first, so its own members come before inherited ones in
            // the source.
            interfaceTypes.Insert( 0, interfaceType );

            // One method per interface method, with parameters in declared order. The message name
            // is the full name of the interface that declares the method plus the method name, the
            // format Message.FromInterfaceMethod also uses, e.g. "Shop.IOrders.Place". Property
            // accessors are written with their property below.
            foreach ( Type declaringType in interfaceTypes )
            foreach ( MethodInfo mi in declaringType.GetMethods() )
            {
                // IsSpecialName marks accessor methods such as get_Note and set_Note; written as
                // methods, they would clash with the properties generated below.
                if ( mi.IsSpecialName )
                {
                    continue;
                }

                // The method is declared void whatever the interface says. For Place(int qty), the
                // body builds the message, adds one Parameter named "qty" of type System.Int32
                // holding qty, and calls ProcessMessage.
                methods.Append( "        public void " + mi.Name + "( " );

                string sep = "";

                foreach ( ParameterInfo pi in mi.GetParameters() )
                {
                    // Each parameter keeps its declared name, which the code below reuses both as
                    // the Parameter name and as the expression for its value.
                    methods.Append( sep + GetTypeNameAsString( pi.ParameterType ) + " " + pi.Name );

                    sep = ", ";
                }
                methods.AppendLine( " )" );

                methods.AppendLine( "        {" );

                methods.AppendLine( "            TYPENAME_MESSAGE_TOKEN msg = new TYPENAME_MESSAGE_TOKEN( \"" + declaringType.FullName +
                                    "." + mi.Name + "\" );" );

                // Parameterless methods skip the local declaration and send a message with an
                // empty parameter list.
                if ( mi.GetParameters().Length > 0 )
                {
                    methods.AppendLine( "            Fensanix.Foundation.Messages.Parameter param;" );

                    foreach ( ParameterInfo pi in mi.GetParameters() )
                    {
                        methods.AppendLine( "            param = new Fensanix.Foundation.Messages.Parameter( \"" + pi.Name + "\", typeof( " +
                                            GetTypeNameAsString( pi.ParameterType ) + " ) );" );
                        methods.AppendLine( "            param.Value = " + pi.Name + ";" );
                        methods.AppendLine( "            msg.Parameters.Add( param );" );
                    }
                }

                methods.AppendLine( "            m_sink.ProcessMessage( msg );" );

                methods.AppendLine( "        }" );

                methods.AppendLine();
            }

            // A property's set accessor sends its value as the parameter "value" under the
            // accessor's name, e.g. "Shop.IOrders.set_Note"; its get accessor sends the message
            // "Shop.IOrders.get_Note" and returns the type's default, as the sink returns nothing.
            foreach ( Type declaringType in interfaceTypes )
            foreach ( PropertyInfo pi in declaringType.GetProperties() )
            {
                string typeName = GetTypeNameAsString( pi.PropertyType );

                methods.AppendLine( "        public " + typeName + " " + pi.Name );
                methods.AppendLine( "        {" );

                // Only the accessors the interface declares are written, so a get-only property
                // gets no set block.
                if ( pi.CanRead )
                {
                    methods.AppendLine( "            get { m_sink.ProcessMessage( new TYPENAME_MESSAGE_TOKEN( \"" + declaringType.FullName + ".get_" + pi.Name +
                                        "\" ) ); return default( " + typeName + " ); }" );
                }

                if ( pi.CanWrite )
                {
                    methods.AppendLine( "            set" );
                    methods.AppendLine( "            {" );
                    methods.AppendLine( "                TYPENAME_MESSAGE_TOKEN msg = new TYPENAME_MESSAGE_TOKEN( \"" + declaringType.FullName + ".set_" + pi.Name + "\" );" );
                    methods.AppendLine( "                Fensanix.Foundation.Messages.Parameter param = new Fensanix.Foundation.Messages.Parameter( \"value\", typeof( " + typeName + " ) );" );
                    methods.AppendLine( "                param.Value = value;" );
                    methods.AppendLine( "                msg.Parameters.Add( param );" );
                    methods.AppendLine( "                m_sink.ProcessMessage( msg );" );
                    methods.AppendLine( "            }" );
                }

                methods.AppendLine( "        }" );

                methods.AppendLine();
            }

            code = code.Replace( "METHODS_AREA_TOKEN", methods.ToString() );

            // The sink and message tokens become full type names, so the generated source needs no
            // using directive for them.
            code = code.Replace( "TYPENAME_IMESSAGESINK_TOKEN", Definitions.TYPENAME_IMESSAGESINK );

            code = code.Replace( "TYPENAME_MESSAGE_TOKEN", Definitions.TYPENAME_MESSAGE );

            code = code.Replace( "TYPENAME_PARAMETER_TOKEN", Definitions.TYPENAME_PARAMETER );

            return code;
        }

        /// <summary>
        /// A nullable type is written as its type argument followed by '?', so
        /// Nullable&lt;int&gt; becomes "System.Int32?". Other generic types are written in C# syntax
        /// with their type arguments. Every other type uses its full name.
        /// </summary>
        static string GetTypeNameAsString( Type type )
        {
            if ( type.IsGenericType )
            {
                if ( type.GetGenericTypeDefinition() == typeof( Nullable<> ) )
                {
                    return type.GetGenericArguments()[0].FullName + "?";
                }
                string name = type.GetGenericTypeDefinition().FullName;
                // Trace Dictionary<string, List<int>>: "System.Collections.Generic.Dictionary`2"
                // is cut at the backtick and each argument is formatted recursively. This gives
                // "System.Collections.Generic.Dictionary<System.String,
                // System.Collections.Generic.List<System.Int32>>".
                name = name.Substring( 0, name.IndexOf( '`' ) );
                string[] args = Array.ConvertAll<Type, string>( type.GetGenericArguments(), GetTypeNameAsString );
                return name + "<" + string.Join( ", ", args ) + ">";
            }
            else
            {
                return type.FullName;
            }
        }

        static Assembly CompileCode( Type interfaceType, string code )
        {
            s_log.Debug( "CompileCode -- Start" );

            // The hash only names the cache file: identical source gives the same name, and any
            // change to the interface or to this assembly's version gives a new one. The 16-byte
            // hash encodes to 24 Base64 characters ending in "==". These are trimmed to 22, and
            // '/' becomes '-' because it cannot appear in a file name.
            MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();

            //Eigenlijk willen we Base64UrlEncoding, zie WS-SecureConversation
            //Echter die methodes zijn private
            //En willen niet per se base64 verbinden met Url
            string fileName = Convert.ToBase64String(md5CryptoServiceProvider.ComputeHash( Encoding.Unicode.GetBytes( code ) ))
                .TrimEnd('=')
                .Replace("/", "-");

            string proxyDir;

            // The directory probe runs once per interface assembly; later calls reuse the stored
            // result. The lock keeps two threads from both probing and failing on the second Add.
            lock ( m_proxyDirPerInterfaceAssembly )
            {
                // Keyed by Assembly, so all interfaces from one assembly share a directory and a
                // single writability probe.
                if ( !m_proxyDirPerInterfaceAssembly.TryGetValue( interfaceType.Assembly, out proxyDir ) )
                {
                    proxyDir = GetProxyDir( interfaceType );
                    m_proxyDirPerInterfaceAssembly.Add( interfaceType.Assembly, proxyDir );
                }
            }

            // There are up to three attempts. Any exception in the first two, including the
            // compile-error exception, is swallowed and the attempt is repeated. The third
            // attempt's exception reaches the caller.
            for ( int i = 0; i < 3; i++ )
            {
                try
                {
                    string pathToDllFileThatPerhapsWillBeCreated = Path.Combine(proxyDir, "Fensanix.Foundation.Messages.Proxy-" + fileName + ".dll");

                    // A DLL already built from the same source is loaded from that exact path
                    // without compiling.
                    if ( File.Exists( pathToDllFileThatPerhapsWillBeCreated ) )
                    {
                        return Assembly.LoadFile( pathToDllFileThatPerhapsWillBeCreated );
                    }

                    CSharpCodeProvider compiler = new CSharpCodeProvider( RuntimeHelperDesktop.GetProviderOptionsForCompilingCSScripts() );

                    CompilerParameters compilerParameters = new CompilerParameters();
                    // The assembly is written to the hashed path, so later calls and later runs
                    // find it in the check above.
                    compilerParameters.GenerateInMemory = false;
                    compilerParameters.OutputAssembly = pathToDllFileThatPerhapsWillBeCreated;
                    // The interface's assembly and this factory's assembly, plus their
                    // dependencies, let the compiler resolve the interface, Message, Parameter,
                    // IMessageSink and the parameter types.
                    AddReferencedAssemblies(compilerParameters, interfaceType.Assembly, typeof(MessageSinkProxyFactory).Assembly);
                    s_log.Debug( "CompileCode -- Referenced assemblies added" );

                    CompilerResults results = compiler.CompileAssemblyFromSource( compilerParameters, code );

                    // All compiler messages are joined, one per line, into both the debug log and
                    // the thrown exception.
                    if ( results.Errors.HasErrors )
                    {
                        s_log.Debug( "CompileCode -- Compilation errors:" );

                        StringBuilder sb = new StringBuilder();

                        foreach ( CompilerError error in results.Errors )
                        {
                            sb.Append( Environment.NewLine );
                            sb.Append( error.ToString() );
                        }

                        s_log.Debug( sb );

                        throw new FensanixException(FensanixErrors.CompileErrorsWhileGeneratingMessageSinkAdapter(s_log, sb.ToString()));
                    }

                    s_log.Debug( "CompileCode -- Code compiled, no errors" );

                    s_log.Debug( "CompileCode -- Done" );

                    return results.CompiledAssembly;
                }
                catch when (i != 2)
                {
                    continue;
                }
            }

            throw new FensanixException(FensanixErrors.CompileErrorsWhileGeneratingMessageSinkAdapter(s_log, null));
        }
        /// <summary>
        /// Prefers a subfolder named after this assembly's version next to the interface assembly.
        /// CreateDirectory succeeds on a folder that already exists, so a probe file is created and
        /// deleted on close to check that the folder can actually be written.
        /// </summary>
        private static string GetProxyDir(Type interfaceType)
        {
            string proxyDir = Path.Combine(Path.GetDirectoryName(interfaceType.Assembly.Location), Assembly.GetExecutingAssembly().GetName().Version.ToString());
            bool directoryAvailable;
            try
            {
                Directory.CreateDirectory(proxyDir);
                using (File.Create(Path.Combine(proxyDir, "touch.lck"), 1, FileOptions.DeleteOnClose))
                {
                    // Intentionally left blank.
                }
                directoryAvailable = true;
            }
            catch
            {
                directoryAvailable = false;
            }

            // When the probe fails, the same version-named subfolder under
            // ReflectionHelper.AssemblyPoolDirectory is used; errors creating it propagate to the
            // caller.
            if (!directoryAvailable)
            {
                proxyDir = Path.Combine(ReflectionHelper.AssemblyPoolDirectory, Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Directory.CreateDirectory(proxyDir);
            }
            return proxyDir;
        }

        /// <summary>
        /// Walks breadth-first from the given assemblies through their references. Each simple name
        /// is recorded case-insensitively before its location is checked, so an assembly is
        /// processed at most once even when it is skipped. For example, if both starting assemblies
        /// reference System, System is added once.
        /// </summary>
        private static void AddReferencedAssemblies(CompilerParameters compilerParameters, params Assembly[] assemblies)
        {
            TordeniaDictionary<string, object> referencedAssemblyNames = new TordeniaDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var assembliesToProcess = new Queue<Assembly>(assemblies);
            while (assembliesToProcess.Count > 0)
            {
                Assembly assembly = assembliesToProcess.Dequeue();
                // Null entries in the params array are skipped.
                if (assembly == null)
                {
                    continue;
                }

                string assemblyName = assembly.GetName().Name;
                if (referencedAssemblyNames.ContainsKey(assemblyName))
                {
                    continue;
                }
                referencedAssemblyNames.Add(assemblyName, null);

                string location;
                try
                {
                    // Dynamic assemblies have no file to reference, so their location is treated
                    // as missing.
                    location = assembly.IsDynamic ? null : assembly.Location;
                }
                catch (NotSupportedException)
                {
                    // 'Dynamic assemblies do not support Location.' in some environments.
                    location = null;
                }
                if (string.IsNullOrEmpty(location) || !File.Exists(location))
                {
                    // Dynamic assemblies, and assemblies loaded directly from a byte array (CLR restriction), have no file location.
                    s_log.DebugFormat("AddReferencedAssemblies -- Skipping '{0}': no file location available", assembly.FullName);
                    continue;
                }
                // References are passed as file paths, which is why only assemblies with a file on
                // disk are added.
                compilerParameters.ReferencedAssemblies.Add(location);

                foreach (var referencedAssemblyName in assembly.GetReferencedAssemblies())
                {
                    // Names already recorded are not resolved again.
                    if (referencedAssemblyNames.ContainsKey(referencedAssemblyName.Name))
                    {
                        // Assembly already added.
                        continue;
                    }
                    // A reference that cannot be resolved is logged, and its own references are
                    // not walked.
                    Assembly referencedAssembly = ReflectionHelper.LoadOrGetAssembly(referencedAssemblyName);
                    if (referencedAssembly == null)
                    {
                        s_log.DebugFormat("AddReferencedAssemblies -- Could not resolve '{0}', referenced by '{1}'", referencedAssemblyName.FullName, assembly.FullName);
                        continue;
                    }
                    assembliesToProcess.Enqueue(referencedAssembly);
                }
            }
        }

        #region Logging

        private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        #endregion

        /// <summary>
        /// Shared by all threads and only added to, so each interface assembly's directory is
        /// decided once per process.
        /// </summary>
        static TordeniaDictionary<Assembly, string> m_proxyDirPerInterfaceAssembly = new TordeniaDictionary<Assembly, string>();

        static class Definitions
        {
            public const string CODE_TEMPLATE =
@"using System;
using System.Reflection;

ASSEMBLY_ATTRIBUTES_TOKEN

namespace Fensanix.Foundation.Messages
{
    public class InterfaceImplementation : INTERFACE_TYPE_TOKEN
    {
        TYPENAME_IMESSAGESINK_TOKEN m_sink;

        public InterfaceImplementation( TYPENAME_IMESSAGESINK_TOKEN sink )
        {
            m_sink = sink;
        }

METHODS_AREA_TOKEN
    }
}
";


            public const string GENERATED_CLASS_CLASSNAME = "InterfaceImplementation";
            public const string GENERATED_CLASS_NAMESPACE = "Fensanix.Foundation.Messages";
            public const string INTERFACE_TYPE_TOKEN = "INTERFACE_TYPE_TOKEN";
            public const string METHODS_AREA_TOKEN = "METHODS_AREA_TOKEN";

            /// <summary>
            /// Taken from the real types, so renaming or moving them keeps the generated source in
            /// step.
            /// </summary>
            public static readonly string TYPENAME_IMESSAGESINK = typeof( IMessageSink ).FullName;
            public const string TYPENAME_IMESSAGESINK_TOKEN = "TYPENAME_IMESSAGESINK_TOKEN";

            public static readonly string TYPENAME_MESSAGE = typeof( Message ).FullName;
            public const string TYPENAME_MESSAGE_TOKEN = "TYPENAME_MESSAGE_TOKEN";

            public static readonly string TYPENAME_PARAMETER = typeof( Parameter ).FullName;
            public const string TYPENAME_PARAMETER_TOKEN = "TYPENAME_PARAMETER_TOKEN";
        }
    }
}
