/*
 * Records one challenge with two user ids, fromUid and toUid, a manifesto string, the stake, both
 * scores and an integer state; JsonToObject fills it from JSON and ToString prints all eight
 * fields one per line.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class ChallengeRecordInfo
    {
        public int challengeId;
        public int fromUid;
        public int toUid;
        public string manifesto;
        public int stake;
        public int fromScore;
        public int toScore;
        public int state;

        public ChallengeRecordInfo()
        {
        }

        /// <summary>
        /// Returns null instead of a partial object when TryDeserializeObject reports failure, so
        /// callers null-check before use.
        /// </summary>
        public static ChallengeRecordInfo JsonToObject(string jsonStr)
        {
            ChallengeRecordInfo target = null;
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
            sb.Append("challengeId:");
            sb.Append(challengeId);
            sb.Append("\nfromUid:");
            sb.Append(fromUid);
            sb.Append("\ntoUid:");
            sb.Append(toUid);
            // A null manifesto appends nothing, leaving manifesto: alone on its line.
            sb.Append("\nmanifesto:");
            sb.Append(manifesto);
            sb.Append("\nstake:");
            sb.Append(stake);
            sb.Append("\nfromScore:");
            sb.Append(fromScore);
            sb.Append("\ntoScore:");
            sb.Append(toScore);
            sb.Append("\nstate:");
            sb.Append(state);
            return sb.ToString();
        }
    }
}
