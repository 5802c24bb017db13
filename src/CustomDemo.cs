/*
 * Drives the tutorial for building a custom level: the player fills boxes in order, picks two
 * hurdles, saves, and finishes after two calls of checkLeftBrick. moveIndex is the step counter
 * shared by every method. nextUI advances it and chooses the next step; steps 2 and 3 wait for a
 * hurdle press, and the step equal to bricksArrow.Length unlocks saving. Two looping coroutines
 * run the hints: move plays the arrow and hand for a box, and arrowAnim points at the hurdle to
 * choose. CreateLevel calls activateStartBtn after the save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class CustomDemo : MonoBehaviour
{
    public GameObject[] bricks, hurdles, objectsToActive, hurdlesToDeactive, boxes, bricksArrow, handImg, deactivateOnWin, btnsToDeactive;
    public string[] gridPos;
    public Slider[] sliders;
    public GameObject[] boxArrows;
    public GameObject startBtn, arrow1Hurdle, arrow2Hurdle, saveBtn, arrow1Circle, arrow2Circle,turnTitle,turnTxt;
    public GameObject arrowsGamePlay, arrowSave;
    public GameObject[] closeHurdlePanelBtn;
    public GameObject warningText;
    public int moveIndex;
    Slider currentSlider;
    int totalBricks;

    public static CustomDemo instance;


    Coroutine move, arrowAnim;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        startBtn.SetActive(false);
        turnTxt.SetActive(false);
        turnTitle.SetActive(false);
        initializeDemo();
        AnalyticsEvent.TutorialStart("5");
    }

    /// <summary>
    /// Everything editable starts hidden or locked. Only the first highlight and the first box are
    /// shown, and hurdle images ignore raycasts so they take no pointer events.
    /// </summary>
    void initializeDemo()
    {
        foreach (GameObject brick in bricks)
        {
            brick.SetActive(false);
        }
        foreach (GameObject hurdle in hurdles)
        {
            hurdle.SetActive(false);
        }
        foreach(GameObject btn in btnsToDeactive)
        {
            btn.GetComponent<Button>().interactable = false;
        }
        foreach (GameObject hurdle in hurdlesToDeactive)
        {
            hurdle.GetComponent<Image>().raycastTarget = false;
        }
        objectsToActive[0].SetActive(true);
        boxes[0].SetActive(true);
        foreach (GameObject btn in closeHurdlePanelBtn)
        {
            btn.SetActive(false);
        }
        startRoutine();
    }
    public void startRoutine()
    {
        if (move != null)
        {
            StopCoroutine(move);
        }

        move = StartCoroutine(slideText(1));
    }

    public IEnumerator slideText(float time)
    {
        yield return new WaitForSeconds(time);
        bricksArrow[moveIndex].SetActive(true);
        bricksArrow[moveIndex].GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(1.7f);
        bricksArrow[moveIndex].GetComponent<DOTweenAnimation>().DOPause();
        handImg[moveIndex].GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(1.5f);
        bricksArrow[moveIndex].SetActive(false);
        handImg[moveIndex].GetComponent<DOTweenAnimation>().DOPause();
        // Each pass starts the next one after 0.2 s and stores it in move, so stopRoutine and
        // startRoutine stop the pass that is running.
        move = StartCoroutine(slideText(0.2f));
    }

    public void stopRoutine()
    {
        bricksArrow[moveIndex].SetActive(false);
        StopCoroutine(move);
    }

    public void nextUI()
    {

        boxes[moveIndex].SetActive(false);
        moveIndex++;
        // Steps 2 and 3 are tested first, so they take precedence over the general case. Their box
        // opens only after hurdle1Pressed or hurdle2Pressed.
        if (moveIndex == 2)
        {
            arrow1Hurdle.SetActive(true);
            activateCurrentBrickUI();
            arrowAnim = StartCoroutine(startArrow1Anim());
        }
        else if (moveIndex == 3)
        {
            LevelPortal.instance.pauseBtn.SetActive(true);
            LevelPortal.instance.rectHurdleList.SetActive(false);
            arrow2Hurdle.SetActive(true);
            activateCurrentBrickUI();
            arrowAnim = StartCoroutine(startArrow2Anim());
        }

        else if (moveIndex < bricksArrow.Length)
        {

            StartCoroutine(activeNextUI());
        }
        else if (moveIndex == bricksArrow.Length)
        {
            LevelPortal.instance.pauseBtn.SetActive(true);
            LevelPortal.instance.squareHurdleList.SetActive(false);
            saveBtn.GetComponent<Button>().interactable = true;
            arrowSave.SetActive(true);
        }
    }

    IEnumerator startArrow1Anim()
    {
        arrow1Hurdle.GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(2f);
        arrow1Circle.GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(1f);
        // Reassigned on every pass, so hurdle1Pressed stops the pass that is running.
        arrowAnim = StartCoroutine(startArrow1Anim());
    }

    IEnumerator startArrow2Anim()
    {
        arrow2Hurdle.GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(2f);
        arrow2Circle.GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(1f);
        arrowAnim = StartCoroutine(startArrow2Anim());
    }
    IEnumerator activeNextUI()
    {
        yield return new WaitForSeconds(0.2f);
        boxes[moveIndex].SetActive(true);
        currentSlider = sliders[moveIndex];
        activateCurrentBrickUI();
        startRoutine();
    }

    void activateCurrentBrickUI()
    {
        // Only the highlight for the current step stays visible.
        foreach (GameObject item in objectsToActive)
        {
            item.SetActive(false);
        }
        objectsToActive[moveIndex].SetActive(true);

    }

    public void activateArrow()
    {
        boxArrows[moveIndex].SetActive(true);
        warningText.SetActive(true);
        StartCoroutine(closeWarningStuff());
    }

    IEnumerator closeWarningStuff()
    {
        // Copied before the wait, so the arrow hidden is the one that was shown even if moveIndex
        // moves on during the 1.5 s.
        int index = moveIndex;
        yield return new WaitForSeconds(1.5f);
        boxArrows[index].SetActive(false);
        warningText.SetActive(false);
    }

    public void hurdle1Pressed()
    {
        arrow1Hurdle.SetActive(false);
        // Ends the arrow loop started in nextUI, then opens this step's box and restarts the box
        // hint.
        StopCoroutine(arrowAnim);
        objectsToActive[moveIndex].SetActive(false);
        boxes[moveIndex].SetActive(true);
        currentSlider = sliders[moveIndex];
        startRoutine();
    }

    public void hurdle2Pressed()
    {
        arrow2Hurdle.SetActive(false);
        StopCoroutine(arrowAnim);
        objectsToActive[moveIndex].SetActive(false);
        boxes[moveIndex].SetActive(true);
        currentSlider = sliders[moveIndex];
        startRoutine();
    }

    /// <summary>
    /// Reached from CreateLevel.createLevel once the demo level is saved.
    /// </summary>
    public void activateStartBtn()
    {
        arrowSave.SetActive(false);
        saveBtn.SetActive(false);
        startBtn.SetActive(true);
        arrowsGamePlay.SetActive(true);
    }

    public void checkLeftBrick()
    {
        // Example: the first call sets the target to 1. The second makes the count 2, sets the
        // target to 0, hides the demo controls and calls the win 0.7 s later. The win runs only
        // when the count is exactly 2.
        totalBricks++;
        Fail.instance.targetTxt.GetComponent<DOTweenAnimation>().DORestart(false);
        Fail.instance.targetTitle.GetComponent<DOTweenAnimation>().DORestart(false);
        Fail.instance.targetTxt.text = "1";
        if (totalBricks == 2)
        {
            Fail.instance.targetTxt.text = "0";
            LevelPortal.instance.deactivateOnDemoWin();
            foreach (GameObject item in deactivateOnWin)
            {
                item.SetActive(false);
            }

            Invoke("callWin", 0.7f);
        }


    }

    void callWin()
    {
        LevelManager.instance.customDemoCompleted();
    }
}
