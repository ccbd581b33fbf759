/*
 * A ranking reward record (category, rank and named resource amounts) parsed from JSON.
 * JsonToObject returns null when deserialization fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RankAwardInfo
    {
        public int category;
        public int rank;
        /// <summary>
        /// Resource name to amount; ToString needs it to be non-null.
        /// </summary>
        public Dictionary<string, int> resources;

        public RankAwardInfo()
        {
        }

        public static RankAwardInfo JsonToObject(string jsonStr)
        {
            RankAwardInfo target = null;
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
            sb.Append("category:");
            sb.Append(category);
            sb.Append("\nrank:");
            sb.Append(rank);
            sb.Append("\nresources:");
            // Keys are copied to a list so they can be indexed. Each key and its amount go on
            // separate lines, so a gold entry of 5 appends a newline, gold, a newline and 5.
            List<string> keys = new List<string>(resources.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                sb.Append("\n");
                sb.Append(keys[i]);
                sb.Append("\n");
                sb.Append(resources[keys[i]]);
            }
            return sb.ToString();
        }
    }
}
