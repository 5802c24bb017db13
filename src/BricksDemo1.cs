/*
 * Runs a step-by-step tutorial in which each step shows one box, one brick UI that takes pointer
 * input, and a looping hint where an arrow and a hand image animate through DOTween. moveIndex is
 * the shared step counter. nextUI advances it, activeNextUI prepares the next step after a short
 * delay, and once moveIndex equals the length of bricksArrow the start button and gameplay arrows
 * appear. The hint loop lives in the move coroutine, which startRoutine restarts and stopRoutine
 * ends together with the drag sound. deactiveStartArrow or startLevel2 then hands control to the
 * Demo1 component on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class BricksDemo1 : MonoBehaviour
{
    public GameObject[] bricksArrow, handsAnim, handImg, boxes, sliderCircles, boxArrows;
    public GameObject blackdown, blackUp;
    [Header("Move Bricks Animation")]
    public GameObject arrowsGamePlay;
    public GameObject warningText;
    public Slider[] sliders;
    public List<GameObject> bricksUi = new List<GameObject>();
    public string[] gridPos;
    public int moveIndex;
    public GameObject startBtn, leftBtn, rightBtn, info, editBtn, undoBtn;
    public bool isSound = true;
    Slider currentSlider;
    GameObject currentBox;
    Coroutine move;

    public static BricksDemo1 instance;
    int mode;
    /// <summary>
    /// Start position of the current step's arrow, saved before its tween moves it so each hint
    /// pass can put it back.
    /// </summary>
    Vector3 bricksArrowPos = Vector3.zero;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        if (blackUp != null)
        {
            blackUp.SetActive(true);
            blackdown.SetActive(true);
        }

        if (undoBtn != null)
        {
            undoBtn.SetActive(false);
        }

        startBtn.SetActive(false);
        boxes[moveIndex].SetActive(true);
        info.SetActive(true);
        bricksArrowPos = bricksArrow[0].transform.position;
        // Delayed by 0.3 s, the same pause activeNextUI uses between later steps; currentBox is
        // only set once this runs.
        Invoke("activateCurrentBrickUI", 0.3f);
        startRoutine();
        Invoke("dragSound", 0.5f);
        // Mode 2 reports tutorial "3" and mode 3 reports "4"; any other mode reports nothing.
        mode = PlayerPrefs.GetInt("Mode");
        if (mode==2)
        {
            AnalyticsEvent.TutorialStart("3");
        }
        else if(mode==3)
        {
            AnalyticsEvent.TutorialStart("4");
        }
    }

    public void dragSound()
    {
        // Reschedules itself every 5 s until the last step is passed, and the chain ends once
        // moveIndex equals bricksArrow.Length. After stopRoutine clears isSound, the chain keeps
        // ticking but plays nothing.
        if (moveIndex != bricksArrow.Length)
        {
            if (isSound)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.dragCube);
            }

            Invoke("dragSound", 5);
        }
    }

    void activateCurrentBrickUI()
    {
        // Hides every brick UI and turns off its raycasts, so only the current step's brick
        // receives pointer events.
        foreach (GameObject box in bricksUi)
        {
            box.GetComponent<Image>().raycastTarget = false;
            box.SetActive(false);
        }
            bricksUi[moveIndex].SetActive(true);
            bricksUi[moveIndex].GetComponent<Image>().raycastTarget = true;
            currentBox = bricksUi[moveIndex];

    }

    public void nextUI()
    {
       
        boxes[moveIndex].SetActive(false);
        moveIndex++;
        // Example with three arrows: leaving step 1 makes moveIndex 2 and opens the next step;
        // leaving step 2 makes it 3, the first test fails and the second shows the start button.
        if (moveIndex < bricksArrow.Length)
        {

            StartCoroutine(activeNextUI());
        }
        if (moveIndex == bricksArrow.Length)
        {
            startBtn.SetActive(true);
            arrowsGamePlay.SetActive(true);
            SoundMenager.Singlton.PlaySound(SoundGame.startBtn);
        }


    }

    IEnumerator activeNextUI()
    {
        yield return new WaitForSeconds(0.3f);
        boxes[moveIndex].SetActive(true);
        currentSlider = sliders[moveIndex];

        // Read after the delay, so it is the new step's arrow position.
        bricksArrowPos = bricksArrow[moveIndex].transform.position;
        activateCurrentBrickUI();
        startRoutine();
    }
    public void deactiveStartArrow()
    {
        arrowsGamePlay.SetActive(false);
        // Turns on the Demo1 component on this object. startLevel2 does the same but leaves the
        // side buttons and the dark overlays as they are.
        gameObject.GetComponent<Demo1>().enabled = true;
        leftBtn.SetActive(false);
        rightBtn.SetActive(false);
        info.SetActive(false);
        editBtn.SetActive(false);
        if (blackUp != null)
        {

            blackUp.SetActive(false);
            blackdown.SetActive(false);
        }

    }

    public void startLevel2()
    {
        arrowsGamePlay.SetActive(false);
        gameObject.GetComponent<Demo1>().enabled = true;
        info.SetActive(false);
        editBtn.SetActive(false);
    }

    public void startRoutine()
    {
        if (move != null)
        {
            StopCoroutine(move);
        }

        move = StartCoroutine(slideText(1));
    }

    public void activateArrow()
    {
        boxArrows[moveIndex].SetActive(true);
        warningText.SetActive(true);
        StartCoroutine(closeWarningStuff());
    }

    IEnumerator closeWarningStuff()
    {
        // Copied before the wait because moveIndex may advance during the 1.5 s, and the arrow
        // hidden here must be the one that was shown.
        int index = moveIndex;
        yield return new WaitForSeconds(1.5f);
        boxArrows[index].SetActive(false);
        warningText.SetActive(false);
    }

    public void stopRoutine()
    {
        bricksArrow[moveIndex].SetActive(false);
        // Only the latest pass needs stopping, since slideText stores each new pass in move.
        StopCoroutine(move);
        isSound = false;
        if (SoundMenager.Singlton.dragCube.isPlaying)
        {
            SoundMenager.Singlton.dragCube.Stop();
        }
    }


    public IEnumerator slideText(float time)
    {

        // Puts the arrow back where the step began, undoing the previous pass's tween.
        bricksArrow[moveIndex].transform.position = bricksArrowPos;
        yield return new WaitForSeconds(time);
        bricksArrow[moveIndex].SetActive(true);
        handsAnim[moveIndex].GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(0.6f);
        handImg[moveIndex].SetActive(true);
        bricksArrow[moveIndex].GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(1.7f);
        bricksArrow[moveIndex].GetComponent<DOTweenAnimation>().DOPause();
        handImg[moveIndex].GetComponent<DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(2f);
        handImg[moveIndex].GetComponent<DOTweenAnimation>().DOPause();
        bricksArrow[moveIndex].SetActive(false);
        handImg[moveIndex].SetActive(false);

        // Chains the next pass after 0.2 s and stores it in move, so startRoutine and stopRoutine
        // always hold the pass that is running.
        move = StartCoroutine(slideText(0.2f));
    }

}
