/*
 * Common base of the result types; it declares no members of its own.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class ResultBase
    {
    }
}
