// The CalvoRo SDK's own copy of SimpleJson, under its namespace: the same classes as the SimpleJson library.
namespace Dranovex.CalvoRo.SimpleJson
{
    public class SimpleJson : global::SimpleJson.SimpleJson
    {
    }

    public class JsonObject : global::SimpleJson.JsonObject
    {
        public JsonObject()
        {
        }
    }
}
