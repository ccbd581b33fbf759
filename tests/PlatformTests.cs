/*
 * Drives the CalvoRo platform SDK through a Play scene and its simulated platform
 * (play.Scene.Platform), checking three things: UI calls open the expected platform layers,
 * platform events reach the game's PlayerPrefs and UI, and the typed CalvoRoHandle API delivers
 * coins, rankings, key-values and images. Each test builds its own Play inside a using block, acts
 * through CAFunction, CalvoRoHandle or the platform, and then advances frames with play.Wait
 * before asserting, because platform answers arrive on later frames. Two tests inject raw
 * messenger messages with Driver.UnitySendMessage. For these, NextKey reads the SDK's pending
 * callback key and Answer builds the envelope. RoundTrip checks that each JSON class keeps every
 * field the platform sends.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Dranovex.CalvoRo;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlatformTests
{
    [Fact]
    public void PlatformScreensOpenAndButtonsFollowLoginAndRanking()
    {
        using (var play = new Play())
        {
            var platform = play.Scene.Platform;
            var f = CAFunction.Instance;
            // Before any login the mail button starts hidden.
            Assert.False(play.Get("mainSceneMailBtn").activeSelf);
            // Eight Show calls but seven expected entries: the ranking list opened while logged
            // out records nothing. ShowLBSLayer and ShowShakeOneShakeLayer both record as
            // LBSLayer, with argument 0 and 1.
            f.ShowRinkingList();
            f.ShowUserCenter();
            f.ShowLoginLayer();
            f.ShowRegisterLayer();
            f.ShowLBSLayer();
            f.ShowShakeOneShakeLayer();
            f.ShowChallengeList();
            f.ShowRecommendGame();
            Assert.Equal(new[] { "UserCenter", "LoginLayer", "RegisterLayer", "LBSLayer:0", "LBSLayer:1", "ChallengeList", "RecommendGame" }, platform.ShownLayers);

            // Login, a challenge and a week end set up the state that the mail and rank tips and
            // the later Claim depend on.
            platform.Login("Lily");
            platform.Challenge("Tom", 500);
            platform.EndWeek();
            // One second of frames lets the platform's answers reach the game before the tips are
            // queried.
            play.Wait(1);
            f.ShowRinkingList();
            f.IsShowMailTip();
            f.IsShowRankTip();
            f.GetCAAD();
            play.Wait(1);
            Assert.Equal("RankingList", platform.ShownLayers.Last());
            Assert.True(play.Get("mainSceneMailBtn").activeSelf);
            Assert.True(play.Get("mainSceneRankBtn").activeSelf);
            // Once logged in, the rank button is expected at x 200.
            Assert.Equal(200, play.X("mainSceneRankBtn"));
            Assert.True(play.Get("mainSceneMailTip").activeSelf);
            Assert.True(play.Get("mainSceneRankTip").activeSelf);
            // After Claim, asking again for the rank tip hides it, and the gold text reads the 100
            // claimed.
            platform.Claim();
            play.Wait(1);
            f.IsShowRankTip();
            Assert.False(play.Get("mainSceneRankTip").activeSelf);
            Assert.Equal("100", play.Game.CAGoldNumText.text);
            // A panel at anchored x 0 is on screen; these tests also treat x 1000 as off screen.
            Assert.Equal(0, play.X("CAADLayer"));
            Assert.Equal("Bottle Flip", f.Game1Name.text);
            Assert.Equal("Ice Slide", f.Game2Name.text);
            f.GotoGame();
            f.DownLoadGame2();
            // GotoGame and DownLoadGame2 record game ids 1001 and 1002, in call order.
            Assert.Equal(new[] { 1001, 1002 }, platform.VisitedGames);
        }
    }

    [Fact]
    public void PlatformEventsReachTheGame()
    {
        using (var play = new Play())
        {
            var platform = play.Scene.Platform;
            // Registering, shaking and a 30-coin grant unlock skins 1 and 2. The gold text ends at
            // 35, not at the 30 granted alone.
            platform.Register("ann");
            platform.Shake();
            platform.Grant(30);
            play.Wait(1);
            Assert.Equal(1, PlayerPrefs.GetInt("isSkin1Unlock"));
            Assert.Equal(1, PlayerPrefs.GetInt("isSkin2Unlock"));
            Assert.Equal("35", play.Game.CAGoldNumText.text);
            Assert.True(play.Get("mainSceneMailBtn").activeSelf);

            // Closing the platform brings up the new-skin panel and raises alreadyLogin to 2.
            platform.Close();
            play.Wait(1);
            Assert.Equal(0, play.X("newSkinLayerPanel"));
            Assert.Equal(2, PlayerPrefs.GetInt("alreadyLogin"));

            platform.Logout();
            platform.Login("Lily");
            // Push tags "top" and "challenge" open RankingList and ChallengeList. These are the
            // only layers recorded, so the earlier events opened none.
            platform.OpenPush("top");
            platform.OpenPush("challenge");
            play.Wait(1);
            Assert.Equal(new[] { "RankingList", "ChallengeList" }, platform.ShownLayers);

            // Accepting an invite starts a game and unlocks skin 3. A mission during that game
            // counts one battle start and leaves the game running.
            platform.Invite("Tom");
            play.Wait(1);
            Assert.True(play.Game.isStart);
            Assert.Equal(1, PlayerPrefs.GetInt("isSkin3Unlock"));
            platform.Mission();
            play.Wait(1);
            Assert.Equal(1, platform.BattleStarts);
            Assert.True(play.Game.isStart);
        }
    }

    [Fact]
    public void CalvoRoHandleTypedApi()
    {
        using (var play = new Play())
        {
            var platform = play.Scene.Platform;
            // Init creates a GameObject named CalvoRoHandle, which the next assert looks up.
            CalvoRoHandle.Init(0, "key", true, true, true, false, false, CAScreenOrientation.Portrait, false, 20);
            Assert.NotNull(GameObject.Find("CalvoRoHandle"));
            int coins = -1;
            Action<int> onCoins = n => coins = n;
            // The coin handler is static; it is removed at the end so no later test receives this
            // test's handler.
            CalvoRoHandle.onCACoinChange += onCoins;
            platform.Login("Lily");
            platform.Grant(40);
            RankInfo ranking = null;
            string kv = null;
            CalvoRoHandle.GetRankList((ranked, info) => ranking = info);
            CalvoRoHandle.SetKV("k", "v");
            CalvoRoHandle.GetKV("k", value => kv = value);
            // While these requests are pending the loading layer is shown, and both loading-window
            // calls return false. After 0.5 s the layer is hidden again.
            Assert.True(CALoadingScript.Instance.loadingLayer.activeSelf);
            Assert.False(CalvoRoHandle.ShowLoadingWin());
            Assert.False(CalvoRoHandle.CloseLoadingWin());
            play.Wait(0.5f);
            CalvoRoHandle.onCACoinChange -= onCoins;
            Assert.False(CALoadingScript.Instance.loadingLayer.activeSelf);
            Assert.Equal(40, coins);
            Assert.Equal(40, CalvoRoHandle.GetCurrentCredit());
            Assert.Equal("Lily", ranking.ranks[0].name);
            // Ranks run 1, 2, 3 and so on with no gaps, in list order.
            Assert.Equal(Enumerable.Range(1, ranking.ranks.Length), ranking.ranks.Select(r => r.rank));
            Assert.Equal("v", kv);
            // An empty second argument makes DelayPush throw ArgumentOutOfRangeException, and no
            // push reaches the platform.
            Assert.Throws<ArgumentOutOfRangeException>(() => CalvoRoHandle.DelayPush("t", "", "2030-01-01 00:00:00"));
            Assert.Empty(platform.Pushes);

            // Two loads of the same URL, 0.2 s apart, return the same Texture2D object, and the
            // platform records a single load.
            string icon = platform.Avatar;
            Texture2D first = null, second = null;
            CalvoRoHandle.LoadImage(icon, t => first = t);
            play.Wait(0.2f);
            CalvoRoHandle.LoadImage(icon, t => second = t);
            Assert.NotNull(first);
            Assert.Same(first, second);
            Assert.Single(platform.LoadedImages);
            // one image asked for two icons in a row shows the second
            var image = new GameObject("image").AddComponent<RawImage>();
            // Both icon paths sit in the same directory as the avatar.
            var icons = new[] { "icon_1001.png", "icon_1002.png" }.Select(name => Path.Combine(Path.GetDirectoryName(icon), name)).ToArray();
            foreach (string url in icons)
                CalvoRoHandle.LoadImage(url, image);
            play.Wait(0.2f);
            // Loading icons[1] again yields its cached texture, which is compared with what the
            // RawImage ended up showing.
            CalvoRoHandle.LoadImage(icons[1], t => second = t);
            Assert.Same(second, image.texture);
        }
    }

    [Fact]
    public void ConsumeBuyLifeBranches()
    {
        using (var play = new Play())
        {
            var platform = play.Scene.Platform;
            var f = CAFunction.Instance;
            // Logged out, buying a life shows the login panel instead.
            f.ConsumeCABuyLife();
            play.Wait(1);
            Assert.Equal(0, play.X("UseCAGoldLoginPanel"));

            // Bob is logged in with no credit, so the purchase shows the not-enough-gold panel.
            platform.Login("bob");
            play.Wait(1);
            f.ConsumeCABuyLife();
            play.Wait(1);
            Assert.Equal(0, play.X("notEnoughCAGoldPanel"));

            // With 50 credit and a game played until caps exist, a revive costs 20 (50 to 30),
            // marks the life as bought and clears the caps.
            platform.Grant(50);
            f.EnterGame();
            play.Wait(10);
            Assert.NotEmpty(play.Game.capsList);
            f.ConsumeCABuyLife();
            play.Wait(0.1f);
            Assert.Equal(30, platform.Current.Credit);
            Assert.True(play.Game.isAlreadyBuyLife);
            Assert.Empty(play.Game.capsList);

            // The platform answers "not logged in" (10011) before its own answer: the revive waits for a login.
            Driver.UnitySendMessage("CalvoRoMessenger", "MessageHandle", Answer(NextKey(), false, "{'code':10011,'message':'not logged in'}"));
            // With the 10011 answer queued under the next key, the revive flags that a login came
            // from the revive layer.
            f.ConsumeCABuyLife();
            play.Wait(0.1f);
            Assert.True(f.isLogInFromReviveLayer);
        }
    }

    [Fact]
    public void CallbackReceiversAnswerAKeyOnce()
    {
        using (var play = new Play())
        {
            int answers = 0;
            // The key is read before GetKV, so it is the key that call is given.
            int key = NextKey();
            CalvoRo.GetKV("k", (result, json) => answers++);
            play.Wait(0.1f);
            Assert.Equal(1, answers);
            // A second answer for an already-answered key does not run the callback again.
            Driver.UnitySendMessage("CalvoRoMessenger", "MessageHandle", Answer(key, true, "again"));
            foreach (string receiver in new[] { "Receiver_bool", "Receiver_bool_string", "CB_GetRankList", "Receiver_bool_int_string", "Receiver_bool_string_string" })
            {
                // Key 99999 matches no pending call, so none of the five receiver types calls
                // anything.
                string message = "{'cba_key':99999,'result':true,'json':'{}','url':''}";
                Driver.UnitySendMessage("CalvoRoMessenger", "MessageHandle", new JObject { { "funcName", receiver }, { "message", message } }.ToString());
            }
            play.Wait(0.1f);
            Assert.Equal(1, answers);
        }
    }

    [Fact]
    public void RankInfoSortsByRank()
    {
        // Ranks arrive out of order (3, 1, 2); JsonToObject sorts them, so the names read "abc".
        RankInfo info = RankInfo.JsonToObject("{'timeToWeekly':5,'ranks':[{'name':'c','rank':3},{'name':'a','rank':1},{'name':'b','rank':2}]}");
        Assert.Equal("abc", string.Concat(info.ranks.Select(r => r.name)));
        // Comparing a rank entry with something that is not a rank returns 1.
        Assert.Equal(1, info.ranks[0].CompareTo("not a rank"));
        // Text that is not JSON gives null rather than an exception.
        Assert.Null(RankInfo.JsonToObject("not json"));
    }

    [Fact]
    public void JsonClassesReadWhatThePlatformSends()
    {
        // These fragments are nested in the ranks, awards and games arrays below, so nested
        // classes are checked too.
        string user = "{'avatar':'a.png','name':'Lily','rank':1,'score':3200,'uid':10001,'gender':2,'guest':false}";
        string award = "{'category':1,'rank':1,'resources':{'coin':100}}";
        string game = "{'gameid':1001,'name':'Bottle Flip','description':'Flip.','icon':'i.png'}";
        RoundTrip("{'uid':10006,'nickname':'bob','avatar':'a.png','credit':5,'achievement':300,'won':1,'gender':1,'guest':false}", UserDetailInfo.JsonToObject);
        RoundTrip("{'avatar':'a.png','games':[{'gameid':0,'name':'Magnet Caps','score':300}],'gender':2,'name':'Lily','uid':10001,'won':12}", OtherUserInfo.JsonToObject);
        RoundTrip("{'hasChallengeMSG':true}", MyUserBriefInfo.JsonToObject);
        RoundTrip("{'challengeId':1,'uid':10002,'score':500,'stake':20}", AcceptChallengeInfo.JsonToObject);
        RoundTrip("{'challengeId':2,'uid':10002,'manifesto':'hi','stake':20}", InviteChallengeInfo.JsonToObject);
        RoundTrip("{'challengeId':1,'fromUid':1,'toUid':2,'manifesto':'m','stake':20,'fromScore':5,'toScore':-1,'state':0}", ChallengeRecordInfo.JsonToObject);
        RoundTrip("{'score':10,'challengeId':1,'targetScore':5}", SubmitScoreInfo.JsonToObject);
        RoundTrip("{'ts':1700000000,'delay':12}", RemoteTime.JsonToObject);
        RoundTrip("{'platforms':['p.png'],'games':[" + game + "]}", AdData.JsonToObject);
        RoundTrip("{'timeToWeekly':100,'ranks':[" + user + "]}", RankInfo.JsonToObject);
        RoundTrip("{'awards':[" + award + "],'ranks':[" + user + "]}", AwardsAndRankingList.JsonToObject);
        RoundTrip("{'rank':2,'resources':{'coin':50}}", RankingAwardInfo.JsonToObject);
        RoundTrip("{'rank':1,'resources':{'coin':100}}", RankingBetterAwardInfo.JsonToObject);
        RoundTrip("{'uid':10002,'name':'Tom','avatar':'a.png','score':2100}", RecommendUserInfo.JsonToObject);
        RoundTrip("{'item':'removeads','priceStr':'¥18.00'}", IAPProductInfo.JsonToObject);
        RoundTrip("{'item':'removeads','service':'googleplay','count':1}", IAPSuccessInfo.JsonToObject);
        RoundTrip("{'code':10011,'message':'not logged in'}", Error.JsonToObject);
        // Valid JSON followed by trailing text still gives null.
        Assert.Null(UserDetailInfo.JsonToObject("{}x"));
    }

    /// <summary>
    /// Parses json with the class's own parser and serializes the result back with
    /// JObject.FromObject. Each sent property must then deep-equal the property of the same name.
    /// Extra properties on the object are not checked. The failure message names the class and the
    /// property, for example "UserDetailInfo.credit".
    /// </summary>
    static void RoundTrip(string json, Func<string, object> parse)
    {
        JObject sent = JObject.Parse(json);
        JObject back = JObject.FromObject(parse(json));
        foreach (JProperty p in sent.Properties())
        {
            Assert.True(JToken.DeepEquals(p.Value, back[p.Name]), parse.Method.DeclaringType.Name + "." + p.Name);
        }
    }

    // The key the SDK gives its next call.
    static int NextKey()
    {
        // Reads the non-public static cba_key field by reflection. If the field is renamed or made
        // non-static, GetField returns null and this line throws.
        return (int)typeof(CalvoRo).GetField("cba_key", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    /// <summary>
    /// Builds a Receiver_bool_string envelope in which message is itself a JSON string. For
    /// example, key 3 gives {"funcName":"Receiver_bool_string","message":"{\"cba_key\":3,…}"}.
    /// </summary>
    static string Answer(int key, bool result, string json)
    {
        var message = new JObject { { "cba_key", key }, { "result", result }, { "json", json } };
        return new JObject { { "funcName", "Receiver_bool_string" }, { "message", message.ToString() } }.ToString();
    }
}
