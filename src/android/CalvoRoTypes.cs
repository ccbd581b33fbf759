namespace Dranovex.CalvoRo
{
    /// <summary>
    /// 语言类型
    /// </summary>
    public enum LanguageType
    {
        zh,
        en
    }

    /// <summary>
    /// 广告类型，以名字传给平台
    /// </summary>
    public enum AdType
    {
        platform1,
        game1
    }

    /// <summary>
    /// 分享平台，以名字传给平台；D为系统默认分享（SharePicture传"default"）
    /// </summary>
    public enum SocialType
    {
        D
    }

    /// <summary>
    /// 屏幕方向
    /// </summary>
    public enum CAScreenOrientation
    {
        Portrait = 1
    }

    /// <summary>
    /// 用户的当前战斗状态 0则未挑战 1则游戏中 2则挑战大厅中
    /// </summary>
    public enum BattleState
    {
        None = 0,
        InGame = 1,
        InChallengeHall = 2
    }

    /// <summary>
    /// 用户类型
    /// </summary>
    public enum UserType
    {
        Empty,
        Guest,
        Account
    }

    /// <summary>
    /// 挑战积分奖励的类型：无记录=0; 赢了=1; 输了=2; 平局=3;
    /// </summary>
    public enum SubmitScoreCategory
    {
        None = 0,
        Won = 1,
        Lost = 2,
        Draw = 3
    }

    /// <summary>
    /// 社区页面的标签页，CalvoRo.ShowLBSLayer(int tabID)的tabID
    /// </summary>
    public static class CAUIType
    {
        public const int LBS = 0;
        public const int ShakeAShake = 1;
    }
}
