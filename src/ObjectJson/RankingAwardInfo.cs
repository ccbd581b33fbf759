using System;
using System.Collections.Generic;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RankingAwardInfo
    {
        public int rank;
        public Dictionary<string, int> resources;

        public RankingAwardInfo()
        {
        }

        public static RankingAwardInfo JsonToObject(string jsonStr)
        {
            RankingAwardInfo target = null;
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
            sb.Append("rank:");
            sb.Append(rank);
            sb.Append("\nresources:");
            if (resources != null)
            {
                List<string> keys = new List<string>(resources.Keys);
                for (int i = 0; i < keys.Count; i++)
                {
                    sb.Append("\n");
                    sb.Append(keys[i]);
                    sb.Append("\n");
                    sb.Append(resources[keys[i]]);
                }
            }
            return sb.ToString();
        }
    }
}
