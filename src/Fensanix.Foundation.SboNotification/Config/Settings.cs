/*
 * Maps the sboNotificationSettings XML onto objects through XmlSerializer: one service element and
 * repeated action elements, each with sender, object and transaction filters, a logic type name
 * and named parameters. ReadXml and WriteXml convert between a string and this object graph.
 * QueueListener rejects settings without actions, runs an action when a message's three values
 * equal its filters or a filter is "*", and loads Logic as a type implementing
 * INotificationAction.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace Fensanix.Foundation.SboNotification.Config
{
   public class Service
   {
      [XmlAttribute("nameSuffix")]
      public string NameSuffix { get; set; }
   }

   [XmlRoot("sboNotificationSettings")]
   public class Settings
   {
      [XmlElement("service")]
      public Service Service;

      /// <summary>
      /// Each action element becomes one array entry, with no wrapper element; the array stays null
      /// when none are present.
      /// </summary>
      [XmlElement("action")]
      public NotificationAction[] Actions;

      public static Settings ReadXml(string xmlString)
      {
         // Malformed XML makes Deserialize throw; unlike WriteXml, nothing is caught here.
         MemoryStream stream =  new MemoryStream(Encoding.Unicode.GetBytes(xmlString));
         XmlSerializer ser = new XmlSerializer(typeof(Settings));
         return (Settings)ser.Deserialize(stream);
      }

      public string WriteXml()
      {
         try
         {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // An empty prefix and namespace pair stops the serializer from writing xsi and xsd
            // declarations on the root element.
            ns.Add("", "");
            MemoryStream stream = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(Settings));
            ser.Serialize(stream, this, ns);
            // QueueListener's constructor writes this text to its debug log.
            return Encoding.ASCII.GetString(stream.ToArray());
         }
         catch
         {
            // Any serialization error is swallowed, so callers get this fixed text instead of an
            // exception.
            return "<serialization failed>";
         }
      }
   }

   [XmlRoot("action")]
   public class NotificationAction
   {
      string m_senderType;
      string m_objectType;
      string m_transactionType;
      string m_logic;

      [XmlElement("parameter")]
      public NotificationActionParameter[] Parameters;

      
      [XmlAttribute("senderType")]
      public string SenderType
      {
         get { return m_senderType; }
         set { m_senderType = value; }
      }

      [XmlAttribute("objectType")]
      public string ObjectType
      {
         get { return m_objectType; }
         set { m_objectType = value; }
      }

      [XmlAttribute("transactionType")]
      public string TransactionType
      {
         get { return m_transactionType; }
         set { m_transactionType = value; }
      }

      [XmlAttribute("logic")]
      public string Logic
      {
         get { return m_logic; }
         set { m_logic = value; }
      }

      /// <summary>
      /// Linear, case-insensitive search where the first match wins, so "Target" matches "target".
      /// Returns null when Parameters is null or nothing matches.
      /// </summary>
      public string GetParameterValue(string name)
      {
         if (Parameters != null)
         {
            foreach (NotificationActionParameter parameter in Parameters)
            {
               if (String.Compare(parameter.Name, name, true) == 0)
               {
                  return parameter.Value;
               }
            }
         }
         return null;
      }
   }

   public class NotificationActionParameter
   {
      string m_name;
      string m_value;

      [XmlAttribute("name")]
      public string Name
      {
         get { return m_name; }
         set { m_name = value; }
      }

      [XmlAttribute("value")]
      public string Value
      {
         get { return m_value; }
         set { m_value = value; }
      }
   }
}
