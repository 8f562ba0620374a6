/*
 * Client for a license service reached over HTTPS with JSON bodies. LicenseHelper resolves each
 * endpoint name against a base URL and sends the request through DoAction. JsonHelper wraps each
 * outgoing data contract in an object keyed by its JSONName and unwraps the outer object of each
 * reply. The data contract classes describe the request parameters and the replies, and every
 * reply inherits ReturnCode from LicenseResult. Constructing a LicenseHelper also changes
 * process-wide ServicePointManager settings, including the certificate check for HTTPS requests.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using SAPBusinessOneLicense.JSON;

namespace SAPBusinessOneLicense
{
    [AttributeUsage(AttributeTargets.Class, Inherited=false, AllowMultiple=true)]
    internal sealed class JSONNameAttribute : Attribute
    {
        // See the attribute guidelines at 
        //  http://go.microsoft.com/fwlink/?LinkId=85236
        readonly string _Name;
        /// <summary>
        /// Becomes the key of the outer JSON object that JsonHelper.JsonSerializer wraps around a
        /// serialized request.
        /// </summary>
        public string Name { get { return _Name; } }
        
        // This is a positional argument
        public JSONNameAttribute(string Name)
        {
            _Name = Name;
        }
    }

    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = true)]
    internal sealed class LicensePathAttribute : Attribute
    {
        // See the attribute guidelines at 
        //  http://go.microsoft.com/fwlink/?LinkId=85236
        readonly string positionalString;

        // This is a positional argument
        public LicensePathAttribute(string path)
        {
            positionalString = path;
        }

        /// <summary>
        /// Holds the endpoint name; each public LicenseHelper call is tagged with the same constant
        /// it passes to DoAction.
        /// </summary>
        public string Path
        {
            get { return positionalString; }
        }
    }

    public sealed class LicenseHelper
    {
        /// <summary>
        /// Base URL that endpoint names are resolved against. It should end in '/', as the
        /// host-and-port constructors' URL does, so that DoAction appends the name instead of
        /// replacing the last path segment.
        /// </summary>
        private string m_url;
        /// <summary>
        /// Optional proxy; when it is null, requests keep the default proxy of HttpWebRequest.
        /// </summary>
        private WebProxy webProxy; 


        /// <summary>
        /// Relative endpoint names, each used both as a LicensePath tag and as the URL suffix for
        /// its call.
        /// </summary>
        private const string IsUserLicensed_Path = "IsUserLicensed";
        private const string GetHardwareKey_Path = "GetHardwareKey";
        private const string GetInstallationNumberList_Path = "GetInstallationNumberList";
        private const string GetSystemNumber_Path = "GetSystemNumber";
        private const string GetLicenseInfo_Path = "GetLicenseInfo";
        private const string GetLoggedInUsers_Path = "GetLoggedInUsers";
        private const string StartLogging_Path = "StartLogging";
        private const string StopLogging_Path = "StopLogging";
        private const string GetLicenseNum_Path = "GetLicenseNum";
        private const string GetLogFileName_Path = "GetLogFileName";
        private const string GetIsLogging_Path = "GetIsLogging";
        private const string LoadLicenseFile_Path = "LoadLicenseFile";
        private const string ResetAllLicenses_Path = "ResetAllLicenses";
        private const string GetVersion_Path = "GetVersion";

        /// <summary>
        /// Kept private so that every instance gets a base URL.
        /// </summary>
        private LicenseHelper()
        {
        }

        public LicenseHelper(string url)
            : this(url, null)
        {
        }

        public LicenseHelper(string url, WebProxy _webProxy)
        {
            this.m_url = url;
            this.webProxy = _webProxy;
            // A zero idle time makes the shared ServicePointManager close connections as soon as
            // they become idle. This applies to every request in the process, not just this
            // client's.
            ServicePointManager.MaxServicePointIdleTime = 0;
            // The handler is added to the static ServicePointManager callback. It therefore runs
            // for HTTPS requests made anywhere in the process and keeps a reference to this
            // instance through IsLicenseServer.
            ServicePointManager.ServerCertificateValidationCallback += delegate(
            object se,
            X509Certificate cert,
            X509Chain chain,
            SslPolicyErrors sslerror)
            {
                if (sslerror == SslPolicyErrors.None)
                {
                    return true;
                }

                // Untrusted certificates are only accepted from the license server.
                HttpWebRequest request = se as HttpWebRequest;
                // A certificate with policy errors is accepted only when the sender is an
                // HttpWebRequest whose host and port match the current base URL. Every other
                // sender or host gets false from this handler.
                return request != null && IsLicenseServer(request.RequestUri);
            };
        }

        public LicenseHelper(string ipAddress, int port)
            : this(ipAddress, port, null)
        {
        }

        /// <summary>
        /// Builds an https base URL from the host and port with the path /license/. The trailing
        /// slash lets DoAction append endpoint names.
        /// </summary>
        public LicenseHelper(string ipAddress, int port, WebProxy _webProxy)
            : this(String.Format("https://{0}:{1}/license/", ipAddress, port), _webProxy)
        {
        }

        /// <summary>
        /// Compares only the host (ignoring case) and the port against m_url, which is read each
        /// time the callback runs, so a later SetPort is taken into account. Scheme and path are
        /// not compared, and the result is false when m_url does not parse as an absolute URI.
        /// </summary>
        private bool IsLicenseServer(Uri uri)
        {
            Uri server;
            return uri != null
                && Uri.TryCreate(m_url, UriKind.Absolute, out server)
                && string.Equals(uri.Host, server.Host, StringComparison.OrdinalIgnoreCase)
                && uri.Port == server.Port;
        }

        /// <summary>
        /// Replaces only the port of the base URL and keeps scheme, host and path. UriBuilder
        /// throws if m_url is not a valid URI.
        /// </summary>
        public void SetPort(int port)
        {
            UriBuilder builder = new UriBuilder(m_url);
            builder.Port = port;

            m_url = builder.ToString();
        }

        private K DoAction<T, K>(T t, string suffix, string method)
            where T : class
            where K : LicenseResult
        {
            // Resolves suffix relative to the base URL. A base ending in /license/ with suffix
            // GetVersion gives the path /license/GetVersion, while a base ending in /license
            // without the slash would give /GetVersion.
            Uri ur = new Uri(new Uri(m_url), suffix);
            var request = (HttpWebRequest)HttpWebRequest.Create(ur.AbsoluteUri);

            request.ContentType = "application/json";
            request.Method = method;
            // Sends the credentials of the current security context if the server asks for Windows
            // authentication.
            request.Credentials = CredentialCache.DefaultCredentials;

            if (webProxy != null)
            {
                request.Proxy = webProxy;
            }

            // Only the POST calls pass a body; the GET calls arrive here with null and send none.
            if (t != null)
            {
                var json = JsonHelper.JsonSerializer(t);
                // Disposing the writer flushes the JSON and closes the request stream, which must
                // happen before GetResponse is called.
                using (var sw = new StreamWriter(request.GetRequestStream()))
                {
                    sw.Write(json);
                }
            }

            string result;
            // GetResponse throws WebException on HTTP error statuses and on network failures, so
            // those never reach deserialization.
            using (var sr = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
            {
                result = sr.ReadToEnd();
            }

            // A reply that lacks ReturnCode or any other member marked IsRequired makes
            // deserialization throw. ReturnCode itself is handed back to the caller unchecked.
            return JsonHelper.JsonDeserializer<K>(result);
        }

        /// <summary>
        /// Overload for calls without a body; passing null as T makes DoAction skip the request
        /// stream.
        /// </summary>
        private K DoAction<K>(string suffix, string method)
            where K : LicenseResult
        {
            return DoAction<object, K>(null, suffix, method);
        }

        /// <summary>
        /// Posts the user, module and installation number, and returns the server's IsUserLicensed
        /// flag together with ReturnCode.
        /// </summary>
        [LicensePath(IsUserLicensed_Path)]
        public IsUserLicensedResult IsUserLicensed(IsUserLicensedParam param)
        {
            return DoAction<IsUserLicensedParam, IsUserLicensedResult>(param, IsUserLicensed_Path, "POST");
        }

        [LicensePath(GetHardwareKey_Path)]
        public GetHardwareKeyResult GetHardwareKey()
        {
            return DoAction<GetHardwareKeyResult>(GetHardwareKey_Path, "GET");
        }

        [LicensePath(GetInstallationNumberList_Path)]
        public GetInstallationNumberListResult GetInstallationNumberList()
        {
            return DoAction<GetInstallationNumberListResult>(GetInstallationNumberList_Path, "GET");
        }

        [LicensePath(GetSystemNumber_Path)]
        public GetSystemNumberResult GetSystemNumber(GetSystemNumberParam param)
        {
            return DoAction<GetSystemNumberParam, GetSystemNumberResult>(param, GetSystemNumber_Path, "POST");
        }

        [LicensePath(GetLicenseInfo_Path)]
        public GetLicenseInfoResult GetLicenseInfo(GetLicenseInfoParam param)
        {
            return DoAction<GetLicenseInfoParam, GetLicenseInfoResult>(param, GetLicenseInfo_Path, "POST");
        }

        [LicensePath(GetLoggedInUsers_Path)]
        public GetLoggedInUsersResult GetLoggedInUsers()
        {
            return DoAction<GetLoggedInUsersResult>(GetLoggedInUsers_Path, "GET");
        }

        /// <summary>
        /// StartLogging and StopLogging are sent as GET without a body, and their replies carry
        /// only ReturnCode.
        /// </summary>
        [LicensePath(StartLogging_Path)]
        public StartLoggingResult StartLogging()
        {
            return DoAction<StartLoggingResult>(StartLogging_Path, "GET");

        }

        [LicensePath(StopLogging_Path)]
        public StopLoggingResult StopLogging()
        {
            return DoAction<StopLoggingResult>(StopLogging_Path, "GET");

        }

        [LicensePath(GetLicenseNum_Path)]
        public GetLicenseNumResult GetLicenseNum(GetLicenseNumParam param)
        {
            return DoAction<GetLicenseNumParam, GetLicenseNumResult>(param, GetLicenseNum_Path, "POST");
        }

        [LicensePath(GetLogFileName_Path)]
        public GetLogFileNameResult GetLogFileName()
        {
            return DoAction<GetLogFileNameResult>(GetLogFileName_Path, "GET");
        }

        [LicensePath(GetIsLogging_Path)]
        public GetIsLoggingResult GetIsLogging()
        {
            return DoAction<GetIsLoggingResult>(GetIsLogging_Path, "GET");
        }

        [LicensePath(LoadLicenseFile_Path)]
        public LoadLicenseFileResult LoadLicenseFile(LoadLicenseFileParam param)
        {
            return DoAction<LoadLicenseFileParam, LoadLicenseFileResult>(param, LoadLicenseFile_Path, "POST");
        }

        [LicensePath(ResetAllLicenses_Path)]
        public ResetAllLicensesResult ResetAllLicenses()
        {
            // Sent as GET with no body; the reply holds only ReturnCode, so the caller must
            // inspect it to learn the outcome.
            return DoAction<ResetAllLicensesResult>(ResetAllLicenses_Path, "GET");
        }

        [LicensePath(GetVersion_Path)]
        public GetVersionResult GetVersion()
        {
            return DoAction<GetVersionResult>(GetVersion_Path, "GET");
        }
    }

    /// <summary>
    /// JsonDeserializer strips the outer object of a reply without checking its key, so the
    /// DataMember names here are matched against the inner object only.
    /// </summary>
    [DataContract]
    [JSONName("getHardwareKeyResult")]
    public class GetHardwareKeyResult : LicenseResult
    {
        [DataMember(Name = "pHK", IsRequired = true)]
        public string pHK;
    }

    [DataContract]
    [JSONName("getInstallationNumberListResult")]
    public class GetInstallationNumberListResult : LicenseResult
    {
        [DataMember(Name = "pInstNum", IsRequired = true)]
        public string pInstNum;
    }

    [DataContract]
    [JSONName("getIsLoggingResult")]
    public class GetIsLoggingResult : LicenseResult
    {
        [DataMember(Name = "IsLogging", IsRequired = true)]
        public bool IsLogging;

    }

    /// <summary>
    /// Request type; JsonSerializer writes it as an outer object keyed getLicenseInfoParam whose
    /// value holds wstrModule and wstrInstallNo.
    /// </summary>
    [DataContract]
    [JSONName("getLicenseInfoParam")]
    public class GetLicenseInfoParam
    {
        [DataMember(Name = "wstrModule", IsRequired = true)]
        public string wstrModule;
        [DataMember(Name = "wstrInstallNo", IsRequired = true)]
        public string wstrInstallNo;

    }

    [DataContract]
    [JSONName("getLicenseInfoResult")]
    public class GetLicenseInfoResult : LicenseResult
    {
        [DataMember(Name = "lNum", IsRequired = true)]
        public long lNum;
        [DataMember(Name = "lAvailable", IsRequired = true)]
        public long lAvailable;
        [DataMember(Name = "lStart", IsRequired = true)]
        public long lStart;
        [DataMember(Name = "lEnd", IsRequired = true)]
        public long lEnd;
    }

    [DataContract]
    [JSONName("getLicenseNumParam")]
    public class GetLicenseNumParam
    {
        [DataMember(Name = "wstrKey", IsRequired = true)]
        public string wstrKey;
        [DataMember(Name = "wstrInstallNo", IsRequired = true)]
        public string wstrInstallNo;
    }

    [DataContract]
    [JSONName("getLicenseNumResult")]
    public class GetLicenseNumResult : LicenseResult
    {
        [DataMember(Name = "plNum", IsRequired = true)]
        public long plNum;

    }

    [DataContract]
    [JSONName("getLogFileNameResult")]
    public class GetLogFileNameResult : LicenseResult
    {
        [DataMember(Name = "wstrLogFileName", IsRequired = true)]
        public string wstrLogFileName;

    }

    [DataContract]
    [JSONName("getLoggedInUsersResult")]
    public class GetLoggedInUsersResult : LicenseResult
    {
        [DataMember(Name = "wbstrLogUsers", IsRequired = true)]
        public string wbstrLogUsers;

    }

    [DataContract]
    [JSONName("getSystemNumberParam")]
    public class GetSystemNumberParam
    {
        [DataMember(Name = "sInstallNo", IsRequired = true)]
        public string sInstallNo;

    }

    [DataContract]
    [JSONName("getSystemNumberResult")]
    public class GetSystemNumberResult : LicenseResult
    {
        [DataMember(Name = "pSysNum", IsRequired = true)]
        public string pSysNum;

    }

    [DataContract]
    [JSONName("getVersionResult")]
    public class GetVersionResult : LicenseResult
    {
        [DataMember(Name = "sVersion", IsRequired = true)]
        public string sVersion;

    }

    [DataContract]
    [JSONName("isUserLicensedParam")]
    public class IsUserLicensedParam
    {
        [DataMember(Name = "wstrUser", IsRequired = true)]
        public string wstrUser;
        [DataMember(Name = "wstrModule", IsRequired = true)]
        public string wstrModule;
        [DataMember(Name = "wstrInstallNo", IsRequired = true)]
        public string wstrInstallNo;

    }

    [DataContract]
    [JSONName("isUserLicensedResult")]
    public class IsUserLicensedResult : LicenseResult
    {
        [DataMember(Name = "IsUserLicensed", IsRequired = true)]
        public bool IsUserLicensed;
    }

    /// <summary>
    /// Base class of every reply type, required by DoAction's constraint on K. Its ReturnCode
    /// member must appear in every reply.
    /// </summary>
    [DataContract]
    [JSONName("licenseResult")]
    public abstract class LicenseResult
    {
        [DataMember(Name = "ReturnCode", IsRequired = true)]
        public long ReturnCode;
    }

    [DataContract]
    [JSONName("loadLicenseFileParam")]
    public class LoadLicenseFileParam
    {
        [DataMember(Name = "NewLicenseFile", IsRequired = true)]
        public string NewLicenseFile;
    }

    /// <summary>
    /// Reply types with no members of their own still read the inherited ReturnCode.
    /// </summary>
    [DataContract]
    [JSONName("loadLicenseFileResult")]
    public class LoadLicenseFileResult : LicenseResult
    {

    }

    [DataContract]
    [JSONName("resetAllLicensesResult")]
    public class ResetAllLicensesResult : LicenseResult
    {

    }

    [DataContract]
    [JSONName("startLoggingResult")]
    public class StartLoggingResult : LicenseResult
    {

    }

    [DataContract]
    [JSONName("stopLoggingResult")]
    public class StopLoggingResult : LicenseResult
    {

    }
}


namespace SAPBusinessOneLicense.JSON
{
    /// <summary>
    /// Converts between data contracts and the wrapped JSON that the license service uses: an outer
    /// object whose single key names the payload.
    /// </summary>
    sealed internal class JsonHelper
    {
        internal static string JsonSerializer<T>(T t)
        {
            var ser = new DataContractJsonSerializer(typeof(T));
            var ms = new MemoryStream();
            ser.WriteObject(ms, t);
            var jsonString = Encoding.Default.GetString(ms.ToArray());
            ms.Close();
            // T must carry JSONNameAttribute; because several may be applied, the first one
            // returned is used.
            var attr = typeof(T).GetCustomAttributes(typeof(JSONNameAttribute), false).FirstOrDefault() as JSONNameAttribute;
            // For IsUserLicensedParam this yields an object with the single key
            // isUserLicensedParam whose value is the serialized members.
            return "{" + string.Format("\"{0}\":{1}", attr.Name, jsonString) + "}";
        }

        internal static T JsonDeserializer<T>(string jsonStringParam)
        {
            // Finds the position of the second '{' in the reply, where the inner object starts. In
            // a reply that begins with the key getVersionResult, that brace is at index 20: the
            // opening brace, 18 characters of quoted key, then the colon.
            var pair = jsonStringParam.Select((ch, i) => new { character = ch, index = i }).Where(p => p.character == '{').Skip(1).FirstOrDefault();
            // Takes the text from that brace up to, but not including, the last character, which
            // drops the outer closing brace. The reply must therefore contain at least two '{' and
            // end exactly with the outer '}'.
            string jsonString = jsonStringParam.Substring(pair.index, jsonStringParam.Length - 1 - pair.index);
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(jsonString));
            // The member names of T are matched against the inner object, and a missing required
            // member throws here.
            return (T)serializer.ReadObject(ms);
        }
    }
}
