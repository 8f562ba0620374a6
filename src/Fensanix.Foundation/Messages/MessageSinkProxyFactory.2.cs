/*
 * Builds a class at run time that implements a given interface by turning each call into a Message
 * and handing it to an IMessageSink. Create calls GenerateCode, which fills a source template with
 * one method or property per interface member. It then calls CompileCode, which hashes that source
 * and either loads a DLL already compiled under that hash or compiles the source to that file,
 * with references collected by AddReferencedAssemblies. The folder for these DLLs is picked once
 * per interface assembly and kept in a static dictionary for later calls. The returned type's
 * constructor takes the sink.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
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
        #region \[Constructors\]

        //-========================================================================
        public MessageSinkProxyFactory()
        //-========================================================================
        {}

        #endregion

        #region Fields

        static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
        /// <summary>
        /// Maps each interface's assembly to the folder chosen for its proxy DLLs, so the write
        /// test and fallback in CompileCode run once per assembly for as long as the process lives.
        /// </summary>
        static TordeniaDictionary<Assembly,string> m_proxyDirPerInterfaceAssembly = new TordeniaDictionary<Assembly,string>();

        #endregion

        #region Public

        //-========================================================================
        public static Type Create( Type interfaceType )
        //-========================================================================
        {
            // Every generated assembly declares the same namespace and class name, so the type is
            // looked up in the assembly just compiled or loaded, not globally.
            string code = GenerateCode( interfaceType );
            Assembly compiled = CompileCode( interfaceType, code );
            return compiled.GetType( string.Format( "{0}.{1}",
                                                    Definitions.GENERATED_CLASS_NAMESPACE,
                                                    Definitions.GENERATED_CLASS_CLASSNAME ) );
        }

        #endregion

        #region Private

        //-========================================================================
        private static string GenerateCode( Type interfaceType )
        //-========================================================================
        {
            // The executing assembly's version becomes part of the source, so it also changes the
            // hash and therefore the DLL file name that CompileCode picks.
            string assemblyAttributes
              = "[assembly: AssemblyCompany( \"Fensanix\" )]"   + Environment.NewLine +
                "[assembly: AssemblyCopyright( \"Copyright © 2004-2011\" )]" + Environment.NewLine +
                "[assembly: AssemblyVersion( \"" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\" )]";

            // Only the assembly attributes and the implemented interface are filled in here; the
            // other tokens are replaced at the end, after the member bodies that contain them are
            // in place.
            string code 
              = Definitions.CODE_TEMPLATE.Replace( "ASSEMBLY_ATTRIBUTES_TOKEN", assemblyAttributes )
                                         .Replace( "INTERFACE_TYPE_TOKEN", interfaceType.FullName );

            StringBuilder methods = new StringBuilder();

            // GetMethods of an interface gives only its own methods, so those of the interfaces it
            // inherits are added.
            List<Type> interfaceTypes = new List<Type>( interfaceType.GetInterfaces() );
            // The interface itself goes first, so its own members are written before those it
            // inherits; GetInterfaces on an interface returns every inherited interface, including
            // indirect ones.
            interfaceTypes.Insert( 0, interfaceType );

            // Every method is emitted as returning void and as public, so interfaces whose methods
            // return values will not compile. Property accessors are written with their property
            // below.
            foreach ( Type declaringType in interfaceTypes )
            foreach ( MethodInfo mi in declaringType.GetMethods() )
            {
                if ( mi.IsSpecialName )
                {
                    continue;
                }

                methods.Append(   "        public void " + mi.Name + "( " );

                // Empty before the first parameter and a comma after it, so parameters (int a,
                // string b) are written as "( System.Int32 a, System.String b )" and no parameters
                // as "(  )".
                string paramSeparator = "";
                foreach ( ParameterInfo paramInfo in mi.GetParameters() )
                {
                    methods.Append(   paramSeparator      + GetTypeNameAsString( paramInfo.ParameterType )
                                                          + " "
                                                          + paramInfo.Name );
                    paramSeparator = ", ";
                }

                methods.Append(   " )" + Environment.NewLine );
                methods.Append(   "        {"                                                       + Environment.NewLine );
                // The message is named after the interface that declares the method, which matches
                // the "{0}.{1}" name Message.FromInterfaceMethod builds; for a method Foo
                // inherited from NS.IBase the name is "NS.IBase.Foo".
                methods.Append(   "            TYPENAME_MESSAGE_TOKEN msg = new TYPENAME_MESSAGE_TOKEN( \"" 
                                                                                                    + declaringType.FullName + "." + mi.Name + "\" );"                   + Environment.NewLine );
                if ( mi.GetParameters().Length != 0 )
                {
                    methods.AppendLine(   "            Fensanix.Foundation.Messages.Parameter param;" );
                    foreach ( ParameterInfo paramInfo in mi.GetParameters() )
                    {
                        // Each argument is wrapped with its parameter name, its declared type and
                        // its run-time value, and added in declaration order, the same order
                        // FromInterfaceMethod uses.
                        methods.AppendLine(   "            param = new Fensanix.Foundation.Messages.Parameter( \"" + paramInfo.Name + "\", typeof( " + GetTypeNameAsString( paramInfo.ParameterType ) + " ) );" );
                        methods.AppendLine(   "            param.Value = " + paramInfo.Name + ";"                   );
                        methods.AppendLine(   "            msg.Parameters.Add( param );"                           );
                    }
                }
                methods.AppendLine(   "            m_sink.ProcessMessage( msg );"                           );
                methods.AppendLine(   "        }"                                                       );
                methods.AppendLine();
            }

            // A property's set accessor sends its value as the parameter "value" under the
            // accessor's name; its get accessor sends a message under its name and returns the
            // type's default, as the sink returns nothing.
            foreach ( Type declaringType in interfaceTypes )
            foreach ( PropertyInfo pi in declaringType.GetProperties() )
            {
                // Unlike methods, a property keeps its real type, which its getter needs in order
                // to return a default of that type.
                string typeName = GetTypeNameAsString( pi.PropertyType );
                methods.AppendLine(   "        public " + typeName + " " + pi.Name                     );
                methods.AppendLine(   "        {"                                                       );
                if ( pi.CanRead )
                {
                    methods.AppendLine(   "            get { m_sink.ProcessMessage( new TYPENAME_MESSAGE_TOKEN( \"" + declaringType.FullName + ".get_" + pi.Name + "\" ) ); return default( " + typeName + " ); }" );
                }
                // A read-only or write-only property gets only the accessor it declares, which is
                // what implementing the interface requires.
                if ( pi.CanWrite )
                {
                    methods.AppendLine(   "            set"                                                 );
                    methods.AppendLine(   "            {"                                                   );
                    methods.AppendLine(   "                TYPENAME_MESSAGE_TOKEN msg = new TYPENAME_MESSAGE_TOKEN( \"" + declaringType.FullName + ".set_" + pi.Name + "\" );" );
                    methods.AppendLine(   "                Fensanix.Foundation.Messages.Parameter param = new Fensanix.Foundation.Messages.Parameter( \"value\", typeof( " + typeName + " ) );" );
                    methods.AppendLine(   "                param.Value = value;"                                );
                    methods.AppendLine(   "                msg.Parameters.Add( param );"                        );
                    methods.AppendLine(   "                m_sink.ProcessMessage( msg );"                       );
                    methods.AppendLine(   "            }"                                                   );
                }
                methods.AppendLine(   "        }"                                                       );
                methods.AppendLine();
            }

            // METHODS_AREA_TOKEN has to be replaced before the type-name tokens, because the
            // member bodies just inserted contain TYPENAME_MESSAGE_TOKEN; in the opposite order
            // those tokens would stay in the source and fail to compile.
            code = code.Replace( "METHODS_AREA_TOKEN", methods.ToString() );
            code = code.Replace( Definitions.TYPENAME_IMESSAGESINK_TOKEN, Definitions.TYPENAME_IMESSAGESINK );
            code = code.Replace( Definitions.TYPENAME_MESSAGE_TOKEN, Definitions.TYPENAME_MESSAGE );
            code = code.Replace( Definitions.TYPENAME_PARAMETER_TOKEN, Definitions.TYPENAME_PARAMETER );

            return code;
        }

        //-========================================================================
        private static string GetTypeNameAsString( Type type )
        //-========================================================================
        {
            // Nullable<T> is written as "T?"; other generic types are written with their type
            // arguments, and nested types use '.' instead of '+'.
            if ( type.IsGenericType )
            {
                Type[] args = type.GetGenericArguments();
                // Nullable<int> becomes "System.Int32?" through the recursive call on its single
                // argument.
                if ( type.GetGenericTypeDefinition() == typeof( Nullable<> ) )
                {
                    return GetTypeNameAsString( args[0] ) + "?";
                }
                string name = type.GetGenericTypeDefinition().FullName.Replace( '+', '.' );
                int tick;
                // Every backtick and the digits after it are removed, not just the first, because
                // a type nested in a generic type has one suffix per level;
                // "System.Collections.Generic.Dictionary`2" becomes
                // "System.Collections.Generic.Dictionary".
                while ( ( tick = name.IndexOf( '`' ) ) >= 0 )
                {
                    int end = tick + 1;
                    while ( end < name.Length && char.IsDigit( name[end] ) ) end++;
                    name = name.Remove( tick, end - tick );
                }
                string[] argNames = new string[args.Length];
                // Arguments are spelled recursively, so Dictionary<string, List<int>> gives
                // "System.Collections.Generic.Dictionary<System.String,
                // System.Collections.Generic.List<System.Int32>>".
                for ( int i = 0; i < args.Length; i++ )
                {
                    argNames[i] = GetTypeNameAsString( args[i] );
                }
                return name + "<" + string.Join( ", ", argNames ) + ">";
            }
            // FullName includes the namespace, so the generated source needs no using directives
            // for parameter or property types.
            return type.FullName.Replace( '+', '.' );
        }

        //-========================================================================
        private static Assembly CompileCode( Type interfaceType, string code )
        //-========================================================================
        {
            s_log.Debug( "CompileCode -- Start" );
            MD5CryptoServiceProvider md5provider = new MD5CryptoServiceProvider();
            // An MD5 hash of the whole generated source, taken over its UTF-16 bytes, names the
            // DLL, so identical source always maps to the same file. The 16-byte hash gives 24
            // base64 characters ending in "=="; trimming leaves 22, and '/' is replaced because it
            // cannot appear in a file name.
            string md5hash = Convert.ToBase64String( md5provider.ComputeHash( Encoding.Unicode.GetBytes( code ) ) )
                                    .TrimEnd( '=' )  // Specified base64 encoded string contains invalid base64 characters. Hence trim and replace invalid chars
                                    .Replace( '/', '-' );

            string proxyDllsDir;
            if ( !m_proxyDirPerInterfaceAssembly.TryGetValue( interfaceType.Assembly, out proxyDllsDir ) )
            {
                // Let's create a new dir
                proxyDllsDir = Path.Combine( Path.GetDirectoryName( interfaceType.Assembly.Location ),
                                             Assembly.GetExecutingAssembly().GetName().Version.ToString() );

                // The preferred folder is a subfolder named by this assembly's version, beside the
                // interface's assembly file. A temporary file opened with DeleteOnClose checks
                // that files can be created there and removes itself on dispose. If either step
                // fails, the same version-named subfolder under
                // ReflectionHelper.AssemblyPoolDirectory is used instead, and a failure to create
                // that folder leaves CompileCode as an exception.
                try
                {
                    Directory.CreateDirectory( proxyDllsDir );

                    // Let's see if we are able to create new files in the directory
                    using ( File.Create( Path.Combine( proxyDllsDir, "touch.lck" ), 1, FileOptions.DeleteOnClose ) )
                    {}
                }
                catch
                {
                    proxyDllsDir = Path.Combine( ReflectionHelper.AssemblyPoolDirectory,
                                                 Assembly.GetExecutingAssembly().GetName().Version.ToString() );
                    Directory.CreateDirectory( proxyDllsDir );
                }
                // The fallback folder is stored as well, so a folder that failed the test is not
                // tried again.
                m_proxyDirPerInterfaceAssembly.Add( interfaceType.Assembly, proxyDllsDir );
            }

            const Int32 numberOfAttempts = 3;
            // Any exception inside an attempt, including the one thrown below for compile errors,
            // is caught and the attempt repeated; only the third failure is rethrown to the
            // caller.
            for ( Int32 attempt = 0; attempt < numberOfAttempts; attempt++ )
            {
                // ------------------------------------
                // Workaround:
                // Occassional multithreaded behavior of file handling
                // sometimes results in corruption of the compilation
                // process (the file is free for 'delete', but not for
                // 'creation'). The file is later saved in an uncompilable
                // state and hence cannot be used any more. Anyway, the
                // GetAssemblies WCF service call usually works again,
                // because probably the file delete-create dance does
                // not happen within the same millisecond.
                // ------------------------------------
                try
                {
                    string compiledFilename = Path.Combine( proxyDllsDir, "Fensanix.Foundation.Messages.Proxy-" + md5hash + ".dll" );
                    // A DLL with this hash was compiled from identical source, by this or an
                    // earlier process, so it is loaded from disk instead of being compiled again.
                    if ( File.Exists( compiledFilename ) )
                    {
                        return Assembly.LoadFile( compiledFilename );
                    }
                    CSharpCodeProvider cscp = new CSharpCodeProvider( RuntimeHelperDesktop.GetProviderOptionsForCompilingCSScripts() );
                    CompilerParameters cp = new CompilerParameters();

                    // Writing to the hashed file name is what lets later calls and processes find
                    // the result through the File.Exists check above.
                    cp.GenerateInMemory = false;
                    cp.OutputAssembly = compiledFilename;

                    // References start from the interface's assembly, for the types in its
                    // signatures, and from this assembly, for Message, Parameter and IMessageSink,
                    // then extend to everything those two reference.
                    AddReferencedAssemblies( cp, interfaceType.Assembly,
                                                 Assembly.GetExecutingAssembly() );
                    s_log.Debug( "CompileCode -- Referenced assemblies added" );

                    CompilerResults cr = cscp.CompileAssemblyFromSource( cp, code );
                    // All compiler errors are joined on separate lines, logged and put into the
                    // exception, which the retry handler then catches like any other failure.
                    if ( cr.Errors.HasErrors )
                    {
                        s_log.Debug( "CompileCode -- Compilation errors:" );
                        StringBuilder sb = new StringBuilder();
                        foreach ( CompilerError error in cr.Errors )
                        {
                            sb.Append( Environment.NewLine );
                            sb.Append( error.ToString() );
                        }
                        s_log.Debug( sb );
                        throw new FensanixException( FensanixErrors.CompileErrorsWhileGeneratingMessageSinkAdapter( s_log, sb.ToString() ) );
                    }
                    else
                    {
                        s_log.Debug( "CompileCode -- Code compiled, no errors" );
                        s_log.Debug( "CompileCode -- Done" );
                        return cr.CompiledAssembly;
                    }
                    
                }
                catch
                {
                    if ( attempt == numberOfAttempts - 1 )
                    {
                        // We did not make it, the workaround did not help -> rethrow
                        throw;
                    }
                }
            }
            throw new FensanixException( FensanixErrors.CompileErrorsWhileGeneratingMessageSinkAdapter( s_log, null ) );
        }

        //-========================================================================
        private static void AddReferencedAssemblies( CompilerParameters compilerParameters, params Assembly[] assemblies )
        //-========================================================================
        {
            // This is a breadth-first walk over the reference graph starting from the given
            // assemblies. The visited dictionary keeps any assembly from being added twice and
            // stops reference cycles from looping forever.
            TordeniaDictionary<Assembly, object> assembliesAlreadyVisited = new TordeniaDictionary<Assembly,object>();
            Queue<Assembly> assembliesToVisit = new Queue<Assembly>( assemblies );

            while ( assembliesToVisit.Count > 0 )
            {
                Assembly assembly = assembliesToVisit.Dequeue();
                if ( assembliesAlreadyVisited.ContainsKey( assembly ) )
                {
                    // Skip assemblies that were already added
                    continue;
                }
                compilerParameters.ReferencedAssemblies.Add( assembly.Location );
                assembliesAlreadyVisited.Add( assembly, null );

                // Enqueue the referenced assemblies
                foreach ( AssemblyName referencedAssemblyName in assembly.GetReferencedAssemblies() )
                {
                    // Each reference is loaded into the current domain by name so that its own
                    // references can be reached; a reference that fails to load throws, which ends
                    // the walk and counts as a failed attempt in CompileCode.
                    Assembly referencedAssembly = Assembly.Load( referencedAssemblyName );
                    assembliesToVisit.Enqueue( referencedAssembly );
                }
            }
        }

        #endregion

        #region Definitions

        private static class Definitions
        {
            /// <summary>
            /// This is the source skeleton of the proxy: a class named by GENERATED_CLASS_NAMESPACE
            /// and GENERATED_CLASS_CLASSNAME that implements the interface and keeps the
            /// constructor's sink in m_sink for every generated member to use. The upper-case words
            /// are placeholders replaced in GenerateCode.
            /// </summary>
            public const string CODE_TEMPLATE
                      = "using System;\r\n" +
                        "using System.Reflection;\r\n" +
                        "\r\n" +
                        "ASSEMBLY_ATTRIBUTES_TOKEN\r\n" +
                        "\r\n" +
                        "namespace Fensanix.Foundation.Messages\r\n" +
                        "{\r\n" +
                        "    public class InterfaceImplementation : INTERFACE_TYPE_TOKEN\r\n" +
                        "    {\r\n" +
                        "        TYPENAME_IMESSAGESINK_TOKEN m_sink;\r\n" +
                        "\r\n" +
                        "        public InterfaceImplementation( TYPENAME_IMESSAGESINK_TOKEN sink )\r\n" +
                        "        {\r\n" + 
                        "            m_sink = sink;\r\n" + 
                        "        }\r\n" +
                        "\r\n" + 
                        "METHODS_AREA_TOKEN\r\n" +
                        "    }\r\n" +
                        "}\r\n";

            public const string GENERATED_CLASS_NAMESPACE = "Fensanix.Foundation.Messages";
            public const string GENERATED_CLASS_CLASSNAME = "InterfaceImplementation";

            public const string TYPENAME_IMESSAGESINK_TOKEN = "TYPENAME_IMESSAGESINK_TOKEN";
            /// <summary>
            /// These names come from the real types, so the generated source names the same
            /// IMessageSink, Message and Parameter that this assembly uses.
            /// </summary>
            static public readonly string TYPENAME_IMESSAGESINK = typeof( IMessageSink ).FullName;

            public const string TYPENAME_MESSAGE_TOKEN = "TYPENAME_MESSAGE_TOKEN";
            static public readonly string TYPENAME_MESSAGE = typeof( Message ).FullName;

            public const string TYPENAME_PARAMETER_TOKEN = "TYPENAME_PARAMETER_TOKEN";
            static public readonly string TYPENAME_PARAMETER = typeof( Parameter ).FullName;

            public const string INTERFACE_TYPE_TOKEN = "INTERFACE_TYPE_TOKEN";
            public const string METHODS_AREA_TOKEN = "METHODS_AREA_TOKEN";
        }

        #endregion
    }
}
