/*
 * Converts objects of a reference type to and from Base64-wrapped UTF-8 JSON text, which is the
 * form the services store in database string columns. The two methods are exact inverses.
 */
using System.Text.Json;
using System.Text;

namespace A_OrderTool.Domain.Helpers
{
    public static class SerializerHelper<T> where T : class
    {
        public static T? DeSerializeString(string jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
            {
                // Malformed Base64 throws FormatException.
                return JsonSerializer.Deserialize<T>(Encoding.UTF8.GetString(Convert.FromBase64String(jsonString)));
            }

            return null;
        }

        public static string SerializeObject(T objectToBeSerialized)
        {
            var jsonString = JsonSerializer.Serialize(objectToBeSerialized);
            var jsonBytes = Encoding.UTF8.GetBytes(jsonString);
            return Convert.ToBase64String(jsonBytes);
        }
    }
}
