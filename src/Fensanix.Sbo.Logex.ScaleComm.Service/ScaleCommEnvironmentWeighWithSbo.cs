/*
 * Runs a set of scales listed by code, reading each scale's definition and commands from the SBO
 * database and turning them into providers through the base Environment. The constructor builds
 * all providers first. It then starts a work thread that enables them and, every 1500 ms until
 * DoTerminate signals the stop event, asks each scale whose last read is older than the polling
 * interval for its last registered weight. Each reported weight arrives in
 * ScaleProvider_LastRegisteredWeightRead, which, unless writes are skipped, updates that scale's
 * row in the @TORDENIA_SCWR table. A TCP/IP listener on a fixed port is also attached to the
 * environment.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.ScaleComm.Service
{
  public class ScaleCommEnvironmentWeighWithSbo : Fensanix.Foundation.HWInterfacing.Environment
  {
    private class Defs
    {
      public const int RegisteredWeightPollingDelay = 1500;
      public const int ItemCodeCacheSize = 20;
    }

    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private SboConnectionString m_connStrSbo;

    private TordeniaDictionary<string, Scale> m_scaleProviders;

    private Thread m_workThread;
    private ManualResetEvent m_workThreadStopEvent;

    private TcpIpListener m_tcpIpListener;

    private bool skipPolling;
    private int pollingInterval;

    private TordeniaDictionary<string, string> m_itemCodeCache = new TordeniaDictionary<string, string>(Defs.ItemCodeCacheSize);
    private List<string> m_itemCodeCacheKeyFifo = new List<string>(Defs.ItemCodeCacheSize);
    /// <summary>
    /// Sub-scale codes passed to every provider's ReadLastRegisteredWeight. The field is shared by
    /// all scales, so it holds the list from the last scale whose GetWeight format contains a
    /// semicolon, and it stays null if none does.
    /// </summary>
    private List<string> subScaleCodes;

    public ScaleCommEnvironmentWeighWithSbo(string code, string scaleCodes,
      bool skipPolling, int pollingInterval) : base(code)
    {

      this.skipPolling = skipPolling;
      this.pollingInterval = pollingInterval;

      //SBO Connection
      string sboConnectionString = ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString;
      m_connStrSbo = SboConnectionString.ParseStringToObject(sboConnectionString, true);

      //Scale Providers
      m_scaleProviders = new TordeniaDictionary<string, Scale>();

      // This connection is used only while the scales are loaded and is disposed before the work
      // thread starts.
      using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GetDirectConnection(m_connStrSbo))
      {
        dbConn.Open();

        TordeniaOseScaleProvider scaleProvider = new TordeniaOseScaleProvider(dbConn);

        // Codes are split on commas without trimming, so spaces around a code become part of the
        // code that is looked up.
        string[] subscales = scaleCodes.Split(',');

        //Loading all scales

        foreach(string scaleCode in subscales)
        {
          string scaleTareCommand = null;
          string scaleZeroCommand = null;
          string scaleWeighCommand = null;
          string weighResultFormat = null;

          var browseScale = scaleProvider.GetBO(scaleCode);
          // An unknown code is logged and skipped, so the environment can start with fewer scales
          // than listed, or with none.
          if (browseScale == null)
          {
            s_log.Error("Non existing scale \"" + scaleCode + "\" in the app config");
            continue;
          }

          string alias = scaleCode;
          string type = "GenericScale";
          string connStr = browseScale.ScaleDefinition;

          //Separation of the com port
          if(browseScale.UseAsService)
          {
            connStr = connStr.Replace("//", "|");
            string[] strArr = connStr.Split('/');
            connStr = strArr[strArr.Length-1];
            connStr = connStr.Replace("|", "//");
          }


          // If a scale has several commands of one type, the last one wins; commands of the two
          // display-reading types are matched but not used.
          foreach (TordeniaOseScaleCommand command in browseScale.ScaleCommands)
          {
            switch(command.CommandType)
            {
              case TordeniaScaleCommandType.GetWeight:
                if(command.CommandFormat.Contains(';'))
                {
                  // Keeps the parts at even positions of a semicolon list: "A;x;B;y" yields [A,
                  // B].
                  this.subScaleCodes = command.CommandFormat.Split(';')
                                              .Where((x, i) => i % 2 == 0).ToList();
                }                
                scaleWeighCommand = command.CommandFormat;
                break;
              case TordeniaScaleCommandType.SetTare:
                scaleTareCommand = command.CommandFormat;
                break;
              case TordeniaScaleCommandType.SetZero:
                scaleZeroCommand = command.CommandFormat;
                break;
              case TordeniaScaleCommandType.WeightReturn:
                weighResultFormat = command.CommandFormat;
                break;
              case TordeniaScaleCommandType.ItemCodeFromDisplay:
                break;
              case TordeniaScaleCommandType.PiecesCountFromDisplay:
                break;
            }
          }

          // Every scale is configured as an enabled GenericScale, with the adjusted connection
          // string and the four command formats collected above.
          XmlDataBlock scaleCfg = new XmlDataBlock("dev");
          scaleCfg.SetAttribute("name", alias);
          scaleCfg.SetAttribute("type", type);
          scaleCfg.SetAttribute("mode", "enabled");
          scaleCfg.SetAttribute("conn-str", connStr);
          scaleCfg.SetAttribute("ZeroCommand",scaleZeroCommand);
          scaleCfg.SetAttribute("TareCommand", scaleTareCommand);
          scaleCfg.SetAttribute("WeighCommand", scaleWeighCommand);
          scaleCfg.SetAttribute("WeighResultFormat", weighResultFormat);

          XmlDataBlock scaleCaps = new XmlDataBlock("dev");
          // scaleCaps is passed to GetProvider and is afterwards only serialized for the log
          // message; a null provider is logged, and that scale is left out of m_scaleProviders.
          ScaleProvider scale = (ScaleProvider)GetProvider(alias, type, scaleCfg, scaleCaps);

          string scaleCapsString = Encoding.UTF8.GetString(new XmlDataParser().DataToBuffer(scaleCaps));

          if (scale != null)
          {
            m_scaleProviders.Add(alias, new Scale(scale));
            s_log.InfoFormat("Getting provider '{0}' of type '{1}': {2}", alias, type, scaleCapsString);
          }
          else
          {
            s_log.ErrorFormat("Getting provider '{0}' of type '{1}' failed: {2}", alias, type, scaleCapsString);
          }
        }
      }
      //Work thread
      m_workThreadStopEvent = new ManualResetEvent(false);
      // The thread is started before the listener is created, so polling may begin while the
      // constructor is still running.
      m_workThread = new Thread(WorkThreadExecute);
      m_workThread.Name = "ScaleCommEnvironmentSbo WorkThread";
      m_workThread.Start();

      //TCP/IP Server
      m_tcpIpListener = new TcpIpListener(this, new XmlDataParser(), 9991);
     
    }

    private void ScaleProvider_LastRegisteredWeightRead(ScaleProvider sender, ScaleProvider.RegisteredWeightData data)
    {
      // With skipPolling set, the work thread still reads weights, but they are never written.
      if (skipPolling)
      {
        return;
      }

      Scale scale;
      // Reports from a provider whose name is not a key in m_scaleProviders are ignored.
      if (!m_scaleProviders.TryGetValue(sender.Name, out scale))
      {
        return;
      }

      try
      {
          //Connection to SBO
          using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GetDirectConnection(m_connStrSbo))
          {
            dbConn.Open();

            DbCommand cmd = dbConn.CreateCommand();
            // A report without its own scale code is stored under the provider name instead.
            cmd.CommandText = BuildQuery.InsertRegisteredWeight(data.ScaleCode == null ? scale.Provider.Name : data.ScaleCode, data.NetWeight, data.Uom, dbConn.DbCultureInfo);
            cmd.ExecuteNonQuery();
          }
      }
      catch (Exception ex)
      {
        // Database errors are logged and swallowed, so one failed write does not stop later
        // readings.
        s_log.ErrorFormat("Error during database connection: {0}", ex.Message);
      }
    }

    protected override void DoTerminate(bool forced)
    {
      // Setting the event ends the work thread's wait loop within one 1500 ms cycle; the thread is
      // not joined here.
      m_workThreadStopEvent.Set();
      base.DoTerminate(forced);
    }

    private void WorkThreadExecute()
    {
      foreach (var scale in m_scaleProviders)
      {
        // Handlers are attached and providers enabled on the work thread itself, before the first
        // polling pass.
        scale.Value.Provider.LastRegisteredWeightRead = new ScaleProvider.LastRegisteredWeightReadDelegate(ScaleProvider_LastRegisteredWeightRead);
        scale.Value.Provider.SetMode(ProviderMode.Enabled);
      }

      while (!m_workThreadStopEvent.WaitOne(1500, false))
      {
        foreach (var scale in m_scaleProviders)
        {
          // A scale is read when its last read is at least pollingInterval old. Because the loop
          // wakes every 1500 ms, an interval of 1000 reads each scale on every pass, while 4000
          // reads it on every third pass (1500, 3000, 4500).
          if ((DateTime.Now - scale.Value.LastReadTime).TotalMilliseconds >= pollingInterval)
          {
            scale.Value.Provider.ReadLastRegisteredWeight(subScaleCodes);
            scale.Value.LastReadTime = DateTime.Now;
          }
        }
        }
    }

    private static class BuildQuery
    {
      internal static string InsertRegisteredWeight(string scaleCode, double weigh, string uom, CultureInfo dbCulture)
      {
        StringBuilder query = new StringBuilder();
        // Only an existing row whose Code equals the scale code is updated, and with no such row
        // the statement changes nothing. Weight and unit are formatted with the database culture,
        // and a null unit is stored as an empty string.
        query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_SCWR"));
        query.AppendFormat(" SET {0} = {1}, ", SqlCommandHelper.EscapeColumnName("U_TORDENIA_WEIGH"), SqlCommandHelper.FormatAndEscapeColumnValue(weigh, dbCulture));
        query.AppendFormat(" {0} = {1} WHERE ", SqlCommandHelper.EscapeColumnName("U_TORDENIA_WUOM"), SqlCommandHelper.FormatAndEscapeColumnValue(uom == null ? "" : uom, dbCulture));
        query.AppendFormat(" {0} = {1} ", SqlCommandHelper.EscapeColumnName("Code"), SqlCommandHelper.FormatAndEscapeColumnValue(scaleCode, dbCulture));
        return query.ToString();
      }
    }

    private class Scale
    {
      public ScaleProvider Provider;
      public DateTime LastReadTime;
      public int LastRegId;
      public Scale(ScaleProvider provider)
      {
        Provider = provider;
        // MinValue makes the first polling pass read every scale at once.
        LastReadTime = DateTime.MinValue;
        LastRegId = -1;
      }
    }
  }
}
