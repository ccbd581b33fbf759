/*
 * Carries a challenge id, a score and a target score from JSON; JsonToObject gives the object or
 * null on failure, and ToString prints the three numbers one per line.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class SubmitScoreInfo
    {
        public int challengeId;
        public int score;
        public int targetScore;

        public SubmitScoreInfo()
        {
        }

        public static SubmitScoreInfo JsonToObject(string jsonStr)
        {
            SubmitScoreInfo target = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (succeed)
            {
                return target;
            }
            return null;
        }

        /// <summary>
        /// Example: challengeId 4, score 90 and targetScore 85 print challengeId:4, score:90 and
        /// targetScore:85 on separate lines.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("challengeId:");
            sb.Append(challengeId);
            sb.Append("\nscore:");
            sb.Append(score);
            sb.Append("\ntargetScore:");
            sb.Append(targetScore);
            return sb.ToString();
        }
    }
}
