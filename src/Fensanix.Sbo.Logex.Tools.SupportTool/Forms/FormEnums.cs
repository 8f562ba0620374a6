/*
 * Declares two enums: log levels from ALL to OFF, and start modes.
 */
namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public enum LogLevels { ALL, DEBUG, INFO, WARN, ERROR, FATAL, OFF }
    public enum StartMode { Scan, Wms, WmsTrunk, WmsBranch, WmsCustomProject }
}
