/*
 * Holds one notification queue entry: sender, database, object type, transaction type, a
 * block-effects flag and its key columns. QueueListener builds it from a TORDENIA_NOTQ row,
 * deletes that row and passes the message to every matching INotificationAction. FromXml and ToXml
 * round-trip it through XmlSerializer, which needs the parameterless constructor and the public
 * settable properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;

using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SboNotification.Messages
{
   public class QueueMessage
   {
      [NonSerialized]
      static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      int m_internalKey;

      string m_senderType;
      string m_versionNumber;
      string m_databaseName;
      string m_objectType;
      string m_transactionType;
      QueueMessageKey[] m_keyColumns;

      public QueueMessage()
      {
      }

      //-------------------------------------------------------------
      public QueueMessage(string senderType, string versionNumber,
                            string databaseName, string objectType,
                            string transactionType,
                            QueueMessageKey[] keyColumns)
      {
         m_senderType = senderType;
         m_versionNumber = versionNumber;
         m_databaseName = databaseName;
         m_objectType = objectType;
         m_transactionType = transactionType;
         m_keyColumns = keyColumns;
      }

      //-------------------------------------------------------------
      /// <summary>
      /// Deserializes an XML string and returns a queue message object.
      /// </summary>
      /// <param name="xmlString">XML string</param>
      /// <returns>Queue message object</returns>
      public static QueueMessage FromXml(string xmlString)
      {
         // Malformed XML makes Deserialize throw to the caller.
         MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlString));
         XmlSerializer ser = new XmlSerializer(typeof(QueueMessage));
         return (QueueMessage)ser.Deserialize(stream);
      }

      //-------------------------------------------------------------
      /// <summary>
      /// Serializes the queue message into an XML string.
      /// </summary>
      /// <returns>XML string</returns>
      public string ToXml()
      {
         try
         {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            MemoryStream stream = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(QueueMessage));
            ser.Serialize(stream, this, ns);
            return Encoding.ASCII.GetString(stream.ToArray());
         }
         catch (Exception e)
         {
            // The failure is logged and the placeholder is returned instead of throwing.
            s_log.Error("Object could not be serialized into XMLStream", e);
            return "<serialization failed>";
         }
      }

      /// <summary>
      /// QueueListener deletes the queue row by this key and treats 0 as no message retrieved.
      /// </summary>
      public int InternalKey
      {
         get { return m_internalKey; }
         set { m_internalKey = value; }
      }

      
      /// <summary>
      /// QueueListener compares this with ==, so matching is case-sensitive unless the action uses
      /// "*". When the row's SenderType is empty, the Source column is used instead.
      /// </summary>
      public string SenderType
      {
         get { return m_senderType; }
         set { m_senderType = value; }
      }

      /// <summary>
      /// Filled only when the row has a SenderType; otherwise it stays null.
      /// </summary>
      public string VersionNumber
      {
         get { return m_versionNumber ; }
         set { m_versionNumber = value; }
      }

      public string DatabaseName
      {
         get { return m_databaseName; }
         set { m_databaseName = value; }
      }

      public string ObjectType
      {
         get { return m_objectType; }
         set { m_objectType = value; }
      }

      public string TransactionType
      {
         get { return m_transactionType; }
         set { m_transactionType = value; }
      }

      /// <summary>
      /// Meaning: Do TORDENIA->SBO mapping when SBO event is processed to allow TORDENIA->SBO mapping caused SBO event only.
      /// Value: 'Y' or 'N'
      /// </summary>
      public string BlockEffects { get; set; }

      /// <summary>
      /// QueueListener pairs the Column and Key lists by position after splitting on space, tab or
      /// '|' and dropping empty parts. Extra entries are discarded, so Column "DocEntry|LineNum"
      /// with Key "12" yields only (DocEntry, 12).
      /// </summary>
      [XmlArray("KeyColumns"), XmlArrayItem("KeyColumn", typeof(QueueMessageKey))]
      public QueueMessageKey[] KeyColumns
      {
         get { return m_keyColumns; }
         set { m_keyColumns = value; }
      }
   }





}
