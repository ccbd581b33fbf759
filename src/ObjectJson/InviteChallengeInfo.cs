/*
 * Holds a challenge id, a user id, a manifesto string and a stake taken from JSON; JsonToObject
 * builds the object through SimpleJson and ToString prints the four fields one per line.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class InviteChallengeInfo
    {
        public int challengeId;
        public int uid;
        public string manifesto;
        public int stake;

        public InviteChallengeInfo()
        {
        }

        /// <summary>
        /// Returns null rather than a half-filled object when deserializing is reported as failed.
        /// </summary>
        public static InviteChallengeInfo JsonToObject(string jsonStr)
        {
            InviteChallengeInfo target = null;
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
            sb.Append("\nuid:");
            sb.Append(uid);
            // A null manifesto leaves just the label on its line.
            sb.Append("\nmanifesto:");
            sb.Append(manifesto);
            sb.Append("\nstake:");
            sb.Append(stake);
            return sb.ToString();
        }
    }
}
