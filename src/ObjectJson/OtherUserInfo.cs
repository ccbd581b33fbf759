/*
 * Another player's profile, filled from JSON by the deserializer and printed as labelled lines.
 * JsonToObject returns null when deserialization reports failure.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;
namespace Dranovex.CalvoRo
{
    [Serializable]
    public class OtherUserInfo
    {
        public string avatar;
        /// <summary>
        /// Per-game entries; ToString needs the array and each entry to be non-null, and prints
        /// each entry's own ToString on its own line.
        /// </summary>
        public UserGameInfo[] games;
        public int gender;
        public string name;
        public int uid;
        public int won;

        public OtherUserInfo()
        {
        }

        public static OtherUserInfo JsonToObject(string jsonStr)
        {
            OtherUserInfo userDetail = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out userDetail);
            if (succeed)
            {
                return userDetail;
            }
            return null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("avatar:");
            sb.Append(avatar);
            sb.Append("\ngames:");
            // A null games array throws here, and an empty one leaves the games label with nothing
            // after it.
            for (int i = 0; i < games.Length; i++)
            {
                sb.Append("\n");
                sb.Append(games[i].ToString());
            }
            sb.Append("\ngender:");
            sb.Append(gender);
            sb.Append("\nname:");
            sb.Append(name);
            sb.Append("\nuid:");
            sb.Append(uid);
            sb.Append("\nwon:");
            sb.Append(won);
            return sb.ToString();
        }
    }
}
