// Stand-in for the SimpleJson library (global namespace SimpleJson) that the CalvoRo SDK ships with:
// the parsing and the mapping onto classes are handed to Newtonsoft.Json. As in SimpleJson, a JSON object read
// without a target class is a JsonObject, an array a JsonArray, a whole number a long, a fraction a double;
// JsonObject and JsonArray print back as their JSON text.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson
{
    public class SimpleJson
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            Converters = { new LooseValueConverter() }
        };

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static bool TryDeserializeObject<T>(string json, out T obj)
        {
            try
            {
                obj = DeserializeObject<T>(json);
                return obj != null;
            }
            catch (Exception)
            {
                obj = default(T);
                return false;
            }
        }

        internal static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None);
        }

        internal static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        obj[property.Name] = FromToken(property.Value);
                    }
                    return obj;
                case JTokenType.Array:
                    JsonArray array = new JsonArray();
                    foreach (JToken item in (JArray)token)
                    {
                        array.Add(FromToken(item));
                    }
                    return array;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        // Values typed object (the entries of a JsonObject or JsonArray, fields declared object) become
        // JsonObject / JsonArray / plain values instead of Newtonsoft's JObject / JArray.
        class LooseValueConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(object);
            }

            public override bool CanWrite
            {
                get { return false; }
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return FromToken(JToken.ReadFrom(reader));
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }

    public class JsonObject : Dictionary<string, object>
    {
        public JsonObject()
        {
        }

        public override string ToString()
        {
            return SimpleJson.Serialize(this);
        }
    }

    public class JsonArray : List<object>
    {
        public JsonArray()
        {
        }

        public override string ToString()
        {
            return SimpleJson.Serialize(this);
        }
    }
}
