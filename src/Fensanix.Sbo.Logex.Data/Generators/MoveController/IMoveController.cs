/*
 * Contract whose single member is a set-only database connection.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.MoveController
{
    public interface IMoveController
    {		
        TordeniaDbConnection Connection { set; }
    }
}
