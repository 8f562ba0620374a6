using Fensanix.Sbo.Logex.Shared.DataObjects;

namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    /// <summary>
    /// API for operations over wms in SAP component that is app dependent but it's functionality can be re-used
    /// </summary>
    public interface ITordeniaWMSProvider
    {
        /// <summary>
        /// Reports whether the add-on is installed for the database that connectionParams
        /// identifies.
        /// </summary>
        bool CheckIfAddonIsInstalled(ConnectionParams connectionParams);
    }
}
