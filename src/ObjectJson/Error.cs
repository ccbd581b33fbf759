/*
 * Error code and message parsed from a JSON error reply, formatted as one line for logs.
 */
using Dranovex.CalvoRo.SimpleJson;
namespace Dranovex.CalvoRo
{
    public class Error
    {
        public int code;
        public string message;

        public Error()
        {
        }

        public static Error JsonToObject(string jsonStr)
        {
            Error error = null;
            // The success flag is not checked; the out value is returned as it stands.
            SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out error);
            return error;
        }

        public override string ToString()
        {
            return "code:" + code + " message:" + message;
        }
    }
}
