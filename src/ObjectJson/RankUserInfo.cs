/*
 * One leaderboard entry parsed from JSON. It prints as labelled lines and compares by rank, so
 * arrays of entries can be sorted.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RankUserInfo : IComparable
    {
        public string avatar;
        public string name;
        public int rank;
        public int score;
        public int uid;
        public int gender;
        public bool guest;

        public RankUserInfo() { }

        public static RankUserInfo JsonToObject(string jsonStr)
        {
            RankUserInfo target = null;
            // Null is returned when the deserializer reports failure.
            bool suceess = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (suceess)
            {
                return target;
            }
            return null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("avatar:");
            sb.Append(avatar);
            sb.Append("\nname:");
            sb.Append(name);
            sb.Append("\nrank:");
            sb.Append(rank);
            sb.Append("\nscore:");
            sb.Append(score);
            sb.Append("\nuid:");
            sb.Append(uid);
            sb.Append("\ngender:");
            sb.Append(gender);
            sb.Append("\nguest:");
            sb.Append(guest);
            return sb.ToString();
        }

        /// <summary>
        /// Orders entries by rank alone: rank 2 against rank 5 gives a negative result, and equal
        /// ranks give 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is RankUserInfo)
            {
                RankUserInfo target = (RankUserInfo)obj;
                return rank.CompareTo(target.rank);
            }
            // Null or any other type counts as smaller, so this entry sorts after it.
            return 1;
        }
    }
}
