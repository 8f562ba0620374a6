using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    /// <summary>
    /// Print report filter interface.
    /// </summary>
    public interface IPrintReportFilter
    {
        /// <summary>
        /// Returns value informing system if report should be printed for given event type and key.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="key"></param>
        /// <param name="parameterValue"></param>
        /// <returns></returns>
        bool PrintReport(TordeniaPrintReportEventType eventType, int key, string parameterValue);

        /// <summary>
        /// The implementation uses this connection when deciding. Set it before either PrintReport
        /// overload is called.
        /// </summary>
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// Returns value informing system if report should be printed for given event type and parameter dictionary.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="parameters">Parameter dictionary.</param>
        /// <param name="parameterValue">Parameter value.</param>
        bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue);
    }
}
