using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

/// <summary>
/// Drives the first-launch bonus and the seven-day login cycle; other scripts reach it through the
/// static instance, which is set only once Start has run.
/// </summary>
public class Rewards : MonoBehaviour
{
    [Header("Panels")]
    public GameObject joinPanel;//панель награды при входе
    public GameObject dailyPanel;//панель ежедневного бонуса
    public Button[] dailyRewardBtns;
    public Button[] dailyRewardBtnsMain;
    public GameObject[] dailyRewardDim;
    public Text[] dailyRewardTxt;
    public GameObject joiningAnimImage;//картинка награды в первый заход
    public GameObject joiningCoinAnim;//пролёт монет при входе

    public GameObject joiningOkPanel;//панель, на которой нажимается OK
    public GameObject dailyCoinAnim;//пролёт монет при ежедневном бонусе
    public Text joiningCoinTxt;
    public Text dailyCoinTxt;
    public Text joiningStaticTxt;
    public GameObject[] dailyCoinsStatic;

    int day = 0;
    int currentCoins = 0;
    Coroutine dailyCoinRoutine;
    
    public static Rewards instance;

    private void Start()
    {
        instance = this;
    }

    public IEnumerator joiningReward()//вход
    {
        //добавляем награду за первый вход
        PlayerPrefs.SetInt("GameJoin", 1);

        // Stores yesterday as the last play date, so the dailyReward call made after the join
        // bonus sees a one-day gap and opens day 1.
        string yesterday = Convert.ToString(DateTime.Now.AddDays(-1));
        PlayerPrefs.SetString("PlayDate", yesterday);
        // Day 0 plus that one-day gap makes dailyReward advance to day 1.
        PlayerPrefs.SetInt("Day", 0);

        //показываем награду в первый день
        yield return new WaitForSeconds(0.1f);
        joinPanel.SetActive(true);
        joinPanel.GetComponent<DOTweenAnimation>().DORestart();
        TopMenuManager.instance.openedPanel = joinPanel;
        yield return null;
    }

    public void closeJoinRewardPanel(GameObject okBtn)//нажал на кнопку OK, скрыл панель, отобрпзился пролёт монет
    {
        SoundMenager.Singlton.PlaySound(SoundGame.joinReward);
        okBtn.GetComponent<DOTweenAnimation>().DOKill();
        joiningOkPanel.SetActive(true);
        StartCoroutine(joiningCoinAnimation());
    }
    /// <summary>
    /// This sets the balance to exactly 100 rather than adding to it, so it only fits the first
    /// launch.
    /// </summary>
    void waitJoiningPanelClose()
    {
        //увеличиваем монетки
        currentCoins = 100;
        PlayerPrefs.SetInt("Coins", currentCoins);
        TopMenuManager.instance.coinTxt.text = "100";
        TopMenuManager.instance.coinTxt.GetComponent<DOTweenAnimation>().DORestart();
        TopMenuManager.instance.openedPanel = null;
        joinPanel.SetActive(false);
        dailyReward();
    }

    IEnumerator joiningCoinAnimation()//пролёт монет при входе 100 шт.
    {
        joiningCoinAnim.SetActive(true);
        SoundMenager.Singlton.PlaySound(SoundGame.coinsCollection);
        // Counts up in steps of 10, giving 11 frames from 0 to 100 at 0.15 s each, about 1.65 s in
        // total.
        for (int i = 0; i <= 100; i += 10)
        {
            joiningCoinAnim.GetComponent<DOTweenAnimation>().DORestart();

            joiningCoinTxt.text = i.ToString();
            joiningStaticTxt.text = (100 - i).ToString();
            yield return new WaitForSeconds(0.15f);
        }

        // Pins the final values in case the step size does not divide the total evenly.
        joiningCoinTxt.text = "100";
        joiningStaticTxt.text = "0";
        joiningCoinAnim.SetActive(false);
        SoundMenager.Singlton.coinsCollection.Stop();

        yield return new WaitForSeconds(0.5f);
        // The balance is overwritten with 100, not incremented, because this runs only on the
        // first launch.
        currentCoins = 100;
        PlayerPrefs.SetInt("Coins", currentCoins);
        TopMenuManager.instance.coinTxt.text = "100";

        joinPanel.SetActive(false);
        joiningOkPanel.SetActive(false);
        //ежедневный бонус
        dailyReward();
    }

    public void dailyReward()//ежедневный бонус
    {
        //подсчитываем, сколько дней прошло с предыдущего запуска

        string lastdate = PlayerPrefs.GetString("PlayDate");
        // The date is parsed with the current culture, the same way it was written. A date that does
        // not parse, none stored or one written under another device locale, breaks the streak.
        DateTime.TryParse(lastdate, out DateTime oldDate);

        DateTime newDate = DateTime.Now;

        string date= Convert.ToString(newDate);
        // The new date is saved before the gap is checked, so every launch restarts the count from
        // now.
        PlayerPrefs.SetString("PlayDate", date);

        TimeSpan dateDifference = newDate.Date.Subtract(oldDate.Date);

        day = PlayerPrefs.GetInt("Day");
        // The gap is counted in calendar days, so playing at 22:00 and then at 08:00 the next day
        // goes on with the streak.
        if (dateDifference.Days == 1)
        {
            day++;
            // Day runs from 1 to 7; day 8 wraps back to 1 so the cycle repeats.
            if (day <= 7)
            {
                setCurrentDayColor(day);
                showDailyReward();
            }
            else if(day == 8)
            {
                day = 1;
                setCurrentDayColor(day);
                showDailyReward();
            }
            PlayerPrefs.SetInt("Day", day);
        }
        else//добавляем дату запуска для ежедневного бонуса и выходим в обычное меню
        {
            // если запуск не первый, то выводи старое меню
            mainManager.instance.mainMenuAnimation(false);
            // A second launch on the same day keeps the streak. Any other gap resets it so the next
            // day's launch gives day 1.
            if (dateDifference.Days != 0)
            {
                PlayerPrefs.SetInt("Day", 0);
            }
        }

    }

    /// <summary>
    /// The day must be between 1 and the length of the button array, because it is used as a
    /// zero-based index (day - 1).
    /// </summary>
    void setCurrentDayColor(int day)
    {
        // The dailyRewardBtnsMain, Dim and Txt arrays are indexed in step with dailyRewardBtns, so
        // all four must be at least as long.
        for (int i = 0; i < dailyRewardBtns.Length; i++)
        {
            dailyRewardTxt[i].color = Color.white;
            dailyRewardBtns[i].interactable = false;
            dailyRewardBtnsMain[i].interactable = false;
            dailyRewardDim[i].SetActive(true);
        }

        dailyRewardBtns[day-1].interactable = true;
        dailyRewardDim[day-1].SetActive(false);
        dailyRewardBtnsMain[day-1].interactable = true;
        dailyRewardTxt[day-1].color = Color.green;
    }

    void showDailyReward()
    {
        dailyCoinTxt.text = PlayerPrefs.GetInt("Coins").ToString();
        dailyPanel.SetActive(true);
        dailyPanel.GetComponent<DOTweenAnimation>().DORestart();
        dailyRewardBtns[day-1].GetComponent<DOTweenAnimation>().DOPlay();

    }

    IEnumerator dailyCoinsAnimation(int reward)
    {
        int startCoins = PlayerPrefs.GetInt("Coins");
        // Starts the flying coins from the static coin icon of the current day.
        dailyCoinAnim.transform.position = dailyCoinsStatic[day-1].transform.position;
        dailyCoinAnim.SetActive(true);
        SoundMenager.Singlton.PlaySound(SoundGame.coinsCollection);
        for (int i = 0; i <= reward; i += 10)
        {
            dailyCoinAnim.GetComponent<DOTweenAnimation>().DORestart();
            dailyCoinTxt.text = (startCoins+i).ToString();
            yield return new WaitForSeconds(0.15f);
        }
        // A reward that is not a multiple of 10 is never reached inside the loop, so the exact
        // total is set here.
        dailyCoinTxt.text = (startCoins+reward).ToString();
        dailyCoinAnim.SetActive(false);
        SoundMenager.Singlton.coinsCollection.Stop();

        yield return new WaitForSeconds(0.5f);

        // The balance is re-read from PlayerPrefs rather than using startCoins, so it builds on
        // the latest stored value.
        currentCoins = PlayerPrefs.GetInt("Coins");
        currentCoins = currentCoins + reward;
        PlayerPrefs.SetInt("Coins",currentCoins);
        TopMenuManager.instance.coinTxt.text = currentCoins.ToString();
        TopMenuManager.instance.coinTxt.GetComponent<DOTweenAnimation>().DORestart();

        dailyRewardBtns[day - 1].interactable = false;
        dailyRewardBtnsMain[day - 1].interactable = false;
        dailyRewardTxt[day - 1].color = Color.white;

        // The panel closes after a short delay so the button-state change is visible first.
        Invoke("closeDailyReward",0.3f);

        // Analytics fires only when the new balance lands exactly on one of these values; a reward
        // that jumps past a milestone does not report it.
        if (currentCoins == 200 || currentCoins == 300 || currentCoins == 500 || currentCoins == 1000 || currentCoins == 2500 || currentCoins == 5000)
        {
            //создаём словарь key/value
            var parameters = new Dictionary<string, object>();
            //помещаем в словарь параметры, которые хотим залогировать
            parameters["Coins"] = currentCoins;
            //отправляем событие
            AnalyticsEvent.Custom("CoinsCollected", parameters);

        }

        // Clearing the handle tells closeDailyReward and getDailyReward that no animation is still
        // running.
        dailyCoinRoutine = null;
    }

    public void closeDailyReward()
    {

        // When the panel is closed early, the animation is stopped before it finishes, so its
        // reward is never stored.
        if (dailyCoinRoutine != null)
        {
            StopCoroutine(dailyCoinRoutine);
            dailyCoinRoutine = null;
            dailyCoinAnim.SetActive(false);
        }
        dailyPanel.SetActive(false);
        mainManager.instance.mainMenuAnimation(false);
        mainManager.instance.loadNewBanner();
    }


    public void getDailyReward(int reward)//передаём награду за каждый из дней
    {
        // A tap while the coins still count gives nothing more.
        if (dailyCoinRoutine != null)
        {
            return;
        }
        SoundMenager.Singlton.PlaySound(SoundGame.joinReward);
        dailyRewardBtns[day-1].GetComponent<DOTweenAnimation>().DOKill();

        // The handle is kept so closeDailyReward can stop the animation part way through.
        dailyCoinRoutine = StartCoroutine(dailyCoinsAnimation(reward));

    }

}
