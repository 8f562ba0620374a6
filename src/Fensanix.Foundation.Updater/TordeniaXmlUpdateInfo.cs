/*
 * Represents one update entry of the manifest and reads the manifest itself. Each entry carries a
 * version range, download URL, MD5 and description. ExistsOnServer probes either a local file or
 * an HTTP location, and Parse turns every Update element under the TordeniaUpdateInfo root into an
 * entry. Version comparisons decide whether an entry applies to the running version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace Fensanix.Foundation.Updater
{
    public class TordeniaXmlUpdateInfo
    {
        /// <summary>
        /// Both bounds default to 0.0 until set. The string setters throw on text that is not a
        /// valid version.
        /// </summary>
        private Version m_minVersion = new Version();
        private Version m_maxVersion = new Version();

        public string MinVersion { get { return m_minVersion.ToString(); } set { m_minVersion = new Version(value); } }
        public string MaxVersion { get { return m_maxVersion.ToString(); } set { m_maxVersion = new Version(value); } }
        public string Url;
        public string MD5;
        public string Description;

        /// <summary>
        /// Both bounds are exclusive. For the range 1.0–2.0, version 1.0 gives false, 1.5 gives
        /// true and 2.0 gives false.
        /// </summary>
        public bool IsPossibleUpdate(Version version)
        {
            return (m_minVersion < version) && (version < m_maxVersion);
        }
        public bool IsHigherUpdate(Version version)
        {
            // True when the entry starts above the running version, for example current 1.5 and
            // MinVersion 2.0.
            return version < m_minVersion;
        }

        public static bool ExistsOnServer(Uri location)
        {
            // Any URI whose text starts with "file" is checked on disk. Everything else gets a web
            // request, where a non-success status throws a WebException and any exception yields
            // false.
            if (location.ToString().StartsWith("file"))
            {
                return File.Exists(location.LocalPath);
            }
            else
            {
                try
                {
                    HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(location.AbsoluteUri);
                    HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                    response.Close();

                    return response.StatusCode == HttpStatusCode.OK;
                }
                catch { return false; }
            }
        }
        public static TordeniaXmlUpdateInfo[] Parse(Uri location)
        {
            List<TordeniaXmlUpdateInfo> updates = new List<TordeniaXmlUpdateInfo>();
            try
            {
                XmlDocument XMLDoc = new XmlDocument();
                // A null resolver stops the loader from fetching external DTDs or entities.
                XMLDoc.XmlResolver = null;
                XMLDoc.Load(location.AbsoluteUri);
                XmlNodeList nodes = XMLDoc.DocumentElement.SelectNodes("/TordeniaUpdateInfo/Update");
                foreach (XmlNode node in nodes)
                {
                    if (node == null)
                        return null;

                    // A missing child element makes the indexer return null, so reading InnerText
                    // throws. The catch then returns null, which discards every entry and not just
                    // the bad one. Invalid version text fails the same way.
                    updates.Add(new TordeniaXmlUpdateInfo()
                    {
                        MinVersion = node["MinVersion"].InnerText,
                        MaxVersion = node["MaxVersion"].InnerText,
                        Url = node["Url"].InnerText,
                        MD5 = node["MD5"].InnerText,
                        Description = node["Description"].InnerText
                    });
                }

                return updates.ToArray();
            }
            catch { return null; }
        }
    }
}
