// Stand-in for the Java side of the CalvoRo SDK in the game's Android activity (what UnityPlayer.currentActivity
// returns): one public method per CA…/IAP… name that the game's _Android_CalvoRo.cs calls, with the same parameter
// types. The work is done by the platform in Platform.cs; answers reach the game through
// Driver.UnitySendMessage("CalvoRoMessenger", "MessageHandle", {"funcName", "message"}), as the SDK's receivers read them.
// Error codes: 10001 not initialized, 10002 network unreachable, 10011 not logged in, 10012 credit short,
// 10020 no such user, 10030 no such challenge, 10031 challenge not waiting, 10040 no challenge in play,
// 10050 no award for that rank, 10060 image unreachable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace CalvoRoPlatform
{
    public partial class Activity
    {
        // --- answering ---

        void Send(string funcName, string message)
        {
            JObject envelope = new JObject { { "funcName", funcName }, { "message", message } };
            Driver.UnitySendMessage("CalvoRoMessenger", "MessageHandle", envelope.ToString(Formatting.None));
        }

        void Answer(string callBackFuncName, int cbaKey, bool result, string json, JObject extra = null)
        {
            JObject message = new JObject { { "cba_key", cbaKey }, { "result", result } };
            if (json != null)
            {
                message["json"] = json;
            }
            if (extra != null)
            {
                message.Merge(extra);
            }
            Send(callBackFuncName, message.ToString(Formatting.None));
        }

        void Ok(string callBackFuncName, int cbaKey, JToken json, JObject extra = null)
        {
            Answer(callBackFuncName, cbaKey, true, json.ToString(Formatting.None), extra);
        }

        void Fail(string callBackFuncName, int cbaKey, int code, string text, JObject extra = null)
        {
            Answer(callBackFuncName, cbaKey, false, ErrorJson(code, text), extra);
        }

        static string ErrorJson(int code, string text)
        {
            return new JObject { { "code", code }, { "message", text } }.ToString(Formatting.None);
        }

        // Network calls: false (after answering the failure) when offline or before CAInit.
        bool Reach(string callBackFuncName, int cbaKey, JObject extra = null)
        {
            if (NoNetwork)
            {
                Fail(callBackFuncName, cbaKey, 10002, "network unreachable", extra);
                return false;
            }
            if (Current == null)
            {
                Fail(callBackFuncName, cbaKey, 10001, "CalvoRo not initialized", extra);
                return false;
            }
            return true;
        }

        // --- JSON of the SDK's classes ---

        JObject UserDetailJson(PlatformUser u)
        {
            return new JObject
            {
                { "uid", u.Uid }, { "nickname", u.Name }, { "avatar", Avatar }, { "credit", u.Guest ? 0 : u.Credit },
                { "achievement", Math.Max(0, u.Best) }, { "won", u.Won }, { "gender", u.Gender }, { "guest", u.Guest }
            };
        }

        JObject RankUserJson(int rank, PlatformUser u)
        {
            return new JObject
            {
                { "avatar", Avatar }, { "name", u.Name }, { "rank", rank }, { "score", u.WeekBest }, { "uid", u.Uid },
                { "gender", u.Gender }, { "guest", u.Guest }
            };
        }

        JObject RankInfoJson(out bool ranked)
        {
            List<KeyValuePair<int, PlatformUser>> ranks = Ranking();
            ranked = ranks.Any(r => r.Value == Current);
            return new JObject
            {
                { "timeToWeekly", (int)Math.Max(0, WeekEndsAt - Now) },
                { "ranks", new JArray(ranks.Select(r => RankUserJson(r.Key, r.Value))) }
            };
        }

        static JObject RankAwardJson(RankAward a)
        {
            return new JObject { { "category", a.Category }, { "rank", a.Rank }, { "resources", JObject.FromObject(a.Resources) } };
        }

        JObject AwardRowJson(int row, int rank)
        {
            return new JObject { { "category", row + 1 }, { "rank", rank }, { "resources", JObject.FromObject(AwardTable[row].Resources) } };
        }

        JObject ChallengeJson(ChallengeRecord c)
        {
            return new JObject
            {
                { "challengeId", c.Id }, { "fromUid", c.FromUid }, { "toUid", c.ToUid }, { "manifesto", c.Manifesto }, { "stake", c.Stake },
                { "fromScore", c.FromScore }, { "toScore", c.ToScore }, { "state", c.State == "done" ? 1 : 0 }
            };
        }

        JObject InviteJson(ChallengeRecord c)
        {
            return new JObject { { "challengeId", c.Id }, { "uid", c.ToUid }, { "manifesto", c.Manifesto }, { "stake", c.Stake } };
        }

        JObject AcceptJson(ChallengeRecord c)
        {
            return new JObject { { "challengeId", c.Id }, { "uid", c.FromUid }, { "score", c.FromScore }, { "stake", c.Stake } };
        }

        JObject SubmitScoreJson(int score, ChallengeRecord c)
        {
            JObject json = new JObject { { "score", score } };
            if (c != null)
            {
                json["challengeId"] = c.Id;
                json["targetScore"] = c.FromScore;
            }
            return json;
        }

        JObject GameJson(int gameId)
        {
            return (JObject)Games.FirstOrDefault(g => (int)g["gameid"] == gameId);
        }

        // --- initialization ---

        public void CAInit(int gameID, string gameSecret, bool isProduction, bool useEmbeddedUI, bool isSupportChallenge, bool isShowErrorTips, bool isDebug, int screenOrientation, bool isUseStake, int stake)
        {
            Initialized = true;
            GameId = gameID;
            UseStake = isUseStake;
            DefaultStake = stake;
            if (DeviceGuest == null)
            {
                DeviceGuest = NewUser(null, true);
            }
            if (Current == null)
            {
                Current = DeviceGuest;
            }
        }

        public void CAOnGameLoaded()
        {
            GameLoaded = true;
        }

        // --- the platform's layers ---

        public void CAShowUserCenter()
        {
            OpenLayer("UserCenter", null);
        }

        public void CAHideUserCenter()
        {
            OpenLayers.Remove("UserCenter");
        }

        public void CAShowLoginLayer()
        {
            OpenLayer("LoginLayer", null);
        }

        public void CAHideLoginLayer()
        {
            OpenLayers.Remove("LoginLayer");
        }

        public void CAShowRegisterLayer()
        {
            OpenLayer("RegisterLayer", null);
        }

        public void CAHideRegisterLayer()
        {
            OpenLayers.Remove("RegisterLayer");
        }

        public void CAShowRankingList()
        {
            OpenLayer("RankingList", null);
        }

        public void CAHideRankingList()
        {
            OpenLayers.Remove("RankingList");
        }

        public void CAHideChallengeList()
        {
            OpenLayers.Remove("ChallengeList");
        }

        public void CAShowLBSLayer(int tabID)
        {
            OpenLayer("LBSLayer", "LBSLayer:" + tabID);
        }

        public void CAHideLBSLayer()
        {
            OpenLayers.Remove("LBSLayer");
        }

        public void CAShowRecommendGame()
        {
            OpenLayer("RecommendGame", null);
        }

        public void CAShowChallengeList()
        {
            OpenLayer("ChallengeList", null);
            if (Current != null)
            {
                foreach (ChallengeRecord c in Challenges.Where(c => c.ToUid == Current.Uid))
                {
                    c.Seen = true;
                }
            }
        }

        // --- games and ads ---

        public string CAGetAppURL()
        {
            return AppUrl.Replace("{gameId}", GameId.ToString());
        }

        public void CAGotoGame(int gameID)
        {
            VisitedGames.Add(gameID);
        }

        public void CAGetRecommendGameList(string callBackFuncName, int cba_key, int num)
        {
            if (Reach(callBackFuncName, cba_key))
            {
                Ok(callBackFuncName, cba_key, new JArray(Games.Where(g => (int)g["gameid"] != GameId).Take(Math.Max(0, num))));
            }
        }

        public void CAGetAd(string category, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            JObject ad = (JObject)Ads[category];
            if (ad == null)
            {
                Fail(callBackFuncName, cba_key, 10070, "no ad of category " + category);
                return;
            }
            JArray games = new JArray(ad["games"].Select(id => GameJson((int)id)).Where(g => g != null));
            Ok(callBackFuncName, cba_key, new JObject { { "platforms", ad["platforms"] }, { "games", games } });
        }

        public void CAShowAd(string type)
        {
            ShownAds.Add(type);
        }

        // --- battles and scores ---

        public void CATriggerBattleStart()
        {
            BattleStarts++;
        }

        public void CATriggerScoreChange(int current, int change)
        {
            LastScore = current;
        }

        public void CASubmitScore(int score, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            int category = SubmitScoreRules(score, out ChallengeRecord settled);
            Ok(callBackFuncName, cba_key, SubmitScoreJson(score, settled), new JObject { { "category", category } });
        }

        public int CAGetCurUserBattleStatus()
        {
            if (Active != null)
            {
                return 1;
            }
            return OpenLayers.Contains("ChallengeList") ? 2 : 0;
        }

        // --- users ---

        public void CALogout()
        {
            Logout();
        }

        public bool CAIsAccountLogin()
        {
            return IsAccount;
        }

        public bool CAIsGuestLogin()
        {
            return Current != null && Current.Guest;
        }

        public string CAGetMyUserDetailInfo()
        {
            return Current == null ? "{}" : UserDetailJson(Current).ToString(Formatting.None);
        }

        public void CAGetUserBriefInfo(string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            Ok(callBackFuncName, cba_key, new JObject { { "hasChallengeMSG", HasChallengeMessage() } });
        }

        public void CAGetOtherUserInfo(int uid, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            PlatformUser u = FindUser(uid);
            if (u == null)
            {
                Fail(callBackFuncName, cba_key, 10020, "no user " + uid);
                return;
            }
            JArray games = new JArray();
            if (u.Best >= 0)
            {
                games.Add(new JObject { { "gameid", GameId }, { "name", GameName }, { "score", u.Best } });
            }
            Ok(callBackFuncName, cba_key, new JObject
            {
                { "avatar", Avatar }, { "games", games }, { "gender", u.Gender }, { "name", u.Name }, { "uid", u.Uid }, { "won", u.Won }
            });
        }

        // --- coins ---

        public int CAGetCurrentCredit()
        {
            return CurrentCredit();
        }

        public void CAConsumeCredit(int coin, string reson, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            if (!IsAccount)
            {
                Fail(callBackFuncName, cba_key, 10011, "not logged in");
                return;
            }
            if (coin < 0 || Current.Credit < coin)
            {
                Fail(callBackFuncName, cba_key, 10012, "credit short: " + Current.Credit + " < " + coin);
                return;
            }
            Current.Credit -= coin;
            Ok(callBackFuncName, cba_key, new JObject { { "credit", Current.Credit } });
            SendCoinChange();
        }

        // --- challenges ---

        public void CAInviteChallenge(int uid, string manifesto, int stake, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            PlatformUser target = FindUser(uid);
            if (target == null || target == Current)
            {
                Fail(callBackFuncName, cba_key, 10020, "no other user " + uid);
                return;
            }
            ChallengeRecord c = NewChallenge(Current, target, manifesto, stake, -1);
            Active = c;
            Ok(callBackFuncName, cba_key, InviteJson(c));
        }

        public void CAAcceptChallenge(int challengeId, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            ChallengeRecord c = Challenges.FirstOrDefault(x => x.Id == challengeId && x.ToUid == Current.Uid);
            if (c == null)
            {
                Fail(callBackFuncName, cba_key, 10030, "no challenge " + challengeId);
                return;
            }
            if (c.State != "waiting")
            {
                Fail(callBackFuncName, cba_key, 10031, "challenge " + challengeId + " is " + c.State);
                return;
            }
            c.State = "accepted";
            Active = c;
            Ok(callBackFuncName, cba_key, AcceptJson(c));
        }

        public void CAGetChallengeRecord(int challengeId, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            ChallengeRecord c = Challenges.FirstOrDefault(x => x.Id == challengeId && (x.FromUid == Current.Uid || x.ToUid == Current.Uid));
            if (c == null)
            {
                Fail(callBackFuncName, cba_key, 10030, "no challenge " + challengeId);
                return;
            }
            Ok(callBackFuncName, cba_key, ChallengeJson(c));
        }

        public void CAGetChallengeRecordList(string callBackFuncName, int cba_key)
        {
            if (Reach(callBackFuncName, cba_key))
            {
                Ok(callBackFuncName, cba_key, new JArray(Challenges.Where(x => x.FromUid == Current.Uid || x.ToUid == Current.Uid).Select(ChallengeJson)));
            }
        }

        public void CAGetRecommendTargets(string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            int mine = Math.Max(0, Current.Best);
            IEnumerable<PlatformUser> targets = Users.Where(u => u != Current && !u.Guest && u.Best >= 0)
                .OrderBy(u => Math.Abs(u.Best - mine)).ThenBy(u => u.Uid).Take(5);
            Ok(callBackFuncName, cba_key, new JArray(targets.Select(u => new JObject
            {
                { "uid", u.Uid }, { "name", u.Name }, { "avatar", Avatar }, { "score", u.Best }
            })));
        }

        public void CAIsUsedFreeRevive(string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            if (Active == null)
            {
                Fail(callBackFuncName, cba_key, 10040, "no challenge in play");
                return;
            }
            Ok(callBackFuncName, cba_key, new JObject { { "used", Active.FreeReviveUsed } });
        }

        public void CAMarkFreeReviveUsed(string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            if (Active == null)
            {
                Fail(callBackFuncName, cba_key, 10040, "no challenge in play");
                return;
            }
            bool revive = !Active.FreeReviveUsed;
            Active.FreeReviveUsed = true;
            Ok(callBackFuncName, cba_key, new JObject { { "revive", revive } });
        }

        // --- ranking ---

        public bool CAIsRankingOpened()
        {
            return Current != null && Current.Best >= 0;
        }

        public void CAGetRankList(string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key, new JObject { { "ranked", false } }))
            {
                return;
            }
            JObject info = RankInfoJson(out bool ranked);
            Ok(callBackFuncName, cba_key, info, new JObject { { "ranked", ranked } });
        }

        public bool CAHasUnclaimedRankingReward()
        {
            CheckWeek();
            return Current != null && Current.Unclaimed.Count > 0;
        }

        public void CAGetRankAward(string callBackFuncName, int cba_key)
        {
            if (Reach(callBackFuncName, cba_key))
            {
                CheckWeek();
                Ok(callBackFuncName, cba_key, new JArray(ClaimAwards().Select(RankAwardJson)));
            }
        }

        public void CATakeAwardsAndGetRankingList(string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            CheckWeek();
            JArray awards = new JArray(ClaimAwards().Select(RankAwardJson));
            JObject ranking = RankInfoJson(out bool ranked);
            Ok(callBackFuncName, cba_key, new JObject { { "awards", awards }, { "ranks", ranking["ranks"] } });
        }

        public void CAGetRankingAward(int ranking, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key))
            {
                return;
            }
            int row = AwardRowIndex(ranking);
            if (row < 0)
            {
                Fail(callBackFuncName, cba_key, 10050, "no award for rank " + ranking);
                return;
            }
            Ok(callBackFuncName, cba_key, AwardRowJson(row, ranking));
        }

        public void CAGetRankingBetterAward(int ranking, string callBackFuncName, int cba_key)
        {
            if (!Reach(callBackFuncName, cba_key, new JObject { { "exists", false } }))
            {
                return;
            }
            // The best row whose ranks are all better than this rank's row: the next step up.
            int row = AwardRowIndex(ranking);
            int limit = row >= 0 ? AwardTable[row].From : ranking;
            int better = AwardTable.FindLastIndex(r => r.To < limit);
            if (better < 0)
            {
                Ok(callBackFuncName, cba_key, new JObject(), new JObject { { "exists", false } });
                return;
            }
            Ok(callBackFuncName, cba_key, AwardRowJson(better, AwardTable[better].To), new JObject { { "exists", true } });
        }

        // --- key-value store (per user) ---

        public void CAGetKV(string key, string callBackFuncName, int cba_key)
        {
            if (Reach(callBackFuncName, cba_key))
            {
                Answer(callBackFuncName, cba_key, true, Current.KV.TryGetValue(key, out string value) ? value : "");
            }
        }

        public void CASetKV(string key, string value, string callBackFuncName, int cba_key)
        {
            if (Reach(callBackFuncName, cba_key))
            {
                Current.KV[key] = value ?? "";
                Answer(callBackFuncName, cba_key, true, "{}");
            }
        }

        // --- device and app ---

        public string CAGetDeviceID()
        {
            return DeviceId;
        }

        public string CAGetVersionString()
        {
            return VersionString;
        }

        public void CAGetRemoteTime(string callBackFuncName, int cba_key)
        {
            if (Reach(callBackFuncName, cba_key))
            {
                Ok(callBackFuncName, cba_key, new JObject { { "ts", Now }, { "delay", DelayMs } });
            }
        }

        public string CAGetLanguage()
        {
            return CultureInfo.CurrentUICulture.Name;
        }

        public int CAGetTimeZone()
        {
            return (int)Math.Round(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours);
        }

        public string CAGetChannelID()
        {
            return ChannelId;
        }

        public string CAGetChannelNAME()
        {
            return ChannelName;
        }

        // --- sharing ---

        bool Share(string social, string imagePath, string text)
        {
            bool picture = !string.IsNullOrEmpty(imagePath);
            bool ok = !NoNetwork && (social == null || CAIsSocialAppInstall(social)) && (picture ? File.Exists(imagePath) : !string.IsNullOrEmpty(text));
            Shares.Add((social ?? "system") + ": " + (picture ? imagePath : text) + (ok ? "" : " (failed)"));
            return ok;
        }

        public void CAShareToSocial(string imagePath, string shareTxt, string shareTitle, string callBackFuncName, int cba_key)
        {
            Answer(callBackFuncName, cba_key, Share(null, imagePath, shareTxt), null);
        }

        public bool CAIsSocialAppInstall(string shareSocial)
        {
            return !MissingSocialApps.Contains(shareSocial ?? "");
        }

        public void CAShareToOneSocial(string shareSocial, string shareTitle, string shareText, string shareImage, string callBackFuncName, int cba_key)
        {
            Answer(callBackFuncName, cba_key, Share(shareSocial, shareImage, shareText ?? shareTitle), null);
        }

        public void CASharePicture(string shareSocial, string shareImage, string callBackFuncName, int cba_key)
        {
            Answer(callBackFuncName, cba_key, Share(shareSocial == "default" ? null : shareSocial, shareImage ?? "", null), null);
        }

        // --- local pushes ---

        public bool CAIsDevicePushOpened()
        {
            return DevicePushOn;
        }

        public void CASetDevicePushOnOff(bool isOpen)
        {
            DevicePushOn = isOpen;
        }

        public void CACleanAllPush()
        {
            Pushes.Clear();
        }

        public void CADelayPush(string tag, string content, string startTime)
        {
            CACancelPush(tag);
            Pushes.Add(new ScheduledPush { Tag = tag, Content = content, StartTime = startTime });
        }

        public void CARepeatedPush(string tag, string content, int month, int week, bool isDailyPush, string startTime)
        {
            CACancelPush(tag);
            Pushes.Add(new ScheduledPush { Tag = tag, Content = content, StartTime = startTime, Repeated = true, Month = month, Week = week, Daily = isDailyPush });
        }

        public void CACancelPush(string tag)
        {
            Pushes.RemoveAll(p => p.Tag == tag);
        }

        // --- images: a file: URL or a local path is copied into persistentDataPath; no network for other URLs ---

        public void CALoadImage(string url, string callBackFuncName, int cba_key)
        {
            JObject withUrl = new JObject { { "url", url ?? "" } };
            string source = null;
            if (!string.IsNullOrEmpty(url))
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                {
                    source = uri.LocalPath;
                }
                else if (Path.IsPathRooted(url))
                {
                    source = url;
                }
            }
            if (source == null || !File.Exists(source))
            {
                Fail(callBackFuncName, cba_key, 10060, "cannot reach image " + url, withUrl);
                return;
            }
            string folder = Path.Combine(Application.persistentDataPath, "CalvoRoImages");
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Hash(url).Substring(0, 16) + Path.GetExtension(source));
            File.Copy(source, target, true);
            LoadedImages.Add(url);
            Answer(callBackFuncName, cba_key, true, target, withUrl);
        }

        // --- the app store ---

        public void IAPQueryPrice(string productID)
        {
            if (NoNetwork || productID == null || !Products.TryGetValue(productID, out Product p))
            {
                return;
            }
            Send("CB_QueryPrice", new JObject { { "item", p.Id }, { "priceStr", p.PriceStr } }.ToString(Formatting.None));
        }

        public void IAPBuy(string productID)
        {
            BuyRequests.Add(productID);
            if (!NoNetwork && productID != null && Products.ContainsKey(productID) && PaidProducts.Contains(productID))
            {
                SendBought(productID);
            }
        }

        public void IAPRestorePurchases()
        {
            BuyRequests.Add("(restore)");
            if (NoNetwork)
            {
                return;
            }
            foreach (string productID in PaidProducts.Where(Products.ContainsKey))
            {
                SendBought(productID);
            }
        }

        void SendBought(string productID)
        {
            Send("CB_Buy", new JObject { { "item", productID }, { "service", StoreService }, { "count", 1 } }.ToString(Formatting.None));
        }
    }
}
