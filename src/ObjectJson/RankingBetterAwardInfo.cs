/*
 * A RankAwardInfo subtype with no fields of its own; it differs only in the type its JsonToObject
 * returns.
 */
using System;
using Dranovex.CalvoRo.SimpleJson;

namespace Dranovex.CalvoRo
{
    [Serializable]
    public class RankingBetterAwardInfo : RankAwardInfo
    {
        public RankingBetterAwardInfo()
        {
        }

        /// <summary>
        /// Being static, this is picked by the type named at the call, so callers must write
        /// RankingBetterAwardInfo.JsonToObject to get this subtype.
        /// </summary>
        public new static RankingBetterAwardInfo JsonToObject(string jsonStr)
        {
            RankingBetterAwardInfo target = null;
            bool succeed = SimpleJson.SimpleJson.TryDeserializeObject(jsonStr, out target);
            if (succeed)
            {
                return target;
            }
            return null;
        }
    }
}
