/*
 * Drives whole play sessions through the Play harness and checks what the player would see: boot
 * in a language, spawning, crushing, turning the magnet, bombs, zoom, game over with revive,
 * pause, pushes and the way home. Most tests enter a game with Started and advance simulated time
 * with Play.Wait. One test builds new Play(1) and calls CapsOnCollisionEnter itself. Cap and Stuck
 * add caps to capsList by hand so positions are exact, and WaitFor polls a condition. Several
 * asserts read settings back from PlayerPrefs and the platform object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameplayTests
{
    // A game started from the main screen, run for some seconds.
    static Play Started(float seconds = 1)
    {
        var play = new Play(1);
        CAFunction.Instance.EnterGame();
        play.Wait(seconds);
        return play;
    }

    // A cap made as GameManager.createCaps makes one, flying to the centre or at an angle.
    static CapsManager Cap(int kind, float x, float y, float? angle = null, float speed = 0.05f)
    {
        var game = GameManager.Instance;
        var cap = Object.Instantiate(game.capsArray[kind], new Vector3(x, y, 0), Quaternion.identity);
        game.capsList.Add(cap);
        var manager = cap.GetComponent<CapsManager>();
        // Init gets capsList.Count after the Add, so a cap added to an empty list gets 1; the
        // default angle is Atan2(y, x), e.g. (2, 0) gives 0 and (0, 2) gives π/2.
        manager.Init(game.capsList.Count, angle ?? Mathf.Atan2(y, x), speed, false);
        return manager;
    }

    static CapsManager Stuck(int kind, float x, float y)
    {
        // Angle 0 and speed 0 leave it where placed, and isCapCollision is the flag the crush
        // tests set so a cluster can be laid out without waiting for caps to fly in.
        var cap = Cap(kind, x, y, 0, 0);
        cap.isCapCollision = true;
        return cap;
    }

    static void WaitFor(Play play, Func<bool> done, float seconds)
    {
        // Polls in 0.1 s steps, so a 5 s budget allows at most 50 waits; done() is checked again
        // after the loop, so a condition that never holds fails the test instead of passing
        // silently.
        for (float t = 0; t < seconds && !done(); t += 0.1f)
            play.Wait(0.1f);
        Assert.True(done());
    }

    [Fact]
    public void BootInTheLanguageWithMainScreenAdsPriceCountdownAndSkin()
    {
        // Both sessions below share this fresh folder, so the skin picked in the first must come
        // back in the second; finally restores the culture and deletes the folder even when an
        // assert fails.
        var data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            using (var play = new Play(1, data))
            {
                var platform = play.Scene.Platform;
                Assert.True(platform.Initialized && platform.GameLoaded);
                Assert.Equal("Paused", LanguageManager.Instance.pauseLayer_Title.text);
                Assert.Equal(330.5f, ((RectTransform)play.Get("startBtns").transform).anchoredPosition.y);
                Assert.True(AdService.BannerOnScreen);
                Assert.Equal("¥18.00", IAPManager.Instance.removeADsPrice.text);
                // The stored value must lie within five units below platform.Now, so it was
                // written during this boot.
                Assert.InRange(PlayerPrefs.GetInt("getNewSkinLeftTime"), platform.Now - 5, platform.Now);
                // Only texts from 00:04:50 to 00:04:59 pass this prefix.
                Assert.StartsWith("00:04:5", TimeCountManager.Instance.timeCount.text);
                SkinManager.Instance.currentSkinNum = 3;
                SkinManager.Instance.ChangeCenterMagnetSkin();
            }
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            using (var play = new Play(1, data))
            {
                Assert.Equal("暂停", LanguageManager.Instance.pauseLayer_Title.text);
                Assert.Equal("旋转就能产生引力！", SkinConfig.Instance.skinDes[0]);
                Assert.Same(SkinManager.Instance.SkinImages[3], play.Game.centerMagnet.GetComponent<SpriteRenderer>().sprite);
            }
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void PlayCapsComeAtTheLevelsIntervalAndSpeedAndStick()
    {
        using var play = Started(2.2f);
        var game = play.Game;
        Assert.Equal(0.05f, game.capsList[0].GetComponent<CapsManager>().rigidBody2dspeed);
        int count = game.capSupplementCount;
        // The count is read after the 2.2 s start, and six more seconds must add exactly five
        // spawns.
        play.Wait(6);
        Assert.Equal(count + 5, game.capSupplementCount);
        Assert.Contains(game.capsList, cap => cap.transform.parent == game.centerMagnet.transform);
    }

    [Fact]
    public void TurnADragTurnsTheMagnetAndTheGuideGoesOn()
    {
        using var play = Started();
        var first = Cap(0, 2, 0);
        play.Wait(0.6f);
        Driver.SetMouse(new Vector3(520, 568, 0));
        Driver.PointerDown(play.Get("touchHandle"));
        for (int i = 1; i <= 30; i++)
        {
            // Circles (320, 568) at radius 200, starting from the pointer-down point (520, 568);
            // 30 frames of 0.087 rad sweep about 2.61 rad, roughly 150 degrees anticlockwise, in
            // half a second.
            Driver.SetMouse(new Vector3(320 + 200 * Mathf.Cos(i * 0.087f), 568 + 200 * Mathf.Sin(i * 0.087f), 0));
            play.Wait(1 / 60f);
        }
        Driver.PointerUp(play.Get("touchHandle"));
        Vector2 at = first.transform.position;
        // A turn of about 150 degrees takes a point at distance r on the +x axis to (-0.87r,
        // 0.5r), which passes this check for any r above about 0.58.
        Assert.True(at.x < -0.5f && at.y > 0.2f);
        Assert.Equal(2, PlayerPrefs.GetInt("Guide"));
        // Two more caps on the same ray, at three and four times its position, after which Guide
        // is expected to go from 2 to 3.
        Cap(0, at.x * 3, at.y * 3);
        Cap(0, at.x * 4, at.y * 4);
        play.Wait(1.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("Guide"));
    }

    [Fact]
    public void CrushThreeOfAColourAndDropWhatLosesTheMagnet()
    {
        using var play = Started();
        var chain = new[] { Cap(0, 2, 0), Cap(0, 3, 0), Cap(0, 4.5f, 0) };
        var loose = Cap(1, 1.4f, 2.5f, Mathf.PI / 2);
        play.Wait(1.2f);
        Assert.True(chain.All(cap => cap.isErase) && loose.isErase);
        Assert.Equal(3 + 3, play.Game.score);
        Assert.Equal("1:3", play.Game.bombText.text);
    }

    [Fact]
    public void BombComesWhenTheEnergyBarIsFullAndClearsCaps()
    {
        using var play = Started();
        var game = play.Game;
        Cap(0, 2, 0);
        Cap(0, 3, 0);
        Cap(0, 5.5f, 0);
        // Kinds 1 to 3 at heights 2.5, 3.5 and 4.5, each given angle π/2; with the three kind-0
        // caps the bar must read 3:3 before a bomb appears.
        for (int i = 0; i < 3; i++)
            Cap(1 + i, 1.4f, 2.5f + i, Mathf.PI / 2);
        play.Wait(1.5f);
        Assert.Equal("3:3", game.bombText.text);
        WaitFor(play, () => game.boomList.Count == 1, 5);
        int score = game.score;
        Vector2 bomb = game.boomList[0].transform.position;
        // Placed at 30% of the bomb's position, on the same ray; once boomList empties, this cap
        // must be erased, the score higher and the bar text 0:4.
        var target = Cap(4, bomb.x * 0.3f, bomb.y * 0.3f);
        WaitFor(play, () => game.boomList.Count == 0, 5);
        Assert.True(target.isErase && game.score > score);
        Assert.Equal("0:4", game.bombText.text);
    }

    [Fact]
    public void ZoomOutForACapNearTheEdgeAndBackWhenNoneIsStuck()
    {
        using var play = Started();
        // Kinds 0 to 4 at x 0, y 2 to 6; the camera is expected to zoom out to orthographic size
        // 8.
        for (int i = 0; i < 5; i++)
            Cap(i, 0, 2 + i);
        play.Wait(1.6f);
        Assert.Equal(8, Camera.main.orthographicSize);
        Cap(0, -2, 0.86f, Mathf.PI);
        Cap(0, 2, 0.86f, 0);
        play.Wait(2.8f);
        Assert.Equal(5, Camera.main.orthographicSize);
    }

    [Fact]
    public void GameOverRevivesForCoinsThenShowsTheResult()
    {
        using var play = Started();
        var game = play.Game;
        var platform = play.Scene.Platform;
        // Each attempt spends coins, then half a second passes before the panel positions are
        // checked.
        Action revive = () =>
        {
            CAFunction.Instance.ConsumeCABuyLife();
            play.Wait(0.5f);
        };
        WaitFor(play, () => play.X("BuyLifeLayer") == 0, 150);
        revive();
        Assert.Equal(0, play.X("UseCAGoldLoginPanel"));
        platform.Login("bob");
        revive();
        Assert.Equal(0, play.X("notEnoughCAGoldPanel"));
        platform.Grant(20);
        // After Grant(20) the revive goes through: BuyLifeLayer moves to x -1000, all caps are
        // cleared and the credit falls to 0.
        revive();
        Assert.Equal(-1000, play.X("BuyLifeLayer"));
        Assert.Empty(game.capsList);
        Assert.Equal(0, platform.Current.Credit);

        WaitFor(play, () => game.isEnd, 150);
        int score = game.score;
        play.Wait(0.75f);
        Assert.Same(game.deadCapSprite, game.capsList[0].GetComponent<SpriteRenderer>().sprite);
        var shown = ActionController.Instance.resultScoreText;
        // The shown score must first pass a value strictly between 0 and the final score, which
        // needs a score of at least 2, then show the full score 1.5 s later.
        WaitFor(play, () => shown.text != "" && shown.text != "0", 10);
        Assert.InRange(int.Parse(shown.text), 1, score - 1);
        play.Wait(1.5f);
        Assert.Equal(score.ToString(), shown.text);
        Assert.Equal(score, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal("New Highest", game.resultLayerBestScoreText.text);
        Assert.Equal(score, platform.Current.Best);
        Assert.Equal(0, play.X("newSkinLayerPanel"));
    }

    [Fact]
    public void PauseStopsTheGameAndSchedulesTheFreeSkinPush()
    {
        using var play = Started(2.5f);
        // Single throws unless exactly one scheduled push has the FreeSkin tag, so each call also
        // checks that no duplicate exists.
        Func<object> push = () => play.Scene.Platform.Pushes.Single(scheduled => scheduled.Tag == "FreeSkin");
        var cap = play.Game.capsList[0].transform;
        Assert.True(play.Get("pauseBtn").activeInHierarchy);
        Assert.Equal(-59, play.X("pauseBtn"));
        play.Game.PauseGame();
        ActionController.Instance.PausePanelInAction();
        Vector3 at = cap.position;
        play.Wait(1);
        Assert.Equal(at, cap.position);
        play.Game.ContinueGame();
        ActionController.Instance.PausePanelOutAction();
        play.Wait(0.5f);
        Assert.NotEqual(at, cap.position);

        PlayerPrefs.SetInt("getSkinCount", 2);
        Driver.ApplicationPause(true);
        Assert.True(play.Game.isPause);
        Assert.NotNull(push());
        Driver.ApplicationPause(false);
        play.Wait(0.5f);
        Assert.True(play.Get("pausePanel").activeSelf);
        var first = push();
        int logged = 0;
        // Counts how often this exact line is logged through Driver.Output.
        Driver.Output = line => logged += line == "发送扭蛋推送" ? 1 : 0;
        Driver.PressKey(KeyCode.Escape);
        play.Wait(0.1f);
        Assert.True(Driver.QuitRequested);
        Assert.Equal(1, logged);
        // Escape already requested a quit and logged the line once; this call must not log it
        // again, yet the FreeSkin push must be a new object.
        Driver.ApplicationQuit(); // as host/ does at its end: the app quits once
        Assert.Equal(1, logged);
        Assert.NotSame(first, push());
    }

    // No revive: the result screen.
    static void ToResult(Play play)
    {
        WaitFor(play, () => play.X("BuyLifeLayer") == 0, 150);
        // Declines the revive; the result sequence is taken as done when resultEggPanel reaches x
        // 0.
        ActionController.Instance.BuyLifeLayerInOutAction();
        play.Game.GameOverPrepareAction();
        WaitFor(play, () => play.X("resultEggPanel") == 0, 30);
        play.Wait(1);
    }

    // The main screen is back whole: the game reset, its buttons in place, no result, pause or guide panel left.
    static void AtHome(Play play)
    {
        var game = play.Game;
        play.Wait(1.5f);
        Assert.Equal(0, game.currentLayer);
        Assert.False(game.isStart);
        Assert.Empty(game.capsList);
        Assert.True(game.mainSelectSkinBtn.activeSelf);
        Assert.Equal(330.5f, ((RectTransform)play.Get("startBtns").transform).anchoredPosition.y);
        // Range(0, 10) yields resultAdsPanel0 to resultAdsPanel9; none of these nor resultEggPanel
        // may sit at x 0.
        Assert.DoesNotContain(0f, Enumerable.Range(0, 10).Select(i => play.X("resultAdsPanel" + i)).Append(play.X("resultEggPanel")));
        Assert.False(play.Get("pausePanel").activeSelf);
        Assert.False(play.Get("guideAnimation").activeSelf);
    }

    [Fact]
    public void ReplayStartsAFreshGameAndHomeReturnsToTheMainScreen()
    {
        using var play = Started();
        var game = play.Game;
        var actions = ActionController.Instance;
        ToResult(play);
        Assert.NotEqual(0, game.score);
        CAFunction.Instance.EnterGame();
        play.Wait(1);
        Assert.True(game.isStart && game.score == 0);
        Assert.Equal(-746, play.X("resultEggPanel"));
        play.Wait(2);
        Assert.NotEmpty(game.capsList);

        // home from the pause panel
        game.PauseGame();
        actions.PausePanelInAction();
        play.Wait(1);
        game.BackHome();
        actions.PausePanelOutAction();
        actions.ScoreTextOutAction();
        actions.PauseBtnOutAction();
        actions.SliderOutAction();
        game.OutGameGuideOut();
        actions.MainSceneInAction();
        AtHome(play);

        // home from the result screen
        CAFunction.Instance.EnterGame();
        ToResult(play);
        game.BackHome();
        actions.ResultLayerOutAction();
        actions.MainSceneInAction();
        AtHome(play);
    }

    [Fact]
    public void CrushSearchColoursUniversalLockDeadCapAndSafeCaps()
    {
        // No EnterGame here, so no caps spawn on their own, and each crush is started by calling
        // CapsOnCollisionEnter on the newest cap; the score is asserted right after.
        using var play = new Play(1);
        var game = play.Game;
        // a chain of one colour
        Stuck(0, 0, 3);
        Stuck(0, 0.54f, 3);
        Cap(0, 1.08f, 3).CapsOnCollisionEnter();
        Assert.Equal(3, game.score);
        // the universal cap locks to the first colour it meets, else to the other side's
        var first = Stuck(0, 0, 1.5f);
        game.rootCapsList.Add(first.gameObject);
        Stuck(1, 1.08f, 1.5f);
        Stuck(1, 1.62f, 1.5f);
        // The universal cap at 0.54 touches the lone kind-0 root at 0 and two kind-1 caps at 1.08
        // and 1.62; the root must stay and the score rise by 3.
        Cap(5, 0.54f, 1.5f).CapsOnCollisionEnter();
        Assert.False(first.isErase);
        Assert.Equal(6, game.score);
        // a dead cap matches nothing, not even the universal cap
        Stuck(6, 0, 0);
        Stuck(6, 0.54f, 0);
        Stuck(6, 1.62f, 0);
        var universal = Cap(5, 1.08f, 0);
        universal.CapsOnCollisionEnter();
        Assert.False(universal.isErase);
        // caps linked to the magnet only through crushed ones drop, the others stay
        var root = Stuck(1, 0, -2);
        game.rootCapsList.Add(root.gameObject);
        Stuck(0, 0.54f, -2);
        Stuck(0, 1.08f, -2);
        // (0.27, -1.53) lies about 0.54 from both the root at (0, -2) and the cap at (0.54, -2),
        // so it still touches the root after the row is crushed.
        var linked = Stuck(3, 0.27f, -1.53f);
        // (1.08, -1.46) lies 0.54 only from (1.08, -2) and about 0.76 from (0.54, -2) and (1.62,
        // -2), so crushing the kind-0 row leaves it touching nothing.
        var loose = Stuck(2, 1.08f, -1.46f);
        Cap(0, 1.62f, -2).CapsOnCollisionEnter();
        Assert.True(loose.isErase);
        Assert.False(root.isErase || linked.isErase);
        // The expected 12 is the earlier 6, plus 3 for the row of three, plus 3 more together with
        // the one dropped cap.
        Assert.Equal(6 + 3 + 3, game.score);
        Assert.Equal(1, game.dropCapCount);
        play.Wait(1);
    }

    [Fact]
    public void SpawnFollowsTheRatesAndTheLevelRises()
    {
        using var play = Started(0);
        var game = play.Game;
        var config = GameConfig.Instance;
        Func<GameObject[]> next = () =>
        {
            var before = game.capsList.ToList();
            int count = game.capSupplementCount;
            WaitFor(play, () => game.capSupplementCount > count, 3);
            return game.capsList.Except(before).ToArray();
        };
        config.propAProportion[0] = 100;
        Assert.Equal("CapCommon", next().Single().tag);
        config.propAProportion[0] = 0;
        config.propBProportion[0] = 100;
        Assert.Equal("CapDead", next().Single().tag);
        config.propBProportion[0] = 0;
        config.oneCapProportion[0] = 0;
        // With the one-cap rate at 0, the two- and three-cap rates choose the size; with both at 0
        // a group of four is expected, and each member lists size - 1 others.
        for (int size = 2; size <= 4; size++)
        {
            config.twoCapProportion[0] = size == 2 ? 100 : 0;
            config.threeCapProportion[0] = size == 3 ? 100 : 0;
            var group = next();
            Assert.Equal(size, group.Length);
            Assert.All(group, cap => Assert.Equal(size - 1, cap.GetComponent<CapsManager>().childShapeCaps.Count));
        }
        config.oneCapProportion[0] = 100;
        Assert.Contains(next().Single().tag, new[] { "Cap1", "Cap2", "Cap3", "Cap4", "Cap5" });
        // dropCapNum[0] drops are expected to show Level:1; setting capSupplementCount one below
        // supplementNum[1] must give level 2; at level 4, 1000 drops leave it at 4.
        game.dropCapCount = config.dropCapNum[0];
        next();
        Assert.Equal("Level:1", game.levelText.text);
        game.capSupplementCount = config.supplementNum[1] - 1;
        next();
        Assert.Equal(2, game.level);
        game.level = 4;
        game.dropCapCount = 1000;
        next();
        Assert.Equal(4, game.level);
    }

    [Fact]
    public void GameOverChecksStuckCapsPastTheEdgeOfTheZoomedView()
    {
        using var play = Started();
        var game = play.Game;
        // Clears pause and the watch list, places one still cap with the given flags as its only
        // entry, runs two frames and reports whether the game paused.
        Func<float, float, bool, bool, bool> stops = (x, y, stuck, erased) =>
        {
            game.isPause = false;
            game.gameOverCapsList.Clear();
            var cap = Cap(0, x, y, 0, 0);
            cap.isCapCollision = stuck;
            cap.isErase = erased;
            game.gameOverCapsList.Add(cap.gameObject);
            play.Wait(2 / 60f);
            return game.isPause;
        };
        // Before isScreenSizeAlreadyChange is set, (2.75, 3.6) must not stop the game; after it, x
        // 2.6, an unstuck cap or an erased cap must not either.
        Assert.False(stops(2.75f, 3.6f, true, false));
        game.isScreenSizeAlreadyChange = true;
        Assert.False(stops(2.6f, 0, true, false));
        Assert.False(stops(2.75f, 1.2f, false, false));
        Assert.False(stops(2.75f, -1.2f, true, true));
        Assert.Empty(game.gameOverCapsList);
        Assert.True(stops(2.75f, 2.4f, true, false));
        Assert.True(stops(-2.75f, 0, true, false));
        Assert.True(stops(0, 4.95f, true, false));
        Assert.True(stops(0, -4.95f, true, false));
        game.isAlreadyBuyLife = true;
        stops(2.75f, -2.4f, true, false);
        Assert.True(game.isEnd);
    }
}
