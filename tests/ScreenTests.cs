/*
 * Drives the game's screens with manager singletons and Driver input: skin picker, gashapon,
 * settings, sharing, purchases, ads, result panels and small components. Each test then asserts on
 * PlayerPrefs, panel x positions and what the simulated platform recorded. Most tests use a Play.
 * The ads test builds the Scene itself so the platform can go offline before the first frame, and
 * steps frames with the static Wait. Each test instance owns one temp folder name; the settings
 * test hands it to two Plays in turn so the second reads what the first saved. The helpers open
 * the skin screen, drag the list, play a game to its result screen, count unlocked skins and force
 * panel rates.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using Tianti;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder name. The folder
    /// only exists once a Play or Scene.Build given this path creates it, which is why Dispose
    /// checks before deleting.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "calvoro-screen-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // AppLogger is static: RemoveAdsOnlyOncePaid writes its OnlineConfig and counts its
        // Events, so it is cleared after every test.
        AppLogger.Clear();
        if (Directory.Exists(data))
            Directory.Delete(data, true);
    }

    // The skins button.
    static void Skins(Play play)
    {
        // Both in-actions run, then one second of frames lets their animations finish.
        ActionController.Instance.GetEggLayerInAction();
        ActionController.Instance.GetEggLayerSelectSkinWidgetInAction();
        play.Wait(1);
    }

    [Fact]
    public void SkinScreenDragSettlesOnASkinAndChoosesIt()
    {
        using (var play = new Play())
        {
            var skins = SkinManager.Instance;
            Skins(play);
            // Layer 2 is the skin screen.
            Assert.Equal(2, play.Game.currentLayer);
            // Each skin slot is 84 px wide (see the check of selectSkinWidget below), so -168
            // moves two slots. The skin reached is locked: it shows its how-to-get text and a
            // guide button that opens an LBS layer.
            Drag(play, -168);
            Assert.Equal(SkinConfig.Instance.skinName[2], skins.skinName.text);
            Assert.Equal(SkinConfig.Instance.skinHowToGet[1], skins.skinDes.text);
            Assert.True(skins.guideMissionBtn.activeSelf);
            skins.GuideMissionBtnOnClick();
            Assert.StartsWith("LBSLayer", play.Scene.Platform.ShownLayers.Last());
            play.Scene.Platform.Login("bob");
            play.Wait(1);
            // Logged in, dragging +84 goes back one slot, to skin 1, which shows its description.
            Drag(play, 84);
            Assert.Equal(1, skins.currentSkinNum);
            Assert.Equal(SkinConfig.Instance.skinDes[1], skins.skinDes.text);
            // Choosing the skin puts its sprite on the center magnet with collider radius 1 and
            // saves it as usingSkin.
            skins.ChangeCenterMagnetSkin();
            var magnet = play.Game.centerMagnet;
            Assert.Same(skins.SkinImages[1], magnet.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(1f, magnet.GetComponent<CircleCollider2D>().radius);
            Assert.Equal(1, PlayerPrefs.GetInt("usingSkin"));

            // back, then skins again: the list comes back at the skin in use, the locked ones locked
            play.Game.BackHome();
            ActionController.Instance.GetEggLayerOutAction();
            ActionController.Instance.CenterMagnetInAction();
            play.Wait(1.5f);
            // After leaving, the skin widget is parked at x 1000 and the magnet is back at unit
            // scale.
            Assert.Equal(1000, play.X("selectSkinWidget"));
            Assert.Equal(Vector3.one, magnet.transform.localScale);
            Assert.True(play.Game.mainSelectSkinBtn.activeSelf);
            Skins(play);
            // Reopened, the list sits at -84 times the slot that mapList gives skin 1; for
            // example, slot 1 gives x -84.
            Assert.Equal(-84 * Array.IndexOf(skins.mapList, 1), play.X("selectSkinWidget"));
            // The skin in slot 2 is still shown with its lock sprite.
            Assert.Same(skins.LockSkinImages[2], skins.skinList[2].GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void GashaponIsFreeAfterTheCountdownElseCostsCoins()
    {
        using (var play = new Play())
        {
            var time = TimeCountManager.Instance;
            var platform = play.Scene.Platform;
            var skins = SkinManager.Instance;
            Skins(play);
            // Logged out, a draw shows the login panel and unlocks nothing beyond the single
            // starting skin.
            skins.GetNewSkin();
            play.Wait(1);
            Assert.Equal(0, play.X("UseCAGoldLoginPanel"));
            Assert.Equal(1, Unlocked());
            platform.Login("bob");
            platform.Grant(10);
            // The countdown starts just under five minutes, so 300 s on the platform clock plus a
            // fresh remote time makes the next draw free.
            platform.Advance(300);
            CAFunction.Instance.GetRemoteTime();
            play.Wait(1);
            Assert.True(time.haveFreeNewSkin);
            // The free draw raises the unlocked count to 3 and leaves the 10 credit untouched. It
            // restarts the countdown at between 1 and 1800 s.
            skins.GetNewSkin();
            play.Wait(5);
            Assert.Equal(3, Unlocked());
            Assert.Equal(10, platform.Current.Credit);
            Assert.Equal(0, play.X("newSkinLayerPanel"));
            Assert.False(time.haveFreeNewSkin);
            Assert.InRange(time.newSkinLeftTime, 1, 1800);
            // The price is read now, and the next, paid draw charges exactly that amount and
            // unlocks a fourth skin.
            int price = time.currentBuySkinPrice;
            skins.GetNewSkin();
            play.Wait(5);
            Assert.Equal(10 - price, platform.Current.Credit);
            Assert.Equal(4, Unlocked());
        }
    }

    [Fact]
    public void SettingsMusicAndPushAreKeptAcrossStarts()
    {
        // Both Plays are given the same folder, so the second starts from what the first saved.
        using (var play = new Play(1, data))
        {
            var ac = ActionController.Instance;
            var pushes = play.Scene.Platform.Pushes;
            Assert.True(AudioManager.Instance.IsBGMPlaying());
            ac.SettingLayerInAction();
            play.Wait(1);
            Assert.Equal(0, play.X("settingLayer"));
            // Turning music off swaps the sprite to musicOff1, stops the background music and sets
            // the off message. After that, a sound effect creates no Audio object.
            play.Get("musicBtn").GetComponent<MusicBtnManager>().MusicBtnOnClick();
            Assert.Equal("musicOff1", play.Get("musicBtn").GetComponent<Image>().sprite.name);
            Assert.False(AudioManager.Instance.IsBGMPlaying());
            Assert.Equal(LanguageTextConfig.Instance.MusicOff, ac.settingLayer_MusicMessgae.text);
            AudioManager.Instance.SoundPlay("Eff_Btn");
            Assert.Null(Driver.FindAny("Audio:Eff_Btn"));
            // With getSkinCount at 2, pausing schedules a FreeSkin push. After the push setting is
            // turned off, pausing again leaves no FreeSkin push.
            PlayerPrefs.SetInt("getSkinCount", 2);
            Driver.ApplicationPause(true);
            Assert.Contains(pushes, p => p.Tag == "FreeSkin");
            ac.SettingLayerPushAction();
            Driver.ApplicationPause(true);
            Assert.DoesNotContain(pushes, p => p.Tag == "FreeSkin");
        }
        // A new Play on the same data keeps music off and shows notifications as off.
        using (var play = new Play(1, data))
        {
            Assert.False(AudioManager.Instance.IsBGMPlaying());
            Assert.Equal("musicOff1", play.Get("musicBtn").GetComponent<Image>().sprite.name);
            Assert.Equal(LanguageTextConfig.Instance.NotificationOff, ActionController.Instance.settingLayer_PushMessgae.text);
        }
    }

    [Fact]
    public void ShareCapturesTheScreenAndSharesThePng()
    {
        using (var play = new Play())
        {
            // Half a second in, the share layer is on screen. After 1.5 s more, exactly one share
            // is recorded, whose text after ": " is the path of a written file, and the layer is
            // back at 1000.
            CAFunction.Instance.ShareToSocial();
            play.Wait(0.5f);
            Assert.Equal(0, play.X("shareLayer"));
            play.Wait(1.5f);
            string share = play.Scene.Platform.Shares.Single();
            Assert.DoesNotContain("failed", share);
            Assert.True(File.Exists(share.Substring(share.IndexOf(": ") + 2)));
            Assert.Equal(1000, play.X("shareLayer"));
        }
    }

    [Fact]
    public void RemoveAdsOnlyOncePaid()
    {
        // The interval is set before the Play exists, so the scene reads it during the build.
        AppLogger.OnlineConfig["AD_Interval"] = "1";
        using (var play = new Play())
        {
            Assert.Equal("¥18.00", IAPManager.Instance.removeADsPrice.text);
            // Buying and restoring before the platform marks the item paid leaves buyNoAds unset
            // and the banner shown.
            IAPManager.Instance.Buy();
            IAPManager.Instance.RestorePurchases();
            play.Wait(1);
            Assert.False(PlayerPrefs.HasKey("buyNoAds"));
            Assert.True(AdService.BannerOnScreen);
            play.Scene.Platform.Test_MarkPaid("removeads");
            IAPManager.Instance.Buy();
            play.Wait(1);
            Assert.Equal(1, PlayerPrefs.GetInt("buyNoAds"));
            Assert.False(AdService.BannerOnScreen);
            // A third Buy after owning the item adds no second onBuy event for removeads.
            IAPManager.Instance.Buy();
            play.Wait(1);
            Assert.Single(AppLogger.Events, e => e.StartsWith("onBuy") && e.Contains("itemType=removeads"));
            // Once ads are removed, a finished game shows neither an interstitial nor a banner.
            EndGame();
            Assert.Equal(0, AdService.InterstitialsShown);
            Assert.False(AdService.BannerOnScreen);
        }
    }

    [Fact]
    public void AdsBannerOnlyOnlineAndAnInterstitialEveryInterval()
    {
        var logs = new System.Collections.Generic.List<string>();
        // The Driver's output lines are captured so the banner log line can be checked.
        Driver.Output = logs.Add;
        var scene = Scene.Build(data, 1);
        scene.Platform.Offline(); // before the first frame: the boot's GetRemoteTime fails
        Wait(2);
        // The banner's load log appears even offline, yet no banner is on screen and the countdown
        // shows the offline message.
        Assert.Contains("加载横幅广告完毕", logs);
        Assert.False(TimeCountManager.Instance.isConnectToNet);
        Assert.False(AdService.BannerOnScreen);
        Assert.Equal(LanguageTextConfig.Instance.unconnect_MainMessage, TimeCountManager.Instance.timeCount.text);
        // Offline, a draw does not bring the login panel on screen.
        SkinManager.Instance.GetNewSkin();
        Wait(1);
        Assert.NotEqual(0, ((RectTransform)scene.Find("UseCAGoldLoginPanel").transform).anchoredPosition.x);
        // Going online and cycling pause refetches the time, so after 1.1 s the countdown reads
        // just under five minutes.
        scene.Platform.Online();
        Driver.ApplicationPause(true);
        Driver.ApplicationPause(false);
        Wait(1.1f);
        Assert.Matches(@"^00:04:5\d$", TimeCountManager.Instance.timeCount.text);
        // The first finished game shows the banner but no interstitial; the second game shows one
        // interstitial.
        EndGame();
        Assert.True(AdService.BannerOnScreen);
        Assert.Equal(0, AdService.InterstitialsShown);
        EndGame();
        Assert.Equal(1, AdService.InterstitialsShown);
    }

    [Fact]
    public void ResultPanelIsTheBestScorePanelOnceLoggedIn()
    {
        using (var play = new Play())
        {
            play.Scene.Platform.Login("bob");
            play.Wait(1);
            EndGame();
            Assert.True(play.Game.score > 0);
            // Of resultAdsPanel0 to resultAdsPanel9, only panel 1 is at x 0 after this logged-in
            // game.
            Assert.Equal(new[] { 1 }, Enumerable.Range(0, 10).Where(i => play.X("resultAdsPanel" + i) == 0));
        }
    }

    [Fact]
    public void SmallPartsFpsCsvPulseShakeAndButtonBlock()
    {
        using (var play = new Play())
        {
            // Exactly one GUI label is drawn: at Rect(0, 100, 500, 500), reading "FPS:" followed
            // by a value between 59 and 61.
            var label = Driver.GuiLabels.Single();
            Assert.Equal(new Rect(0, 100, 500, 500), label.Key);
            Assert.StartsWith("FPS:", label.Value);
            Assert.InRange(float.Parse(label.Value.Substring(4)), 59f, 61f);
            // The CSV rows, trimmed of whitespace, are Cap1 to Cap5.
            Assert.Equal(new[] { "Cap1", "Cap2", "Cap3", "Cap4", "Cap5" }, play.Scene.Get<LoadCSV>().data.Select(d => d.Trim()));
            // The freeMessage scale changes within a quarter second and stays between 0.9 and 1.
            var pulse = play.Get("freeMessage").transform;
            float before = pulse.localScale.x;
            play.Wait(0.25f);
            Assert.NotEqual(before, pulse.localScale.x);
            Assert.InRange(pulse.localScale.x, 0.9f, 1f);
            var camera = Camera.main.transform;
            var rest = camera.position;
            // The shake moves the camera by 0.1 s and returns it exactly to rest by 0.3 s.
            ShakeCamera.Instance.Shake();
            play.Wait(0.1f);
            Assert.NotEqual(rest, camera.position);
            play.Wait(0.2f);
            Assert.Equal(rest, camera.position);
            var start = play.Get("startBtn");
            var other = play.Get("mainSceneSettingBtn").GetComponent<Button>();
            // While start is held, other buttons are not interactable. They stay blocked 0.15 s
            // after release and are free again by 0.25 s.
            Driver.PointerDown(start);
            Assert.False(other.interactable);
            Driver.PointerUp(start);
            play.Wait(0.15f);
            Assert.False(other.interactable);
            play.Wait(0.1f);
            Assert.True(other.interactable);
        }
    }

    [Fact]
    public void RandomNewSkinGivesARepeatANewSkinThenAllCollected()
    {
        using (var play = new Play())
        {
            var skins = SkinManager.Instance;
            // Range(4, 96) covers skins 4 to 99, so every skin from 4 up except 50 is marked
            // unlocked.
            foreach (int i in Enumerable.Range(4, 96).Where(i => i != 50))
                PlayerPrefs.SetInt("isSkin" + i + "Unlock", 1);
            // RandomNewSkin(1) here shows the repeat panel and leaves skin 50 locked;
            // RandomNewSkin(2) unlocks skin 50.
            skins.RandomNewSkin(1);
            play.Wait(4);
            Assert.Equal(0, play.X("getRepeatSkinLayerPanel"));
            Assert.False(PlayerPrefs.HasKey("isSkin50Unlock"));
            skins.RandomNewSkin(2);
            play.Wait(4);
            Assert.Equal(50, skins.unlockSkinID);
            Assert.True(PlayerPrefs.HasKey("isSkin50Unlock"));
            Assert.Equal(0, play.X("newSkinLayerPanel"));
            // With skin 50 in, the all-unlocked flag is set, the egg button is disabled and its
            // text reads collect-all.
            Assert.True(PlayerPrefs.HasKey("isAllSkinUnlock"));
            Assert.False(skins.getEggBtn.GetComponent<Button>().interactable);
            Assert.Equal(LanguageTextConfig.Instance.collectAllSkin_Btn, LanguageManager.Instance.getEggBtn.text);
            // A draw after everything is collected sets getFreeSkinListNum to 2.
            skins.RandomNewSkin(1);
            play.Wait(1);
            Assert.Equal(2, PlayerPrefs.GetInt("getFreeSkinListNum"));
        }
    }

    [Fact]
    public void TimeCountCountsDownAndThePriceFallsWithTimeLeft()
    {
        using (var play = new Play())
        {
            var time = TimeCountManager.Instance;
            // At start the countdown is under five minutes and the price is 2.
            Assert.Matches(@"^00:04:5\d$", time.timeCount.text);
            Assert.Equal(2, time.currentBuySkinPrice);
            // With getFreeSkinListNum at 3, a new remote time gives a two-hour countdown and price
            // 4.
            PlayerPrefs.SetInt("getFreeSkinListNum", 3);
            CAFunction.Instance.GetRemoteTime();
            play.Wait(1.1f);
            Assert.Matches(@"^01:59:5\d$", time.timeCount.text);
            Assert.Equal(4, time.currentBuySkinPrice);
            // Advancing 2880 s leaves 4320 s, and the price falls back to 2.
            play.Scene.Platform.Advance(7200 - 4320);
            CAFunction.Instance.GetRemoteTime();
            play.Wait(1.1f);
            Assert.Equal(2, time.currentBuySkinPrice);
            // Advancing 4308 s more leaves 12 s. It is not free yet, but after 12 s of frames it
            // is free, shows the free title and the price is 20.
            play.Scene.Platform.Advance(4320 - 12);
            CAFunction.Instance.GetRemoteTime();
            play.Wait(1.1f);
            Assert.False(time.haveFreeNewSkin);
            play.Wait(12);
            Assert.True(time.haveFreeNewSkin);
            Assert.Equal(LanguageTextConfig.Instance.TimeCount_FreeTitle, time.timeCount.text);
            Assert.Equal(20, time.currentBuySkinPrice);
            Driver.ApplicationPause(true); // the platform's clock moved with the frames too: still free
            Driver.ApplicationPause(false);
            play.Wait(0.1f);
            Assert.True(time.haveFreeNewSkin);
        }
    }

    [Fact]
    public void CalculateShowPanelFollowsRatesBestScoreAndWhatWasDone()
    {
        using (var play = new Play())
        {
            // Bucket b alone at rate 2 gives panel 0, 2, 3, 4, 5, 7, 8, 9 for b = 0 to 7.
            Assert.Equal(new[] { 0, 2, 3, 4, 5, 7, 8, 9 }, Enumerable.Range(0, 8).Select(b => Only(b, 0)));
            PlayerPrefs.SetInt("alreadyShakeWithPeople", 1);
            PlayerPrefs.SetInt("alreadyChallenge", 1);
            PlayerPrefs.SetInt("buyNoAds", 1);
            // Once shake, challenge and remove-ads are done, their buckets (1, 3, 5) give panels
            // 4, 2, 5 instead.
            Assert.Equal(new[] { 4, 2, 5 }, new[] { 1, 3, 5 }.Select(b => Only(b, 0)));
            // With score 10 and best 11, library 1 gives panel 1 and library 0 gives 0. With best
            // 12, library 1 gives 0.
            play.Game.score = 10;
            PlayerPrefs.SetInt("bestScore", 11);
            Assert.Equal(1, Only(0, 1));
            Assert.Equal(0, Only(0, 0));
            PlayerPrefs.SetInt("bestScore", 12);
            Assert.Equal(0, Only(0, 1));
            play.Wait(1);
        }
    }

    // calculateShowPanel with every rate 0 but the bucket's: login, shake, recommend, challenge, nearby, remove ads, evaluate, monster.
    static int Only(int bucket, int library)
    {
        // r(i) gives three 2s for the chosen bucket and three 0s for every other. The rates are
        // written into the live singleton config before calculateShowPanel reads them.
        var c = ResultADPanelConfig.Instance;
        Func<int, int[]> r = i => Enumerable.Repeat(i == bucket ? 2 : 0, 3).ToArray();
        c.logInPanel = r(0);
        c.shakeOneShakePanel = r(1);
        c.recommmendPanel = r(2);
        c.challengePanel = r(3);
        c.challengeNearbyPanel = r(4);
        c.removeADPanel = r(5);
        c.evaluatePanel = r(6);
        c.littleMonsterPanel = r(7);
        return c.calculateShowPanel(library);
    }

    /// <summary>
    /// Used by tests that build a Scene without a Play. It fails as soon as any script logged an
    /// exception.
    /// </summary>
    static void Wait(float seconds)
    {
        Driver.Run(seconds);
        Assert.Empty(Driver.Errors);
    }

    // Plays a game from the main or result screen until the revive panel, refuses the revive, waits for the result screen.
    static void EndGame()
    {
        // Polls up to 60 times, each wait 5 s (300 s of frames at most), until the revive layer
        // reaches x 0. It then closes the revive layer, prepares game over and lets 10 s pass for
        // the result screen.
        CAFunction.Instance.EnterGame();
        var revive = (RectTransform)ActionController.Instance.BuyLifeLayer.transform;
        for (int i = 0; i < 60 && revive.anchoredPosition.x != 0; i++)
            Wait(5);
        ActionController.Instance.BuyLifeLayerInOutAction();
        GameManager.Instance.GameOverPrepareAction();
        Wait(10);
    }

    static int Unlocked()
    {
        // Counts the isSkin{i}Unlock keys for i from 0 to 99 that exist, whatever value they hold.
        return Enumerable.Range(0, 100).Count(i => PlayerPrefs.HasKey("isSkin" + i + "Unlock"));
    }

    // A drag on the skin list by dx pixels, held still before the release, then the scroll settles.
    static void Drag(Play play, float dx)
    {
        // Pressing at (320, 568), the pointer moves in four steps of dx/4; for dx = -168 these are
        // x 278, 236, 194 and 152. Three steps wait 0.05 s and the last holds 0.15 s before
        // release, then one second lets the list settle.
        var list = play.Get("SkinList");
        Driver.SetMouse(new Vector3(320, 568, 0));
        Driver.PointerDown(list);
        for (int i = 1; i <= 4; i++)
        {
            Driver.SetMouse(new Vector3(320 + dx * i / 4, 568, 0));
            play.Wait(i < 4 ? 0.05f : 0.15f);
        }
        Driver.PointerUp(list);
        play.Wait(1);
    }
}
