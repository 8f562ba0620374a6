/*
 * Line statuses start at 1, so the default value 0 matches no member.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum TordeniaDocumentLineStatus
    {     
        Open = 1,
        Closed = 2
    }
}
