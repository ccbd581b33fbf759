/*
 * Holds an item string, a service string and a count from JSON; JsonToObject returns the object or
 * null on a failed parse, and ToString prints the three fields one per line.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class IAPSuccessInfo
    {
        public string item;
        public string service;
        public int count;

        public IAPSuccessInfo()
        {
        }

        public static IAPSuccessInfo JsonToObject(string jsonStr)
        {
            IAPSuccessInfo target = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (succeed)
            {
                return target;
            }
            return null;
        }

        /// <summary>
        /// Example: item gem, service s1 and count 5 give item:gem, service:s1 and count:5 on three
        /// lines.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("item:");
            sb.Append(item);
            sb.Append("\nservice:");
            sb.Append(service);
            sb.Append("\ncount:");
            sb.Append(count);
            return sb.ToString();
        }
    }
}
