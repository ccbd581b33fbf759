/*
 * Holds four integer fields of a challenge reply, filled from a JSON string by JsonToObject
 * through the SDK's SimpleJson class and printed one field per line by ToString.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class AcceptChallengeInfo
    {
        public int challengeId;
        public int uid;
        public int score;
        public int stake;

        public AcceptChallengeInfo()
        {
        }

        /// <summary>
        /// Returns null, not a partly filled object, whenever TryDeserializeObject reports failure,
        /// so callers must check the result.
        /// </summary>
        public static AcceptChallengeInfo JsonToObject(string jsonStr)
        {
            AcceptChallengeInfo target = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (succeed)
            {
                return target;
            }
            return null;
        }

        /// <summary>
        /// Example: challengeId 7, uid 3, score 120 and stake 10 give the lines challengeId:7,
        /// uid:3, score:120 and stake:10, joined by newlines with none at the end.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("challengeId:");
            sb.Append(challengeId);
            sb.Append("\nuid:");
            sb.Append(uid);
            sb.Append("\nscore:");
            sb.Append(score);
            sb.Append("\nstake:");
            sb.Append(stake);
            return sb.ToString();
        }
    }
}
