/*
 * Internal result states: two tries by security mode, then Unknown, Ok and Error.
 */
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    internal enum LicServerResultStatus { FirstTryWithNewScurityMode, SecondTryWithOldScurityMode, Unknown, Ok, Error };
}
