/*
 * Wraps a single flag, hasChallengeMSG, parsed from JSON by JsonToObject and printed by ToString.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class MyUserBriefInfo
    {
        public bool hasChallengeMSG;

        public MyUserBriefInfo()
        {
        }

        /// <summary>
        /// A null result means the parse failed, and a caller must not read it as a false flag.
        /// </summary>
        public static MyUserBriefInfo JsonToObject(string jsonStr)
        {
            MyUserBriefInfo target = null;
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
            sb.Append("hasChallengeMSG:");
            // The bool prints as True or False.
            sb.Append(hasChallengeMSG);
            return sb.ToString();
        }
    }
}
