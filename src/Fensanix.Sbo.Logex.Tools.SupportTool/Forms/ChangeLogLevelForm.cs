/*
 * Lets the user pick a log4net level for the config file named in the constructor and writes it
 * back to that file. The Shown handler fills the name-to-level map and the combo box, loads the
 * XML, and adds a root level of WARN if the root has none. The OK handler then edits that loaded
 * document and saves it over the same path, so it depends on Shown having run first. Unless in dev
 * mode, only levels whose enum value is not above WARN are offered.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.WinGui.Sbo;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Xml;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public partial class ChangeLogLevelForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Maps each level's name back to its enum value, so OK can check whether the selected text
        /// means OFF.
        /// </summary>
        private TordeniaDictionary<String, LogLevels> m_levels = new TordeniaDictionary<String, LogLevels>();
        private string m_logFile;
        XmlDocument m_xmlDoc = new XmlDocument();
        bool m_isDevMode;

        public ChangeLogLevelForm(string logFile, bool isDevMode)
        {
            InitializeComponent();
            m_logFile = logFile;
            m_isDevMode = isDevMode;
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK leaves the file untouched and the dialog open.
            if (m_cmbLevels.SelectedItem == null)
            {
                return;
            }
            string levelStr = m_cmbLevels.SelectedItem.ToString();
            // For any level but OFF, every appender filter gets levelMin set to the chosen level
            // and levelMax set to FATAL. For example, picking INFO gives the range INFO to FATAL.
            // With OFF, the filters keep their values and only the root level changes.
            if (m_levels[levelStr] != LogLevels.OFF)
            {
                XmlNodeList filterNodes = m_xmlDoc.SelectNodes("/configuration/log4net/appender/filter");
                if (filterNodes != null && filterNodes.Count > 0)
                {
                    foreach (XmlNode filterNode in filterNodes)
                    {
                        XmlNode minNode = filterNode.SelectSingleNode("levelMin");
                        XmlNode maxNode = filterNode.SelectSingleNode("levelMax");
                        if (minNode != null)
                        {
                            minNode.Attributes["value"].Value = levelStr;
                        }
                        if (maxNode != null)
                        {
                            maxNode.Attributes["value"].Value = LogLevels.FATAL.ToString();
                        }
                    }
                }
            }
            // root/level exists here, because Shown either found it, added it, or disabled the OK
            // button.
            m_xmlDoc.SelectSingleNode("/configuration/log4net/root/level").Attributes["value"].Value = levelStr;
            // Saving also writes out a level element that Shown inserted.
            m_xmlDoc.Save(m_logFile);
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        
        private void ChangeLogLevelForm_Shown(object sender, EventArgs e)
        {
            foreach (LogLevels lvl in Enum.GetValues(typeof(LogLevels)))
            {
                // Every enum value goes into the map, even those left out of the combo box.
                m_levels.Add(lvl.ToString(), lvl);
                // fill the combobox with allowed levels
                if (m_isDevMode || lvl <= LogLevels.WARN)
                {
                    m_cmbLevels.Items.Add(lvl.ToString());
                }
            }

            m_tbLogFile.Text = Path.GetFileName(m_logFile);
            m_xmlDoc.Load(m_logFile);
            XmlNode rootNode = m_xmlDoc.SelectSingleNode("/configuration/log4net/root");
            XmlNode rootLevelNode = m_xmlDoc.SelectSingleNode("/configuration/log4net/root/level");
            // if no LOG-Level specified - set it to WARN as a default
            if (rootLevelNode == null && rootNode != null)
            {
                rootLevelNode = m_xmlDoc.CreateNode(XmlNodeType.Element, "level", null);
                rootLevelNode.Attributes.Append(m_xmlDoc.CreateAttribute("value"));
                rootLevelNode.Attributes["value"].Value = LogLevels.WARN.ToString();
                rootNode.AppendChild(rootLevelNode);
            }

            // This is null only when the file has no log4net root element, and then editing is
            // blocked.
            if (rootLevelNode != null)
            {
                // If the file's value matches no combo item, the selection stays empty and OK does
                // nothing.
                m_cmbLevels.SelectedItem = rootLevelNode.Attributes["value"].Value;
            }
            else
            {
                m_cmbLevels.Enabled = false;
                m_btnOk.Enabled = false;
                MessageBox.Show("There is no LOG-Level information in the config file!");
            }
        }
    }
}
