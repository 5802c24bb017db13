/*
 * Runs the menu overlay. Each open or close handler plays a click, shows or hides a panel,
 * restarts that panel's DOTweenAnimation, and hides or restores the objects listed in the
 * inspector arrays and the quit button. Free stars and coins come from a rewarded ad: Unity Ads is
 * tried first, then an AdMob interstitial, and a two-second warning shows if neither is ready. The
 * private isStarClicked flag is a busy gate shared by all three ad flows. It is set on request and
 * cleared on failure, after the reward, or when a panel closes. Coins, stars and audio levels live
 * in PlayerPrefs, and the on-screen texts are rebuilt from them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using DG.Tweening;
using admob;

public class TopMenuManager : MonoBehaviour
{
    [Header("Panels")]
    public GameObject quitPanel;
    public GameObject settingPanel;
    public GameObject doubleCoinPanel;
    public GameObject shopPanel;
    public GameObject openedPanel;
    public GameObject getStarPanel;
    public GameObject starCoinShop;
    public GameObject ballShop;

    [Header("Sliders")]
    public Slider soundSlider;
    public Slider musicSlider;

    [Header("Audio Sources")]
    public AudioSource[] soundAudioSource;
    public AudioSource[] musicAudioSource;

    public GameObject quitBtn;
    public GameObject[] deactiveOnShop;
    public GameObject[] deactiveOnStar;
    public GameObject[] deactivateOnBallMain;
    public GameObject activeOnStar;
    public GameObject activeOnShop;
    public Text coinTxt;
    public Text starTxt;
    public GameObject starMoving;
    public GameObject backBtnShop;
    public GameObject backBtnShopSkip;
    public GameObject topmenu;
    public GameObject[] coinsAnim;
    public GameObject[] coinsAnimShop;
    public GameObject leaderBoardScript;

    private int currentCoins;
    private int adCount;
    public static bool isQuitBtn;
    public GameObject starPanelWarning;
    public GameObject coinPanelWarning;
    public GameObject shopPnaelWarning;
    /// <summary>
    /// Static handle to the component, assigned only when Start runs. Code that reads it earlier
    /// finds it unset or pointing at a previous object.
    /// </summary>
    public static TopMenuManager instance;

    public Coroutine shopCoinRoutine;
    public Coroutine doubleCoinRoutine;

    /// <summary>
    /// Busy gate for the star, double-coin and shop-coin ad requests. While it is true, further
    /// taps on any of those buttons are ignored.
    /// </summary>
    bool isStarClicked;
    /// <summary>
    /// True while a panel opened by openShopPanel or getFreeStar is up. It blocks reopening until a
    /// close handler or releasePanel clears it.
    /// </summary>
    bool isPanelFree;

    public GameObject shopRewardPanel;
    public GameObject doubleCoinRewardPanel;
    public GameObject starRewardPanel;

    /// <summary>
    /// These three flags each mark that the reward for the current AdMob interstitial has already
    /// been given. Each one is reset before its ad is shown.
    /// </summary>
    bool isInappRewardCall;
    bool isStarRewardCall;
    bool isDoubleRewardCall;
    /// <summary>
    /// Stays false until musicSliderValue runs once, so the first music slider change is silent.
    /// soundSliderValue reads it but never sets it.
    /// </summary>
    bool isSound;
    bool isBallMain;

    private static bool created = false;

    void Start()
    {
        instance = this;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows 0 coins and 0
        // stars.
        currentCoins = PlayerPrefs.GetInt("Coins");
        coinTxt.text = currentCoins.ToString();
        starTxt.text = PlayerPrefs.GetInt("TotalStars").ToString();
        if (mainManager.isnextLevel && quitBtn != null)
        {
            quitBtn.SetActive(false);
        }

        // Restores the saved slider positions and sound volumes after 0.4 seconds rather than
        // immediately.
        Invoke("setAudioPlayerPrefs", 0.4f);
    }
    public void logIn()
    {
        // The leaderboard object is activated on every call. The flag is stored and the login
        // button hidden only when the local user is already authenticated at this moment.
        leaderBoardScript.SetActive(true);
        if (Social.localUser.authenticated)
        {
            PlayerPrefs.SetInt("PlayServices", 1);
            mainManager.instance.loginBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Clears the panel lock without closing anything, so openShopPanel and getFreeStar accept the
    /// next tap.
    /// </summary>
    public void releasePanel()
    {
        isPanelFree = false;
    }
    public void openQuitPanel()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        quitPanel.SetActive(true);
        quitPanel.GetComponent<DOTweenAnimation>().DORestart();
    }
    public void closeQuitPanel()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        quitPanel.SetActive(false);
    }
    public void quitGame()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        // The GameOver analytics event is sent before Application.Quit.
        AnalyticsEvent.GameOver();
        Application.Quit();
    }
    public void openSetting()
    {
       SoundMenager.Singlton.PlaySound(SoundGame.click1);
        settingPanel.SetActive(true);
        settingPanel.GetComponent<DOTweenAnimation>().DORestart();
    }
    public void closeSetting()
    {
      SoundMenager.Singlton.PlaySound(SoundGame.click1);
        settingPanel.SetActive(false);
    }
    public void privacyPolicy()
    {
        Application.OpenURL("https://privacy.example/");
    }
    /// <summary>
    /// Unlike openShopPanel, this does not check or set isPanelFree.
    /// </summary>
    public void openDoubleCoinPanel()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        foreach(GameObject obj in deactiveOnShop)
        {
            obj.SetActive(false);
        }
        if(quitBtn != null)
        {
            if (quitBtn.activeInHierarchy)
            {
                quitBtn.SetActive(false);
            }
        }
        doubleCoinPanel.SetActive(true);
        doubleCoinPanel.GetComponent<DOTweenAnimation>().DORestart();
    }
    public void closeDoubleCoinPanel()
    {
        // Hides a still-visible no-ad warning, so the warning does not reappear the next time the
        // panel opens.
        if (coinPanelWarning.activeInHierarchy)
        {
            coinPanelWarning.SetActive(false);
        }
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        doubleCoinPanel.SetActive(false);
        // When BallsShopManager.instance.isBackBallPanel is set, the hidden objects and the quit
        // button stay as they are and the flag is consumed. Otherwise they are restored, and the
        // quit button returns only if isQuitBtn is true.
        if (!BallsShopManager.instance.isBackBallPanel)
        {
            foreach (GameObject obj in deactiveOnShop)
            {
                obj.SetActive(true);
            }
            if (isQuitBtn && quitBtn != null)
            {
                quitBtn.SetActive(true);
            }
        }
        else
        {
            BallsShopManager.instance.isBackBallPanel = false;
        }
        isStarClicked = false;
        // Stops any coin count-up still running and snaps the coin text to the stored total.
        closeShopAdCoinsAnimation();
    }
    public void openShopPanel()
    {
        // Guard against double opening: a second tap while the lock is held does nothing until a
        // close handler clears it.
        if (!isPanelFree)
        {
            isPanelFree = true;
            SoundMenager.Singlton.PlaySound(SoundGame.click1);
            foreach (GameObject obj in deactiveOnShop)
            {
                obj.SetActive(false);
            }
            if (quitBtn != null)
            {
                if (quitBtn.activeInHierarchy)
                {
                    quitBtn.SetActive(false);
                }
            }
            shopPanel.SetActive(true);
            shopPanel.GetComponent<DOTweenAnimation>().DORestart();
        }        
    }
    /// <summary>
    /// Opens the star/coin shop and swaps in the alternate back button. After a one-second delay,
    /// showtopMenu brings up the top menu and hides the objects in deactiveOnShop.
    /// closeShopPanelSkip undoes each of these steps.
    /// </summary>
    public void openShopPanelFromSkip()
    {
        starCoinShop.SetActive(true);
        starCoinShop.GetComponent<DOTweenAnimation>().DORestart();
        backBtnShop.SetActive(false);
        backBtnShopSkip.SetActive(true);
        Invoke("showtopMenu", 1f);
    }
    void showtopMenu()
    {
        topmenu.SetActive(true);
        foreach (GameObject obj in deactiveOnShop)
        {
            obj.SetActive(false);
        }
        if (quitBtn != null)
        {
            if (quitBtn.activeInHierarchy)
            {
                quitBtn.SetActive(false);
            }
        }
    }
    public void closeShopPanel()
    {
        if (shopPnaelWarning.activeInHierarchy)
        {
            shopPnaelWarning.SetActive(false);
        }
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        shopPanel.SetActive(false);
        foreach (GameObject obj in deactiveOnShop)
        {
            obj.SetActive(true);
        }
        if (quitBtn != null)
        {
            if (isQuitBtn)
            {
                quitBtn.SetActive(true);
            }
        }
        isStarClicked = false;
        closeShopAdCoinsAnimation();
        isPanelFree = false;
    }
    public void closeShopPanelSkip()
    {
        if (shopPnaelWarning.activeInHierarchy)
        {
            shopPnaelWarning.SetActive(false);
        }
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        starCoinShop.SetActive(false);
        foreach (GameObject obj in deactiveOnShop)
        {
            obj.SetActive(true);
        }
        isStarClicked = false;
        closeShopAdCoinsAnimation();
        backBtnShopSkip.SetActive(false);
        backBtnShop.SetActive(true);
        // Hides the top menu again and reactivates the level portal's ball, reversing the state
        // set by openShopPanelFromSkip and showtopMenu.
        topmenu.SetActive(false);
        LevelPortal.instance.ball.SetActive(true);
        // Coins may have changed while the shop was open, so the skip-level coin label is
        // refreshed from PlayerPrefs.
        LevelManager.instance.skipLevelCoins.text = PlayerPrefs.GetInt("Coins").ToString();
        isPanelFree = false;
    }
    public void openStarCoinShop()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        starCoinShop.SetActive(true);
        starCoinShop.GetComponent<DOTweenAnimation>().DORestart();
    }
    public void openBallShop()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        ballShop.SetActive(true);
        ballShop.GetComponent<DOTweenAnimation>().DORestart();
        BallsShopManager.instance.checkBallCondition();
    }
    /// <summary>
    /// Like openBallShop, but it also hides deactivateOnBallMain and records that it did so, so
    /// closeBallShop knows to restore those objects.
    /// </summary>
    public void openBallShopMain()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        ballShop.SetActive(true);
        ballShop.GetComponent<DOTweenAnimation>().DORestart();
        foreach (GameObject item in deactivateOnBallMain)
        {
            item.SetActive(false);
        }
        isBallMain = true;
        BallsShopManager.instance.checkBallCondition();
    }
    public void closeStarCoinShop()
    {
        starCoinShop.SetActive(false);
        if (shopPnaelWarning.activeInHierarchy)
        {
            shopPnaelWarning.SetActive(false);
        }
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        isStarClicked = false;
        closeShopAdCoinsAnimation();
    }
    public void closeBallShop()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        ballShop.SetActive(false);
        // Objects are restored only when the shop was opened through openBallShopMain. The
        // isBallMain flag is then cleared for the next opening.
        if (isBallMain)
        {
            foreach (GameObject item in deactivateOnBallMain)
            {
                item.SetActive(true);
            }
            isBallMain = false;
        }
        // LevelManager may not exist in this scene, hence the null check before asking whether
        // control should return to it.
        if (LevelManager.instance != null && LevelManager.instance.isShopWin)
        {
            LevelManager.instance.backFromShopPanel();
        }
    }

    public void soundSliderValue()
    {
        if (isSound)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.click1);
        }
        foreach (var item in soundAudioSource)
        {
            // Each sound source gets a quarter of the slider value: a slider value of 1 gives a
            // volume of 0.25.
            item.volume = soundSlider.value / 4;
        }
        PlayerPrefs.SetFloat("Sound", soundSlider.value);
    }
    public void musicSliderValue()
    {
        if (isSound)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.click1);
        }
        PlayerPrefs.SetFloat("Music", musicSlider.value);
        

        // A music value of zero stops the tagged music source outright. Any other value restarts
        // it if it was stopped and sets its volume to value / 4.
        if (musicSlider.value == 0f)
        {
            // The music source is found each time by its "Music" tag rather than through a stored
            // reference.
            GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().Stop();
        }
        else
        {
            if(!GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().Play();
            }
            GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume = musicSlider.value / 4;
        }
        if (!isSound)
        {
            isSound = true;
        }
    }
    public void setAudioPlayerPrefs()
    {
        // Missing keys read as 0, so a first run starts with both sliders at zero and sound
        // sources muted.
        float musicValue = PlayerPrefs.GetFloat("Music");
        float soundValue = PlayerPrefs.GetFloat("Sound");

        soundSlider.value = soundValue;
        musicSlider.value = musicValue;
        if (soundValue == 0f)
        {
            foreach (var item in soundAudioSource)
            {
                item.volume = soundValue / 4;
            }
        }
        else
        {
            foreach (var item in soundAudioSource)
            {
                item.volume = soundValue / 4;
            }
        }
    }

    public void getFreeStar()
    {
        if (!isPanelFree)
        {
            isPanelFree = true;
            SoundMenager.Singlton.PlaySound(SoundGame.click1);
            foreach (GameObject obj in deactiveOnStar)
            {
                obj.SetActive(false);
            }
            if (quitBtn != null)
            {
                if (quitBtn.activeInHierarchy)
                {
                    quitBtn.SetActive(false);
                }
            }
            getStarPanel.SetActive(true);
            getStarPanel.GetComponent<DOTweenAnimation>().DORestart();
        }
    }
    public void closeStarPanel()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        getStarPanel.SetActive(false);
        foreach (GameObject obj in deactiveOnStar)
        {
            obj.SetActive(true);
        }
        if (quitBtn != null)
        {
            if (isQuitBtn)
            {
                quitBtn.SetActive(true);
            }
        }
        isStarClicked = false;
        isPanelFree = false;
    }
    public void getStar()
    {
        // The gate is set before the ad is requested. HandleShowResultStar,
        // interstitialHandlerStar or the no-ad path must clear it, or later taps are ignored.
        if (!isStarClicked)
        {
            isStarClicked = true;
            SoundMenager.Singlton.PlaySound(SoundGame.click1);

            var options = new ShowOptions();
            // Unity Ads reports the outcome through this callback. A finished or skipped ad both
            // grant the star.
            options.resultCallback += HandleShowResultStar;
            if (Advertisement.IsReady())
            {
                Advertisement.Show(options);
                AnalyticsEvent.AdStart(true);
            }

            else if (Admob.Instance().isInterstitialReady())
            {
                // The flag is reset before each show and set on the first close, so a shown ad gives
                // one reward. The handler takes itself off when its ad closes.
                isStarRewardCall = false;
                Admob.Instance().showInterstitial();
                Admob.Instance().interstitialEventHandler += interstitialHandlerStar;
            }
            else
            {
                starPanelWarning.SetActive(true);
                // Invoke counts scaled time, so at the paused scale of 0.001 a two-second delay
                // would take far longer. Time runs at normal speed while the warning shows, and
                // the Pause variant of the close method restores 0.001.
                if (Time.timeScale >= 1f)
                    {
                    Invoke("closeStarPanelWarning", 2f);
                }
                else
                {
                    Time.timeScale = 1f;
                    Invoke("closeStarPanelWarningPause", 2f);
                }
                isStarClicked = false;
            }
        }
    }
    void closeStarPanelWarningPause()
    {
        // Puts the paused time scale back after the warning, matching the value the no-ad path
        // replaced with 1.
        Time.timeScale = 0.001f;
        starPanelWarning.SetActive(false);
    }
    void closeStarPanelWarning()
    {
        starPanelWarning.SetActive(false);
    }
    /// <summary>
    /// At normal speed the star is granted inside the starAnim coroutine. Its WaitForSeconds delays
    /// would hardly advance at the paused scale, so when paused the counters and text are updated
    /// at once instead.
    /// </summary>
    void giveStarOnAd()
    {
        if(Time.timeScale >= 1f)
        {
            StartCoroutine(starAnim());
        }

        else
        {
            // AdStar and TotalStars each go up by one. For example, 3 and 10 become 4 and 11, and
            // the label shows 11.
            int adStar = PlayerPrefs.GetInt("AdStar");
            adStar++;
            int totalStar = PlayerPrefs.GetInt("TotalStars");
            totalStar++;
            PlayerPrefs.SetInt("AdStar", adStar);
            PlayerPrefs.SetInt("TotalStars", totalStar);
            starTxt.text = totalStar.ToString();
            isStarClicked = false;
        }
        
    }
    public void getFree50Coin()
    {
        if (!isStarClicked)
        {
            isStarClicked = true;
            SoundMenager.Singlton.PlaySound(SoundGame.click1);
            var options = new ShowOptions();
            options.resultCallback += HandleShowResultCoin;
            if (Advertisement.IsReady())
            {
                Advertisement.Show(options);
                AnalyticsEvent.AdStart(true);
            }

            else if (Admob.Instance().isInterstitialReady())
            {
                isDoubleRewardCall = false;
                Admob.Instance().showInterstitial();
                Admob.Instance().interstitialEventHandler += interstitialHandlerCoin;
            }
            else
            {
                isStarClicked = false;
                coinPanelWarning.SetActive(true);
                if(Time.timeScale >= 1f)
                {
                    Invoke("closeCoinPanelWarning", 2f);
                }
                else
                {
                    Time.timeScale = 1f;
                    Invoke("closeCoinPanelWarningPause", 2f);
                }
            }
        }
    }
    /// <summary>
    /// The 50 coins are written to PlayerPrefs before the animation starts. DoubleCoinsAnimation
    /// therefore subtracts 50 to find its starting number. When paused, the text jumps straight to
    /// the new total and the gate opens.
    /// </summary>
    void get50CoinsAd()
    {
        if (Time.timeScale >= 1f)
        {
            int currentAmounCoin = PlayerPrefs.GetInt("Coins");
            currentAmounCoin += 50;
            PlayerPrefs.SetInt("Coins", currentAmounCoin);
            doubleCoinRoutine = StartCoroutine(DoubleCoinsAnimation());
        }
        else
        {
            int currentAmounCoin = PlayerPrefs.GetInt("Coins");
            currentAmounCoin += 50;
            PlayerPrefs.SetInt("Coins", currentAmounCoin);
            coinTxt.text = currentAmounCoin.ToString();
            isStarClicked = false;
        }
        
    }
    void closeCoinPanelWarningPause()
    {
        Time.timeScale = 0.001f;
        coinPanelWarning.SetActive(false);
    }
    void closeCoinPanelWarning()
    {
        coinPanelWarning.SetActive(false);
    }

    /// <summary>
    /// Same ad flow as getFree50Coin but for the shop panel. It uses HandleShowResult and
    /// interstitialHandler, and its reward goes through getCoinsInapp and shopAdCoinsAnimation with
    /// the shop's coin sprites.
    /// </summary>
    public void getFreeCoinsInapp()
    {
        if (!isStarClicked)
        {
            isStarClicked = true;
            SoundMenager.Singlton.PlaySound(SoundGame.click1);
            var options = new ShowOptions();
            options.resultCallback += HandleShowResult;
            if (Advertisement.IsReady())
            {
                Advertisement.Show(options);
                AnalyticsEvent.AdStart(true);
            }

            else if (Admob.Instance().isInterstitialReady())
            {
                isInappRewardCall = false;
                Admob.Instance().showInterstitial();
                Admob.Instance().interstitialEventHandler += interstitialHandler;
            }
            else
            {
                isStarClicked = false;
                shopPnaelWarning.SetActive(true);
                if(Time.timeScale >= 1f)
                {
                    Invoke("closeShopPanelWarning", 2f);
                }
                else
                {
                    Time.timeScale = 1f;
                    Invoke("closeShopPanelWarningPause", 2f);
                }
            }
            
        }

    }
    void closeShopPanelWarningPause()
    {
        Time.timeScale = 0.001f;
        shopPnaelWarning.SetActive(false);
    }
    void closeShopPanelWarning()
    {
        shopPnaelWarning.SetActive(false);
    }
    /// <summary>
    /// Grants 50 coins the same way as get50CoinsAd. The difference is that it stores its coroutine
    /// in shopCoinRoutine, so closeShopAdCoinsAnimation can stop it.
    /// </summary>
    void getCoinsInapp()
    {
        if (Time.timeScale >= 1f)
        {
            int currentAmounCoin = PlayerPrefs.GetInt("Coins");
            currentAmounCoin += 50;
            PlayerPrefs.SetInt("Coins", currentAmounCoin);
            shopCoinRoutine = StartCoroutine(shopAdCoinsAnimation());
        }
        else
        {
            int currentAmounCoin = PlayerPrefs.GetInt("Coins");
            currentAmounCoin += 50;
            PlayerPrefs.SetInt("Coins", currentAmounCoin);
            coinTxt.text = currentAmounCoin.ToString();
            isStarClicked = false;
        }
        
    }
    /// <summary>
    /// Counts the label up to the already-saved total in 50 steps of 0.07 seconds each, after a 0.2
    /// second delay. For a stored total of 170, the label goes from 121 to 170 in about 3.7
    /// seconds. The gate reopens only when the count ends.
    /// </summary>
    public IEnumerator shopAdCoinsAnimation()
    {
        yield return new WaitForSeconds(0.2f);
        coinsAnimShop[0].SetActive(true);
        coinsAnimShop[1].SetActive(true);
        int totalCoins = PlayerPrefs.GetInt("Coins");
        totalCoins = totalCoins - 50;
        SoundMenager.Singlton.PlaySound(SoundGame.coinsCollection);
        for (int i = 1; i <= 50; i++)
        {
            coinsAnimShop[1].GetComponent<DOTweenAnimation>().DORestart();
            coinTxt.text = (totalCoins + i).ToString();
            yield return new WaitForSeconds(0.07f);
        }
        SoundMenager.Singlton.coinsCollection.Stop();
        coinsAnimShop[0].SetActive(false);
        coinsAnimShop[1].SetActive(false);
        isStarClicked = false;
        StopCoroutine(shopCoinRoutine);
    }
    /// <summary>
    /// Same count-up as shopAdCoinsAnimation, but with the coinsAnim sprites and a 0.3 second
    /// initial delay. A stored total of 250 is shown counting from 201 to 250.
    /// </summary>
    public IEnumerator DoubleCoinsAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        coinsAnim[0].SetActive(true);
        coinsAnim[1].SetActive(true);
        int totalCoins = PlayerPrefs.GetInt("Coins");
        totalCoins = totalCoins - 50;
        SoundMenager.Singlton.PlaySound(SoundGame.coinsCollection);
        for (int i = 1; i <= 50; i++)
        {
            coinsAnim[1].GetComponent<DOTweenAnimation>().DORestart();
            coinTxt.text = (totalCoins + i).ToString();
            yield return new WaitForSeconds(0.07f);
        }
        SoundMenager.Singlton.coinsCollection.Stop();
        coinsAnim[0].SetActive(false);
        coinsAnim[1].SetActive(false);
        isStarClicked = false;
        StopCoroutine(doubleCoinRoutine);
    }

    /// <summary>
    /// Interrupts a running count-up and writes the true stored total, so the label never stays
    /// partway. The routine fields are never cleared, so this block runs again on every later panel
    /// close.
    /// </summary>
    void closeShopAdCoinsAnimation()
    {
        if (shopCoinRoutine != null)
        {
            StopCoroutine(shopCoinRoutine);
            SoundMenager.Singlton.coinsCollection.Stop();
            coinsAnimShop[0].SetActive(false);
            coinsAnimShop[1].SetActive(false);
            coinTxt.text = PlayerPrefs.GetInt("Coins").ToString();
        }
        if (doubleCoinRoutine != null)
        {
            StopCoroutine(doubleCoinRoutine);
            SoundMenager.Singlton.coinsCollection.Stop();
            coinsAnim[0].SetActive(false);
            coinsAnim[1].SetActive(false);
            coinTxt.text = PlayerPrefs.GetInt("Coins").ToString();
        }
    }

    /// <summary>
    /// The star is saved to PlayerPrefs right after the first delay, but the label changes only 0.8
    /// seconds later, when the moving star has finished its tween.
    /// </summary>
    IEnumerator starAnim()
    {
        yield return new WaitForSeconds(0.4f);
        starMoving.SetActive(true);
        starMoving.GetComponent<DOTweenAnimation>().DORestart();
        SoundMenager.Singlton.PlaySound(SoundGame.star);
        int adStar = PlayerPrefs.GetInt("AdStar");
        adStar++;
        int totalStar = PlayerPrefs.GetInt("TotalStars");
        totalStar++;
        PlayerPrefs.SetInt("AdStar", adStar);
        PlayerPrefs.SetInt("TotalStars", totalStar);
        yield return new WaitForSeconds(0.8f);
        starTxt.text = totalStar.ToString();
        isStarClicked = false;
        starMoving.SetActive(false);
    }

    /// <summary>
    /// A skipped Unity ad is rewarded the same as a finished one. A failed ad grants nothing and
    /// only reopens the gate.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                getCoinsInapp();
                AnalyticsEvent.AdComplete(true);
                break;
            case ShowResult.Skipped:
                getCoinsInapp();
                AnalyticsEvent.AdComplete(true);
                break;
            case ShowResult.Failed:
                isStarClicked = false;
                break;
        }
    }

    /// <summary>
    /// On close, the handler removes itself, grants the shop coins once by way of
    /// isInappRewardCall, and requests the next interstitial. A load failure only reopens the gate.
    /// </summary>
    void interstitialHandler(string eventName, string message)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            Admob.Instance().interstitialEventHandler -= interstitialHandler;
            if (!isInappRewardCall)
            {
                isInappRewardCall = true;
                getCoinsInapp();
            }
            Admob.Instance().loadInterstitial();
        }
        else if (eventName == AdmobEvent.onAdFailedToLoad)
        {
            isStarClicked = false;
        }
    }

    /// <summary>
    /// Ad result for the free-50-coins button. Finished and skipped ads both grant the coins
    /// through get50CoinsAd.
    /// </summary>
    void HandleShowResultCoin(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                get50CoinsAd();
                AnalyticsEvent.AdComplete(true);
                break;
            case ShowResult.Skipped:
                get50CoinsAd();
                AnalyticsEvent.AdComplete(true);
                break;
            case ShowResult.Failed:
                isStarClicked = false;
                break;
        }
    }

    /// <summary>
    /// AdMob close path for the free-50-coins button: unsubscribe, reward at most once per shown ad
    /// by way of isDoubleRewardCall, then preload the next interstitial.
    /// </summary>
    void interstitialHandlerCoin(string eventName, string message)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            Admob.Instance().interstitialEventHandler -= interstitialHandlerCoin;
            if (!isDoubleRewardCall)
            {
                isDoubleRewardCall = true;
                get50CoinsAd();
            }
            Admob.Instance().loadInterstitial();
        }
        if (eventName == AdmobEvent.onAdFailedToLoad)
        {
            isStarClicked = false;
        }
    }

    /// <summary>
    /// Ad result for the free-star button. Finished and skipped ads both call giveStarOnAd, and a
    /// failure reopens the gate.
    /// </summary>
    void HandleShowResultStar(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                giveStarOnAd();
                AnalyticsEvent.AdComplete(true);
                break;
            case ShowResult.Skipped:
                giveStarOnAd();
                AnalyticsEvent.AdComplete(true);
                break;
            case ShowResult.Failed:
                isStarClicked = false;
                break;
        }
    }

    /// <summary>
    /// AdMob close path for the free-star button. It follows the same unsubscribe, reward-once and
    /// reload order as the other two interstitial handlers.
    /// </summary>
    void interstitialHandlerStar(string eventName, string message)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            Admob.Instance().interstitialEventHandler -= interstitialHandlerStar;
            if (!isStarRewardCall)
            {
                isStarRewardCall = true;
                giveStarOnAd();
            }
            Admob.Instance().loadInterstitial();
        }
        if (eventName == AdmobEvent.onAdFailedToLoad)
        {
            isStarClicked = false;
        }
    }

    public void playClickSound()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
    }

    /// <summary>
    /// Sends only a custom analytics event with this fixed name. No stars are granted here.
    /// </summary>
    public void get100StarInAppAnalytics()
    {
        AnalyticsEvent.Custom("IA100Stars");
    }
}
