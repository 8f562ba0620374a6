/*
 * Declares delivery creation either in bulk or for a single document entry, with a readable and
 * writable connection.
 */
using Fensanix.Foundation.Data.Sbo;


namespace Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController
{
    public interface ICreateSAPDeliveryFromTORDENIADeliveryController
    {
        TordeniaDbConnection Connection { get; set; }     

        void MakeSalesDelivery();

        int MakeSalesDeliveryForOneDocEntry(int docEntry);

        int NumberOfDays { get; set; }
    }
}
