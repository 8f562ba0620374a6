/*
 * Holds one single-character block effect value, for ExportInterfaces.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
	public class TordeniaNotificationQueueBlockEffectValues
	{
		public const string ExportInterfaces = "E";
	}
}
