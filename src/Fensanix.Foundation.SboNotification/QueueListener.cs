using System;
using System.Reflection;
using System.Configuration;
using System.Threading;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;

namespace Fensanix.Foundation.SboNotification
{
   /// <summary>
   /// Listener of the SBO notification queue.
   /// Polls the TORDENIA_NOTQ queue table in SBO database for messages.
   /// If a message is found then the notification action configured is executed.
   /// </summary>
   public class QueueListener
   {
      #region Static Fields
      //===============================================================
      static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      #endregion //Static Fields

      #region Defs
      static class Defs
      {
         /// <summary>
         /// Name of default queue (in DB table named TORDENIA_NOTQ)
         /// </summary>
         public const string DEFAULT_QUEUE_NAME = "TORDENIA_SboToTordeniaQueue";

         /// <summary>
         /// Name of SBO->TORDENIA notification service
         /// </summary>
         public const string READER_SERVICE = "TORDENIA_SboToTordeniaReader";

         /// <summary>
         /// Name of SBO->TORDENIA notification service
         /// </summary>
         public const string WRITER_SERVICE = "TORDENIA_SboToTordeniaWriter";

         /// <summary>
         /// App config key for frequency milliseconds
         /// </summary>
         public const string APPSETTINGS_FREQUENCY_MILLISECONDS = "FrequencyMilliseconds";

         /// <summary>
         /// Wait timeout in miliseconds
         /// </summary>
         public const int RECEIVE_TIMEOUT = 15000;

         /// <summary>
         /// Default frequency milliseconds
         /// </summary>
         public const int DEFAULT_FREQUENCY_MILLISECONDS = 5000;  
      }
      #endregion Defs

      #region Private Fields
      //===============================================================
      Config.Settings    m_settings;
      string      m_connStrSbo;
      bool        m_isSilent;
      int         m_frequencyMilliseconds;

      
      #endregion //Private Fields

      /// <summary>
      /// Sets the Silent mode.
      /// In this mode no dialog boxes are shown and no prompts are displayed.
      /// </summary>
      /// <param name="isSilent">True if in Silent mode</param>
      public void SetSilent(bool isSilent)
      {
         m_isSilent = isSilent;
      }

      //-------------------------------------------------------------
      #region Constructors
      //-------------------------------------------------------------
      /// <summary>
      /// Construct a listener object with the settings specified.
      /// </summary>
      /// <exception cref="FensanixException">
      /// Throws an exception if the <paramref name="settings"/> contain no actions.
      /// </exception>
      /// <param name="settings">Notification settings</param>
      /// <param name="allowConsoleInteraction">True to allow console interaction</param>
      public QueueListener(Config.Settings settings, bool allowConsoleInteraction)
      {
         ////vytvor konfiguracni string pro serializaci a zaloguj ho
         s_log.Debug(settings.WriteXml());

         // Fails fast when no actions are configured, because a listener with nothing to run would
         // silently discard every queued message once it had read it.
         if (settings.Actions == null || settings.Actions.Length == 0)
         {
            throw new FensanixException(
                  FensanixErrors.AppConfigKeyNotFound(s_log,
                        "sboNotificationSettings.action",
                        typeof(NotificationAction[])));
         }

         m_settings = settings;
         m_frequencyMilliseconds = GetFrequencyMilliseconds();

         // Throws when the "SboConnectionString" entry is missing, because the indexer returns
         // null before ConnectionString is read.
         m_connStrSbo = ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString;

         // Opens a connection only to read the SBO user name into the static
         // SboHelperBase.SboUsername, which is shared by every helper in the process.
         using (SboConnection conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
         {
            SboHelper.SboUsername = conn.SboUserName;
         }

         // Each action is checked once at startup so a bad configuration shows up in the log
         // early; failures are only logged here and the action stays in the list, to fail again
         // for each matching message.
         foreach (NotificationAction action in m_settings.Actions)
         {
            try
            {
               Validate.IsNotNullOrEmpty(action.SenderType, "senderType");
               Validate.IsNotNullOrEmpty(action.ObjectType, "objectType");
               Validate.IsNotNullOrEmpty(action.TransactionType, "transactionType");
               // Passing true makes Type.GetType throw when the type is not found, so a wrong
               // Logic name lands in the catch below instead of returning null.
               var type = Type.GetType(action.Logic, true);
               if (type != null) { INotificationAction act = (INotificationAction)Activator.CreateInstance(type); }
            }
            catch (Exception e)
            {
               s_log.Warn(String.Format("Action not available: {0}", action.Logic), e);
            }
         }
      }

      //-------------------------------------------------------------
      int GetFrequencyMilliseconds()
      {
         // A missing, empty or non-numeric value falls back to 5000 ms; a parsed value is used as
         // is, so "0" polls without pausing and a negative value other than -1 makes Thread.Sleep
         // throw.
         string frequencyMilliseconds = ConfigurationManager.AppSettings[Defs.APPSETTINGS_FREQUENCY_MILLISECONDS];
         int freq;
         if (!String.IsNullOrEmpty(frequencyMilliseconds) &&
             int.TryParse(frequencyMilliseconds, out freq))
            return freq;
         else
            return Defs.DEFAULT_FREQUENCY_MILLISECONDS;
      }

      #endregion Constructors

      //-------------------------------------------------------------
      #region Internal Methods
      //-------------------------------------------------------------
      /// <summary>
      /// Pumps the first message from the front of the queue if any.
      /// </summary>
      /// <param name="msg">Retrieved message</param>
      /// <returns>True if a message was retrieved. False if the queue is empty.</returns>
      //-------------------------------------------------------------
      bool RetrieveMessage(out QueueMessage msg)
      {
         msg = null;

         using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
         {
            DbQueryBuilder qb = conn.DbTool.GetQueryBuilder();
            // Ordering by InternalKey takes the oldest message first, so messages are handled in
            // the order they were queued.
            qb.Append("SELECT TOP 1 * FROM ", qb.AsIdentifier("TORDENIA_NOTQ"), "\r\n ORDER BY ", qb.AsIdentifier("InternalKey")); //by design oldest documents first
            System.Data.Common.DbCommand cmd = conn.CreateCommand(qb);

            using (var reader = cmd.ExecuteReader())
            {
               if (reader.Read())
               {
                  msg = new QueueMessage();
                  msg.InternalKey = Convert.ToInt32(reader["InternalKey"]);
                  msg.DatabaseName = conn.Database;
                  msg.TransactionType = Convert.ToString(reader["Action"]);
                  msg.ObjectType = Convert.ToString(reader["ObjectType"]);
                  // This first split is the fallback for rows without SenderType, where key values
                  // keep their order and have no names; it is replaced below when SenderType is
                  // present.
                  string[] keyCols = Convert.ToString(reader["Key"]).Split('|');
                  msg.KeyColumns = new QueueMessageKey[keyCols.Length];
                  for (int i = 0; i < keyCols.Length; i++)
                  {
                     msg.KeyColumns[i] = new QueueMessageKey(null, keyCols[i]);
                  }
                  msg.SenderType = Convert.ToString(reader["SenderType"]);
                  msg.BlockEffects = Convert.ToString(reader["BlockEffects"]);
                  if (string.IsNullOrEmpty(msg.SenderType))
                  {
                     // An empty SenderType marks an older table layout, so Source is read instead
                     // and Version and Column are not read.
                     msg.SenderType = Convert.ToString(reader["Source"]); //SenderType not available in older TORDENIA_NOTQ versions
                  }
                  else
                  {
                     msg.VersionNumber = Convert.ToString(reader["Version"]);
                     string columnsList = Convert.ToString(reader["Column"]); //naming exception, in TORDENIA_NOTQ, Column is a list
                     string keyList = Convert.ToString(reader["Key"]);
                     // Columns and keys are split on spaces, tabs and '|', dropping empty pieces,
                     // and paired by position; with "DocEntry|LineNum" and "15|3" this gives
                     // DocEntry=15 and LineNum=3.
                     string[] colKeys = columnsList.Split(new char[] { ' ', '\t', '|' }, StringSplitOptions.RemoveEmptyEntries);
                     string[] keyVals = keyList.Split(new char[] { ' ', '\t', '|' }, StringSplitOptions.RemoveEmptyEntries);
                     // Surplus names or values are dropped: with 2 column names and 3 key values
                     // only 2 pairs are kept.
                     int colAndKeyCount = Math.Min(colKeys.Length, keyVals.Length);
                     msg.KeyColumns = new QueueMessageKey[colAndKeyCount];
                     for (int i = 0; i < colAndKeyCount; i++)
                     {
                        QueueMessageKey key = new QueueMessageKey();
                        key.KeyName = colKeys[i];
                        key.KeyValue = keyVals[i];
                        msg.KeyColumns[i] = key;
                     }
                  }
               }
            }

            // The row is deleted before any action runs, so a message whose actions fail is not
            // retried.
            if (msg != null && msg.InternalKey != 0)
            {               
               // Delete processed queue message
               qb.Clear();
               qb.Append("DELETE FROM ", qb.AsIdentifier("TORDENIA_NOTQ"), "\r\n WHERE ", qb.AsIdentifier("InternalKey"), " = ", msg.InternalKey);
               cmd.CommandText = qb;
               cmd.ExecuteNonQuery();

               return true;
            }
         }

         return false;
      }

      //-------------------------------------------------------------
      /// <summary>
      /// Reads the messages from the queue.
      /// If a message if found it is passed to the actions configured.
      /// </summary>
      //-------------------------------------------------------------
      public void Execute()
      {
         try
         {
            QueueMessage msg;
            // Drains the queue completely before sleeping, so a backlog is handled without waiting
            // for the interval between messages.
            while (RetrieveMessage(out msg))
            {
               Execute(msg);
            }

            Thread.Sleep(m_frequencyMilliseconds);
         }
         catch (Exception e)
         {
            // Only an exception whose message starts with "FATAL:" leaves this method; all others
            // are logged and followed by a fixed 15 s pause so a failing database is not hammered.
            if (e.Message.StartsWith("FATAL:")){ throw; } //stop SBO notification service
            s_log.Error("Execute()", e);
            Thread.Sleep(15000);
         }
      }         

      //-------------------------------------------------------------
      /// <summary>
      /// Executes the notification actions for the message.
      /// </summary>
      /// <param name="msg">Message content</param>
      void Execute(QueueMessage msg)
      {
         if (m_settings.Actions == null)
         {
            s_log.Warn("No notification actions defined, nothing to do...");
            return;
         }

         foreach (NotificationAction action in m_settings.Actions)
         {
            // "*" in the sender, object or transaction type of an action matches any value, and
            // every matching action runs, in configuration order.
            if (action.SenderType == msg.SenderType || action.SenderType == "*")
            {
               if (action.ObjectType == msg.ObjectType || action.ObjectType == "*")
               {
                  if (action.TransactionType == msg.TransactionType || action.TransactionType == "*")
                  {
                     // Each action is isolated, so one failing action does not keep the later
                     // matching actions from running.
                     try
                     {
                        var type = Type.GetType(action.Logic, true);
                        if (type != null)
                        {
                           // A fresh instance is created for each message and action, so no state
                           // is kept across messages.
                           INotificationAction logic = (INotificationAction)Activator.CreateInstance(type);
                           if (logic != null)
                           {
                              logic.Execute(action, msg, m_connStrSbo);
                           }
                           else
                           {
                              throw new FensanixException(FensanixErrors.CannotCreateInstanceOfType(s_log,
                                  type));
                           }
                        }
                     }
                     catch (Exception e)
                     {
                        s_log.Error("Failed to execute NotificationAction '" + action.Logic + "'", e);
                     }
                  }
               }
            }
         }

      }
      #endregion Internal Methods
   }





}
