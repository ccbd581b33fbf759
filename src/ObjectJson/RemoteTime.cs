/*
 * Holds a long ts value and an int delay read from JSON; JsonToObject returns the object or null,
 * and ToString prints both on two lines.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RemoteTime
    {
        /// <summary>
        /// A long keeps values beyond the int range intact.
        /// </summary>
        public long ts;
        public int delay;

        public RemoteTime()
        {
        }

        public static RemoteTime JsonToObject(string jsonStr)
        {
            RemoteTime target = null;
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
            sb.Append("ts:");
            sb.Append(ts);
            sb.Append("\ndelay:");
            sb.Append(delay);
            return sb.ToString();
        }
    }
}
