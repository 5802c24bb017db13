/*
 * Runs the program's entry point as a console session, with taps fed as lines on standard input
 * and all printed text captured. Each test first sets PlayerPrefs or statics so the start sees a
 * chosen saved state. It then searches the printed lines and checks the saved prefs and the files
 * under dataPath.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    // Runs the start as the README says, with the taps on standard input.
    static string Start(string taps)
    {
        // The console streams are swapped only for this call and restored in finally, so an entry
        // point that throws cannot leave later tests reading the taps or writing into the capture.
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        var printed = new StringWriter();
        Console.SetIn(new StringReader(taps));
        Console.SetOut(printed);
        try
        {
            // Main is invoked by reflection with an empty argument array.
            typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Console.SetIn(input);
            Console.SetOut(output);
        }
        return printed.ToString();
    }

    [Fact]
    public void ReadmeExampleRunsTheFirstLaunchAndTheLevelMakersTutorial()
    {
        // The README sits four folders above the test binaries; the regex takes the first indented
        // block from "Rewards closeJoin" to "show LevelManager.customDemoPanel", and each line is
        // trimmed of its indent before being fed.
        string readme = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../README.md"));
        string taps = string.Join("\n", Regex.Matches(readme, @"^    (Rewards closeJoin[\s\S]*?show LevelManager.customDemoPanel)$", RegexOptions.Multiline)[0]
            .Groups[1].Value.Split('\n').Select(l => l.Trim()));
        string printed = Start(taps);
        Assert.Contains("TopMenuManager.coinTxt: active \"150\"", printed);
        Assert.Contains("LevelManager.customDemoPanel: active", printed);
        Assert.True(File.Exists(Path.Combine(dataPath, "1.txt")));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void TapsReachButtonsAndTheQuitButtonEndsTheProgram()
    {
        PlayerPrefs.SetInt("Coins", 100);
        // Among other taps, an unknown object name gets a "No object" reply; getStar with ads on
        // shows starTxt "1" after 3 s, and with ads off it shows the warning.
        string printed = Start("show Rewards.joinPanel\nTopMenuManager openSetting\nshow TopMenuManager.settingPanel\nNoSuchObject press\n"
            + "ads on\nTopMenuManager getStar\nwait 3\nshow TopMenuManager.starTxt\nads off\nTopMenuManager getStar\nshow TopMenuManager.starPanelWarning\n"
            + "slide TopMenuManager.soundSlider 2\nshow SoundMenager.modeUnlock\nSoundMenager PlaySound modeUnlock\nshow SoundMenager.modeUnlock\n"
            + "slide TopMenuManager.musicSlider 2\nshow Music\nAchievementsScript checkAcheivement stars10\n"
            + "BallsShopManager getBallPrice 100\nBallsShopManager purchaseBall 7\nwait 3\nTopMenuManager quitGame\nshow Rewards.joinPanel\n");
        Assert.Contains("Rewards.joinPanel: active", printed);
        Assert.Contains("TopMenuManager.settingPanel: active", printed);
        Assert.Contains("No object NoSuchObject", printed);
        Assert.Contains("TopMenuManager.starTxt: active \"1\"", printed);
        Assert.Contains("TopMenuManager.starPanelWarning: active", printed);
        Assert.Contains("SoundMenager.modeUnlock: active volume 0.5 stopped", printed);
        Assert.Contains("SoundMenager.modeUnlock: active volume 0.5 playing", printed);
        Assert.Contains("Music: active volume 0.5 playing", printed);
        Assert.Contains("ReportProgress ACHIEVEMENT_ID_STARS10", printed);
        Assert.Contains("Analytics GameOver", printed);
        // The joinPanel line appears once, so the show after quitGame never runs and quitting
        // stops the reading of taps.
        Assert.Single(Regex.Matches(printed, "Rewards.joinPanel: active"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("Sound"));
        // Sliding sound to 2 stores 2 in the Sound pref, and purchaseBall 7 with 100 coins makes
        // ball 7 current.
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentBall"));

        // Started again with coin ball 7 chosen.
        PlayerLoop.Reset();
        // Reset and Relaunch start a new run over the saved prefs, where a start with ball 7
        // chosen must print no exception.
        Relaunch();
        Assert.DoesNotContain("Exception", Start(""));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void SceneThatIsNotBuiltIsNamed()
    {
        // A prior join, mode 2 and current level 4, with isnextLevel and the private static
        // isLaunched set, send the start to Mode2Level5, which the tests do not build.
        PlayerPrefs.SetInt("GameJoin", 1);
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now));
        PlayerPrefs.SetInt("Mode", 2);
        PlayerPrefs.SetInt("Current", 4);
        mainManager.isnextLevel = true;
        typeof(mainManager).GetField("isLaunched", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
        Assert.Contains("Scene Mode2Level5 is not built here", Start(""));
    }
}
