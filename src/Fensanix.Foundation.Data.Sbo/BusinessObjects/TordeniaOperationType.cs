/*
 * Operation kinds with implicit values Add 0, Update 1, Delete 2.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum TordeniaOperationType
    {
        Add,
        Update,
        Delete
    }
}
