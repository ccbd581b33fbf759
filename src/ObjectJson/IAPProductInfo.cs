/*
 * Pairs an item string with its price as text, read from JSON by JsonToObject and printed on two
 * lines by ToString.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class IAPProductInfo
    {
        public string item;
        /// <summary>
        /// The price stays a string as received; nothing here turns it into a number.
        /// </summary>
        public string priceStr;

        public IAPProductInfo()
        {
        }

        /// <summary>
        /// Null means the parse was reported as failed, so callers check it before use.
        /// </summary>
        public static IAPProductInfo JsonToObject(string jsonStr)
        {
            IAPProductInfo target = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (succeed)
            {
                return target;
            }
            return null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("item:");
            sb.Append(item);
            sb.Append("\npriceStr:");
            sb.Append(priceStr);
            return sb.ToString();
        }
    }
}
