/*
 * Public-field record of one reservation: the base document line it belongs to, optional pick list
 * and proposal links, the item and quantity, and where the stock is held, including warehouse
 * codes, lock level and batch or distribution number.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class BeasReservation
    {
        public int InternalKey;
        //document
        public string BaseType;
        public int BaseEntry;
        public int BaseLine;
        public int? BaseLine2; //  PickList specific data
        public string LinkType; //  PickList Proposal specific data
        public int? LinkDocEntry;
        public int? LinkLineNum;
        //row
        public string ItemCode;
        public double Quantity;
        public int? LogUnitIdentKey;
        //reservation info
        public string StorLocCode;
        public string InvLockLevel;
        public int? ItemTransactionalInfoKey;
        public string TordeniaWhsCode;
        public string SboWhsCode;
        public string CreatedBy;
        public string BatchNumber;
        public string DistNumber;
    }
}
