using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Report mailer interface
    /// </summary>
    public interface IReportMailerInterface
    {
        /// <summary>
        /// Send report to PDF and attach it to email
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="docEntry"></param>
        /// <param name="parameters"></param>
        /// <param name="slaveProcessing"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        bool SendMail(string docType, int docEntry, TordeniaDictionary<string, TordeniaParameterValue> parameters, bool slaveProcessing, ref string fileName, TordeniaDbConnection conn);
    }
}
