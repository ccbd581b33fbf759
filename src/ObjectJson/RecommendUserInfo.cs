/*
 * Describes one user with an id, a name, an avatar string and a score, parsed from JSON by
 * JsonToObject and printed one field per line by ToString.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RecommendUserInfo
    {
        public int uid;
        public string name;
        public string avatar;
        public int score;

        public RecommendUserInfo()
        {
        }

        /// <summary>
        /// Null on a reported parse failure, so callers check before use.
        /// </summary>
        public static RecommendUserInfo JsonToObject(string jsonStr)
        {
            RecommendUserInfo target = null;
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
            sb.Append("uid:");
            sb.Append(uid);
            sb.Append("\nname:");
            sb.Append(name);
            // Example: uid 12, name P1, a null avatar and score 300 print uid:12, name:P1, avatar:
            // and score:300.
            sb.Append("\navatar:");
            sb.Append(avatar);
            sb.Append("\nscore:");
            sb.Append(score);
            return sb.ToString();
        }
    }
}
