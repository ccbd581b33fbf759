/*
 * Pairs a game id and name with a score, filled from JSON by JsonToObject and listed by ToString
 * on three lines.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class UserGameInfo
    {
        public int gameid;
        public string name;
        public int score;

        public UserGameInfo()
        {
        }

        /// <summary>
        /// Returns null whenever TryDeserializeObject reports that it could not build the object.
        /// </summary>
        public static UserGameInfo JsonToObject(string jsonStr)
        {
            UserGameInfo target = null;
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
            sb.Append("gameid:");
            sb.Append(gameid);
            sb.Append("\nname:");
            // A null name prints as an empty value after name:.
            sb.Append(name);
            sb.Append("\nscore:");
            sb.Append(score);
            return sb.ToString();
        }
    }
}
