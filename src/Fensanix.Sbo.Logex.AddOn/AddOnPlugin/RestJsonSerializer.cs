using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.AddOnPlugin
{
    /// <summary>
    /// Turns the JSON messages exchanged with other programs into objects and back.
    /// </summary>
    internal static class RestJsonSerializer
    {
        public static string JsonSerialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T JsonDeserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
