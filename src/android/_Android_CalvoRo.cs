/*
 * Bridges Unity game code to methods on the Android activity through AndroidJavaObject calls, and
 * routes the activity's replies back to C# delegates. Most public static methods first call Safety
 * so that a persistent CalvoRo component exists. They then hand their arguments to a private
 * bridge method that calls the Java method of the same name. Asynchronous requests store the
 * caller's delegate in a dictionary under a shared counter key, and send that key plus the name of
 * a receiver method; replies arrive at MessageHandle as JSON, are queued as name and payload
 * pairs, and the Start coroutine dispatches them with SendMessage on a later frame. Event
 * callbacks and purchase results use single static slots instead of keyed dictionaries, so each
 * registration replaces the previous one.
 */
using System;
using UnityEngine;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;

namespace Dranovex.CalvoRo
{
    /// <summary>
    /// A single component that exposes the static API and also receives replies by method name.
    /// Queued replies are dispatched only while an instance is alive, because the Start coroutine
    /// that drains the queue runs on that instance.
    /// </summary>
    public sealed class CalvoRo : MonoBehaviour
    {
        public const string Version = "0.1.12";
        public const string AndroidVersion = "1.6.4";
        public const string iOSVersion = "1.6.3";

        /// <summary>
        /// Holds the current component. Awake assigns it and OnDestroy clears it, and Safety reads
        /// it to decide whether a new messenger object is needed.
        /// </summary>
        static CalvoRo Instance;

        /// <summary>
        /// Holds replies as alternating entries: a method name followed by its payload string.
        /// MessageHandle fills it and Start drains it two entries at a time.
        /// </summary>
        Queue<string> callbackQueue = new Queue<string>();

        private CalvoRo()
        {

        }

        #region Create Instance

        void Awake()
        {
            // Awake runs while AddComponent attaches the component in Safety, so Instance is
            // already set when Safety returns and later calls skip creation.
            Instance = this;
        }

        void OnDestroy()
        {
            // Clearing the reference lets the next Safety call build a fresh messenger if this
            // object is destroyed.
            Instance = null;
        }

        static void Safety()
        {
            // This early exit keeps Safety from creating a second messenger and a second dispatch
            // loop on every API call.
            if (Instance != null)
                return;
            
            // The object is marked DontDestroyOnLoad so that replies still find a receiver after
            // scene changes.
            var obj = new GameObject("CalvoRoMessenger");
            obj.AddComponent<CalvoRo>();
            DontDestroyOnLoad(obj);
        }
        #endregion

        #region Callback

        /// <summary>
        /// The next callback key, shared by all five dictionaries below, so a key handed out by one
        /// Add method is not reused by another. For example, calling Add_bool_string and then
        /// Add_bool gives keys 0 and 1.
        /// </summary>
        static int cba_key = 0;
        /// <summary>
        /// Pending one-shot delegates keyed by cba_key, with one dictionary per reply signature. An
        /// entry lives from its Add call until its receiver handles a reply carrying that key.
        /// </summary>
        static Dictionary<int, System.Action<bool>> cbas_bool = new Dictionary<int, System.Action<bool>>();
        static Dictionary<int, System.Action<bool, string>> cbas_bool_string = new Dictionary<int, System.Action<bool, string>>();
        static Dictionary<int, System.Action<bool, bool, string>> cbas_bool_bool_string = new Dictionary<int, System.Action<bool, bool, string>>();
        static Dictionary<int, System.Action<bool, int, string>> cbas_bool_int_string = new Dictionary<int, System.Action<bool, int, string>>();
        static Dictionary<int, System.Action<bool, string, string>> cbas_bool_string_string = new Dictionary<int, System.Action<bool, string, string>>();


        static int Add_bool(System.Action<bool> action)
        {
            // The delegate is stored even when it is null, so the reply still finds an entry to
            // remove.
            cbas_bool.Add(cba_key, action);
            // Post-increment returns the key just used, for example 7, and leaves the counter at 8
            // for the next request.
            return cba_key++;
        }

        /// <summary>
        /// Handles replies to requests sent with the receiver name Receiver_bool. The JSON carries
        /// cba_key and result, and the matching delegate is looked up, invoked once and discarded.
        /// </summary>
        void Receiver_bool(string jsonMessage)
        {
            JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(jsonMessage);
            // The key echoes the one sent with the request. A reply whose key is unknown, for
            // example one already handled, is ignored by the check below.
            int callbackKey = int.Parse(jsonObj["cba_key"].ToString());
            if(!cbas_bool.ContainsKey(callbackKey))
            {
                return;
            }
            var action = cbas_bool[callbackKey];
            // A null delegate comes from a request made without a callback. The entry is still
            // removed so that the dictionary does not keep it.
            if(action == null)
            {
                cbas_bool.Remove(callbackKey);
                return;
            }
            // The value goes through its string form, and bool.Parse ignores case, so both true
            // and True parse.
            bool result = bool.Parse(jsonObj["result"].ToString());
            action(result);
            // Removing the entry after the call makes it one-shot: a second reply with the same
            // key finds nothing and returns early.
            cbas_bool.Remove(callbackKey);
        }


        static int Add_bool_string(System.Action<bool, string> action)
        {
            cbas_bool_string.Add(cba_key, action);
            return cba_key++;
        }

        void Receiver_bool_string(string jsonMessage)
        {
            // Same lookup and removal rules as Receiver_bool, with an extra json field handed to
            // the delegate.
            JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(jsonMessage);
            int callbackKey = int.Parse(jsonObj["cba_key"].ToString());
            if(!cbas_bool_string.ContainsKey(callbackKey))
            {
                return;
            }
            var action = cbas_bool_string[callbackKey];
            if(action == null)
            {
                cbas_bool_string.Remove(callbackKey);
                return;
            }
            bool result = bool.Parse(jsonObj["result"].ToString());
            // The json field is forwarded as its ToString text, and the caller parses it further.
            string json = jsonObj["json"].ToString();
            action(result, json);
            cbas_bool_string.Remove(callbackKey);
        }

        static int Add_bool_bool_string(System.Action<bool, bool, string> action)
        {
            cbas_bool_bool_string.Add(cba_key, action);
            return cba_key++;
        }

        /// <summary>
        /// This method takes a second parameter, so SendMessage cannot reach it directly. The CB_
        /// wrappers below supply the name of the field to read as the middle bool.
        /// </summary>
        void Receiver_bool_bool_string(string jsonMessage, string keyword)
        {
            JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(jsonMessage);
            int callbackKey = int.Parse(jsonObj["cba_key"].ToString());
            if(!cbas_bool_bool_string.ContainsKey(callbackKey))
            {
                return;
            }
            var action = cbas_bool_bool_string[callbackKey];
            if(action == null)
            {
                cbas_bool_bool_string.Remove(callbackKey);
                return;
            }
            bool result = bool.Parse(jsonObj["result"].ToString());
            bool isExistOrRank = false;
            // The flag defaults to false when the reply lacks the named field. For example, a
            // reply to GetRankingBetterAward without exists reaches the delegate as (result,
            // false, json).
            if (jsonObj.ContainsKey(keyword))
            {
                isExistOrRank = bool.Parse(jsonObj[keyword].ToString());   
            }
            string json = jsonObj["json"].ToString();
            action(result, isExistOrRank, json);
            cbas_bool_bool_string.Remove(callbackKey);
        }


		void CB_GetRankingBetterAward(string jsonMessage)
		{
			// Receives replies to GetRankingBetterAward and reads the exists field as the middle
			// argument.
			Receiver_bool_bool_string(jsonMessage, "exists");
		}

		void CB_GetRankList(string jsonMessage)
		{
			// Receives replies to GetRankList and reads the ranked field as the middle argument.
			Receiver_bool_bool_string(jsonMessage, "ranked");
		}


        static int Add_bool_int_string(System.Action<bool, int, string> action)
        {
            cbas_bool_int_string.Add(cba_key, action);
            return cba_key++;
        }

        void Receiver_bool_int_string(string jsonMessage)
        {
            JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(jsonMessage);
            int callbackKey = int.Parse(jsonObj["cba_key"].ToString());
            if(!cbas_bool_int_string.ContainsKey(callbackKey))
            {
                return;
            }
            var action = cbas_bool_int_string[callbackKey];
            if(action == null)
            {
                cbas_bool_int_string.Remove(callbackKey);
                return;
            }
            bool result = bool.Parse(jsonObj["result"].ToString());
            int category = 0;
            // category defaults to 0 when absent. For example, a reply holding cba_key 3, result
            // true and json reaches the delegate as (true, 0, json).
            if (jsonObj.ContainsKey("category"))
            {
                category = int.Parse(jsonObj["category"].ToString());
            }
            string json = jsonObj["json"].ToString();
            action(result, category, json);
            cbas_bool_int_string.Remove(callbackKey);
        }


        static int Add_bool_string_string(System.Action<bool, string, string> action)
        {
            cbas_bool_string_string.Add(cba_key, action);
            return cba_key++;
        }

        void Receiver_bool_string_string(string jsonMessage)
        {
            // Used only by LoadImage. It has the same key handling as the other receivers.
            JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(jsonMessage);
            int callbackKey = int.Parse(jsonObj["cba_key"].ToString());
            if(!cbas_bool_string_string.ContainsKey(callbackKey))
            {
                return;
            }
            var action = cbas_bool_string_string[callbackKey];
            if(action == null)
            {
                cbas_bool_string_string.Remove(callbackKey);
                return;
            }
            bool result = bool.Parse(jsonObj["result"].ToString());
            string json = jsonObj["json"].ToString();
            // Both json and url must be present here, unlike the optional fields read by
            // Receiver_bool_bool_string and Receiver_bool_int_string.
            string url = jsonObj["url"].ToString();
            action(result, json, url);
            cbas_bool_string_string.Remove(callbackKey);
        }



        
        /// <summary>
        /// Unpacks an envelope holding funcName and message, and queues both instead of calling the
        /// handler at once. The named method actually runs in Start on a later frame.
        /// </summary>
        void MessageHandle(string json)
        {
            JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(json);

            string funcName = jsonObj["funcName"].ToString();
            string message = jsonObj["message"].ToString();

            // The two Enqueue calls must stay in this order, because Start reads the name first
            // and the payload second.
            callbackQueue.Enqueue(funcName);
            callbackQueue.Enqueue(message);
        }

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so this loop lasts as long as the
        /// component and checks the queue once per frame.
        /// </summary>
        IEnumerator Start()
        {
            while(true)
            {
                // Yielding null waits one frame. Without it, the endless loop would never hand
                // control back to Unity.
                yield return null;
                // Requiring two entries ensures a name is never dequeued without its payload.
                // Several pending pairs are all dispatched in the same frame.
                while(callbackQueue.Count >= 2)
                {
                    // C# evaluates arguments left to right, so the first Dequeue gives the method
                    // name and the second gives the payload. SendMessage then calls that method on
                    // this GameObject, for example Receiver_bool_string with the reply JSON.
                    SendMessage(callbackQueue.Dequeue(), callbackQueue.Dequeue());
                }
            }
        }
        #endregion

        #region Callback API

        /// <summary>
        /// Event handlers kept in single slots. Each Init call overwrites the earlier handler, and
        /// passing null clears it.
        /// </summary>
        static Action<string> cba_DefaultPageInvitedChallenge = null;
        static Action<string> cba_DefaultPageAcceptedChallenge = null;
        static Action cba_CloseCAUserCenter = null;
        static Action<int> cba_CloseCALBSLayer = null;
        static Action<Dictionary<string, int>> cba_ShakeAShake = null;
        static Action<int> cba_CoinChange = null;
        static Action<string, string> cba_PushOpenPage = null;
        static Action cba_UserLogin = null;
        static Action cba_UserLogout = null;
        static Action cba_UserRegister = null;
        static Action cba_AcceptMission = null;

        public static void InitDefaultPageInvitedChallengeCallback(Action<string> action = null)
        {
            // Safety makes sure a messenger exists to receive the event before the handler is
            // stored.
            Safety();
            cba_DefaultPageInvitedChallenge = action;
        }

        void CB_DefaultPageInvitedChallenge(string jsonMessage)
        {
            // The message string is passed through without parsing.
            if (cba_DefaultPageInvitedChallenge != null)
            {
                cba_DefaultPageInvitedChallenge(jsonMessage);
            }
        }

        public static void InitDefaultPageAcceptedChallengeCallback(Action<string> action = null)
        {
            Safety();
            cba_DefaultPageAcceptedChallenge = action;
        }

        void CB_DefaultPageAcceptedChallenge(string jsonMessage)
        {
            // Same pass-through rule as the invited-challenge event.
            if (cba_DefaultPageAcceptedChallenge != null)
            {
                cba_DefaultPageAcceptedChallenge(jsonMessage);
            }
        }

        public static void InitCloseUserCenterCallback(Action action = null)
        {
            Safety();
            cba_CloseCAUserCenter = action;
        }

        void CB_CloseCAUserCenter()
        {
            // The handler takes no arguments, so any payload is not used here.
            if (cba_CloseCAUserCenter != null)
            {
                cba_CloseCAUserCenter();
            }
        }

        public static void InitCloseLBSCallback(Action<int> action = null)
        {
            Safety();
            cba_CloseCALBSLayer = action;
        }

        void CB_CloseCALBSLayer(string message)
        {
            if (cba_CloseCALBSLayer != null)
            {
                // The message is parsed as an integer before the handler sees it, so "2" arrives
                // as 2.
                cba_CloseCALBSLayer(int.Parse(message));
            }
        }

        public static void InitShakeAShakeCallback(Action<Dictionary<string, int>> action = null)
        {
            Safety();
            cba_ShakeAShake = action;
        }

        void CB_ShakeAShake(string message)
        {
            if (cba_ShakeAShake != null)
            {
                // The message is deserialized into a map from string to int before it reaches the
                // handler.
                cba_ShakeAShake(SimpleJson.SimpleJson.DeserializeObject<Dictionary<string, int>>(message));
            }
        }

        public static void InitCoinChangeCallback(Action<int> action = null)
        {
            Safety();
            cba_CoinChange = action;
        }

        void CB_CoinChange(string message)
        {
            if (cba_CoinChange != null)
            {
                // The coin message is parsed with int.Parse, so the handler receives a number
                // rather than text.
                cba_CoinChange(int.Parse(message));
            }
        }

        public static void InitPushOpenPageCallback(Action<string, string> action = null)
        {
            Safety();
            cba_PushOpenPage = action;
        }

        void CB_PushOpenPage(string json)
        {
            // The JSON is parsed before the handler check, so the type and message fields are read
            // even when no handler is set.
            JsonObject jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(json);
            string type = jsonObj["type"].ToString();
            string message = jsonObj["message"].ToString();

            if (cba_PushOpenPage != null)
            {
                cba_PushOpenPage(type, message);
            }

        }

        public static void InitUserStateChangeCallback(Action login = null, Action register = null, Action logout = null)
        {
            Safety();
            // The parameter order is login, register, logout. CB_UserStateChange matches these
            // slots to state codes 1, 0 and 2.
            cba_UserLogin = login;
            cba_UserLogout = logout;
            cba_UserRegister = register;
        }

        void CB_UserStateChange(string message)
        {
            // State code 0 calls the register handler, 1 calls login and 2 calls logout. Any other
            // value does nothing.
            int state = int.Parse(message);
            switch (state)
            {
                case 0:
                    if (cba_UserRegister != null)
                    {
                        cba_UserRegister();
                    }
                    break;
                case 1:
                    if (cba_UserLogin != null)
                    {
                        cba_UserLogin();
                    }
                    break;
                case 2:
                    if (cba_UserLogout != null)
                    {
                        cba_UserLogout();
                    }
                    break;
                default:
                    break;
            }
        }

        public static void InitAcceptMissionCallback(Action action)
        {
            // Stores the handler without creating the messenger. CB_AcceptMission is dispatched
            // only after another call has run Safety.
            cba_AcceptMission = action;
        }

        void CB_AcceptMission()
        {
            if (cba_AcceptMission != null)
            {
                cba_AcceptMission();
            }
        }

        #endregion

        #region EmbeddedUI

        public static void Init(int gameID, string gameSecret, bool isProduction, bool useEmbeddedUI, bool isSupportChallenge, bool isShowErrorTips, bool isDebug, CAScreenOrientation screenOrientation, bool isUseStake, int stake)
        {
            Safety();
            // The orientation enum is cast to its integer value for the Java call.
            CAInit(gameID, gameSecret, isProduction, useEmbeddedUI, isSupportChallenge, isShowErrorTips, isDebug, (int) screenOrientation, isUseStake, stake);
        }

        public static void OnGameLoaded()
        {
            // Forwards straight to the activity; no reply comes back.
            CAOnGameLoaded();
        }

        //PlayerProfile
        public static void ShowUserCenter()
        {
            Safety();
            // The Show and Hide methods below share one pattern: ensure the messenger exists, then
            // call the matching Java method with no reply expected.
            CAShowUserCenter();
        }

        public static void HideUserCenter()
        {
            Safety();
            CAHideUserCenter();
        }

        public static void ShowLoginLayer()
        {
            Safety();
            CAShowLoginLayer();
        }

        public static void HideLoginLayer()
        {
            Safety();
            CAHideLoginLayer();
        }

        public static void ShowRegisterLayer()
        {
            Safety();
            CAShowRegisterLayer();
        }

        public static void HideRegisterLayer()
        {
            Safety();
            CAHideRegisterLayer();
        }

        //RankingList
        public static void ShowRankingList()
        {
            Safety();
            CAShowRankingList();
        }

        public static void HideRankingList()
        {
            Safety();
            CAHideRankingList();
        }

        //ChallengeList
        public static void ShowChallengeList()
        {
            Safety();
            CAShowChallengeList();
        }

        public static void HideChallengeList()
        {
            Safety();
            CAHideChallengeList();
        }

        //LBSLayer
        public static void ShowLBSLayer(int tabID)
        {
            Safety();
            // tabID is forwarded unchanged to the Java side.
            CAShowLBSLayer(tabID);
        }

        public static void HideLBSLayer()
        {
            Safety();
            CAHideLBSLayer();
        }

        public static void ShowRecommendGame()
        {
            Safety();
            CAShowRecommendGame();
        }

        /// <summary>
        /// Nesting count for the loading page, so that overlapping callers share one display.
        /// </summary>
        static int loadingOpenCount = 0;

        /// <summary>
        /// 显示CalvoRo加载页面
        /// </summary>
        /// <value><c>true</c> loading will be shown; otherwise, <c>false</c>.</value>
        public static bool ShowLoadingWin()
        {
            // Only the step from 0 to 1 shows the page. For example, three calls in a row show it
            // once and leave the count at 3.
            loadingOpenCount ++;
            if (loadingOpenCount == 1)
            {
                //加载Loading
                CALoadingScript.Instance.ShowLoading(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 隐藏CalvoRo加载页面
        /// </summary>
        /// <value><c>true</c> loading will be hidden; otherwise, <c>false</c>.</value>
        public static bool CloseLoadingWin()
        {
            // Only reaching 0 hides the page. With the count at 3, the first two calls return
            // false and the third hides the page and returns true.
            loadingOpenCount --;
            if (loadingOpenCount == 0)
            {
                CALoadingScript.Instance.ShowLoading(false);
                return true;
            }
            return false;
        }

        #endregion

        public static string GetAppURL()
        {
            Safety();
            // Synchronous bridge calls like this one return the Java result directly instead of
            // going through the callback queue.
            return CAGetAppURL();
        }

        public static void GotoGame(int gameID)
        {
            Safety();
            CAGotoGame(gameID);
        }

        public static void GetChallengeRecord(int challengeId, System.Action<bool, string> action = null)
        {
            Safety();
            // An asynchronous request. The delegate is registered first, and the returned key
            // travels to Java together with the receiver name, so the reply can be routed to
            // Receiver_bool_string.
            CAGetChallengeRecord(challengeId, "Receiver_bool_string", Add_bool_string(action));

        }

        public static void GetRankingAward(int ranking, System.Action<bool, string> action = null)
        {
            Safety();
            // Same keyed pattern: the reply is matched by the key that Add_bool_string returned.
            CAGetRankingAward(ranking, "Receiver_bool_string", Add_bool_string(action));

        }

        public static void GetRankingBetterAward(int ranking, System.Action<bool, bool, string> action = null)
        {
            Safety();
            // Uses the CB_GetRankingBetterAward wrapper as the receiver, because the reply needs
            // its exists field read as a second bool.
            CAGetRankingBetterAward(ranking, "CB_GetRankingBetterAward", Add_bool_bool_string(action));

        }

        public static void GetRecommendGameList(int num, System.Action<bool, string> action = null)
        {
            Safety();
            // Unlike most requests, num comes after the receiver name and key, matching the
            // parameter order of CAGetRecommendGameList.
            CAGetRecommendGameList("Receiver_bool_string", Add_bool_string(action), num);

        }

        public static void GetAd(AdType type, System.Action<bool, string> action = null)
        {
            Safety();
            // The enum member name is sent as the ad category text.
            CAGetAd(type.ToString(), "Receiver_bool_string", Add_bool_string(action));

        }

        public static void ShowAd(AdType type)
        {
            Safety();
            // Shows an ad by the same enum name, with no reply registered.
            CAShowAd(type.ToString());
        }

        public static void TriggerBattleStart()
        {
            Safety();
            CATriggerBattleStart();
        }

        public static void TriggerScoreChange(int current, int change)
        {
            Safety();
            // Both score values are forwarded as given, with no reply expected.
            CATriggerScoreChange(current, change);
        }

        public static void Logout()
        {
            Safety();
            CALogout();
        }

        public static string GetMyUserDetailInfo()
        {
            Safety();
            // Returns the detail info as a string straight from Java.
            return CAGetMyUserDetailInfo();
        }

        public static void GetUserBriefInfo(System.Action<bool, string> action = null)
        {
            Safety();
            CAGetUserBriefInfo("Receiver_bool_string", Add_bool_string(action));

        }

        public static int GetCurUserBattleStatus()
        {
            Safety();
            return CAGetCurUserBattleStatus();
        }

        public static int GetCurrentCredit()
        {
            Safety();
            return CAGetCurrentCredit();
        }

        public static void ConsumeCredit(int coin, string reason, System.Action<bool, string> action = null)
        {
            Safety();
            // Sends the coin amount and the reason text ahead of the receiver name and key.
            CAConsumeCredit(coin, reason, "Receiver_bool_string", Add_bool_string(action));

        }

        public static void GetOtherUserInfo(int uid, System.Action<bool, string> action = null)
        {
            Safety();
            CAGetOtherUserInfo(uid, "Receiver_bool_string", Add_bool_string(action));

        }

        public static void InviteChallenge(int uid, string manifesto, int stake, System.Action<bool, string> action = null)
        {
            Safety();
            // Sends uid, manifesto and stake, followed by the receiver name and key.
            CAInviteChallenge(uid, manifesto, stake, "Receiver_bool_string", Add_bool_string(action));

        }

        public static void GetRecommendTargets(System.Action<bool, string> action = null)
        {
            Safety();
            CAGetRecommendTargets("Receiver_bool_string", Add_bool_string(action));

        }

        public static void SubmitScore(int score, System.Action<bool, int, string> action = null)
        {
            Safety();
            // Replies go to Receiver_bool_int_string, which adds the optional category field.
            CASubmitScore(score, "Receiver_bool_int_string", Add_bool_int_string(action));

        }

        public static void GetChallengeRecordList(System.Action<bool, string> action = null)
        {
            Safety();
            CAGetChallengeRecordList("Receiver_bool_string", Add_bool_string(action));

        }

        public static void AcceptChallenge(int challengeId, System.Action<bool, string> action = null)
        {
            Safety();
            CAAcceptChallenge(challengeId, "Receiver_bool_string", Add_bool_string(action));
        }

        public static bool IsRankingOpened()
        {
            Safety();
            return CAIsRankingOpened();
        }

        public static void GetRankList(System.Action<bool, bool, string> action = null)
        {
            Safety();
            // Replies pass through CB_GetRankList, which extracts the ranked field.
            CAGetRankList("CB_GetRankList", Add_bool_bool_string(action));

        }

        public static void TakeAwardsAndGetRankingList(System.Action<bool, string> action = null)
        {
            Safety();
            CATakeAwardsAndGetRankingList("Receiver_bool_string", Add_bool_string(action));

        }

        public static bool HasUnclaimedRankingReward()
        {
            // The answer comes back synchronously from Java.
            return CAHasUnclaimedRankingReward();
        }

        public static void GetRankAward(System.Action<bool, string> action = null)
        {
            Safety();
            CAGetRankAward("Receiver_bool_string", Add_bool_string(action));

        }

        public static void IsUsedFreeRevive(System.Action<bool, string> action = null)
        {
            Safety();
            // The result of the check arrives later through Receiver_bool_string, not as a return
            // value.
            CAIsUsedFreeRevive("Receiver_bool_string", Add_bool_string(action));    
        }

        public static void MarkFreeReviveUsed(System.Action<bool, string> action = null)
        {
            Safety();
            CAMarkFreeReviveUsed("Receiver_bool_string", Add_bool_string(action));    
        }

        public static bool IsAccountLogin()
        {
            Safety();
            return CAIsAccountLogin();
        }

        public static bool IsGuestLogin()
        {
            Safety();
            return CAIsGuestLogin();
        }

        public static void GetKV(string key, System.Action<bool, string> action = null)
        {
            Safety();
            // Stored values are read asynchronously and arrive as the json text of the reply.
            CAGetKV(key, "Receiver_bool_string", Add_bool_string(action));

        }

        public static void SetKV(string key, string value, System.Action<bool, string> action = null)
        {
            Safety();
            // Both key and value are strings, and the outcome arrives through
            // Receiver_bool_string.
            CASetKV(key, value, "Receiver_bool_string", Add_bool_string(action));

        }

        public static string GetDeviceID()
        {
            Safety();
            return CAGetDeviceID();
        }

        public static string GetVersionString()
        {
            Safety();
            return CAGetVersionString();
        }

        public static void GetRemoteTime(System.Action<bool, string> action = null)
        {
            Safety();
            // The remote time arrives asynchronously in the reply's json field.
            CAGetRemoteTime("Receiver_bool_string", Add_bool_string(action));

        }

        public static LanguageType GetLanguage()
        {
            Safety();
            string language = CAGetLanguage();
            // Only a language string starting with zh maps to zh. For example, zh-TW gives zh,
            // while en-US or fr both give en.
            return (language.IndexOf("zh") == 0) ? LanguageType.zh : LanguageType.en;
        }

        public static void ShareToSocial(string imagePath, string shareTxt, string shareTitle, System.Action<bool> action = null)
        {
            Safety();
            // Sharing replies carry only a success flag, so they use the bool receiver.
            CAShareToSocial(imagePath, shareTxt, shareTitle, "Receiver_bool", Add_bool(action));

        }

        public static bool IsSocialAppInstall(SocialType type)
        {
            Safety();
            // Sends the enum member name as the identifier of the social app.
            return CAIsSocialAppInstall(type.ToString());
        }

        public static void ShareToOneSocial(SocialType type, string shareTitle, string shareText, string shareImage, System.Action<bool> action = null)
        {
            Safety();
            CAShareToOneSocial(type.ToString(), shareTitle, shareText, shareImage, "Receiver_bool", Add_bool(action));

        }

        public static void SharePicture(SocialType type, string shareImage, System.Action<bool> action = null)
        {
            Safety();
            // For SocialType.D the Java side receives "default" instead of the member name. Every
            // other member sends its own name.
            CASharePicture(type == SocialType.D ? "default" : type.ToString(), shareImage, "Receiver_bool", Add_bool(action));

        }

        public static bool IsDevicePushOpened()
        {
            Safety();
            return CAIsDevicePushOpened();
        }

        public static void SetDevicePushOnOff(bool isOpen)
        {
            Safety();
            // The on/off flag is passed through unchanged.
            CASetDevicePushOnOff(isOpen);
        }

        public static void CleanAllPush()
        {
            Safety();
            CACleanAllPush();
        }

        public static void DelayPush(string tag, string content, string startTime)
        {
            Safety();
            // All three values are passed through as strings, in the same order as declared.
            CADelayPush(tag, content, startTime);
        }

        /// <summary>
        /// 重复性推送 1.tag 本地推送分类
        /// 2.content 推送内容
        /// 3.month 推送的月份
        /// 4.week 周数 0 意味着每周 -1 意味着所有 1-7,周日-周六
        /// 5.isDailyPush true推每日每时推送的
        /// 6.startTime date格式 推送开始时间，ios只用时间用来获取时分秒
        /// </summary>
        public static void RepeatedPush(string tag, string content, int month, int week, bool isDailyPush, string startTime)
        {
            Safety();
            CARepeatedPush(tag, content, month, week, isDailyPush, startTime);
        }

        public static void CancelPush(string tag)
        {
            Safety();
            // The tag is the same string parameter used by DelayPush and RepeatedPush.
            CACancelPush(tag);
        }

        public static void LoadImage(string url, System.Action<bool, string, string> action = null)
        {
            Safety();
            // Image loads reply with result, json and url, routed through
            // Receiver_bool_string_string.
            CALoadImage(url, "Receiver_bool_string_string", Add_bool_string_string(action));

        }

        public static string GetWriteFilePath()
        {
            // Reads Unity's persistent data path locally, without the bridge or Safety.
            return Application.persistentDataPath;
        }

        public static int GetTimeZone()
        {
            Safety();
            // Returns the Java int directly.
            return CAGetTimeZone();
        }

        public static string GetChannelID()
        {
            Safety();
            return CAGetChannelID();
        }

        public static string GetChannelNAME()
        {
            Safety();
            return CAGetChannelNAME();
        }

        #region IAP

        /// <summary>
        /// Purchase handlers are single slots, not keyed by request. Buy and RestorePurchases share
        /// cba_Buy, so a second call before the first reply replaces the handler.
        /// </summary>
        static Action<IAPSuccessInfo> cba_Buy = null;
        static Action<IAPProductInfo> cba_QueryPrice = null;

        public static void Buy(string productID, Action<IAPSuccessInfo> action)
        {
            Safety();
            // The handler is stored before IAPBuy, so it is in place when the reply arrives.
            cba_Buy = action;
            IAPBuy(productID);
        }

        void CB_Buy(string json)
        {
            if(cba_Buy != null)
            {
                Debug.Log("购买商品json:" + json);
                // The raw JSON is logged, then converted with IAPSuccessInfo.JsonToObject before
                // the handler sees it.
                cba_Buy(IAPSuccessInfo.JsonToObject(json));
            }
        }

        public static void RestorePurchases(Action<IAPSuccessInfo> action)
        {
            Safety();
            // Restore results come back through CB_Buy, in the same IAPSuccessInfo form as fresh
            // purchases.
            cba_Buy = action;
            IAPRestorePurchases();
        }

        public static void QueryPrice(string productID, Action<IAPProductInfo> action)
        {
            Safety();
            // Only the most recent QueryPrice handler is kept, whichever product it asked about.
            cba_QueryPrice = action;
            IAPQueryPrice(productID);
        }

        void CB_QueryPrice(string json)
        {
            if(cba_QueryPrice != null)
            {
                Debug.Log("查询商品json:" + json);
                // The JSON is converted with IAPProductInfo.JsonToObject before it reaches the
                // handler.
                cba_QueryPrice(IAPProductInfo.JsonToObject(json));
            }
        }

        #endregion  

        #region CA Bridge

        /// <summary>
        /// Cached activity handle, fetched on first use and reused by every bridge call below.
        /// </summary>
        private static AndroidJavaObject _currentActivity = null;
        private static AndroidJavaObject currentActivity
        {
            get
            {
                // The lazy lookup reads UnityPlayer's static currentActivity field. The using
                // block disposes only the class handle, not the fetched activity.
                if (_currentActivity == null)
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        _currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    }
                }
                return _currentActivity;
            }
        }

        static void CAShowUserCenter()
        {
            // Each bridge method calls a Java method of the same name on the activity. The name,
            // argument order and argument types must match the Java signature, or the Java method
            // will not be found.
            currentActivity.Call("CAShowUserCenter");
        }

        static void CAHideUserCenter()
        {
            currentActivity.Call("CAHideUserCenter");
        }

        static void CAShowLoginLayer()
        {
            currentActivity.Call("CAShowLoginLayer");
        }

        static void CAHideLoginLayer()
        {
            currentActivity.Call("CAHideLoginLayer");
        }

        static void CAShowRegisterLayer()
        {
            currentActivity.Call("CAShowRegisterLayer");
        }

        static void CAHideRegisterLayer()
        {
            currentActivity.Call("CAHideRegisterLayer");
        }

        static void CAShowRankingList()
        {
            currentActivity.Call("CAShowRankingList");
        }

        static void CAHideRankingList()
        {
            currentActivity.Call("CAHideRankingList");
        }

        static void CAShowChallengeList()
        {
            currentActivity.Call("CAShowChallengeList");
        }

        static void CAHideChallengeList()
        {
            currentActivity.Call("CAHideChallengeList");
        }

        static void CAShowLBSLayer(int tabID)
        {
            currentActivity.Call("CAShowLBSLayer", tabID);
        }

        static void CAHideLBSLayer()
        {
            currentActivity.Call("CAHideLBSLayer");
        }

        static void CAShowRecommendGame()
        {
            currentActivity.Call("CAShowRecommendGame");
        }


        static string CAGetAppURL()
        {
            // Call<string> converts the Java return value to a C# string.
            return currentActivity.Call<string>("CAGetAppURL");
        }

        static void CAGotoGame(int gameID)
        {
            currentActivity.Call("CAGotoGame", gameID);
        }

        static void CAGetChallengeRecord(int challengeId, string callBackFuncName, int cba_key)
        {
            // Asynchronous bridge calls end with the receiver name and cba_key. The reply JSON
            // must carry that same cba_key for a receiver to find the delegate.
            currentActivity.Call("CAGetChallengeRecord", challengeId, callBackFuncName, cba_key);
        }

        static void CAGetRankingAward(int ranking, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetRankingAward", ranking, callBackFuncName, cba_key);
        }

        static void CAGetRankingBetterAward(int ranking, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetRankingBetterAward", ranking, callBackFuncName, cba_key);
        }

        static void CAGetRecommendGameList(string callBackFuncName, int cba_key, int num)
        {
            // num is the last argument here, after callBackFuncName and cba_key.
            currentActivity.Call("CAGetRecommendGameList", callBackFuncName, cba_key, num);
        }

        static void CAGetAd(string category, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetAd", category, callBackFuncName, cba_key);
        }

        static void CAShowAd(string type)
        {

            currentActivity.Call("CAShowAd", type);
        }


        static void CATriggerBattleStart()
        {
            currentActivity.Call("CATriggerBattleStart");
        }

        static void CATriggerScoreChange(int current, int change)
        {
            currentActivity.Call("CATriggerScoreChange", current, change);
        }

        static void CALogout()
        {
            currentActivity.Call("CALogout");
        }

        static string CAGetMyUserDetailInfo()
        {
            return currentActivity.Call<string>("CAGetMyUserDetailInfo");
        }

        static void CAGetUserBriefInfo(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetUserBriefInfo", callBackFuncName, cba_key);
        }

        static int CAGetCurUserBattleStatus()
        {
            // Call<int> returns the Java int directly.
            return currentActivity.Call<int>("CAGetCurUserBattleStatus");
        }

        static int CAGetCurrentCredit()
        {
            return currentActivity.Call<int>("CAGetCurrentCredit");
        }

        static void CAConsumeCredit(int coin, string reson, string callBackFuncName, int cba_key)
        {
            // Passes the coin count, the text, the receiver name and the key, in that order.
            currentActivity.Call("CAConsumeCredit", coin, reson, callBackFuncName, cba_key);
        }

        static void CAGetOtherUserInfo(int uid, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetOtherUserInfo", uid, callBackFuncName, cba_key);
        }

        static void CAInviteChallenge(int uid, string manifesto, int stake, string callBackFuncName, int cba_key)
        {
            // Five arguments: uid, manifesto and stake, then the receiver name and key.
            currentActivity.Call("CAInviteChallenge", uid, manifesto, stake, callBackFuncName, cba_key);
        }

        static void CAGetRecommendTargets(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetRecommendTargets", callBackFuncName, cba_key);
        }

        static void CASubmitScore(int score, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CASubmitScore", score, callBackFuncName, cba_key);
        }

        static void CAGetChallengeRecordList(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetChallengeRecordList", callBackFuncName, cba_key);
        }

        static void CAAcceptChallenge(int challengeId, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAAcceptChallenge", challengeId, callBackFuncName, cba_key);
        }

        static bool CAIsRankingOpened()
        {
            return currentActivity.Call<bool>("CAIsRankingOpened");
        }

        static void CAGetRankList(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetRankList", callBackFuncName, cba_key);
        }

        static void CATakeAwardsAndGetRankingList(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CATakeAwardsAndGetRankingList", callBackFuncName, cba_key);
        }

        static bool CAHasUnclaimedRankingReward()
        {
            return currentActivity.Call<bool>("CAHasUnclaimedRankingReward");
        }

        static void CAGetRankAward(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetRankAward", callBackFuncName, cba_key);
        }

        static void CAIsUsedFreeRevive(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAIsUsedFreeRevive", callBackFuncName, cba_key);
        }

        static void CAMarkFreeReviveUsed(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAMarkFreeReviveUsed", callBackFuncName, cba_key);
        }

        static bool CAIsAccountLogin()
        {
            return currentActivity.Call<bool>("CAIsAccountLogin");
        }

        static bool CAIsGuestLogin()
        {
            return currentActivity.Call<bool>("CAIsGuestLogin");
        }

        static void CAGetKV(string key, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetKV", key, callBackFuncName, cba_key);
        }

        static void CASetKV(string key, string value, string callBackFuncName, int cba_key)
        {
            // Sends key and value ahead of the routing pair.
            currentActivity.Call("CASetKV", key, value, callBackFuncName, cba_key);
        }

        static string CAGetDeviceID()
        {
            return currentActivity.Call<string>("CAGetDeviceID");
        }

        static string CAGetVersionString()
        {
            return currentActivity.Call<string>("CAGetVersionString");
        }

        static void CAGetRemoteTime(string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAGetRemoteTime", callBackFuncName, cba_key);
        }

        static string CAGetLanguage()
        {
            return currentActivity.Call<string>("CAGetLanguage");
        }

        static void CAShareToSocial(string imagePath, string shareTxt, string shareTitle, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CAShareToSocial", imagePath, shareTxt, shareTitle, callBackFuncName, cba_key);
        }

        static bool CAIsSocialAppInstall(string shareSocial)
        {
            return currentActivity.Call<bool>("CAIsSocialAppInstall", shareSocial);
        }

        static void CAShareToOneSocial(string shareSocial, string shareTitle, string shareText, string shareImage, string callBackFuncName, int cba_key)
        {
            // Four strings for the app, title, text and image, followed by the receiver name and
            // key.
            currentActivity.Call("CAShareToOneSocial", shareSocial, shareTitle, shareText, shareImage, callBackFuncName, cba_key);
        }

        static void CASharePicture(string shareSocial, string shareImage, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CASharePicture", shareSocial, shareImage, callBackFuncName, cba_key);
        }

        static bool CAIsDevicePushOpened()
        {
            return currentActivity.Call<bool>("CAIsDevicePushOpened");
        }

        static void CASetDevicePushOnOff(bool isOpen)
        {
            currentActivity.Call("CASetDevicePushOnOff", isOpen);
        }

        static void CACleanAllPush()
        {
            currentActivity.Call("CACleanAllPush");
        }

        static void CADelayPush(string tag, string content, string startTime)
        {
            currentActivity.Call("CADelayPush", tag, content, startTime);
        }

        static void CARepeatedPush(string tag, string content, int month, int week, bool isDailyPush, string startTime)
        {
            // Six arguments, in the same order as RepeatedPush, including the bool flag.
            currentActivity.Call("CARepeatedPush", tag, content, month, week, isDailyPush, startTime);
        }

        static void CACancelPush(string tag)
        {
            currentActivity.Call("CACancelPush", tag);
        }

        static void CALoadImage(string url, string callBackFuncName, int cba_key)
        {
            currentActivity.Call("CALoadImage", url, callBackFuncName, cba_key);
        }

        static int CAGetTimeZone()
        {
            return currentActivity.Call<int>("CAGetTimeZone");
        }

        static string CAGetChannelID()
        {
            return currentActivity.Call<string>("CAGetChannelID");
        }

        static string CAGetChannelNAME()
        {
            return currentActivity.Call<string>("CAGetChannelNAME");
        }

        static void IAPBuy(string productID)
        {
            // The purchase bridge calls pass no receiver name or key. Results come back through
            // CB_Buy and CB_QueryPrice, using the single handler slots.
            currentActivity.Call("IAPBuy", productID);
        }

        static void IAPRestorePurchases()
        {
            currentActivity.Call("IAPRestorePurchases");
        }

        static void IAPQueryPrice(string productID)
        {
            currentActivity.Call("IAPQueryPrice", productID);
        }

        public static void CAInit(int gameID, string gameSecret, bool isProduction, bool useEmbeddedUI, bool isSupportChallenge, bool isShowErrorTips, bool isDebug, int screenOrientation, bool isUseStake, int stake)
        {
            // Init calls this after Safety. Calling it directly does not create the messenger that
            // receives replies.
            currentActivity.Call("CAInit", gameID, gameSecret, isProduction, useEmbeddedUI, isSupportChallenge, isShowErrorTips, isDebug, screenOrientation, isUseStake, stake);
        }

        static void CAOnGameLoaded()
        {
            // A plain call with no arguments and no reply.
            currentActivity.Call("CAOnGameLoaded");
        }


        #endregion
    }
}
