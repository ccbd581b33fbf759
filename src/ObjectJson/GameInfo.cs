/*
 * Describes one game with an integer id and icon, name and description strings; JsonToObject fills
 * it from JSON and ToString prints the four fields on separate lines, the text that
 * AdData.ToString nests.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class GameInfo
    {
        public int gameid;
        public string icon;
        public string name;
        public string description;

        public GameInfo()
        {
        }

        /// <summary>
        /// Gives null when parsing is reported as failed.
        /// </summary>
        public static GameInfo JsonToObject(string jsonStr)
        {
            GameInfo target = null;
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
            sb.Append("\nicon:");
            // Null strings print as empty values, so a missing icon gives the bare line icon:.
            sb.Append(icon);
            sb.Append("\nname:");
            sb.Append(name);
            sb.Append("\ndescription:");
            sb.Append(description);
            return sb.ToString();
        }
    }
}
