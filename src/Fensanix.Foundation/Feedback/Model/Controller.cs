using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Fensanix.Foundation.Feedback.Model
{
    /// <summary>
    /// Gathers the feedback of a company database in memory (the <see cref="FeedbackDataCache"/>
    /// values and the modules with their entries) and gives it as the XML text that a feedback
    /// record stores. A null company database stands for the one the add-on runs against.
    /// </summary>
    public static class Controller
    {
        private static readonly object s_lock = new object();

        /// <summary>
        /// Key: company database; value: its modules in the order they were added.
        /// </summary>
        private static readonly Dictionary<string, List<FeedbackModule>> s_modules = new Dictionary<string, List<FeedbackModule>>();

        /// <summary>
        /// Key: company database; value: the FeedbackDataCache values when CacheData was called.
        /// </summary>
        private static readonly Dictionary<string, List<KeyValuePair<string, string>>> s_cachedData = new Dictionary<string, List<KeyValuePair<string, string>>>();

        /// <summary>
        /// Keeps the current <see cref="FeedbackDataCache"/> values for the company database.
        /// </summary>
        public static void CacheData(string companyDb = null)
        {
            List<KeyValuePair<string, string>> data = ReadDataCache();
            lock (s_lock)
            {
                s_cachedData[companyDb ?? ""] = data;
            }
        }

        /// <summary>
        /// The module of the company database with the given code; it is created when there is
        /// none yet.
        /// </summary>
        public static FeedbackModule AddFeedbackModule(string code, string name, string companyDb = null)
        {
            lock (s_lock)
            {
                List<FeedbackModule> modules;
                if (!s_modules.TryGetValue(companyDb ?? "", out modules))
                {
                    modules = new List<FeedbackModule>();
                    s_modules.Add(companyDb ?? "", modules);
                }

                FeedbackModule module = modules.Find(m => m.Code == code);
                if (module == null)
                {
                    module = new FeedbackModule(code, name);
                    modules.Add(module);
                }
                return module;
            }
        }

        /// <summary>
        /// Forgets the modules of the company database (once they are stored).
        /// </summary>
        public static void ClearModules(string companyDb = null)
        {
            lock (s_lock)
            {
                s_modules.Remove(companyDb ?? "");
            }
        }

        /// <summary>
        /// The feedback of the company database as XML: the start-up duration, the data kept by
        /// CacheData (the current FeedbackDataCache values when it was not called for this
        /// database) and every module with its entries.
        /// </summary>
        public static string GetXmlFromCurrentFeedbackData(string lastStartupDurationSecs, string companyDb = null)
        {
            List<KeyValuePair<string, string>> data;
            List<FeedbackModule> modules;
            lock (s_lock)
            {
                if (!s_cachedData.TryGetValue(companyDb ?? "", out data))
                {
                    data = ReadDataCache();
                }
                s_modules.TryGetValue(companyDb ?? "", out modules);
                modules = modules == null ? new List<FeedbackModule>() : new List<FeedbackModule>(modules);
            }

            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true }))
            {
                writer.WriteStartElement("Feedback");
                writer.WriteElementString("LastStartupDurationSecs", lastStartupDurationSecs ?? "");

                writer.WriteStartElement("Data");
                foreach (KeyValuePair<string, string> item in data)
                {
                    writer.WriteElementString(item.Key, item.Value);
                }
                writer.WriteEndElement();

                writer.WriteStartElement("Modules");
                foreach (FeedbackModule module in modules)
                {
                    writer.WriteStartElement("Module");
                    writer.WriteAttributeString("Code", module.Code);
                    writer.WriteAttributeString("Name", module.Name ?? "");
                    foreach (ModuleEntry entry in module.Entries)
                    {
                        writer.WriteStartElement("Entry");
                        writer.WriteAttributeString("Key", entry.Key);
                        writer.WriteAttributeString("Type", entry.ValueType.ToString());
                        writer.WriteAttributeString("Operation", entry.Operation.ToString());
                        writer.WriteString(entry.ValueText);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            return xml.ToString();
        }

        /// <summary>
        /// Sends a stored feedback record. No feedback service is known to this installation, so
        /// the record cannot be delivered: this throws, and the caller keeps the record.
        /// </summary>
        public static void SendData(string xmlData)
        {
            Validate.IsNotNull(xmlData, "xmlData");

            throw new InvalidOperationException("No feedback service is configured; the feedback data was not sent.");
        }

        /// <summary>
        /// The public FeedbackDataCache values as name and culture-independent text; a list as
        /// its items joined by ", ".
        /// </summary>
        private static List<KeyValuePair<string, string>> ReadDataCache()
        {
            List<KeyValuePair<string, string>> data = new List<KeyValuePair<string, string>>();
            foreach (PropertyInfo property in typeof(FeedbackDataCache).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                object value = property.GetValue(null, null);
                string text;
                if (value is IEnumerable && !(value is string))
                {
                    List<string> items = new List<string>();
                    foreach (object item in (IEnumerable)value)
                    {
                        items.Add(Convert.ToString(item, CultureInfo.InvariantCulture));
                    }
                    text = string.Join(", ", items);
                }
                else
                {
                    text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
                }
                data.Add(new KeyValuePair<string, string>(property.Name, text));
            }
            return data;
        }
    }
}
