using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;


public class DailyReward : MonoBehaviour
{
    public GameObject rewardPanel, Diamond, rewardAnim, dailyRewardPanel;
    public GameObject[] rewardTick;
    public GameObject[] dailyRewardBtn, dailyRewardBtnMain;
    public int currentDiamond, day;
    public Text dailyRewardCurrentDiamond;
    public static DailyReward singleton;
    // Start is called before the first frame update
    void Start()
    {
        singleton = this;
    }

    /// <summary>
    /// Runs once on first join: sets the starting diamonds to 100, day 1, and records today as the
    /// last play date.
    /// </summary>
    public IEnumerator joiningReward()//gives joining reward
    {
        string newStringDate = Convert.ToString(DateTime.Now);
        PlayerPrefs.SetString("PlayDate", newStringDate);
        PlayerPrefs.SetInt("GameJoin", 1);
        PlayerPrefs.SetInt("Diamond", 100);
        PlayerPrefs.SetInt("Day", 1);
        PlayerPrefs.SetInt("Ball", 111111);

        currentDiamond = PlayerPrefs.GetInt("Diamond");
        rewardPanel.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        rewardAnim.SetActive(true);
        yield return new WaitForSeconds(1f);
        Diamond.GetComponent<DOTweenAnimation>().DOPlay();
    }
    public void showJoinReward()
    {
        rewardAnim.SetActive(false);
        rewardPanel.SetActive(false);
    }

    /// <summary>
    /// The streak goes on when the last play was on the calendar day before, and holds on the same
    /// day; any other gap resets it to day 1 without showing the panel.
    /// </summary>
    public void dailyRewardd()
    {
        currentDiamond = PlayerPrefs.GetInt("Diamond");
        string lastPlayDate = PlayerPrefs.GetString("PlayDate");
        // The date is stored and parsed with the device's current culture; a date that does not
        // parse, none stored or one written under another locale, breaks the streak.
        DateTime.TryParse(lastPlayDate, out DateTime lastPlay);
        DateTime newPlay = DateTime.Now;
        string newStringDate = Convert.ToString(newPlay);
        PlayerPrefs.SetString("PlayDate", newStringDate);
        day = PlayerPrefs.GetInt("Day");
        TimeSpan dateSpan = newPlay.Date - lastPlay.Date;
        if (dateSpan.Days == 1)
        {
            day += 1;
            // Days run 1 to 7, so the day after 7 wraps back to 1.
            if (day == 8)
            {
                day = 1;
            }
            PlayerPrefs.SetInt("Day", day);
            showDailyReward();
        }
        else if (dateSpan.Days != 0)
        {
            PlayerPrefs.SetInt("Day", 1);
        }
    }
    public void showDailyReward()
    {
        // Earlier days of the cycle are ticked and only today's button is enabled; both arrays
        // need seven entries.
        for (int i = 0; i < day - 1; i++)
        {
            rewardTick[i].SetActive(true);
        }

        foreach (GameObject item in dailyRewardBtn)
        {
            item.GetComponent<Button>().interactable = false;
        }
        foreach (GameObject item in dailyRewardBtnMain)
        {
            item.GetComponent<Button>().interactable = false;
        }
        dailyRewardBtn[day - 1].GetComponent<Button>().interactable = true;
        dailyRewardBtnMain[day - 1].GetComponent<Button>().interactable = true;
        dailyRewardCurrentDiamond.text = currentDiamond.ToString();

        dailyRewardPanel.SetActive(true);
    }

    /// <summary>
    /// Every day gives 100 diamonds; reward is the 1-based day number that picks the tick and
    /// buttons.
    /// </summary>
    public void getDailyReward(int reward)
    {
        currentDiamond = currentDiamond + 100;
        PlayerPrefs.SetInt("Diamond", currentDiamond);
        dailyRewardCurrentDiamond.text = currentDiamond.ToString();
        rewardTick[reward - 1].SetActive(true);
        dailyRewardBtn[reward - 1].GetComponent<Button>().interactable = false;
        dailyRewardBtnMain[reward - 1].GetComponent<Button>().interactable = false;
    }
    public void closeDailyreward()
    {
        dailyRewardPanel.SetActive(false);
    }
}
