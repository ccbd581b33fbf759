/*
 * Profile fields for the player, parsed from JSON as returned by GetMyUserDetailInfo, with credit,
 * achievement, wins, guest flag and identity. JsonToObject returns null when deserialization
 * fails, and ToString prints each field as a labelled line.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;
namespace Dranovex.CalvoRo
{
    [Serializable]
    public class UserDetailInfo
    {
        public int uid;
        public string nickname;
        public string avatar;
        public int credit;
        public int achievement;
        public int won;
        public int gender;
        public bool guest;

        public UserDetailInfo() { }

        public static UserDetailInfo JsonToObject(string jsonStr)
        {
            UserDetailInfo userDetail = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out userDetail);
            if (succeed)
            {
                return userDetail;
            }
            return null;
        }

        public override string ToString()
        {
            // Labels are printed in alphabetical order, not declaration order. A null string field
            // prints as an empty value after its label.
            StringBuilder sb = new StringBuilder();
            sb.Append("achievement:");
            sb.Append(achievement);
            sb.Append("\navatar:");
            sb.Append(avatar);
            sb.Append("\ncredit:");
            sb.Append(credit);
            sb.Append("\ngender:");
            sb.Append(gender);
            sb.Append("\nguest:");
            sb.Append(guest);
            sb.Append("\nnickname:");
            sb.Append(nickname);
            sb.Append("\nuid:");
            sb.Append(uid);
            sb.Append("\nwon:");
            sb.Append(won);
            return sb.ToString();
        }
    }
}
