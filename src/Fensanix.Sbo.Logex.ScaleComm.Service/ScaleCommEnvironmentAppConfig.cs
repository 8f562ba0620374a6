/*
 * Builds a hardware-interfacing environment from the application config. The hwIntf.Environment
 * section is read as XML. Each listener child creates a listener on this environment, and every
 * dev child becomes one entry of a single add-devices command. That command is passed to
 * ProcessCommand with an internal client, whose incoming messages are only logged.
 */
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.HWInterfacing.Clients;
using System.Configuration;
using System.Xml;
using Fensanix.Foundation.HWInterfacing.Data;
using System.Text;

namespace Fensanix.Sbo.Logex.ScaleComm.Service {
    class ScaleCommEnvironmentAppConfig : Environment {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Client passed as the sender of the add-devices command; every message it receives is
        /// logged by m_client_OnMsgReceived.
        /// </summary>
        private InternalClient m_client;

        public ScaleCommEnvironmentAppConfig(string code) :
            base(code) {

            var confHwintf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                .GetSection("hwIntf.Environment") as DefaultSection;

            m_client = new InternalClient();
            m_client.OnMsgReceived += m_client_OnMsgReceived;

            IDataBlock dbCommand = new XmlDataBlock("env");
            dbCommand.SetAttribute("cmd", "add-devices");

            XmlDocument xmlDoc = new XmlDocument();
            // Mono's DefaultSection keeps no raw XML (GetRawXml gives ""): the section is then taken from the file
            string rawXml = confHwintf.SectionInformation.GetRawXml();
            if (string.IsNullOrEmpty(rawXml)) rawXml = System.Xml.Linq.XDocument.Load(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath).Root.Element("hwIntf.Environment").ToString();
            xmlDoc.LoadXml(rawXml);

            XmlNode nodeHwIntfEnv = xmlDoc.GetElementsByTagName("hwIntf.Environment")[0];
            // Only children named listener or dev are acted on; any other child node, such as a
            // comment or whitespace, is skipped.
            foreach (XmlNode node in nodeHwIntfEnv.ChildNodes) {
                if (node.Name == "listener") {
                    Listener.Create(this, new XmlDataBlock(xmlDoc, node));
                } else if (node.Name == "dev") {
                    // Each dev element adds one child to the shared dbCommand, so all configured
                    // devices go to ProcessCommand in one call.
                    IDataBlock dbDev = dbCommand.GetNewChild("dev");
                    dbDev.SetAttribute("mode", "enabled");

                    foreach (XmlAttribute confAttr in node.Attributes) {
                        dbDev.SetAttribute(confAttr.Name, confAttr.Value);
                    }
                }
            }

            ProcessCommand(m_client, dbCommand);
        }

        private void m_client_OnMsgReceived(
            InternalClient sender,
            IDataBlock data
        ) {
            // The block is serialized with the client's own DataParser and decoded as UTF-8 only
            // to build the log text.
            s_log.InfoFormat("Rx'd msg:\r\n{0}", Encoding.UTF8.GetString(m_client.DataParser.DataToBuffer(data)));
        }
    }
}
