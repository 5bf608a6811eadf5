using Newtonsoft.Json;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Encodes an object as JSON that carries its runtime type names, so that decoding gives back
    /// an object of the same type, exceptions included.
    /// </summary>
    public static class ObjectEncoder
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, _settings);
        }

        public static object Deserialize(string data)
        {
            if (data == null)
                return null;

            return JsonConvert.DeserializeObject(data, _settings);
        }
    }
}
