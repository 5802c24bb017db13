/*
 * Shows the swipe hint for the first brick tutorial and counts broken bricks. In modes 2, 3 and 4
 * the hint is a hand that taps, with two touch circles, and then slides toward handReference under
 * an arrow. In other modes it is a slider that fills and replays. moveSlider loops by restarting
 * itself and storing the handle in sliderAnim, and stopAnim and playAnim pause and resume it.
 * countLeftBrick counts down totalBricks, logs analytics steps by remaining count and mode, and at
 * zero triggers the appreciation and stops the hint for good.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Analytics;

public class Demo1 : MonoBehaviour
{
    public GameObject circle1;
    public GameObject circle2;
    public GameObject hand;
    public GameObject arrow;
    public GameObject handReference;

    public Slider slider;
    public GameObject[] statsText;
    public GameObject text;

    Coroutine sliderAnim;
    /// <summary>
    /// Bricks still standing, starting from the inspector value. Start copies the starting count
    /// into givenBricks.
    /// </summary>
    public int totalBricks;
    public int givenBricks;
    /// <summary>
    /// isWin is set when the last brick breaks and stops playAnim from restarting the hint.
    /// </summary>
    bool isWin, isCubeBreak;
    public static Demo1 instance;

    Coroutine targetSound;
    int mode;
    /// <summary>
    /// The hand's start position, saved in Start so each slide can reset to it.
    /// </summary>
    Vector3 handPos = Vector3.zero;
    float dist;
    /// <summary>
    /// Hand hint phase: 0 is the tap with circles, 1 is the slide toward handReference.
    /// </summary>
    int animIndex = 0;
    public bool isSound = true;

    void Start()
    {
        instance = this;
        foreach (var stat in statsText)
        {
            stat.SetActive(false);
        }
        givenBricks = totalBricks;


        mode = PlayerPrefs.GetInt("Mode");

        if (mode == 4 || mode == 2 || mode == 3)
        {
            handPos = hand.transform.position;
            sliderAnim = StartCoroutine(moveSlider(0.2f));
        }
        else
        {
            slider.gameObject.SetActive(true);
            sliderAnim = StartCoroutine(moveSlider(0.2f));
        }

        if (mode == 4)
        {
            AnalyticsEvent.TutorialStart("1");
        }
        if(mode == 4 || mode == 2 || mode == 3)
        {
            // swipeSound then reschedules itself every 10 s.
            Invoke("swipeSound", 0.5f);
        }
    }

    public void swipeSound()
    {
        if(GameManager.Singlton.state == GameState.play && !LevelManager.isPause && isSound)
        {
             SoundMenager.Singlton.PlaySound(SoundGame.swipe);
        }
        // Reschedules whether or not it played, so the 10 s cycle keeps going through pauses and
        // menus.
        Invoke("swipeSound", 10f);
    }

    IEnumerator moveSlider(float time)
    {
        if (mode == 4 || mode == 2 || mode == 3)
        {
            yield return new WaitForSeconds(time);
            if (animIndex == 0)
            {
                hand.transform.localScale = new Vector3(1, 1, 1);
                hand.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                hand.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
                yield return new WaitForSeconds(0.4f);
                circle1.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                circle2.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                circle1.SetActive(false);
                circle2.SetActive(false);
                animIndex = 1;
                sliderAnim = StartCoroutine(moveSlider(0.2f));
            }
            else
            {
                // Each step moves the hand 15 × deltaTime and schedules the next after 0.1 s. At a
                // 0.02 s frame that is 0.3 units per step, and it stops within 2 units of the
                // reference.
                dist = Vector3.Distance(hand.transform.position, handReference.transform.position);
                if (dist > 2f)
                {
                    if (!arrow.activeInHierarchy)
                    {
                        arrow.SetActive(true);
                    }
                    hand.transform.position = Vector3.MoveTowards(hand.transform.position, handReference.transform.position, Time.deltaTime * 15);
                    sliderAnim = StartCoroutine(moveSlider(0.1f));
                }
                else
                {
                    // On arrival it waits 0.3 s, hides the hand and arrow, resets the position and
                    // goes back to the tap phase after a 1 s wait.
                    yield return new WaitForSeconds(0.3f);
                    hand.SetActive(false);
                    hand.transform.position = handPos;
                    arrow.SetActive(false);
                    animIndex = 0;
                    sliderAnim = StartCoroutine(moveSlider(1));
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(time);
            // Nine increments 0.1 s apart fill the slider. Its DOTween animation then replays
            // during a 3.5 s hold before the value resets.
            for (int i = 0; i <= 8; i++)
            {
                slider.value++;
                yield return new WaitForSeconds(0.1f);
            }
            slider.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
            yield return new WaitForSeconds(3.5f);
            slider.value = 0f;
            sliderAnim = StartCoroutine(moveSlider(0.2f));
        }
    }

    /// <summary>
    /// Clearing sliderAnim lets playAnim tell the loop is stopped and start it again.
    /// </summary>
    public void stopAnim()
    {
        if (mode == 4 || mode == 2 || mode == 3)
        {
            hand.SetActive(false);
            circle1.SetActive(false);
            circle2.SetActive(false);
        }
        else
        {
            slider.gameObject.SetActive(false);
            slider.GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
        }
        if (sliderAnim != null)
        {
            StopCoroutine(sliderAnim);
        }
        sliderAnim = null;
    }

    /// <summary>
    /// Restarts the hint from its first phase, only before the win and only if no loop is running.
    /// In slider modes the slider must also be hidden.
    /// </summary>
    public void playAnim()
    {
        if (!isWin)
        {
            if (mode == 4 || mode == 2 || mode == 3)
            {
                animIndex = 0;
                hand.transform.position = handPos;
                if (sliderAnim == null)
                {
                    sliderAnim = StartCoroutine(moveSlider(0.4f));
                }
            }
            else
            {
                if (!slider.gameObject.activeInHierarchy)
                {
                    slider.value = 0;
                    // Resets the slider's rotation to 90 degrees around z before showing it again.
                    slider.gameObject.transform.eulerAngles = new Vector3(0, 0, 90);
                    slider.gameObject.SetActive(true);
                    if (sliderAnim == null)
                    {
                        sliderAnim = StartCoroutine(moveSlider(0.2f));
                    }
                }
            }
        }
    }

    public void countLeftBrick()
    {
        isCubeBreak = true;
        // A break stops the swipe audio only in mode 4.
        if (SoundMenager.Singlton.swipe.isPlaying)
        {
            if(mode == 4)
            {
                SoundMenager.Singlton.swipe.Stop();
            }
           
        }
        // Tutorial steps follow the remaining count. Mode 4 logs steps 1 to 7 as the count falls
        // from 7 to 1, and mode 3 logs steps 3 to 7 for counts 5 to 1. Mode 2 logs only step 3 at
        // one brick left.
        totalBricks--;
        if(totalBricks == 1)
        {
            if(mode == 4)
            {
                AnalyticsEvent.TutorialStep(7);
            }
            else if(mode == 2)
            {
                AnalyticsEvent.TutorialStep(3);
            }
            else if(mode == 3)
            {
                AnalyticsEvent.TutorialStep(7);
            }
        }
        else if(totalBricks == 2)
        {
            if(mode == 4)
            {
                AnalyticsEvent.TutorialStep(6);
            }
            else if(mode == 3)
            {
                AnalyticsEvent.TutorialStep(6);
            }
        }
        else if(totalBricks == 3)
        {
            if(mode == 3)
            {
                AnalyticsEvent.TutorialStep(5);
            }
            else if(mode == 4)
            {
                AnalyticsEvent.TutorialStep(5);
            }
        }
        else if(totalBricks == 4)
        {
            if(mode == 3)
            {
                AnalyticsEvent.TutorialStep(4);
            }
            else if(mode == 4)
            {
                AnalyticsEvent.TutorialStep(4);
            }
        }
        else if(totalBricks == 5)
        {
            if(mode == 3)
            {
                AnalyticsEvent.TutorialStep(3);
            }
            else if(mode == 4)
            {
                AnalyticsEvent.TutorialStep(3);
            }
        }
        else if(totalBricks == 6)
        {
            if(mode == 4)
            {
                AnalyticsEvent.TutorialStep(2);
            }
        }
        else if(totalBricks == 7)
        {
            if(mode == 4)
            {
                AnalyticsEvent.TutorialStep(1);
            }
        }
        else if (totalBricks == 0)
        {
            GameManager.Singlton.demo1Appreciation();
            isWin = true;
            slider.gameObject.SetActive(false);
            if (sliderAnim != null)
            {
                StopCoroutine(sliderAnim);
            }
            sliderAnim = null;
            if(mode == 4)
            {
                AnalyticsEvent.TutorialComplete("1");
            }
            else if(mode == 2)
            {
                AnalyticsEvent.TutorialComplete("3");
            }
            else if(mode == 3)
            {
                AnalyticsEvent.TutorialComplete("4");
            }
        }
    }


    /// <summary>
    /// Every 4 s, plays the "two left" or "one left" sound when 2 or 1 bricks remain, then starts
    /// itself again and stores the handle in targetSound.
    /// </summary>
    IEnumerator playTargetSound()
    {
        yield return new WaitForSeconds(4f);
        if (totalBricks == 2)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.twoLeft);

        }
        else if (totalBricks == 1)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.oneLeft);
        }
        targetSound = StartCoroutine(playTargetSound());
    }

    /// <summary>
    /// Does nothing unless a loop handle is stored. If one is, it stops the loop and silences
    /// either sound still playing.
    /// </summary>
    public void stopTargetSound()
    {
        if (targetSound != null)
        {
            StopCoroutine(targetSound);
            targetSound = null;
            if (SoundMenager.Singlton.twoTargetLeft.isPlaying)
            {
                SoundMenager.Singlton.twoTargetLeft.Stop();
            }
            if (SoundMenager.Singlton.oneTargetLeft.isPlaying)
            {
                SoundMenager.Singlton.oneTargetLeft.Stop();
            }
        }
    }

}
