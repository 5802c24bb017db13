/*
 * Runs a diamond-priced ball shop whose state lives in PlayerPrefs. "Diamond" holds the balance,
 * "CurrentBall" the 0-based selected index, and "Ball" an integer whose first six decimal digits
 * flag each ball, with '2' meaning bought. openDiamondShop refreshes the balance, selection marks
 * and locks before showing the panel. purchaseBall charges diamonds, sets one digit and calls
 * unLock to hide that lock, and selectBall swaps the selection and the ball sprite. doubleBall and
 * halfBricks spend a flat 30 diamonds.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;

using DG.Tweening;

public class BallShop : MonoBehaviour
{
    public Sprite[] ballSprite;
    public GameObject[] locks;
    public GameObject[] ballsBtn;
    public GameObject[] tickImg;
    public GameObject ball;
    public GameObject shopPanel;
    public int index;
    public GameObject doubleBallBtn;
    public GameObject halfBrickBtn;
    public GameObject halfBrickImg;
    public GameObject videoError;
    public Text currentDiamondTxt;
    public int currentDiamond;
    string ballVal;
    string currentPlayerPref;
    char[] ballChar;
    public static BallShop instance;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // The sprite is set first from the Inspector value of index, then again once the saved
        // selection is loaded.
        ball.GetComponent<SpriteRenderer>().sprite = ballSprite[index];
        // GetInt returns 0 for a missing key, so a missing, zero or negative value is stored as 0,
        // the first ball.
        if (PlayerPrefs.GetInt("CurrentBall") < 1)
        {
            PlayerPrefs.SetInt("CurrentBall", 0);
        }
        index = PlayerPrefs.GetInt("CurrentBall");
        ball.GetComponent<SpriteRenderer>().sprite = ballSprite[index];
    }


    public void openDiamondShop()
    {
        currentDiamond = PlayerPrefs.GetInt("Diamond");
        currentDiamondTxt.text = currentDiamond.ToString();
        // Every button is re-enabled and every tick hidden before the selected one is marked, so
        // only index stays disabled and ticked.
        foreach (var btn in ballsBtn)
        {
            btn.GetComponent<Button>().interactable = true;
        }
        foreach (var tick in tickImg)
        {
            tick.SetActive(false);
        }
        ballsBtn[index].GetComponent<Button>().interactable = false;
        tickImg[index].SetActive(true);
        unLock();
        shopPanel.SetActive(true);
    }
    public void unLock()
    {
        // Digits are read left to right, so with "Ball" = 221111 locks 0 and 1 are hidden. The
        // stored number needs at least six digits or ballChar[i] is out of range. Locks hidden
        // earlier are not shown again here.
        ballVal = PlayerPrefs.GetInt("Ball").ToString();
        ballChar = ballVal.ToCharArray();

        for (int i = 0; i < 6; i++)
        {
            if (ballChar[i].Equals('2'))
            {
                locks[i].SetActive(false);
            }
        }

    }


    /// <summary>
    /// This index is 1-based and shadows the field: it picks the price and replaces digit index - 1
    /// with '2'. The price is 100 + 100 × index, from 200 for ball 1 to 700 for ball 6. Example:
    /// 350 diamonds and index 2 leave 50, and "Ball" 211111 becomes 221111. If diamonds fall short
    /// nothing changes, and the selection is never touched.
    /// </summary>
    public void purchaseBall(int index)
    {
        currentDiamond = PlayerPrefs.GetInt("Diamond");

        if (index == 1)
        {
            if (currentDiamond >= 200)
            {
                currentDiamond = currentDiamond - 200;
                currentDiamondTxt.text = currentDiamond.ToString();
                PlayerPrefs.SetInt("Diamond", currentDiamond);
                ballVal = PlayerPrefs.GetInt("Ball").ToString();
                ballChar = ballVal.ToCharArray();

                // Rebuilds the six digits with the first forced to '2', and int.Parse turns the
                // string back into the stored integer. The other branches do the same for digits 1
                // to 5.
                currentPlayerPref = "2" + ballChar[1].ToString() + ballChar[2].ToString() + ballChar[3].ToString() + ballChar[4].ToString() + ballChar[5].ToString();


                PlayerPrefs.SetInt("Ball", int.Parse(currentPlayerPref));
                unLock();
            }
        }
        else if (index == 2)
        {
            if (currentDiamond >= 300)
            {
                currentDiamond = currentDiamond - 300;
                currentDiamondTxt.text = currentDiamond.ToString();
                PlayerPrefs.SetInt("Diamond", currentDiamond);
                ballVal = PlayerPrefs.GetInt("Ball").ToString();
                ballChar = ballVal.ToCharArray();

                currentPlayerPref = ballChar[0].ToString() + "2" + ballChar[2].ToString() + ballChar[3].ToString() + ballChar[4].ToString() + ballChar[5].ToString();


                PlayerPrefs.SetInt("Ball", int.Parse(currentPlayerPref));
                unLock();
            }
        }
        else if (index == 3)
        {
            if (currentDiamond >= 400)
            {
                currentDiamond = currentDiamond - 400;
                currentDiamondTxt.text = currentDiamond.ToString();
                PlayerPrefs.SetInt("Diamond", currentDiamond);
                ballVal = PlayerPrefs.GetInt("Ball").ToString();
                ballChar = ballVal.ToCharArray();

                currentPlayerPref = ballChar[0].ToString() + ballChar[1].ToString() + "2" + ballChar[3].ToString() + ballChar[4].ToString() + ballChar[5].ToString();


                PlayerPrefs.SetInt("Ball", int.Parse(currentPlayerPref));
                unLock();
            }
        }
        else if (index == 4)
        {
            if (currentDiamond >= 500)
            {
                currentDiamond = currentDiamond - 500;
                currentDiamondTxt.text = currentDiamond.ToString();
                PlayerPrefs.SetInt("Diamond", currentDiamond);
                ballVal = PlayerPrefs.GetInt("Ball").ToString();
                ballChar = ballVal.ToCharArray();

                currentPlayerPref = ballChar[0].ToString() + ballChar[1].ToString() + ballChar[2].ToString() + "2" + ballChar[4].ToString() + ballChar[5].ToString();


                PlayerPrefs.SetInt("Ball", int.Parse(currentPlayerPref));
                unLock();
            }
        }
        else if (index == 5)
        {
            if (currentDiamond >= 600)
            {
                currentDiamond = currentDiamond - 600;
                currentDiamondTxt.text = currentDiamond.ToString();
                PlayerPrefs.SetInt("Diamond", currentDiamond);
                ballVal = PlayerPrefs.GetInt("Ball").ToString();
                ballChar = ballVal.ToCharArray();

                currentPlayerPref = ballChar[0].ToString() + ballChar[1].ToString() + ballChar[2].ToString() + ballChar[3].ToString() + "2" + ballChar[5].ToString();


                PlayerPrefs.SetInt("Ball", int.Parse(currentPlayerPref));
                unLock();
            }
        }
        else if (index == 6)
        {
            if (currentDiamond >= 700)
            {
                currentDiamond = currentDiamond - 700;
                currentDiamondTxt.text = currentDiamond.ToString();
                PlayerPrefs.SetInt("Diamond", currentDiamond);
                ballVal = PlayerPrefs.GetInt("Ball").ToString();
                ballChar = ballVal.ToCharArray();

                currentPlayerPref = ballChar[0].ToString() + ballChar[1].ToString() + ballChar[2].ToString() + ballChar[3].ToString() + ballChar[4].ToString() + "2";


                PlayerPrefs.SetInt("Ball", int.Parse(currentPlayerPref));
                unLock();
            }
        }


    }


    /// <summary>
    /// currentIndex is 0-based, the same index used by ballsBtn, tickImg and ballSprite. It is
    /// saved as "CurrentBall" so Start restores it.
    /// </summary>
    public void selectBall(int currentIndex)
    {
        index = currentIndex;
        foreach (var btn in ballsBtn)
        {
            btn.GetComponent<Button>().interactable = true;
        }
        foreach (var tick in tickImg)
        {
            tick.SetActive(false);
        }
        ballsBtn[index].GetComponent<Button>().interactable = false;
        tickImg[index].SetActive(true);
        ball.GetComponent<SpriteRenderer>().sprite = ballSprite[index];
        PlayerPrefs.SetInt("CurrentBall", index);
    }

    public void closeShopPanel()
    {

        shopPanel.SetActive(false);
    }

    /// <summary>
    /// Only deducts 30 diamonds when the balance allows; nothing else follows here.
    /// </summary>
    public void doubleBall()
    {
        currentDiamond = PlayerPrefs.GetInt("Diamond");
        if (currentDiamond >= 30)
        {
            currentDiamond = currentDiamond - 30;
            PlayerPrefs.SetInt("Diamond", currentDiamond);
        }
    }


    /// <summary>
    /// Spends 30 diamonds, replays the image's DOTween animation from the start, and hides the
    /// image 0.5 s later through closeBrickAnimImg.
    /// </summary>
    public void halfBricks()
    {
        currentDiamond = PlayerPrefs.GetInt("Diamond");
        if (currentDiamond >= 30)
        {
            currentDiamond = currentDiamond - 30;
            PlayerPrefs.SetInt("Diamond", currentDiamond);
            halfBrickImg.SetActive(true);
            halfBrickImg.GetComponent<DOTweenAnimation>().DORestart(false);
            StartCoroutine(closeBrickAnimImg());
        }
    }
    IEnumerator closeBrickAnimImg()
    {
        yield return new WaitForSeconds(0.5f);
        halfBrickImg.SetActive(false);
    }
    /// <summary>
    /// Hides videoError two seconds after it is started.
    /// </summary>
    IEnumerator closeVideoError()
    {
        yield return new WaitForSeconds(2f);
        videoError.SetActive(false);
    }
}
