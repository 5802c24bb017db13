/*
 * Runs the coin-priced ball shop. PlayerPrefs keeps "UnlockedBalls" as a string with one character
 * per ball, '2' meaning unlocked, and "CurrentBall" as a 1-based index. checkBallCondition redraws
 * each button's badge child as a lock or a tick. A purchase goes from purchaseBall to
 * purchaseBallSubMethod after 0.1 s, which selects an owned ball or buys it at the price last
 * given to getBallPrice. The chosen ball's sprite and material go to the game ball, ammo and line
 * renderer.
 */
using System;


using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;

using UnityEngine.Analytics;

public class BallsShopManager : MonoBehaviour
{
    public static BallsShopManager instance;
    public Transform ballsParent;
    public GameObject coinsWarning;
    public GameObject ballUnlockPanel;
    public GameObject ballUnlockImg;
    public List<GameObject> ballsBtn;
    public Sprite tickImage;
    public Sprite lockImage;
    public Sprite[] ballTexture;
    public GameObject lineRenderer;
    public Material[] lineRenderMat;
    public GameObject unlockBallsBtn;
    public bool isBackBallPanel = false;
    int ballIndex;
    int ballPrice;
    int mode, level;
    bool isPause;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Here CurrentBall is 1-based, so a missing or zero value becomes 1, and every lookup
        // below subtracts 1.
        if (PlayerPrefs.GetInt("CurrentBall") < 1)
        {
            PlayerPrefs.SetInt("CurrentBall", 1);
        }

        // Buttons are appended in child order, so button i maps to character i of "UnlockedBalls".
        foreach (Transform child in ballsParent)
        {
            ballsBtn.Add(child.gameObject);
        }
        // mode and level are read once, and both texture methods depend on them.
        mode = PlayerPrefs.GetInt("Mode");
        level = PlayerPrefs.GetInt("Current");
    }


    public void checkBallCondition()
    {
        if (coinsWarning.activeInHierarchy)
        {
            coinsWarning.SetActive(false);
        }
        string value = PlayerPrefs.GetString("UnlockedBalls");
        char[] charValues = value.ToCharArray();
        // value needs at least as many characters as there are buttons. Example: "2122" clears the
        // badges of buttons 0, 2 and 3 and puts a lock on button 1.
        for (int i = 0; i < ballsBtn.Count; i++)
        {
            if (value[i].Equals('2'))
            {
                ballsBtn[i].transform.GetChild(0).gameObject.SetActive(false);
            }

            else
            {
                ballsBtn[i].transform.GetChild(0).gameObject.SetActive(true);
                ballsBtn[i].transform.GetChild(0).GetComponent<Image>().sprite = lockImage;
            }

        }
        bool findOne = false;

        // The unlock-all button stays visible while any character is not '2'.
        for (int i = 0; i < charValues.Length; i++)
        {
            if (charValues[i] != '2')
            {
                findOne = true;
                break;
            }
        }
        if (findOne)
        {
            unlockBallsBtn.SetActive(true);
        }

        else
        {
            unlockBallsBtn.SetActive(false);
        }

        // This runs last, so the current ball's badge becomes a tick even though the loop above
        // hid it as unlocked.
        ballIndex = PlayerPrefs.GetInt("CurrentBall");

        ballsBtn[ballIndex - 1].transform.GetChild(0).gameObject.SetActive(true);
        ballsBtn[ballIndex - 1].transform.GetChild(0).GetComponent<Image>().sprite = tickImage;

    }

    public void purchaseBall(int index)
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        ballIndex = index;
        // While paused, time is set to 1 so the 0.1 s Invoke can fire. selectBall, or unlockBall
        // when the coins fall short, sets it back to 0.001.
        if (Time.timeScale >= 1)
        {
            isPause = false;
        }

        else if (Time.timeScale < 1)
        {
            isPause = true;
            Time.timeScale = 1;
        }

        Invoke("purchaseBallSubMethod", 0.1f);
    }

    public void getBallPrice(int price)
    {
        ballPrice = price;

    }

    /// <summary>
    /// Runs 0.1 s after purchaseBall, and ballIndex is 1-based, hence the - 1.
    /// </summary>
    void purchaseBallSubMethod()
    {

        string value = PlayerPrefs.GetString("UnlockedBalls");
        char[] charValues = value.ToCharArray();

        if (charValues[ballIndex - 1].Equals('2'))
        {
            selectBall();
        }

        else
        {
            unlockBall(charValues);
        }


    }

    void selectBall()
    {
        // The old badge is hidden before the new one is shown, so picking the current ball again
        // still ends with its tick visible.
        int currentBall = PlayerPrefs.GetInt("CurrentBall");
        PlayerPrefs.SetInt("CurrentBall", ballIndex);
        ballsBtn[currentBall - 1].transform.GetChild(0).gameObject.SetActive(false);
        ballsBtn[ballIndex - 1].transform.GetChild(0).gameObject.SetActive(true);
        ballsBtn[ballIndex - 1].transform.GetChild(0).GetComponent<Image>().sprite = tickImage;
        // Without GameManager.Singlton only the badges and the saved choice change.
        if (GameManager.Singlton != null)
        {
            changeAmmoTexture(GameManager.Singlton.Ball.gameObject);
        }
        if (isPause)
        {
            Time.timeScale = 0.001f;
            isPause = false;
        }
    }


    /// <summary>
    /// Charges ballPrice from the last getBallPrice call. Example: 800 coins and price 500 leave
    /// 300, and "2211" for ball 3 becomes "2221". On success isPause stays set and time stays at 1,
    /// so the 2 s Invoke can fire before selectBall restores the pause.
    /// </summary>
    void unlockBall(char[] ballCharValues)
    {

        int coin = PlayerPrefs.GetInt("Coins");
        if (coin >= ballPrice)
        {
            coin = coin - ballPrice;
            PlayerPrefs.SetInt("Coins", coin);
            TopMenuManager.instance.coinTxt.text = coin.ToString();

            for (int i = 0; i < ballsBtn.Count; i++)
            {
                ballCharValues[ballIndex - 1] = '2';
            }

            // Starting from null works because string concatenation treats null as empty.
            string val = null;
            for (int i = 0; i < ballCharValues.Length; i++)
            {
                val = val + ballCharValues[i];
            }

            PlayerPrefs.SetString("UnlockedBalls", val);

            ballsBtn[ballIndex - 1].transform.GetChild(0).gameObject.SetActive(false);
            ballUnlockImg.GetComponent<DOTweenAnimation>().DORestart(false);
            ballUnlockPanel.SetActive(true);
            SoundMenager.Singlton.PlaySound(SoundGame.Score);

            Invoke("closeBallUnlockPanel", 2f);
        }


        else
        {
            // isBackBallPanel is set to true here, and nothing in this class sets it back.
            TopMenuManager.instance.openDoubleCoinPanel();
            isBackBallPanel = true;
            if (isPause)
            {
                Time.timeScale = 0.001f;
                isPause = false;
            }
        }

    }

    void closeBallUnlockPanel()
    {
        ballUnlockPanel.SetActive(false);
        selectBall();
    }

    public void changeAmmoTexture(GameObject ammo)
    {
        // In mode 4, level 4, once BallPickUp.isBallPickUp is set, texture 2 overrides the saved
        // choice.
        if (mode == 4 && level == 4)
        {
            if (BallPickUp.isBallPickUp)
            {
                ammo.GetComponent<SpriteRenderer>().sprite = ballTexture[2];
            }
            else
            {
                int currentIndex = PlayerPrefs.GetInt("CurrentBall");
                ammo.GetComponent<SpriteRenderer>().sprite = ballTexture[currentIndex - 1];
            }
        }
        else
        {
            int currentIndex = PlayerPrefs.GetInt("CurrentBall");
            ammo.GetComponent<SpriteRenderer>().sprite = ballTexture[currentIndex - 1];
        }
    }

    public void changeLineRendererTexture()
    {

        // Uses the same rule as changeAmmoTexture, picking from lineRenderMat.
        if (mode == 4 && level == 4)
        {
            if (BallPickUp.isBallPickUp)
            {
                lineRenderer.GetComponent<LineRenderer>().material = lineRenderMat[2];
            }
            else
            {
                lineRenderer.GetComponent<LineRenderer>().material = lineRenderMat[PlayerPrefs.GetInt("CurrentBall") - 1];
            }
        }


        else
        {
            lineRenderer.GetComponent<LineRenderer>().material = lineRenderMat[PlayerPrefs.GetInt("CurrentBall") - 1];
        }
    }
    public void changeBallPickUp()
    {
        // Forces texture 2 onto the game ball and onto every object tagged "Ammo" at the moment of
        // the call.
        GameManager.Singlton.Ball.gameObject.GetComponent<SpriteRenderer>().sprite = ballTexture[2];
        GameObject[] ammo = GameObject.FindGameObjectsWithTag("Ammo");

        foreach (var ball in ammo)
        {
            ball.GetComponent<SpriteRenderer>().sprite = ballTexture[2];
        }
    }
    public void unlockBallsAnalytics()
    {
        AnalyticsEvent.Custom("unlockBallsBtn");
    }

}
