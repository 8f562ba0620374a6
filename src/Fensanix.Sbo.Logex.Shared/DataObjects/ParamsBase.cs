/*
 * Empty abstract base that the request parameter types derive from.
 */
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public abstract class ParamsBase
    {
    }
}
