namespace Dranovex.AD
{
    /// <summary>
    /// 广告操作失败的原因.
    /// </summary>
    public enum ADErrorType
    {
        /// <summary>没有错误.</summary>
        None,
        /// <summary>还没有请求广告.</summary>
        NotRequested,
        /// <summary>广告还没有加载完毕.</summary>
        NotLoaded
    }
}
