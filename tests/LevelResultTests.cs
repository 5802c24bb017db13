/*
 * Drives LevelManager through the ways a numbered level can end, and checks the prefs, panels and
 * texts each ending leaves behind. Each test first writes a player's progress with Progress, then
 * loads a level through Level. Level's scene builder records every later scene load and adds one
 * brick at cell (4, 8) to the numbered scenes that Scenes.Level builds. Win and Fall end the level
 * by calling levelWin or levelFail directly, after setting Fail's shot count or using up its
 * turns, and Wait lets the delayed panels appear. Most tests end by requiring PlayerLoop.errors to
 * be empty, so a logged error fails a test even when its assertions hold.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// LevelManager's ends of a level: win, fail, skip, pause and the navigation buttons, in a numbered
/// level scene built as a level scene with one brick of 1 above the ball.
/// </summary>
public class LevelResultTests : GameTest
{
    /// <summary>
    /// Names of the scenes loaded since the last Level call, in order. The navigation test expects
    /// each button to add exactly one.
    /// </summary>
    readonly List<string> loaded = new List<string>();

    /// <summary>
    /// Read on each use, so after every Level call it gives whatever LevelManager.instance holds
    /// for the newly loaded scene.
    /// </summary>
    static LevelManager LM => LevelManager.instance;

    // The prefs of a player with this many stars in each mode's first levels.
    static void Progress(string bricks, string hurdles, string defined, int coins, int adStar = 0)
    {
        // The total starts from the ad stars and adds each digit of the three strings. For
        // example, Progress("3333", "22", "", 0, adStar: 4) gives 4 + 12 + 4 = 20.
        int total = adStar;
        foreach (var (key, level, stars) in new[] { ("BricksStar", "MoveBrickLevel", bricks), ("HurdlesStar", "MoveHurdleLevel", hurdles), ("DefinedStar", "DesignedLevel", defined) })
        {
            // Stars are kept as one digit per level in a 36-character string, with unplayed levels
            // as '0'. The number of digits given becomes that mode's highest level.
            PlayerPrefs.SetString(key, stars.PadRight(36, '0'));
            PlayerPrefs.SetInt(level, stars.Length);
            foreach (char c in stars) total += c - '0';
        }
        PlayerPrefs.SetInt("AdStar", adStar);
        PlayerPrefs.SetInt("TotalStars", total);
        PlayerPrefs.SetInt("Coins", coins);
    }

    // Loads "Mode<m>Level<l>"; every scene load is recorded, and the numbered ones are built.
    void Level(int mode, int level)
    {
        PlayerLoop.sceneBuilder = name =>
        {
            loaded.Add(name);
            if (!name.StartsWith("Mode")) return;
            Scenes.Level();
            // The brick prefab comes from the built scene's LevelPortal, so this must run after
            // Scenes.Level. Cell (4, 8) is where the tests that really shoot aim with Swipe.
            GameObject brick = Object.Instantiate(Find<LevelPortal>().brick);
            brick.transform.position = Scenes.CellPosition(4, 8);
            Scenes.Fill(Scenes.Script<LoadDefinedLevel>("LoadDefinedLevel"));
        };
        // Both the "Mode" and "Current" prefs are set by Load. Clearing afterwards drops the
        // level's own load, so loaded holds only the loads the test itself triggers.
        Load("Mode" + mode + "Level" + level, mode, level);
        loaded.Clear();
    }

    static bool Active(GameObject go) => go.activeInHierarchy;

    /// <summary>
    /// Modes 2 and 3 have their own star strings; any other mode, here 4, reads DefinedStar.
    /// </summary>
    static string StarKey(int mode) => mode == 2 ? "BricksStar" : mode == 3 ? "HurdlesStar" : "DefinedStar";

    // The last brick broke after that many shots.
    static void Win(int shots, float seconds = 6.5f)
    {
        // This skips real play: the win reads the shot count set here, and that count decides the
        // stars. The default 6.5 s wait covers the delays of the win panels.
        Fail.instance.totalShooting = shots;
        LM.levelWin();
        Wait(seconds);
    }

    // Every turn is shot and bricks are left.
    static void Fall()
    {
        while (Fail.instance.turns > 0) Fail.instance.shoot();
        // The loop above uses every turn, as a real last missed shot would, before levelFail is
        // called.
        LM.levelFail();
        Wait(0.5f);
    }

    static void Respawn()
    {
        // Marks a Unity ad as ready so that failVideoYes can grant the respawn. The ad test shows
        // that either kind of ad plus the network is needed.
        UnityEngine.Advertisements.Advertisement.ready = true;
        LM.failVideoYes();
    }

    static string Stars(string key) => PlayerPrefs.GetString(key);

    [Fact]
    public void BreakingTheLastBrickWinsWithStarsCoinsAndTheDemoWinPanel()
    {
        Progress("", "", "3333", 175);
        // Progress gives mode 4 levels 1 to 4 three stars each (12 in all) and 175 coins. A
        // one-shot win of level 5 must add a 3, making 15 stars, and 25 coins, making 200.
        Level(4, 5);
        LoadDefinedLevel.instance.startGame();
        Wait(0.2f);
        Swipe(Scenes.CellPosition(4, 8));
        Wait(3);
        // The win image is up within 3 s. Five seconds later the prefs are saved and only the demo
        // win panel shows. After 5 more seconds the top menu texts match the prefs.
        Assert.True(Active(LM.winImage));
        Wait(5);
        Assert.StartsWith("333330", Stars("DefinedStar"));
        Assert.Equal(5, PlayerPrefs.GetInt("DesignedLevel"));
        Assert.Equal(15, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("StarAchievement"));
        Assert.Equal(1, PlayerPrefs.GetInt("CoinAchievement"));
        Assert.Equal(2, PlayerPrefs.GetInt("GameCompleteAchievement"));
        Assert.True(Active(LM.demoWinPanel));
        Assert.False(Active(LM.winPanel) || Active(LM.starPanel) || Active(LM.pauseBtn) || Active(LM.specialOfferPanel));
        Wait(5);
        Assert.Equal("200", TopMenuManager.instance.coinTxt.text);
        Assert.Equal("15", TopMenuManager.instance.starTxt.text);
        Assert.Equal("25", LM.demoWinEarnedCoin.text);
        Assert.Equal("3", LM.demoWinTotalCoin.text);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void StarsGoByShotsRespawnAndSkipAndTheFirstLevelsAlwaysKeepThree()
    {
        // Each case plays one level from no progress and checks only that level's digit. One or
        // two shots give 3 stars, three shots give 2, a win after a respawn gives 1, and a skip
        // gives 0. Levels 1 and 2 keep 3 stars even after five shots or a skip. The refused-skip
        // case shows that closing the warning still lets a later respawned win score 1.
        var cases = new (int mode, int level, System.Action end, char star)[]
        {
            (2, 7, () => Win(1), '3'),
            (3, 7, () => Win(2), '3'),
            (4, 7, () => Win(3), '2'),
            (3, 7, () => { Fall(); Respawn(); Win(4); }, '1'),
            (4, 7, () => { Fall(); LM.skipLevel(); Wait(1); }, '0'),
            (3, 7, () => { Fall(); Respawn(); Fall(); LM.skipLevel(); Wait(1); }, '0'),
            // A skip refused for too few coins does not count as one.
            (2, 7, () => { PlayerPrefs.SetInt("Coins", 0); Fall(); LM.skipLevel(); LM.closeSkipLevelWarningPanel(); Respawn(); Win(4); }, '1'),
            (2, 1, () => Win(5), '3'),
            (3, 1, () => { Fall(); LM.skipLevel(); Wait(1); }, '3'),
            (4, 2, () => Win(4), '3'),
        };
        foreach (var (mode, level, end, star) in cases)
        {
            Progress("", "", "", 1000);
            Level(mode, level);
            end();
            // Uses index level - 1 because the star string holds level 1 at position 0.
            Assert.Equal(star, Stars(StarKey(mode))[level - 1]);
        }
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void TotalStarsIsRebuiltFromTheStringsAndAdStarsAndTheHighestLevelStays()
    {
        // Before the win: BricksStar 3333, HurdlesStar 22 and 4 ad stars, 20 in all. Winning level
        // 2 with 3 shots lowers its digit from 3 to 2, giving 3233 and a rebuilt total of 11 + 4 +
        // 4 = 19. MoveBrickLevel stays at 4 rather than dropping to 2, and the coins go from 0 to
        // 25.
        Progress("3333", "22", "", 0, adStar: 4);
        Level(2, 2);
        Win(3, 1.5f);
        Assert.StartsWith("32330", Stars("BricksStar"));
        Assert.Equal(4, PlayerPrefs.GetInt("MoveBrickLevel"));
        Assert.Equal(19, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(25, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void AModeUnlocksAt30And75And150Stars()
    {
        // Winning level 5 in one shot adds 3 stars to the ad stars. 26 + 3 = 29 unlocks nothing;
        // 27 + 3 = 30 opens mode 2; 75 opens mode 3 with mode 2 already open; 150 opens mode 4
        // with modes 2 and 3 open.
        foreach (var (opened, adStars, unlocked) in new[] { (0, 26, 0), (0, 27, 2), (1, 72, 3), (2, 147, 4) })
        {
            for (int m = 2; m < 2 + opened; m++) PlayerPrefs.SetInt("Mode" + m + "Open", 1);
            Progress("", "", "", 0, adStars);
            Level(4, 5);
            Win(1);
            Assert.Equal(unlocked != 0, Active(LM.gamecompletePanel));
            // Only the modes opened beforehand and the one just unlocked may be open.
            for (int m = 2; m <= 4; m++) Assert.Equal(m < 2 + opened || m == unlocked, PlayerPrefs.GetInt("Mode" + m + "Open") == 1);
            // Mode 4's unlock panel is left with skipMoreGames and leads to the win panel. The
            // other unlock panels are closed with okModesUnlocKbtn and lead to the demo win panel.
            if (unlocked == 4) LM.skipMoreGames();
            else if (unlocked != 0) LM.okModesUnlocKbtn();
            Assert.False(Active(LM.gamecompletePanel));
            Assert.True(Active(unlocked == 4 ? LM.winPanel : LM.demoWinPanel));
            // Shuts modes 2 and 3 again, so the next case starts with only the modes it opens
            // itself.
            PlayerPrefs.SetInt("Mode2Open", 0);
            PlayerPrefs.SetInt("Mode3Open", 0);
        }
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void Level9AsksForARatingBeforeTheDemoWinPanel()
    {
        // On level 9 the rate panel shows instead of the demo win panel, and the demo win panel
        // appears only once the rating is answered.
        Progress("", "", "", 0);
        Level(3, 9);
        Win(1);
        Assert.True(Active(LM.rateUsPanel) && Active(LM.ratePanelImg));
        Assert.False(Active(LM.demoWinPanel));
        LM.rateYes();
        Wait(1);
        Assert.False(Active(LM.rateUsPanel));
        Assert.True(Active(LM.demoWinPanel));

        // After a mode unlock the rating comes with the unlock panel's button.
        Progress("", "", "", 0, adStar: 27);
        // 27 ad stars plus this win's 3 reach the 30 that opens mode 2, so the unlock panel comes
        // first.
        Level(2, 9);
        Win(1);
        Assert.False(Active(LM.rateUsPanel));
        LM.okModesUnlocKbtn();
        Assert.True(Active(LM.rateUsPanel));
        Assert.False(Active(LM.demoWinPanel));
        LM.rateNo();
        Assert.False(Active(LM.rateUsPanel));
        Assert.True(Active(LM.demoWinPanel));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void Levels15And30ShowTheSpecialOfferUntilClosed()
    {
        // Level 14 is the control. At 5.5 s all three levels show only the demo win panel; one
        // second later the offer has joined it on levels 15 and 30.
        foreach (int level in new[] { 14, 15, 30 })
        {
            Progress("", "", "", 0);
            Level(2, level);
            Win(1, 5.5f);
            Assert.True(Active(LM.demoWinPanel));
            Assert.False(Active(LM.specialOfferPanel));
            Wait(1);
            Assert.Equal(level != 14, Active(LM.specialOfferPanel));
        }
        // closeSpecialOffer() with no argument hides the panel at once. The overload taking the
        // panel is checked only after 0.6 s have passed.
        LM.closeSpecialOffer();
        Assert.False(Active(LM.specialOfferPanel));
        LM.specialOfferPanel.SetActive(true);
        LM.closeSpecialOffer(LM.specialOfferPanel);
        Wait(0.6f);
        Assert.False(Active(LM.specialOfferPanel));
    }

    [Fact]
    public void Level36AndCustomLevelsGoToTheWinPanel()
    {
        // Level 36 is the last of a mode and goes to the win panel rather than the demo one. 100
        // coins plus 25 for the win leaves 125 before the custom level.
        Progress("", "", "", 100);
        Level(3, 36);
        Win(1, 11);
        Assert.True(Active(LM.winPanel));
        Assert.False(Active(LM.demoWinPanel));
        Assert.Equal("25", LM.winEarnedCoin.text);
        Assert.Equal("3", LM.winTotalCoin.text);

        // Switches back to the plain scene builder for the level maker scene. Its win panel is not
        // up at 3.5 s but is by 4.2 s. Its 25 coins take 125 to 150, and it adds no star to the 3
        // from level 36.
        PlayerLoop.sceneBuilder = Scenes.Build;
        LoadLevel.isLevelMaker = true;
        Load("UnlimitedLevel", 0);
        Win(1, 3.5f);
        Assert.False(Active(LM.winPanel));
        Wait(0.7f);
        Assert.True(Active(LM.winPanel));
        Assert.False(Active(LM.starPanel) || Active(LM.demoWinPanel));
        Assert.Equal("25", LM.winEarnedCoin.text);
        Assert.Equal("150", LM.winTotalCoin.text);
        Assert.Equal(3, PlayerPrefs.GetInt("TotalStars"));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void AFailedLevelCountsDownTheRespawnOfferThenShowsTheFailPanel()
    {
        // After levelFail the respawn offer stays up for a countdown: there is no fail panel at 6
        // s. By 6.5 s the offer is gone, the fail panel shows with its button for more turns and
        // the top panel, and the ball is hidden. failCoins shows the coin balance.
        Progress("", "", "", 120);
        Level(2, 7);
        Fall();
        Assert.True(Active(LM.failVideoPanel));
        Wait(6);
        Assert.False(Active(LM.failPanel));
        Wait(0.5f);
        Assert.False(Active(LM.failVideoPanel));
        Assert.True(Active(LM.failPanel) && Active(LM.get5TurnBtn) && Active(LM.topPanel));
        Assert.False(Active(LevelPortal.instance.ball));
        Assert.Equal("120", LM.failCoins.text);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void TheCountdownShowsFiveToZeroAfterTwoSecondsAndFillsTheGlow()
    {
        Progress("", "", "", 0);
        Level(2, 7);
        Fall();
        // The digit holds at 5 while the glow starts to fill, reaching 0.2 at 1.6 s. The digit
        // then drops by one each second down to 1 at 5.6 s, when the glow is full, and reads 0
        // with the fail panel at 6.6 s.
        Assert.Equal("5", LM.respawnTimerTxt.text);
        Assert.Equal(0, LM.respawnGlowImg.fillAmount);
        Wait(1.6f);
        Assert.Equal("5", LM.respawnTimerTxt.text);
        Assert.Equal(0.2f, LM.respawnGlowImg.fillAmount, 3);
        foreach (string second in new[] { "4", "3", "2", "1" })
        {
            Wait(1);
            Assert.Equal(second, LM.respawnTimerTxt.text);
        }
        Assert.Equal(1, LM.respawnGlowImg.fillAmount, 3);
        Assert.False(Active(LM.failPanel));
        Wait(1);
        Assert.Equal("0", LM.respawnTimerTxt.text);
        Assert.True(Active(LM.failPanel));
    }

    [Fact]
    public void ARespawnForCoinsGivesOneTurn()
    {
        // Runs with and without the "5turns" purchase. Both pay 50 of the 120 coins for one turn;
        // only shootCount differs, 4 with the purchase and 2 without.
        foreach (int bought in new[] { 0, 1 })
        {
            PlayerPrefs.SetInt("5turns", bought);
            Progress("", "", "", 120);
            Level(4, 7);
            LoadDefinedLevel.instance.startGame();
            Fall();
            LM.failRewardYes();
            Assert.Equal(70, PlayerPrefs.GetInt("Coins"));
            Assert.Equal("70", LM.failRewardCoins.text);
            Assert.Equal("1", Fail.instance.turnTxt.text);
            Assert.Equal(bought == 1 ? 4 : 2, Fail.instance.shootCount);
            // 8 s is past the countdown, so the absence of the fail panel shows that the respawn
            // stopped it.
            Wait(8);
            Assert.False(LM.failPanel.activeSelf);
            // One swipe uses up the bought turn.
            Swipe(new Vector3(4, 2, 0));
            Assert.Equal("0", Fail.instance.turnTxt.text);
        }
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void ARespawnByAdNeedsAnAdAndTheNetwork()
    {
        // Each tuple is (Unity ad ready, interstitial ready, network, respawned). Either ad with
        // the network gives a respawn. With no ad, or with no network even when both ads are
        // ready, the video warning shows, closes within 1.6 s and gives way to the fail panel.
        foreach (var (unity, interstitial, network, respawned) in new[] { (true, false, true, true), (false, true, true, true), (false, false, true, false), (true, true, false, false) })
        {
            Progress("", "", "", 0);
            Level(4, 7);
            LoadDefinedLevel.instance.startGame();
            Fall();
            UnityEngine.Advertisements.Advertisement.ready = unity;
            admob.Admob.ready = interstitial;
            Application.internetReachability = network ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            LM.failVideoYes();
            Assert.Equal(!respawned, Active(LM.videoWarning));
            Wait(1.6f);
            Assert.False(Active(LM.videoWarning) || Active(LM.failVideoPanel));
            Assert.Equal(!respawned, Active(LM.failPanel));
            Assert.Equal(respawned ? "1" : "0", Fail.instance.turnTxt.text);
            // Only the respawned turn shoots: the fail panel takes no shot.
            Swipe(Scenes.CellPosition(4, 8));
            // A win within 3 s proves the respawned turn hit the brick. Four seconds later, a
            // level that was not respawned is still on its fail panel.
            Wait(3);
            Assert.Equal(respawned, Active(LM.winImage));
            Wait(4);
            Assert.Equal(!respawned, Active(LM.failPanel));
        }
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void DecliningTheRespawnShowsTheFailPanel()
    {
        // With "5turns" already bought, the fail panel reached by declining the video has no
        // button for buying more turns.
        PlayerPrefs.SetInt("5turns", 1);
        Progress("", "", "", 40);
        Level(2, 7);
        Fall();
        LM.failVideoNo();
        Assert.False(Active(LM.failVideoPanel));
        Assert.True(Active(LM.failPanel));
        Assert.False(Active(LM.get5TurnBtn));
        Assert.Equal("40", LM.failCoins.text);

        Level(2, 7);
        Fall();
        // Declining the coin respawn also leads to the fail panel and spends nothing: the top coin
        // text still reads 40.
        LM.failRewardNo();
        Assert.True(Active(LM.failPanel));
        Assert.Equal("40", TopMenuManager.instance.coinTxt.text);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void SkippingForCoinsSavesTheLevelWithNoStars()
    {
        // Starting from 33 and 300 coins, skipping level 7 writes 0 at its place with zeros in
        // between. It raises MoveBrickLevel to 7 and costs 250, leaving 50 coins, while the total
        // stays at 6.
        Progress("33", "", "", 300);
        Level(2, 7);
        Fall();
        LM.skipLevel();
        Assert.StartsWith("330000000", Stars("BricksStar"));
        Assert.Equal(7, PlayerPrefs.GetInt("MoveBrickLevel"));
        Assert.Equal(6, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("50", TopMenuManager.instance.coinTxt.text);
        Assert.True(Active(LM.demoWinPanel));
        Assert.False(Active(LM.pauseBtn) || Active(LevelPortal.instance.ball));
        // The failed level's countdown no longer runs after the skip.
        Wait(8);
        Assert.False(Active(LM.failPanel));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void ASkipCosts250CoinsAndTooFewShowTheWarning()
    {
        // 249 coins is one short of the 250 a skip costs. Output printed during skipLevel is
        // captured to show that no skip was reported.
        Progress("", "", "", 249);
        Level(2, 36);
        Fall();
        string printed = Printed(LM.skipLevel);
        // Nothing was skipped: no skip or completion is reported, nor the mode complete.
        Assert.DoesNotContain("LevelSkip", printed);
        Assert.DoesNotContain("MODE2_COMPLETE", printed);
        Assert.True(Active(LM.skipLevelPanel));
        Assert.False(Active(LM.failVideoImg) || Active(LM.winPanel));
        Assert.Equal("249", LM.skipLevelCoins.text);
        Assert.Equal(249, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("MoveBrickLevel"));
        // While the warning is up the countdown is held. Closing the warning brings the offer
        // back, and the fail panel arrives within 6 s.
        Wait(8);
        Assert.False(Active(LM.failPanel));
        LM.closeSkipLevelWarningPanel();
        Assert.False(Active(LM.skipLevelPanel));
        Assert.True(Active(LM.failVideoImg));
        Wait(6);
        Assert.True(Active(LM.failPanel));

        Level(2, 36);
        Fall();
        LM.skipLevel();
        // The warning's yes button opens the coin shop.
        LM.yesSkipLevelBtn();
        Assert.True(Active(TopMenuManager.instance.starCoinShop));
        Assert.False(Active(LevelPortal.instance.ball));

        // Exactly 250 coins is enough and leaves 0. Level 36 then ends on the win panel, as a win
        // of the last level does.
        PlayerPrefs.SetInt("Coins", 250);
        Level(2, 36);
        Fall();
        LM.skipLevel();
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(36, PlayerPrefs.GetInt("MoveBrickLevel"));
        Assert.True(Active(LM.winPanel));
        Assert.False(Active(LM.demoWinPanel));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void PauseEndsTheTurnAndSlowsTimeAndResumeRestartsPlay()
    {
        // SwipeAngle(60) shoots, and the level is paused 0.3 s into the shot. Pausing hides the
        // play objects. After one second the shot's ammo is gone and time runs at 0.001.
        Progress("", "", "", 100);
        Level(4, 7);
        LoadDefinedLevel.instance.startGame();
        Wait(0.2f);
        SwipeAngle(60);
        Wait(0.3f);
        LM.levelPause();
        Assert.True(Active(LM.pausePanel));
        Assert.False(Active(LevelPortal.instance.ball) || Active(LevelPortal.instance.gameManager) || Active(LM.bgImgCollider) || Active(LM.topPanel));
        Wait(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ammo"));
        Assert.True(Active(LM.topPanel));
        Assert.Equal(0.001f, Time.timeScale);
        LM.levelResume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active(LM.pausePanel) || Active(LM.topPanel));
        Assert.True(Active(LevelPortal.instance.ball) && Active(LevelPortal.instance.gameManager) && Active(LM.bgImgCollider));
        // Resume puts the ball back at this fixed spot, and the turn text reads 2.
        Assert.Equal(new Vector3(1.5f, -2.4f, 0), LevelPortal.instance.ball.transform.position);
        Assert.Equal("2", Fail.instance.turnTxt.text);

        // A second pause and resume must leave time at 1 and the top panel hidden a second later,
        // with the level still winnable.
        LM.levelPause();
        Wait(0.5f);
        LM.levelResume();
        Wait(1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active(LM.topPanel));
        Swipe(Scenes.CellPosition(4, 8));
        Wait(3);
        Assert.True(Active(LM.winImage));

        // Before play, and before the swipe tutorial of the first levels has started.
        Level(2, 1);
        // These calls only have to run without logging an error.
        LM.levelPause();
        LM.levelResume();
        Level(4, 1);
        LoadDefinedLevel.instance.startGame();
        Wait(0.2f);
        LM.levelPause();
        LM.levelResume();
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void EachNavigationButtonLoadsTheSceneItNames()
    {
        Progress("", "", "", 0);
        // Pairs each button with the one scene it must load and a check of the static or pref it
        // sets.
        var buttons = new (System.Action press, string scene, System.Func<bool> done)[]
        {
            (() => LM.nextLevel(), "GUILevel", () => mainManager.isnextLevel),
            (() => LM.home(), "GUILevel", () => !mainManager.isnextLevel),
            (() => { LM.levelPause(); Wait(1); AudioListener.pause = true; LM.pauseHome(); }, "GUILevel", () => !AudioListener.pause),
            (() => LM.levelReplay(), "Mode3Level7", () => PlayerPrefs.GetInt("Current") == 7),
            (() => LM.levelReset(), "Mode3Level7", () => PlayerPrefs.GetInt("Current") == 7),
            (() => LM.newLevel(), "Mode3Level7", () => PlayerPrefs.GetInt("Mode") == 0 && LoadLevel.isLevelMaker && !LoadLevel.isDemo),
            (() => LM.demoNextLevel(), "Mode3Level7", () => PlayerPrefs.GetInt("Current") == 8),
        };
        foreach (var (press, scene, done) in buttons)
        {
            Level(3, 7);
            press();
            // Nothing loads during the call itself; one frame later, exactly the named scene has
            // loaded.
            Assert.Empty(loaded);
            PlayerLoop.Frame();
            Assert.Equal(new[] { scene }, loaded);
            Assert.True(done());
        }
        Assert.Empty(PlayerLoop.errors);
    }
}
