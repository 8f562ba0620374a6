/*
 * Contract whose only member is a set-only database connection property.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.ContainerManagementController
{
    public interface IContainerManagementController
    {		
        TordeniaDbConnection Connection { set; }
    }
}
