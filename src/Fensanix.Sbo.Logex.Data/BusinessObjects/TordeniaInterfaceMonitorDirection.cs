/*
 * Enumerates interface monitor directions: import, export, or mailing a report.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [Flags]
    public enum TordeniaInterfaceMonitorDirection : int
    {
        Import = 1,
        Export = 2,
        MailReport = 3,
    }
}
