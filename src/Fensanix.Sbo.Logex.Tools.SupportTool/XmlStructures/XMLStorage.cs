using System;
using System.IO;
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures
{
    /// <summary>
    /// Reads and writes one XML settings file of the support tool. The file name comes from the
    /// stored type; a per-user file lives in the user's application data folder under
    /// Fensanix\SupportTool, any other beside the program.
    /// </summary>
    public class XMLStorage<T> where T : class, IXMLStorage, new()
    {
        private readonly bool m_perUser;

        public XMLStorage(bool perUser)
        {
            m_perUser = perUser;
        }

        /// <summary>
        /// Full path of the file this storage reads and writes.
        /// </summary>
        public string FilePath
        {
            get
            {
                string directory = m_perUser
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ConstDefinitions.PROG_FENSANIX, "SupportTool")
                    : AppDomain.CurrentDomain.BaseDirectory;
                return Path.Combine(directory, new T().GetFilename());
            }
        }

        /// <summary>
        /// Returns null when the file does not exist yet.
        /// </summary>
        public T Load()
        {
            string path = this.FilePath;
            if (!File.Exists(path))
                return null;

            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public void Save(T data)
        {
            string path = this.FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, data);
            }
        }
    }
}
