/*
 * Unity-side static front end to the CalvoRo calls. Init forwards the settings, then InitInstance
 * finds or creates a GameObject carrying this component and stores it in Instance. It also
 * registers the private relays that re-raise native callbacks as the public static events, and
 * hooks CleanTextures to login and logout. Most asynchronous wrappers share one shape: show the
 * loading window, call CalvoRo, close the window inside the callback, send failure JSON through
 * OnError to onFailed, otherwise parse the success JSON for onSuccess. Images are cached by URL in
 * two static dictionaries, one of which CleanTextures empties.
 */
using Dranovex.CalvoRo;
using Dranovex.CalvoRo.SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dranovex.CalvoRo
{
    /// <summary>
    /// Sealed MonoBehaviour whose only instance field is the default icon; all other state and
    /// every public member are static.
    /// </summary>
    public sealed class CalvoRoHandle : MonoBehaviour
    {
        /// <summary>
        /// Set only by InitInstance. LoadImage with a RawImage reads the default icon through it,
        /// so that overload throws NullReferenceException if it is called before Init.
        /// </summary>
        private static CalvoRoHandle Instance;

        /// <summary>
        /// Private, so other code cannot construct it with new; the component is created through
        /// AddComponent in InitInstance.
        /// </summary>
        private CalvoRoHandle()
        {

        }

        /// <summary>
        /// Placeholder put on a RawImage while its image loads. LoadImage also compares against it
        /// to tell whether the image is still waiting for a result.
        /// </summary>
        public Texture2D 默认图标;

        #region Events
        /// <summary>
        /// 收到挑战页的邀请挑战回调
        /// </summary>
        public static event Action<InviteChallengeInfo> onDefaultPageInvitedChallenge;
        /// <summary>
        /// 挑战中，你收到的别人的挑战者回调
        /// </summary>
        public static event Action<AcceptChallengeInfo> onDefaultPageAcceptChallenge;
        /// <summary>
        /// 关闭用户中心界面的回调
        /// </summary>
        public static event Action onUserCenterClose;
        /// <summary>
        /// 关闭排行榜界面后有用户发起挑战的回调
        /// </summary>
        public static event Action<int> onLBSInviteChallenge;
        /// <summary>
        /// 中奖回调，以字典类型传递奖品
        /// </summary>
        public static event Action<Dictionary<string, int>> onShakeAShake;
        /// <summary>
        /// 平台币发生变化时的回调接口
        /// </summary>
        public static event Action<int> onCACoinChange;
        /// <summary>
        /// 游戏在后台，从消息栏点击推送消息打开游戏的回调，返回推送的tag与Content
        /// </summary>
        public static event Action<string, string> onPushOpen;
        /// <summary>
        /// 注册成功回调
        /// </summary>
        public static event Action onRegister;
        /// <summary>
        /// 登录成功回调
        /// </summary>
        public static event Action onLogin;
        /// <summary>
        /// 登出成功回调
        /// </summary>
        public static event Action onLogout;

        /// <summary>
        /// 领取任务成功回调
        /// </summary>
        public static event Action onAcceptMission;
        #endregion

        #region 内部函数

        /// <summary>
        /// Textures loaded with dontDestroy set. CleanTextures leaves them alone, and nothing in
        /// this class removes them.
        /// </summary>
        private static Dictionary<string, Texture2D> neverDestroyTextures = new Dictionary<string, Texture2D>();
        /// <summary>
        /// Textures for ordinary loads, keyed by URL. CleanTextures destroys and empties them, and
        /// InitInstance hooks that to login and logout.
        /// </summary>
        private static Dictionary<string, Texture2D> textrues = new Dictionary<string, Texture2D>();
        /// <summary>
        /// Latest URL requested for each RawImage, so a late result for an earlier URL is not
        /// applied. Entries are overwritten, never removed, so each image ever used keeps its key
        /// here.
        /// </summary>
        private static Dictionary<RawImage, string> imageUrls = new Dictionary<RawImage, string>();

        /// <summary>
        /// Shared failure path for every wrapper. It parses the failure JSON into Error, hands it
        /// to the caller's handler if one was given, and then logs the tag followed by the error's
        /// ToString.
        /// </summary>
        private static void OnError(string errorTag, string errorJson, Action<Error> action)
        {
            // If this parse yields null, the handler receives null and only the tag text is
            // logged, since concatenating a null reference adds nothing.
            Error error = Error.JsonToObject(errorJson);
            if (action != null)
            {
                action(error);
            }
            Debug.Log(errorTag + error);
        }
        #endregion
        #region 回调函数监听注册

        /// <summary>
        /// Registers each private relay with CalvoRo. It is called only from InitInstance, right
        /// after CalvoRo.Init, so the public events are wired only once Init has run.
        /// </summary>
        private static void InitListener()
        {
            CalvoRo.InitDefaultPageInvitedChallengeCallback(OnDefaultPageInvitedChallenge);
            CalvoRo.InitDefaultPageAcceptedChallengeCallback(OnDefaultPageAcceptedChallenge);
            CalvoRo.InitCloseUserCenterCallback(OnUserCenterClose);
            CalvoRo.InitCloseLBSCallback(OnInviteChallenge);
            CalvoRo.InitShakeAShakeCallback(OnShakeAShake);
            CalvoRo.InitCoinChangeCallback(OnCACoinChange);
            CalvoRo.InitPushOpenPageCallback(OnPushOpen);
            // One registration supplies three relays, in login, register, logout order.
            CalvoRo.InitUserStateChangeCallback(OnLogin, OnRegister, OnLogout);
            CalvoRo.InitAcceptMissionCallback(OnAcceptMission);
        }
        #region UserCenter回调

        /// <summary>
        /// Each relay checks its event for subscribers first, because raising an event with none
        /// would throw NullReferenceException. JSON is converted only when someone is listening.
        /// </summary>
        private static void OnDefaultPageInvitedChallenge(string json)
        {
            if (onDefaultPageInvitedChallenge != null)
            {
                onDefaultPageInvitedChallenge(InviteChallengeInfo.JsonToObject(json));
            }
        }

        private static void OnDefaultPageAcceptedChallenge(string json)
        {
            if (onDefaultPageAcceptChallenge != null)
            {
                onDefaultPageAcceptChallenge(AcceptChallengeInfo.JsonToObject(json));
            }
        }

        private static void OnUserCenterClose()
        {
            if (onUserCenterClose != null)
            {
                onUserCenterClose();
            }
        }

        /// <summary>
        /// Passes the int from CalvoRo's leaderboard-close callback to onLBSInviteChallenge
        /// unchanged.
        /// </summary>
        private static void OnInviteChallenge(int id)
        {
            if (onLBSInviteChallenge != null)
            {
                onLBSInviteChallenge(id);
            }
        }

        /// <summary>
        /// The award dictionary is handed on as the same reference, so every subscriber sees and
        /// can change one shared instance.
        /// </summary>
        private static void OnShakeAShake(Dictionary<string, int> award)
        {
            if (onShakeAShake != null)
            {
                onShakeAShake(award);
            }
        }

        private static void OnCACoinChange(int num)
        {
            if (onCACoinChange != null)
            {
                onCACoinChange(num);
            }
        }

        /// <summary>
        /// Forwards the two strings in the order received, type first and message second.
        /// </summary>
        private static void OnPushOpen(string type, string message)
        {
            if (onPushOpen != null)
            {
                onPushOpen(type, message);
            }
        }

        private static void OnRegister()
        {
            if (onRegister != null)
            {
                onRegister();
            }
        }

        private static void OnLogin()
        {
            if (onLogin != null)
            {
                onLogin();
            }
        }

        private static void OnLogout()
        {
            if (onLogout != null)
            {
                onLogout();
            }
        }

        private static void OnAcceptMission()
        {
            if (onAcceptMission != null)
            {
                onAcceptMission();
            }
        }
        #endregion
        #endregion

        #region UserDetail接口

        /// <summary>
        /// 获取自己的玩家信息
        /// </summary>
        /// <returns></returns>
        public static UserDetailInfo GetMyUserDetailInfo()
        {
            // Synchronous: reads the JSON straight from CalvoRo and returns null if it does not
            // deserialize into UserDetailInfo.
            string json = CalvoRo.GetMyUserDetailInfo();
            return UserDetailInfo.JsonToObject(json);
        }

        /// <summary>
        /// 获取自己的实时信息
        /// </summary>
        /// <returns></returns>
        public static void GetUserBriefInfo(Action<MyUserBriefInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            // The loading window opens before the request and closes first thing in the callback,
            // whichever way the call ends. The same pairing is used by every wrapper below that
            // takes onSuccess and onFailed.
            CalvoRo.ShowLoadingWin();

            CalvoRo.GetUserBriefInfo((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                // On failure the json argument holds the error reply, which OnError parses for
                // onFailed, and onSuccess is not called. On success the reply is parsed only when
                // a success handler exists.
                if (!result)
                {
                    OnError("获取自身实时信息失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(MyUserBriefInfo.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 获取用户的当前战斗状态 0则未挑战 1则游戏中 2则挑战大厅中
        /// </summary>
        /// <returns></returns>
        public static BattleState GetCurUserBattleStatus()
        {
            // A plain cast, so a number outside BattleState's names passes through as an unnamed
            // value instead of throwing.
            return (BattleState)CalvoRo.GetCurUserBattleStatus();
        }

        /// <summary>
        /// 获取用户的平台币余额
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentCredit()
        {
            return CalvoRo.GetCurrentCredit();
        }

        /// <summary>
        /// 消耗平台币
        /// </summary>
        /// <returns></returns>
        public static void ConsumeCredit(int num, string reason, Action<int> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.ConsumeCredit(num, reason, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("消耗平台币失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // Reads the new balance from the reply's credit field, so a reply of
                    // {"credit":120} gives 120. A missing key or non-integer text throws inside
                    // the callback, after the loading window has already closed.
                    var dic = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(json);
                    onSuccess(int.Parse(dic["credit"].ToString()));
                }
            });

        }
        #endregion
        #region 游戏UI

        /// <summary>
        /// 打开用户中心UI
        /// </summary>
        public static void ShowUserCenter()
        {
            CalvoRo.ShowUserCenter();
        }
        /// <summary>
        /// 关闭用户中心UI
        /// </summary>
        public static void HideUserCenter()
        {
            CalvoRo.HideUserCenter();
        }
        /// <summary>
        /// 展示登录的LayerUI
        /// </summary>
        public static void ShowLoginLayer()
        {
            CalvoRo.ShowLoginLayer();
        }
        /// <summary>
        /// 隐藏登录的LayerUI
        /// </summary>
        public static void HideLoginLayer()
        {
            CalvoRo.HideLoginLayer();
        }
        /// <summary>
        /// 展示注册的LayerUI
        /// </summary>
        public static void ShowRegisterLayer()
        {
            CalvoRo.ShowRegisterLayer();
        }
        /// <summary>
        /// 隐藏注册的LayerUI
        /// </summary>
        public static void HideRegisterLayer()
        {
            CalvoRo.HideRegisterLayer();
        }
        /// <summary>
        /// 展示排行榜的LayerUI
        /// </summary>
        public static void ShowRankingList()
        {
            CalvoRo.ShowRankingList();
        }
        /// <summary>
        /// 隐藏排行榜的LayerUI
        /// </summary>
        public static void HideRankingList()
        {
            CalvoRo.HideRankingList();
        }
        /// <summary>
        /// 展示挑战记录的LayerUI
        /// </summary>
        public static void ShowChallengeList()
        {
            CalvoRo.ShowChallengeList();
        }
        /// <summary>
        /// 隐藏挑战记录的LayerUI
        /// </summary>
        public static void HideChallengeList()
        {
            CalvoRo.HideChallengeList();
        }
        /// <summary>
        /// 展示社区页面
        /// </summary>
        public static void ShowLBSLayer(int tabID)
        {
            CalvoRo.ShowLBSLayer(tabID);
        }
        /// <summary>
        /// 隐藏社区页面
        /// </summary>
        public static void HideLBSLayer()
        {
            CalvoRo.HideLBSLayer();
        }
        /// <summary>
        /// 展示推荐游戏界面
        /// </summary>
        public static void ShowRecommendGame()
        {
            CalvoRo.ShowRecommendGame();
        }
        #endregion
        #region 加载动画

        /// <summary>
        /// 打开加载动画
        /// </summary>
        /// <returns>如果动画还在打开状态，返回false表示不生效</returns>
        public static bool ShowLoadingWin()
        {
            // Returns CalvoRo's result unchanged; the wrappers in this class ignore what their own
            // ShowLoadingWin and CloseLoadingWin calls return.
            return CalvoRo.ShowLoadingWin();
        }
        /// <summary>
        /// 关闭加载动画
        /// </summary>
        /// <returns>如果动画还在打开状态，返回false表示不生效</returns>
        public static bool CloseLoadingWin()
        {
            // Passes CalvoRo's result through as is.
            return CalvoRo.CloseLoadingWin();
        }
        #endregion

        #region 通用
        /// <summary>
        /// 获取应用的下载地址
        /// </summary>
        /// <returns></returns>
        public static string GetAppURL()
        {
            return CalvoRo.GetAppURL();
        }

        /// <summary>
        /// 前往其他客户端
        /// </summary>
        public static void GotoGame(int gameID)
        {
            CalvoRo.GotoGame(gameID);
        }
        #endregion
        #region 挑战相关
        /// <summary>
        /// 获取指定的挑战记录
        /// </summary>
        /// <param name="challengeId"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onFailed"></param>
        public static void GetChallengeRecord(int challengeId, Action<ChallengeRecordInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            // challengeId goes to CalvoRo unchecked, and a successful reply is parsed with
            // ChallengeRecordInfo.JsonToObject.
            CalvoRo.GetChallengeRecord(challengeId, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("查询挑战记录失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(ChallengeRecordInfo.JsonToObject(json));
                }
            });

        }

        public static void GetRankingAward(int rank, Action<RankingAwardInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            // Sends rank to CalvoRo.GetRankingAward and parses a successful reply as
            // RankingAwardInfo.
            CalvoRo.GetRankingAward(rank, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("查询名次奖励失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(RankingAwardInfo.JsonToObject(json));
                }
            });
        }
        #endregion
        public static void GetRankingBetterAward(int rank, Action<bool, RankingBetterAwardInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            // This callback has an extra exists flag. It is forwarded to onSuccess next to the
            // parsed RankingBetterAwardInfo, and parsing still runs when exists is false.
            CalvoRo.GetRankingBetterAward(rank, (result, exists, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("查询名次下阶段奖励失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(exists, RankingBetterAwardInfo.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 获取推荐游戏列表
        /// </summary>
        /// <param name="maxNum">最多返回的数量</param>
        public static void GetRecommendGameList(int maxNum, Action<GameInfo[]> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetRecommendGameList(maxNum, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取推荐游戏列表失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // The reply is parsed directly as a JSON array into GameInfo[]. maxNum only
                    // travels to CalvoRo and is not enforced here.
                    onSuccess(SimpleJson.SimpleJson.DeserializeObject<GameInfo[]>(json));
                }
            });
        }

        #region 广告接口

        /// <summary>
        /// 获取当前在线广告数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static void GetAd(AdType type, Action<AdData> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetAd(type, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取在线广告数据失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(AdData.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 展示广告
        /// </summary>
        /// <param name="type"></param>
        public static void ShowAd(AdType type)
        {
            CalvoRo.ShowAd(type);
        }



        /// <summary>
        /// 触发进入战斗/挑战
        /// </summary>
        public static void TriggerBattleStart()
        {
            CalvoRo.TriggerBattleStart();
        }

        /// <summary>
        /// 触发得分变化(触发检测点)
        /// </summary>
        /// <param name="current">当前分值</param>
        /// <param name="change">上一次的分值变化</param>
        public static void TriggerScoreChange(int current, int change)
        {
            CalvoRo.TriggerScoreChange(current, change);
        }

        /// <summary>
        /// 登出
        /// </summary>
        public static void Logout()
        {
            CalvoRo.Logout();
        }


        /// <summary>
        /// 获取其他玩家信息
        /// </summary>
        public static void GetOtherUserInfo(int uid, Action<OtherUserInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetOtherUserInfo(uid, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取他人信息失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // onSuccess receives null when the reply does not deserialize, because
                    // OtherUserInfo.JsonToObject returns null in that case.
                    onSuccess(OtherUserInfo.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 发起挑战邀请
        /// 判断是否是在线游戏（游戏可以在后台检测挑战结果）
        /// </summary>
        public static void InviteChallenge(int uid, string manifesto, int stake, Action<InviteChallengeInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            // uid, manifesto and stake are forwarded unchecked. The reply is parsed as
            // InviteChallengeInfo, the same type carried by onDefaultPageInvitedChallenge.
            CalvoRo.InviteChallenge(uid, manifesto, stake, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("发起挑战失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(InviteChallengeInfo.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 获取推荐挑战目标
        /// Ps：最多返回5个
        /// </summary>
        public static void GetRecommendTargets(Action<RecommendUserInfo[]> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetRecommendTargets((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取推荐挑战目标失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // Parsed as a JSON array; the limit in the summary is not checked here.
                    onSuccess(SimpleJson.SimpleJson.DeserializeObject<RecommendUserInfo[]>(json));
                }
            });
        }


        /// <summary>
        /// 提交分数
        /// Catagory是挑战积分奖励的类型：无记录=0; 赢了=1; 输了=2; 平局=3;
        /// </summary>
        /// <param name="score"></param>
        public static void SubmitScore(int score, Action<SubmitScoreCategory, SubmitScoreInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            // The category arrives as an int and is cast without validation, so values outside
            // SubmitScoreCategory's names pass through as they are.
            CalvoRo.SubmitScore(score, (result, category, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("提交分数失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess((SubmitScoreCategory)category, SubmitScoreInfo.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 获取挑战信息列表
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onFailed"></param>
        public static void GetChallengeRecordList(Action<ChallengeRecordInfo[]> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetChallengeRecordList((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取挑战信息列表失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // Parsed as a JSON array of ChallengeRecordInfo rather than through a per-type
                    // JsonToObject.
                    onSuccess(SimpleJson.SimpleJson.DeserializeObject<ChallengeRecordInfo[]>(json));
                }
            });
        }

        /// <summary>
        /// 接受挑战
        /// 判断是否是在线游戏（游戏可以在后台检测挑战结果）
        /// </summary>
        public static void AcceptChallenge(int challengeId, Action<AcceptChallengeInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            // The reply is parsed as AcceptChallengeInfo, the same type carried by
            // onDefaultPageAcceptChallenge.
            CalvoRo.AcceptChallenge(challengeId, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("接受挑战失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(AcceptChallengeInfo.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 排行榜是否开启
        /// </summary>
        /// <returns></returns>
        public static bool IsRankingOpened()
        {
            return CalvoRo.IsRankingOpened();
        }

        /// <summary>
        /// 获取排行榜
        /// rank：false表示全部，true表示好友
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onFailed"></param>
        public static void GetRankList(Action<bool, RankInfo> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetRankList((result, ranked, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取排行榜数据失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // ranked is forwarded unchanged. RankInfo.JsonToObject sorts the entries by
                    // ascending rank and returns null when the JSON does not parse, but a parsed
                    // reply with no ranks array throws during the sort inside this callback.
                    onSuccess(ranked, RankInfo.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 领取奖励并获取最新的个人排行榜数据
        /// </summary>
        public static void TakeAwardsAndGetRankingList(Action<AwardsAndRankingList> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.TakeAwardsAndGetRankingList((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("领取排行榜奖励并获取最新个人排行榜失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(AwardsAndRankingList.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 是否有未领取的排行榜奖励
        /// </summary>
        public static bool HasUnclaimedRankingReward()
        {
            return CalvoRo.HasUnclaimedRankingReward();
        }

        /// <summary>
        /// 领取排行榜奖励
        /// </summary>
        public static void GetRankAward(Action<RankAwardInfo[]> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetRankAward((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("领取排行榜奖励失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // The reward list is parsed as a JSON array straight into RankAwardInfo[].
                    onSuccess(SimpleJson.SimpleJson.DeserializeObject<RankAwardInfo[]>(json));
                }
            });
        }

        /// <summary>
        /// 是否已领取当前挑战的复活机会
        /// </summary>
        /// <returns></returns>
        public static void IsUsedFreeRevive(Action<bool> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.IsUsedFreeRevive((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取是否领取复活机会失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    JsonObject dic = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(json);
                    // The used field is turned back into text and parsed. bool.Parse ignores case,
                    // so a boxed true, whose text is True, parses fine, while a missing key or
                    // non-boolean text throws inside the callback.
                    onSuccess(bool.Parse(dic["used"].ToString()));
                }
            });
        }

        /// <summary>
        /// 设置已领取复活机会
        /// </summary>
        /// <returns></returns>
        public static void MarkFreeReviveUsed(Action<bool> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.MarkFreeReviveUsed((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("标记已领取复活机会失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    JsonObject dic = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(json);
                    // Reads the revive field rather than used, with the same parsing and the same
                    // throwing cases as IsUsedFreeRevive.
                    onSuccess(bool.Parse(dic["revive"].ToString()));
                }
            });
        }

        /// <summary>
        /// 用户类型
        /// </summary>
        /// <returns></returns>
        public static UserType GetUserType()
        {
            // Account login is checked before guest login, so Account wins if both report true;
            // Empty means neither did.
            if (CalvoRo.IsAccountLogin())
            {
                return UserType.Account;
            }
            else if (CalvoRo.IsGuestLogin())
            {
                return UserType.Guest;
            }
            return UserType.Empty;
        }

        #endregion

        #region 游戏KV
        /// <summary>
        /// 获取指定的KV数据
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onFailed"></param>
        public static void GetKV(string key, Action<string> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetKV(key, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("获取自定义数据失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // The reply string is handed over raw, with no JSON parsing, so the caller
                    // receives exactly the text CalvoRo returned.
                    onSuccess(json);
                }
            });
        }

        /// <summary>
        /// 把Key和Value存储下来
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetKV(string key, string value, Action onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.SetKV(key, value, (result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("设置自定义数据失败", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    // Any reply text on success is discarded, since onSuccess takes no arguments.
                    onSuccess();
                }
            });
        }
        #endregion

        #region 设备信息 Version信息

        /// <summary>
        /// 获取设备ID
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceID()
        {
            return CalvoRo.GetDeviceID();
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public static string GetVersionString()
        {
            return CalvoRo.GetVersionString();
        }


        /// <summary>
        /// 获取平台服务器的时间
        /// </summary>
        /// <returns></returns>
        public static void GetRemoteTime(Action<RemoteTime> onSuccess = null, Action<Error> onFailed = null)
        {
            CalvoRo.ShowLoadingWin();
            CalvoRo.GetRemoteTime((result, json) =>
            {
                CalvoRo.CloseLoadingWin();
                if (!result)
                {
                    OnError("读取", json, onFailed);
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess(RemoteTime.JsonToObject(json));
                }
            });
        }

        /// <summary>
        /// 获取国家对应的语言类型
        /// </summary>
        /// <returns></returns>
        public static LanguageType GetLanguage()
        {
            return CalvoRo.GetLanguage();
        }
        #endregion

        #region 分享跳转
        /// <summary>
        /// 调用系统分享功能,不支持IOS
        /// </summary>
        /// <param name="path">可选，分享图片路径</param>
        /// <param name="txt">可选，分享文字</param>
        /// <param name="title">可选，分享标题</param>
        /// <param name="action">可选，回调用于获取是否成功分享，参数为bool型</param>
        public static void ShareToSocial(string path, string txt, string title, Action<bool> action = null)
        {
            // action goes straight to CalvoRo, so no loading window is shown and no result is
            // parsed here; the same holds for the other share calls below.
            CalvoRo.ShareToSocial(path, txt, title, action);
        }

        /// <summary>
        /// 查看是否安装手机app：限微信、支付宝、微博
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSocialAppInstall(SocialType type)
        {
            return CalvoRo.IsSocialAppInstall(type);
        }

        /// <summary>
        /// 指定微信、支付宝、微博分享
        /// </summary>
        /// <param name="type">微信、支付宝、微博分享</param>
        /// <param name="shareTitle">分享标题</param>
        /// <param name="shareText">可选，分享文字</param>
        /// <param name="path">可选，分享图库图片路径</param>
        /// <param name="action">可选，回调用于获取是否成功分享，参数为bool型</param>
        public static void ShareToOneSocial(SocialType type, string shareTitle, string shareText, string path, Action<bool> action)
        {
            CalvoRo.ShareToOneSocial(type, shareTitle, shareText, path, action);
        }

        /// <summary>
        /// 指定微信、支付宝分享图片
        /// </summary>
        /// <param name="type">微信、支付宝</param>
        /// <param name="shareImage">图片路径</param>
        /// <param name="action">可选，回调用于获取是否成功分享，参数为bool型，不支持微博</param>
        public static void SharePicture(SocialType type, string shareImage, Action<bool> action = null)
        {
            CalvoRo.SharePicture(type, shareImage, action);
        }
        #endregion

        #region 本地推动Push接口
        /// <summary>
        /// 检查推送是否开启
        /// </summary>
        public static bool IsDevicePushOpened()
        {
            return CalvoRo.IsDevicePushOpened();
        }

        /// <summary>
        /// 设置设备端是否收到推送消息
        /// </summary>
        /// <param name="value"></param>
        public static void SetDevicePushOnOff(bool value)
        {
            CalvoRo.SetDevicePushOnOff(value);
        }

        /// <summary>
        /// 取消（清除）所有的推送
        /// </summary>
        public static void CleanAllPush()
        {
            CalvoRo.CleanAllPush();
        }

        /// <summary>
        /// 延时推送,点击消息后会打开游戏
        /// </summary>
        /// <param name="tag">可选，回调标记</param>
        /// <param name="content">必选，推送内容</param>
        /// <param name="startTime">推送的时间，不支持延时推送或每日推送，格式：2017/6/20 0:14</param>
        public static void DelayPush(string tag, string content, string startTime)
        {
            // Null or empty content is rejected with an exception before anything is scheduled.
            // tag and startTime are passed through unchecked.
            if (string.IsNullOrEmpty(content))
            {
                throw new ArgumentOutOfRangeException("content 不能为空");
            }
            CalvoRo.DelayPush(tag, content, startTime);
        }

        /// <summary>
        /// 重复推送推送 支持每日推送
        /// </summary>
        /// <param name="tag">可选，回调标记</param>
        /// <param name="content">必选，推送内容</param>
        /// <param name="month">重复的月份，为0则默认重复每月，不支持每日推送</param>
        /// <param name="week">重复的星期,为0则默认重复每月，无法每日推送</param>
        /// <param name="isDailyPush">是否是每日推送</param>
        /// <param name="startTime">推送的时间, 默认从当前开始推送；当为每日推送，则对应的为每日几点进行推送</param>
        public static void RepeatedPush(string tag, string content, int month, int week, bool isDailyPush, string startTime)
        {
            // No argument is checked here, unlike DelayPush, which rejects empty content.
            CalvoRo.RepeatedPush(tag, content, month, week, isDailyPush, startTime);
        }

        /// <summary>
        /// 取消某个tag的推送
        /// </summary>
        /// <param name="tag">对应需要取消的push，对应的tag</param>
        public static void CancelPush(string tag)
        {
            CalvoRo.CancelPush(tag);
        }
        #endregion 基础接口

        #region 自定义扩展

        /// <summary>
        /// 清除纹理，从读取开始时就创建的纹理的不会被释放
        /// </summary>
        public static void CleanTextures()
        {
            // Keys are copied to a list first because writing entries while enumerating the
            // dictionary itself would invalidate the enumerator.
            List<string> keys = new List<string>(textrues.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                // Destroys each texture object in the ordinary cache; neverDestroyTextures is not
                // touched.
                GameObject.Destroy(textrues[keys[i]]);
                textrues[keys[i]] = null;
            }
            textrues.Clear();
            // Forces a managed collection after all references to the destroyed textures are
            // dropped.
            GC.Collect();
        }

        /// <summary>
        /// RawImage convenience overload: it puts the default icon on the image, then loads through
        /// the callback overload and swaps in the texture only if no newer request for the image
        /// has taken over.
        /// </summary>
        public static void LoadImage(string imageUrl, RawImage image, bool dontDestroy = false, TextureFormat textureFromat = TextureFormat.R16)
        {
            // Shows the default icon at once and records this URL as the latest one wanted for the
            // image.
            image.texture = Instance.默认图标;
            imageUrls[image] = imageUrl;
            // No failure handler is passed, so a failed load leaves the default icon in place and
            // is only logged by OnError.
            LoadImage(imageUrl, texture =>
            {
                // Applies the texture only if the image still shows the default icon and this URL
                // is still the latest recorded. If A is requested and then B, a late result for A
                // is dropped because imageUrls holds B. On a cache hit this runs synchronously
                // inside the call.
                if (image.texture == Instance.默认图标 && imageUrls[image] == imageUrl)
                {
                    image.texture = texture;
                }
            }, null, dontDestroy, textureFromat);
        }

        /// <summary>
        /// 读取本地缓存的图片数据，如果本地没有数据则无作用。失败后会调用CalvoRo插件自动去下载该图片至本地
        /// 默认使用TextureFormat.R16生成Texture2D，如果生成的Texture2D无法正常显示，可重新指明textureFromat参数
        /// </summary>
        /// <param name="imageUrl"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onFailed"></param>
        public static void LoadImage(string imageUrl, Action<Texture2D> onSuccess = null, Action<Error> onFailed = null, bool dontDestroy = false, TextureFormat textureFromat = TextureFormat.R16)
        {
            // Without a success handler or a URL the call returns at once, and onFailed is not
            // invoked either.
            if (onSuccess == null) return;
            if (string.IsNullOrEmpty(imageUrl)) return;

            // Each flag picks its own cache, so one URL requested both with and without
            // dontDestroy is loaded and stored twice.
            Dictionary<string, Texture2D> dic = dontDestroy ? neverDestroyTextures : textrues;

            // A cache hit calls onSuccess synchronously, before LoadImage returns, and no request
            // reaches CalvoRo.
            if (dic.ContainsKey(imageUrl))
            {
                onSuccess(dic[imageUrl]);
                return;
            }

            CalvoRo.LoadImage(imageUrl,
                (result, path, url) =>
                {
                    if (!result)
                    {
                        // On failure the callback's path argument carries the error JSON that
                        // OnError parses.
                        OnError("读取图片失败", path, onFailed);
                        return;
                    }
                    // Checked again because another request for the same URL may have filled the
                    // cache while this one was loading, and Add would throw on a duplicate key.
                    if (!dic.ContainsKey(imageUrl))
                    {
                        // Caches whatever Tools.ReadOnDisk builds from the file at path in the
                        // chosen format, keyed by the url the callback reports.
                        dic.Add(url, Tools.ReadOnDisk(path, textureFromat));
                    }
                    onSuccess(dic[url]);
                });
        }

        /// <summary>
        /// 获取可写入文件的路径
        /// </summary>
        public static string GetWriteFilePath()
        {
            return CalvoRo.GetWriteFilePath();
        }

        public static int GetTimeZone()
        {
            return CalvoRo.GetTimeZone();
        }
        #endregion


        #region IAP接口
        /// <summary>
        /// IAP购买
        /// </summary>
        public static void Buy(string productID, Action<IAPSuccessInfo> action)
        {
            // productID and action go straight to CalvoRo; no loading window or JSON handling
            // happens in the IAP wrappers.
            CalvoRo.Buy(productID, action);
        }
        /// <summary>
        /// IAP恢复, 当前iOS平台有效
        /// </summary>
        /// <param name="action"></param>
        public static void RestorePurchases(Action<IAPSuccessInfo> action)
        {
            CalvoRo.RestorePurchases(action);
        }

        /// <summary>
        /// IAP询价
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="action"></param>
        public static void QueryPrice(string productID, Action<IAPProductInfo> action)
        {
            CalvoRo.QueryPrice(productID, action);
        }
        #endregion
        #region 接口文档内接口

        /// <summary>
        /// 统计插件 初始化接口
        /// </summary>
        /// <param name="gameID">游戏ID</param>
        /// <param name="gameSecret">游戏密钥</param>
        /// <param name="isProduction">是否是生产环境，开发过程中设置为false，提交游戏时设置为true</param>
        public static void Init(
                 int gameID
                , string gameSecret
                , bool isProduction
                , bool useEmbeddedUI
                , bool isSupportChallenge
                , bool isShowErrorTips
                , bool isDebug
                , CAScreenOrientation screenOrientation
                , bool isUseStake
                , int stake)
        {
            // Settings go to CalvoRo first. Only then does InitInstance create the handle object
            // and register the relays, so the events and LoadImage with a RawImage depend on Init
            // having run.
            CalvoRo.Init(gameID, gameSecret, isProduction, useEmbeddedUI, isSupportChallenge, isShowErrorTips, isDebug, screenOrientation, isUseStake, stake);
            InitInstance();
        }

        /// <summary>
        /// 游戏进入开始战斗回调
        /// </summary>
        public static void OnGameLoaded()
        {
            CalvoRo.OnGameLoaded();
        }
        #endregion

        private static void InitInstance()
        {
            // Reuses a scene object named CalvoRoHandle if one exists.
            GameObject go = GameObject.Find("CalvoRoHandle");
            if (go == null)
            {
                go = new GameObject("CalvoRoHandle");
                // A new object and component are created only when no object of that name was
                // found.
                go.AddComponent<CalvoRoHandle>();
            }
            // If an existing object of that name lacks this component, GetComponent returns null
            // and Instance stays null.
            Instance = go.GetComponent<CalvoRoHandle>();

            // Each call adds one more CleanTextures subscription to onLogin and onLogout, so
            // calling Init twice makes the cleanup run twice per event.
            InitListener();
            onLogin += CleanTextures;
            onLogout += CleanTextures;
        }
    }
}
