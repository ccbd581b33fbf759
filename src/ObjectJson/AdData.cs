/*
 * Carries an array of platform strings and an array of GameInfo entries parsed from JSON; ToString
 * prints each array under its own header and nests each GameInfo's multi-line text.
 */
using System;
using System.Text;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class AdData
    {
        public string[] platforms;
        public GameInfo[] games;

        public AdData()
        {
        }

        /// <summary>
        /// On a failed parse the result is null, so callers check it before reading platforms or
        /// games.
        /// </summary>
        public static AdData JsonToObject(string jsonStr)
        {
            AdData target = null;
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
            sb.Append("platforms:");
            // A null array prints its header only, and so does an empty one, so the output can't
            // tell the two apart.
            if (platforms != null)
            {
                for (int i = 0; i < platforms.Length; i++)
                {
                    sb.Append("\n");
                    sb.Append(platforms[i]);
                }
            }
            sb.Append("\ngames:");
            if (games != null)
            {
                for (int i = 0; i < games.Length; i++)
                {
                    sb.Append("\n");
                    sb.Append(games[i]);
                }
            }
            return sb.ToString();
        }
    }
}
