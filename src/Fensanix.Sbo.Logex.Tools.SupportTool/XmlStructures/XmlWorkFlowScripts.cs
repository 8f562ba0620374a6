using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures
{
    /// <summary>
    /// The hash of every standard workflow script per release branch, collected from the
    /// developer folders. The per-version hashes are stored as a list and worked on as a
    /// dictionary: LoadDict fills the dictionaries after loading, SaveDict writes them back
    /// before saving.
    /// </summary>
    public class XmlWorkFlowScripts : IXMLStorage
    {
        public List<XmlWorkFlowScript> Workflows { get; set; } = new List<XmlWorkFlowScript>();

        public string GetFilename()
        {
            return "WorkFlowScripts.xml";
        }

        public void LoadDict()
        {
            foreach (XmlWorkFlowScript workflow in this.Workflows)
            {
                workflow.VerInf = new Dictionary<string, string>();
                foreach (XmlWorkFlowVersion version in workflow.Versions)
                    workflow.VerInf[version.Version] = version.Md5;
            }
        }

        public void SaveDict()
        {
            foreach (XmlWorkFlowScript workflow in this.Workflows)
                workflow.Versions = workflow.VerInf.Select(v => new XmlWorkFlowVersion { Version = v.Key, Md5 = v.Value }).ToList();
        }

        /// <summary>
        /// Forgets the hashes of one version, before that branch is read again.
        /// </summary>
        public void CleanVersion(string version)
        {
            foreach (XmlWorkFlowScript workflow in this.Workflows)
                workflow.VerInf.Remove(version);
        }

        /// <summary>
        /// Stores the hash of a workflow script in a version, adding the workflow when it is new.
        /// </summary>
        public void Add(string name, string version, string md5)
        {
            XmlWorkFlowScript workflow = this.ElementWithName(name);
            if (workflow == null)
            {
                workflow = new XmlWorkFlowScript { Name = name, VerInf = new Dictionary<string, string>() };
                this.Workflows.Add(workflow);
            }
            workflow.VerInf[version] = md5;
        }

        /// <summary>
        /// Null when no workflow has the name.
        /// </summary>
        public XmlWorkFlowScript ElementWithName(string name)
        {
            return this.Workflows.FirstOrDefault(w => w.Name == name);
        }
    }

    /// <summary>
    /// One standard workflow script; Md5, Version and UpdateTime are the findings of a check
    /// against a database and are not stored.
    /// </summary>
    public class XmlWorkFlowScript
    {
        public string Name { get; set; }

        public List<XmlWorkFlowVersion> Versions { get; set; } = new List<XmlWorkFlowVersion>();

        /// <summary>
        /// Hash of the script per version.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> VerInf { get; set; } = new Dictionary<string, string>();

        [XmlIgnore]
        public string Md5 { get; set; }

        [XmlIgnore]
        public string Version { get; set; }

        [XmlIgnore]
        public string UpdateTime { get; set; }
    }

    public class XmlWorkFlowVersion
    {
        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string Md5 { get; set; }
    }
}
