/*
 * One name and value pair identifying a key column of a queued record. The name stays null when
 * the queue row has no SenderType, so values are known only by position.
 */
namespace Fensanix.Foundation.SboNotification.Messages
{
   public class QueueMessageKey
   {
      string m_keyName;
      string m_keyValue;

      public QueueMessageKey()
      {
      }

      public QueueMessageKey(string keyName, string keyValue)
      {
         m_keyName = keyName;
         m_keyValue = keyValue;
      }

      public string KeyName
      {
         get { return m_keyName;  }
         set { m_keyName = value; }
      }

      public string KeyValue
      {
         get { return m_keyValue; }
         set { m_keyValue = value; }
      }
   }
}
