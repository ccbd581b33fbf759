/*
 * Groups an array of RankAwardInfo and an array of RankUserInfo read from one JSON string;
 * JsonToObject returns the object or null, and ToString lists every element beneath an awards: or
 * ranks: header.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class AwardsAndRankingList
    {
        public RankAwardInfo[] awards;
        public RankUserInfo[] ranks;

        public AwardsAndRankingList()
        {
        }

        /// <summary>
        /// Null signals that TryDeserializeObject reported failure.
        /// </summary>
        public static AwardsAndRankingList JsonToObject(string jsonStr)
        {
            AwardsAndRankingList target = null;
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
            sb.Append("awards:");
            // Each element goes on its own line through its own ToString; a null array leaves only
            // the header, so two awards and null ranks give awards:, two lines, then ranks:.
            if (awards != null)
            {
                for (int i = 0; i < awards.Length; i++)
                {
                    sb.Append("\n");
                    sb.Append(awards[i]);
                }
            }
            sb.Append("\nranks:");
            if (ranks != null)
            {
                for (int i = 0; i < ranks.Length; i++)
                {
                    sb.Append("\n");
                    sb.Append(ranks[i]);
                }
            }
            return sb.ToString();
        }
    }
}
