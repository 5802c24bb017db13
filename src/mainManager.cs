using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using GoogleMobileAds.Api;

/// <summary>
/// The main menu (GUILevel). The first launch sets up the saved progress and gives the joining
/// reward, a later launch the daily reward; both end in the menu. Coming back from a level the menu
/// shows at once, or with isnextLevel the next level of the mode opens. The saved custom levels are
/// tiles named by their numbers, and the level maker opens UnlimitedLevel in mode 0.
/// </summary>
public class mainManager : MonoBehaviour
{
    public static mainManager instance;
    public static bool isnextLevel;
    // The tiles ticked for deletion.
    public List<GameObject> deletedLevel = new List<GameObject>();
    public GameObject loginBtn;
    public GameObject menuPanel;
    public GameObject levelTile;
    public Transform levelsParent;
    // The rewards come once a launch.
    static bool isLaunched;
    BannerView banner;

    void Start()
    {
        instance = this;
        loginBtn.SetActive(PlayerPrefs.GetInt("PlayServices") != 1);
        showSavedLevels();
        // After every Start of the scene, so that Rewards and the top menu are ready.
        Invoke("startMenu", 0f);
    }

    void startMenu()
    {
        if (PlayerPrefs.GetInt("GameJoin") == 0)
        {
            // One character a ball, only the first unlocked, and one star digit a level of each mode.
            PlayerPrefs.SetString("UnlockedBalls", "2" + new string('1', BallsShopManager.instance.ballsBtn.Count - 1));
            PlayerPrefs.SetString("BricksStar", new string('0', 36));
            PlayerPrefs.SetString("HurdlesStar", new string('0', 36));
            PlayerPrefs.SetString("DefinedStar", new string('0', 36));
            StartCoroutine(Rewards.instance.joiningReward());
        }
        else if (!isLaunched)
        {
            Rewards.instance.dailyReward();
        }
        else if (isnextLevel)
        {
            nextLevel();
        }
        else
        {
            mainMenuAnimation(true);
        }
        isLaunched = true;
    }

    /// <summary>
    /// Levels 1 to 36 of modes 2, 3 and 4 are the scenes "Mode&lt;mode&gt;Level&lt;level&gt;"; after
    /// the last one, or a custom level, the menu shows.
    /// </summary>
    void nextLevel()
    {
        int mode = PlayerPrefs.GetInt("Mode");
        int level = PlayerPrefs.GetInt("Current") + 1;
        if (mode < 2 || level > 36)
        {
            mainMenuAnimation(true);
            return;
        }
        PlayerPrefs.SetInt("Current", level);
        SceneManager.LoadSceneAsync("Mode" + mode + "Level" + level);
    }

    // The menu slides in, or shows at once where a reward panel has just closed over it.
    public void mainMenuAnimation(bool isAnimated)
    {
        menuPanel.SetActive(true);
        if (isAnimated)
        {
            menuPanel.GetComponent<DOTweenAnimation>().DORestart();
        }
        TopMenuManager.isQuitBtn = true;
    }

    public void loadNewBanner()
    {
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            banner = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
            banner.LoadAd(new AdRequest.Builder().Build());
            banner.Show();
        }
    }

    void showSavedLevels()
    {
        string path = Application.persistentDataPath + "/LevelData.txt";
        if (!File.Exists(path))
        {
            return;
        }
        using FileStream file = File.Open(path, FileMode.Open);
        List<int> levels = (List<int>)new BinaryFormatter().Deserialize(file);
        file.Close();
        foreach (int level in levels)
        {
            GameObject tile = Instantiate(levelTile, levelsParent);
            tile.name = level.ToString();
            tile.SetActive(true);
        }
    }

    public void deleteLevels()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        foreach (GameObject tile in deletedLevel)
        {
            CreateLevel.instance.deleteMethod(int.Parse(tile.name));
            Destroy(tile);
        }
        deletedLevel.Clear();
    }

    public void openLevelMaker()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        PlayerPrefs.SetInt("Mode", 0);
        LoadLevel.isLevelMaker = true;
        // The editor's tutorial comes the first time.
        LoadLevel.isDemo = PlayerPrefs.GetInt("LevelMakerDemo") == 0;
        PlayerPrefs.SetInt("LevelMakerDemo", 1);
        SceneManager.LoadSceneAsync("UnlimitedLevel");
    }
}
