/*
 * A leaderboard reply holding timeToWeekly and the ranked players; parsing sorts the players by
 * rank before returning them.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RankInfo
    {
        public int timeToWeekly;
        public RankUserInfo[] ranks;

        public RankInfo()
        {

        }


        public static RankInfo JsonToObject(string jsonStr)
        {
            RankInfo target = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (succeed)
            {
                // Sorts ascending through RankUserInfo.CompareTo, so ranks 3, 1, 2 become 1, 2, 3.
                // A parsed reply whose ranks is null makes Array.Sort throw.
                Array.Sort<RankUserInfo>(target.ranks);
                return target;
            }
            return null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("timeToWeekly:");
            sb.Append(timeToWeekly);
            sb.Append("\nranks:");
            // ranks must be non-null here.
            for (int i = 0; i < ranks.Length; i++)
            {
                sb.Append("\n");
                sb.Append(ranks[i].ToString());
            }
            return sb.ToString();
        }


    }
}
