/*
 * Runs a four-step aiming tutorial. Each step shows a slider hint that fills and replays until
 * stopped, and checkCondition accepts a shot only if its angle falls inside the range for the
 * current step. A wrong shot briefly flashes that step's arrow box and the swipe text. index is
 * public and is only read here. nextSlider uses it to pick the next slider, and at index 4 it ends
 * the level. Start must run first, because it sets instance and the first slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DefinedDemo1 : MonoBehaviour
{
    public GameObject sliderTxt;
    public GameObject swipeText;
    public Slider slideImg;
    public Slider slideImg2;
    public Slider slideImg3;
    public Slider slideImg1;
    /// <summary>
    /// Upper and lower angle bounds for the current step, set by checkCondition each time it is
    /// called.
    /// </summary>
    float rotLimit1;
    float rotLimit2;
    public GameObject[] statsTxt;
    public GameObject[] boxArrow;
    /// <summary>
    /// Current step, 0 to 3 for the aiming steps and 4 for the win. It also indexes boxArrow, so
    /// boxArrow needs at least four entries.
    /// </summary>
    public int index;
    /// <summary>
    /// Handle to the running slideText loop, so startRoutine and stopRoutine can stop it.
    /// </summary>
    Coroutine move;
    Slider currentSlider;
    public static DefinedDemo1 instance;

    void Start()
    {
        instance = this;

        foreach (var stat in statsTxt)
        {
            stat.SetActive(false);
        }
        currentSlider = slideImg;
        startRoutine();
    }

    public void nextSlider()
    {
        if (index == 1)
        {
            currentSlider = slideImg1;
            startRoutine();
        }
        else if (index == 2)
        {
            currentSlider = slideImg2;
            startRoutine();
        }
        else if (index == 3)
        {
            currentSlider = slideImg3;
            startRoutine();
        }
        else if (index == 4)
        {
            // currentSlider still points at the step 3 slider here, so this hides the last hint shown.
            currentSlider.gameObject.SetActive(false);
            LevelManager.instance.levelWin();
        }
    }

    /// <summary>
    /// Stops any running loop before starting a new one, so only one coroutine changes
    /// currentSlider.value at a time.
    /// </summary>
    public void startRoutine()
    {
        if (move != null)
        {
            StopCoroutine(move);
        }
        if (index != 4)
        {
            currentSlider.gameObject.SetActive(true);
            move = StartCoroutine(slideText(1f));
        }
    }

    public void stopRoutine()
    {
        sliderTxt.SetActive(false);
        currentSlider.value = 0f;
        currentSlider.gameObject.SetActive(false);

        foreach (var box in boxArrow)
        {
            box.SetActive(false);
        }
        swipeText.SetActive(false);

        StopCoroutine(move);
    }

    /// <summary>
    /// The first pass waits `time` seconds. The loop then runs i from 0 to 8, adding 1 nine times,
    /// 0.1 s apart; Unity clamps the value to the slider's maxValue. It holds for 1.5 s and resets
    /// to 0.
    /// </summary>
    public IEnumerator slideText(float time)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i <= 8; i++)
        {
            currentSlider.value++;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1.5f);
        currentSlider.value = 0f;
        // Each pass starts the next one with a 0.2 s lead and stores it in move, so stopping move
        // ends the live loop.
        move = StartCoroutine(slideText(0.2f));
    }

    /// <summary>
    /// Accepts an angle in the closed range [rotLimit2, rotLimit1]. For example, at index 1 the
    /// range is -26.5 to -14, so -20 passes and -10 fails. Any index outside 0 to 3 keeps the
    /// limits from the previous call.
    /// </summary>
    public bool checkCondition(float angle)
    {
        bool isCorrect = false;
        if (index == 0)
        {
            rotLimit1 = 19.6f;
            rotLimit2 = 9.1f;
        }
        else if (index == 1)
        {
            rotLimit1 = -14f;
            rotLimit2 = -26.5f;
        }
        else if (index == 2)
        {
            rotLimit1 = 75f;
            rotLimit2 = 67.1f;
        }
        else if (index == 3)
        {
            rotLimit1 = -67.1f;
            rotLimit2 = -76.5f;
        }

        if (angle <= rotLimit1 && angle >= rotLimit2)
        {
            isCorrect = true;
        }


        if (!isCorrect)
        {
            swipeText.SetActive(true);
            boxArrow[index].SetActive(true);
            boxArrow[index].GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
            StartCoroutine(closeBoxArrow());
            LevelPortal.isShooting = false;
        }
        return isCorrect;
    }

    /// <summary>
    /// After 1.5 s, hides the arrow and swipe text that a wrong shot turned on. It reads index at
    /// that moment, not the index from when the shot was checked.
    /// </summary>
    IEnumerator closeBoxArrow()
    {
        yield return new WaitForSeconds(1.5f);
        if (boxArrow[index] != null)
        {
            boxArrow[index].SetActive(false);
        }
        swipeText.SetActive(false);
    }

}
