/*
 * Adds no fields to RankAwardInfo and only supplies a JsonToObject that returns this subtype.
 */
using System;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RankingAwardInfo : RankAwardInfo
    {
        public RankingAwardInfo()
        {
        }

        /// <summary>
        /// Static members aren't virtual, so calls made through RankAwardInfo never reach this
        /// method.
        /// </summary>
        public new static RankingAwardInfo JsonToObject(string jsonStr)
        {
            RankingAwardInfo target = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (succeed)
            {
                return target;
            }
            return null;
        }
    }
}
