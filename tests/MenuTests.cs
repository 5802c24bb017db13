/*
 * Exercises the menu scene's scripts: the join and daily rewards, the ball shop, the top menu's
 * panels, ad rewards, sign-in, volume sliders, achievements, saved custom levels, the level maker
 * and the sound manager. A test either starts from the fresh state GameTest sets up, which is a
 * first launch, or calls LaterLaunch. LaterLaunch writes the prefs of a returning player and
 * reloads GUILevel after Relaunch. Prefs, the files in dataPath and the statics reset by Relaunch
 * carry over between loads within a test, so several tests relaunch to see what a new process
 * would read back. Most tests end by requiring PlayerLoop.errors to be empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Loads the menu and lets its start-up run for half a second.
    /// </summary>
    static void Menu()
    {
        PlayerLoop.LoadScene("GUILevel");
        Wait(0.5f);
    }

    // A launch after the first one, the last play that many days ago, the streak on that day.
    static void LaterLaunch(int daysAgo, int day = 1)
    {
        // Setting GameJoin separates these launches from the first one, which the first test runs
        // without it. PlayDate is written by Convert.ToString in the current culture's date
        // format, and Day is the streak day of that last play.
        PlayerPrefs.SetInt("GameJoin", 1);
        PlayerPrefs.SetInt("Day", day);
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-daysAgo)));
        Relaunch();
        Menu();
    }

    /// <summary>
    /// Ball numbers start at 1. The button's first child is the icon whose sprite the tests compare
    /// with the shop's tick and lock images.
    /// </summary>
    static GameObject Lock(int ball) => BallsShopManager.instance.ballsBtn[ball - 1].transform.GetChild(0).gameObject;

    /// <summary>
    /// Returns the tile names in the order they sit under levelsParent.
    /// </summary>
    static string[] Tiles() => mainManager.instance.levelsParent.Cast<Transform>().Select(t => t.name).ToArray();

    // Saves a level of one brick in the level maker, as the player does.
    static void SaveLevel(int row, int column)
    {
        // Saved levels go through the level maker in mode 0: one Brick1 is dropped in a cell, then
        // test() runs. Each save appears as a numbered .txt file in dataPath.
        LoadLevel.isLevelMaker = true;
        Load("UnlimitedLevel", 0);
        DropItem(Named("Brick1"), Scenes.CellPosition(row, column));
        LevelPortal.instance.test();
        Wait(0.5f);
    }

    [Fact]
    public void FirstLaunchGivesTheJoinCoinsThenDayOneToTake()
    {
        // With no prefs, the join panel opens and the starting prefs are written: the balls string
        // 2111111 and 36 zero stars for hurdles.
        Menu();
        Rewards rewards = Rewards.instance;
        Assert.True(rewards.joinPanel.activeSelf);
        Assert.Equal("2111111", PlayerPrefs.GetString("UnlockedBalls"));
        Assert.Equal(new string('0', 36), PlayerPrefs.GetString("HurdlesStar"));

        rewards.closeJoinRewardPanel(rewards.joiningOkPanel);
        Wait(0.5f);
        // Half a second after closing, the join coins are mid count, and the counter and the
        // remaining text add up to 100.
        int counted = int.Parse(rewards.joiningCoinTxt.text);
        Assert.InRange(counted, 10, 90);
        Assert.Equal((100 - counted).ToString(), rewards.joiningStaticTxt.text);
        Wait(2.5f);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.False(rewards.joinPanel.activeSelf);
        Assert.True(rewards.dailyPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        // Only day 1's button, at index 0, can be taken.
        Assert.True(rewards.dailyRewardBtns[0].interactable);
        Assert.False(rewards.dailyRewardBtns[1].interactable);
        Assert.False(mainManager.instance.menuPanel.activeSelf);

        rewards.getDailyReward(50);
        // A second tap while the coins count gives nothing more.
        Wait(0.5f);
        rewards.getDailyReward(50);
        Wait(2.5f);
        // 100 join coins plus 50 from a single daily reward makes 150.
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("150", TopMenuManager.instance.coinTxt.text);
        Assert.False(rewards.dailyPanel.activeSelf);
        Assert.True(mainManager.instance.menuPanel.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void StreakGoesOnTheNextDayHoldsTheSameDayAndRestartsAfterAGap()
    {
        // Last played yesterday on day 3, so the streak moves to day 4, whose button sits at index
        // 3. The menu stays hidden behind the daily panel.
        LaterLaunch(1, day: 3);
        Assert.True(Rewards.instance.dailyPanel.activeSelf);
        Assert.True(Rewards.instance.dailyRewardBtns[3].interactable);
        Assert.False(Rewards.instance.dailyRewardBtns[2].interactable);
        Assert.False(Rewards.instance.dailyRewardDim[3].activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("Day"));
        Assert.False(mainManager.instance.menuPanel.activeSelf);

        // If yesterday was day 7, the streak wraps to day 1.
        LaterLaunch(1, day: 7);
        Assert.True(Rewards.instance.dailyRewardBtns[0].interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));

        // A second launch on the same day keeps the streak; a play a second before midnight was
        // yesterday's.
        LaterLaunch(0, day: 4);
        // On the same day the menu panel is shown at once, unlike the launches above.
        Assert.True(mainManager.instance.menuPanel.activeSelf);
        // 23:59:59 yesterday counts as yesterday, so day 4 becomes 5.
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Today.AddSeconds(-1)));
        Relaunch();
        Menu();
        Assert.Equal(5, PlayerPrefs.GetInt("Day"));

        // Two days ago, or no date stored, breaks it.
        foreach (string played in new[] { Convert.ToString(DateTime.Now.AddDays(-2)), "" })
        {
            PlayerPrefs.SetString("PlayDate", played);
            Relaunch();
            Menu();
            // A broken streak brings no daily panel on that launch.
            Assert.False(Rewards.instance.dailyPanel.activeSelf);
            Assert.True(mainManager.instance.menuPanel.activeSelf);
            // The next day's launch gives day 1.
            PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-1)));
            Relaunch();
            Menu();
            Assert.True(Rewards.instance.dailyRewardBtns[0].interactable);
            Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        }
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void CoinShopSellsAndSelectsBallsAndSendsAShortPlayerToTheCoinPanelAndBack()
    {
        PlayerPrefs.SetInt("Coins", 120);
        PlayerPrefs.SetString("UnlockedBalls", "2111111");
        LaterLaunch(0);
        TopMenuManager top = TopMenuManager.instance;
        BallsShopManager shop = BallsShopManager.instance;
        // Shows every object the shop hides first, so the test can see openBallShopMain hide them.
        foreach (GameObject shown in top.deactivateOnBallMain.Concat(top.deactiveOnShop)) shown.SetActive(true);
        top.openBallShopMain();
        Assert.True(top.ballShop.activeSelf);
        Assert.False(top.deactivateOnBallMain[0].activeSelf);
        Assert.Same(shop.tickImage, Lock(1).GetComponent<Image>().sprite);
        Assert.Same(shop.lockImage, Lock(3).GetComponent<Image>().sprite);

        // getBallPrice sets the price that the next purchaseBall charges. Buying ball 3 for 100
        // takes 120 coins to 20 and turns its digit in UnlockedBalls from 1 to 2.
        shop.getBallPrice(100);
        shop.purchaseBall(3);
        Wait(0.5f);
        Assert.Equal(20, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("20", top.coinTxt.text);
        Assert.Equal("2121111", PlayerPrefs.GetString("UnlockedBalls"));
        Assert.True(shop.ballUnlockPanel.activeSelf);
        // The selection changes only after the unlock panel closes, about 2 s later.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentBall"));
        Wait(2);
        Assert.False(shop.ballUnlockPanel.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentBall"));
        Assert.Same(shop.tickImage, Lock(3).GetComponent<Image>().sprite);
        Assert.False(Lock(1).activeSelf);

        // Ball 1 already has the digit 2, so this purchase selects it and spends nothing.
        shop.purchaseBall(1);
        Wait(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentBall"));
        Assert.Equal(20, PlayerPrefs.GetInt("Coins"));

        // Paused, a ball short of coins leaves the game paused.
        Time.timeScale = 0.001f;
        // 0.001 is the time scale the pause test sees in a paused level. A price of 100 against 20
        // coins opens the double coin panel and leaves both the scale and the balls string as they
        // were.
        shop.getBallPrice(100);
        shop.purchaseBall(2);
        Wait(0.5f);
        Assert.True(top.doubleCoinPanel.activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal("2121111", PlayerPrefs.GetString("UnlockedBalls"));
        // Closing the coin panel returns to the ball shop, which still hides the shop's other
        // objects. Closing the shop then shows the objects the ball shop hid.
        top.closeDoubleCoinPanel();
        Assert.False(top.doubleCoinPanel.activeSelf);
        Assert.True(top.ballShop.activeSelf);
        Assert.False(top.deactiveOnShop[0].activeSelf);
        top.closeBallShop();
        Assert.False(top.ballShop.activeSelf);
        Assert.True(top.deactivateOnBallMain[0].activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void BallCostsItsPriceFlagsOnlyItselfAndTheLastOneHidesTheUnlockAllButton()
    {
        // A price of 300 against 299 coins is refused with no coins taken. A price of 299 succeeds
        // and leaves 0, so a price equal to the balance is enough.
        PlayerPrefs.SetInt("Coins", 299);
        PlayerPrefs.SetString("UnlockedBalls", "2222112");
        LaterLaunch(0);
        TopMenuManager top = TopMenuManager.instance;
        BallsShopManager shop = BallsShopManager.instance;
        top.openBallShop();
        Assert.True(shop.unlockBallsBtn.activeSelf);

        shop.getBallPrice(300);
        shop.purchaseBall(5);
        Wait(0.5f);
        Assert.Equal(299, PlayerPrefs.GetInt("Coins"));
        Assert.True(top.doubleCoinPanel.activeSelf);
        top.closeDoubleCoinPanel();

        shop.getBallPrice(299);
        shop.purchaseBall(5);
        Wait(2.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        // Only ball 5's digit changes: 2222112 becomes 2222212.
        Assert.Equal("2222212", PlayerPrefs.GetString("UnlockedBalls"));
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentBall"));

        PlayerPrefs.SetInt("Coins", 100);
        shop.getBallPrice(100);
        shop.purchaseBall(6);
        Wait(2.5f);
        // Once every digit is 2, the unlock-all button is hidden when the shop opens.
        Assert.Equal("2222222", PlayerPrefs.GetString("UnlockedBalls"));
        top.openBallShop();
        Assert.False(shop.unlockBallsBtn.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void TopMenuOpensAndClosesItsPanelsOneAtATimeAndQuits()
    {
        LaterLaunch(0);
        TopMenuManager top = TopMenuManager.instance;
        top.openQuitPanel();
        Assert.True(top.quitPanel.activeSelf);
        top.closeQuitPanel();
        Assert.False(top.quitPanel.activeSelf);
        top.openSetting();
        Assert.True(top.settingPanel.activeSelf);
        top.closeSetting();
        Assert.False(top.settingPanel.activeSelf);

        // Shows the objects the shop and star panels hide first, so the hiding can be seen.
        foreach (GameObject shown in top.deactiveOnShop.Concat(top.deactiveOnStar)) shown.SetActive(true);
        top.openShopPanel();
        Assert.True(top.shopPanel.activeSelf);
        Assert.False(top.deactiveOnShop[0].activeSelf);
        Assert.False(top.quitBtn.activeSelf);
        // While the shop is open, getFreeStar opens no star panel; after the shop closes, it does.
        top.getFreeStar();
        Assert.False(top.getStarPanel.activeSelf);
        top.closeShopPanel();
        Assert.False(top.shopPanel.activeSelf);
        Assert.True(top.deactiveOnShop[0].activeSelf);
        Assert.True(top.quitBtn.activeSelf);

        top.getFreeStar();
        Assert.True(top.getStarPanel.activeSelf);
        Assert.False(top.deactiveOnStar[0].activeSelf);
        top.closeStarPanel();
        Assert.False(top.getStarPanel.activeSelf);
        Assert.True(top.deactiveOnStar[0].activeSelf);
        top.openStarCoinShop();
        Assert.True(top.starCoinShop.activeSelf);
        top.closeStarCoinShop();
        Assert.False(top.starCoinShop.activeSelf);

        // privacyPolicy is expected to print an OpenURL line, and quitGame to set PlayerLoop.quit.
        string printed = Printed(() =>
        {
            top.privacyPolicy();
            top.quitGame();
        });
        Assert.Contains("OpenURL https://", printed);
        Assert.True(PlayerLoop.quit);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void LogInWithASignedInAccountHidesTheButtonForGood()
    {
        LaterLaunch(0);
        TopMenuManager top = TopMenuManager.instance;
        // Signed out, logIn shows the leader board object, keeps the button and writes
        // PlayServices 0. Once signed in, it hides the button and saves 1, which the next launch
        // reads back.
        Social.localUser.authenticated = false;
        top.logIn();
        Assert.True(top.leaderBoardScript.activeSelf);
        Assert.True(mainManager.instance.loginBtn.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayServices"));

        Social.localUser.authenticated = true;
        top.logIn();
        Assert.False(mainManager.instance.loginBtn.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayServices"));
        Relaunch();
        Menu();
        Assert.False(mainManager.instance.loginBtn.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void SlidersAreRestoredAtStartAndSetAQuarterOfTheirValueAsVolume()
    {
        // The sliders are restored from the Sound and Music prefs, and every volume is a quarter
        // of its slider: 2 gives 0.5 and 3 gives 0.75.
        PlayerPrefs.SetFloat("Sound", 2);
        PlayerPrefs.SetFloat("Music", 3);
        LaterLaunch(0);
        TopMenuManager top = TopMenuManager.instance;
        AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        Assert.Equal(2, top.soundSlider.value);
        Assert.Equal(3, top.musicSlider.value);
        Assert.All(top.soundAudioSource, source => Assert.Equal(0.5f, source.volume));
        Assert.True(music.isPlaying);
        Assert.Equal(0.75f, music.volume);

        // Moving the sound slider to 1 sets volumes of 0.25, plays the click and saves the value.
        top.soundSlider.value = 1;
        Assert.All(top.soundAudioSource, source => Assert.Equal(0.25f, source.volume));
        Assert.True(SoundMenager.Singlton.click1.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetFloat("Sound"));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void AdRewardsAddAStarAndCoinsAndCountThemUp()
    {
        PlayerPrefs.SetInt("Coins", 100);
        LaterLaunch(0);
        TopMenuManager top = TopMenuManager.instance;
        // With the Unity ad ready, getStar adds one to both TotalStars and AdStar.
        Advertisement.ready = true;
        top.getStar();
        Wait(1.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdStar"));
        Assert.Equal("1", top.starTxt.text);

        // 50 coins are added at once while the counter runs from 100 up to 150 over about 5 s. The
        // later press of the in-app button adds another 50, making 200.
        top.getFree50Coin();
        // One ad reward at a time: the second button waits for the first.
        top.getFreeCoinsInapp();
        Wait(1);
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.InRange(int.Parse(top.coinTxt.text), 101, 149);
        Wait(4.5f);
        Assert.Equal("150", top.coinTxt.text);

        top.getFreeCoinsInapp();
        Wait(5);
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("200", top.coinTxt.text);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void WithoutAnAdAWarningShowsAndClosesItselfAlsoWhilePaused()
    {
        // Without an ad ready, each button shows its warning. Each warning closes within 2.1 s,
        // even at the paused time scale, which is left at 0.001.
        LaterLaunch(0);
        TopMenuManager top = TopMenuManager.instance;
        top.getStar();
        top.getFree50Coin();
        top.getFreeCoinsInapp();
        Assert.True(top.starPanelWarning.activeSelf);
        Assert.True(top.coinPanelWarning.activeSelf);
        Assert.True(top.shopPnaelWarning.activeSelf);
        Wait(2.1f);
        Assert.False(top.starPanelWarning.activeSelf);
        Assert.False(top.coinPanelWarning.activeSelf);
        Assert.False(top.shopPnaelWarning.activeSelf);

        Time.timeScale = 0.001f;
        top.getStar();
        Assert.True(top.starPanelWarning.activeSelf);
        Wait(2.1f);
        Assert.False(top.starPanelWarning.activeSelf);
        Assert.Equal(0.001f, Time.timeScale);

        // Paused with an ad ready, the reward comes at once.
        Advertisement.ready = true;
        // The reward shows after a single frame.
        top.getStar();
        PlayerLoop.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal("1", top.starTxt.text);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void EachAchievementIsReportedWithItsOwnId()
    {
        LaterLaunch(0);
        // Checks every value of the enum once. Each must report progress 100 under an id no other
        // value uses, and print Success.
        var values = Enum.GetValues<AchievementsScript.achievementValues>();
        string printed = Printed(() =>
        {
            foreach (var value in values) AchievementsScript.instance.checkAcheivement(value);
        });
        var ids = Regex.Matches(printed, @"ReportProgress (\S+) 100").Select(m => m.Groups[1].Value);
        Assert.Equal(values.Length, ids.Distinct().Count());
        Assert.Equal(values.Length, Regex.Matches(printed, "Success").Count);

        // Signed out, the report is still attempted but prints a failure.
        Social.localUser.authenticated = false;
        printed = Printed(() => AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.stars100));
        Assert.Contains("ReportProgress ACHIEVEMENT_ID_STARS100 100", printed);
        Assert.Contains("achievement Failed", printed);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void SavedLevelsAreTilesThatOpenTheLevelAndAreTickedAndDeleted()
    {
        // Level 1 has a brick at (5, 3) and level 2 a brick at (2, 8); the menu lists them as
        // tiles 1 and 2.
        SaveLevel(5, 3);
        SaveLevel(2, 8);
        LaterLaunch(0);
        Assert.Equal(new[] { "1", "2" }, Tiles());

        // Opening tile 2 loads UnlimitedLevel in mode 1 with Current 2. Cell 28 is filled by its
        // brick, while cell 53, where level 1's brick sits, is empty.
        Named("2").GetComponent<CustomLevelLoading>().loadCustomLevel();
        Wait(0.5f);
        Assert.Equal("UnlimitedLevel", PlayerLoop.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        Assert.Equal(2, PlayerPrefs.GetInt("Current"));
        Assert.Equal("Filled", Named("28").tag);
        Assert.Equal("Empty", Named("53").tag);

        Menu();
        CustomLevelDeletion first = Named("1").GetComponent<CustomLevelDeletion>();
        CustomLevelDeletion second = Named("2").GetComponent<CustomLevelDeletion>();
        // Selecting twice clears the tick, so only tile 1 stays selected for deletion.
        second.selectLevel();
        second.selectLevel();
        Assert.False(second.tickImage.activeSelf);
        first.selectLevel();
        Assert.True(first.tickImage.activeSelf);
        // deleteLevels takes effect by the next frame: 1.txt is gone and 2.txt stays. The menu
        // still lists only tile 2 after a reload.
        mainManager.instance.deleteLevels();
        PlayerLoop.Frame();
        Assert.False(File.Exists(Path.Combine(dataPath, "1.txt")));
        Assert.True(File.Exists(Path.Combine(dataPath, "2.txt")));
        Assert.Equal(new[] { "2" }, Tiles());
        Menu();
        Assert.Equal(new[] { "2" }, Tiles());
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void BackFromALevelTheMenuOpensTheNextOneUntilTheLast()
    {
        LaterLaunch(0);
        // With isnextLevel set, returning from level 36 of mode 3 stays on the menu. Returning
        // from level 7 goes straight to Mode3Level8 with Current 8.
        mainManager.isnextLevel = true;
        Load("GUILevel", 3, 36);
        Assert.Equal("GUILevel", PlayerLoop.scene);
        Assert.True(mainManager.instance.menuPanel.activeSelf);

        Load("GUILevel", 3, 7);
        Assert.Equal("Mode3Level8", PlayerLoop.scene);
        Assert.Equal(8, PlayerPrefs.GetInt("Current"));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void LevelMakerOpensInModeZeroWithItsTutorialOnlyTheFirstTime()
    {
        LaterLaunch(0);
        // The first opening shows the customDemo tutorial; opening again after a menu load does
        // not.
        mainManager.instance.openLevelMaker();
        Wait(0.5f);
        Assert.Equal("UnlimitedLevel", PlayerLoop.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        Assert.True(Find<LoadLevel>().customDemo.activeSelf);

        Menu();
        mainManager.instance.openLevelMaker();
        Wait(0.5f);
        Assert.Equal("UnlimitedLevel", PlayerLoop.scene);
        Assert.False(Find<LoadLevel>().customDemo.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void EachSoundPlaysItsSourceAndTheMusicFollowsItsSliderAcrossScenes()
    {
        LaterLaunch(0);
        SoundMenager sound = SoundMenager.Singlton;
        // Every public AudioSource field of SoundMenager, keyed by field name.
        var sources = typeof(SoundMenager).GetFields().Where(f => f.FieldType == typeof(AudioSource))
            .ToDictionary(f => f.Name, f => (AudioSource)f.GetValue(sound));
        Assert.Equal(19, Enum.GetValues<SoundGame>().Length);
        // Each sound must play exactly one source, the field of the same name. The exceptions are
        // oneLeft and twoLeft, whose fields are oneTargetLeft and twoTargetLeft.
        foreach (SoundGame name in Enum.GetValues<SoundGame>())
        {
            // Stops every source first, so only the sound just played can be playing.
            foreach (AudioSource source in sources.Values) source.Stop();
            sound.PlaySound(name);
            string expected = name == SoundGame.oneLeft ? "oneTargetLeft" : name == SoundGame.twoLeft ? "twoTargetLeft" : name.ToString();
            Assert.Equal(new[] { expected }, sources.Where(s => s.Value.isPlaying).Select(s => s.Key));
        }

        AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        // Music volume is also a quarter of its slider. The music object survives a menu reload as
        // the only object tagged Music, and setting its slider to 0 stops it.
        TopMenuManager.instance.musicSlider.value = 2;
        Assert.True(music.isPlaying);
        Assert.Equal(0.5f, music.volume);
        Menu();
        Assert.Same(music, GameObject.FindGameObjectsWithTag("Music").Single().GetComponent<AudioSource>());
        Assert.True(music.isPlaying);
        TopMenuManager.instance.musicSlider.value = 0;
        Assert.False(music.isPlaying);
        Assert.Empty(PlayerLoop.errors);
    }
}
