/*
 * Runs a two-step tutorial: the ball goes to a left reference, then a right one, and each step
 * needs a shot within a mode-dependent angle range. Start dims the ball, sets up the panels for
 * the PlayerPrefs "Mode", and after 0.3 s activateImages lines up the side balls and shows the UI
 * for the current step. moveIndex picks the step: 0 is left, 1 is right and 2 calls the level win
 * through activateUI. activeSlider must set currentSlider and circles for the step before the
 * slider loop starts or stops. BallAnim slides the main ball toward a side reference one small
 * step at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class DefinedDemo2 : MonoBehaviour
{
    /// <summary>
    /// Controls whether pressBtnSound plays anything.
    /// </summary>
    public bool isSound = true;
    [Header("Panels")]
    public GameObject blackGamePlay;
    [Header("Panels")]
    public GameObject blackGamePlayFull;
    public GameObject blackGamePlayTop;
    public GameObject blackAngle1;
    public GameObject blackAngle2;
    public GameObject Ball;
    public GameObject BallText;
    public GameObject leftBallGlow;
    public GameObject rightBallGlow;
    [Header("Arrows")]
    public GameObject arrow1;
    public GameObject arrow2;
    [Header("Balls")]
    public GameObject ball1; // balls on left side
    public GameObject ball2; // balls on right side
    public GameObject ball1Demo; // mainball demo for distance refernce from left
    public GameObject ball2Demo; // mainball demo for distance refernce from right
    [Header("Buttons")]
    public GameObject leftBtn;
    public GameObject leftBtn1;
    public GameObject rightBtn;
    public GameObject leftBtnOther;
    public GameObject rightBtnOther;
    public GameObject pauseBtn;
    public GameObject infoText;
    public GameObject swipeText;
    public Slider[] sliders;
    public GameObject[] handles;
    public GameObject[] statsTxt;
    public static bool isReached;
    public bool isLeftReached;
    public bool isRightReached;
    /// <summary>
    /// Tutorial step: 0 is the left move, 1 is the right move, and 2 makes activateUI schedule the
    /// win. It also indexes handles, so only 0 or 1 are valid while the slider loop runs.
    /// </summary>
    public int moveIndex;
    public static DefinedDemo2 instance = null;
    /// <summary>
    /// World x positions of the two reference balls, recorded in activateImages after they are
    /// moved to the main ball's height.
    /// </summary>
    public float ball1Dist;
    public float ball2Dist;
    float rotLimit1;
    float rotLimit2;
    public Text txtt;
    /// <summary>
    /// Read from PlayerPrefs "Mode", which gives 0 when the key is missing. Modes 2, 3 and 4 choose
    /// angle ranges in checkCondition, and only mode 4 shows blackGamePlay at start.
    /// </summary>
    int mode;
    public bool activeTop;

    Coroutine move;
    Slider currentSlider;
    public GameObject circle1;
    public GameObject circle2;
    public GameObject circle3;
    public GameObject circle4;
    /// <summary>
    /// Two touch-circle slots that activeSlider fills for the current step. slideText and
    /// stopRoutine use them, so they stay null until activeSlider runs.
    /// </summary>
    GameObject[] circles = new GameObject[2];

    /// <summary>
    /// Once-only guards. activateUI toggles each side's button only while its counter is 0 and then
    /// increments it.
    /// </summary>
    public int leftIndex;
    public int rightIndex;
    //ForBallAnim
    Coroutine ballAnimRoutine;
    float ballY;
    void Start()
    {
        instance = this;
        // Half alpha dims the ball and its label until activategamePlayTop restores full opacity.
        Ball.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        BallText.GetComponent<TextMesh>().color = new Color(1, 1, 1, 0.5f);
        Invoke("activateImages", 0.3f);

        mode = PlayerPrefs.GetInt("Mode");
        leftBtnOther.SetActive(false);
        rightBtnOther.SetActive(false);

        blackGamePlayFull.SetActive(true);
        if (mode == 4)
        {
            blackGamePlay.SetActive(true);
        }

        rightBtn.SetActive(false);

        foreach (var stat in statsTxt)
        {
            stat.SetActive(false);
        }

        AnalyticsEvent.TutorialStart("2");
    }

    void activateImages()
    {
        // Keeps each side ball's x and sets its y to the main ball's y, so the demo copies placed
        // on them sit level with the ball.
        ball1.transform.position = new Vector2(ball1.transform.position.x, Ball.transform.position.y);
        ball2.transform.position = new Vector2(ball2.transform.position.x, Ball.transform.position.y);
        ball1Demo.transform.position = ball1.transform.position;
        ball2Demo.transform.position = ball2.transform.position;
        ball1Demo.SetActive(true);
        ball2Demo.SetActive(true);
        ball1Dist = ball1Demo.transform.position.x;
        ball2Dist = ball2Demo.transform.position.x;

        activateUI(true);

    }

    public void pressBtnSound()
    {
        // Sound plays unless both sides have been reached, and only while the game is in play and
        // isSound is set.
        if (!isLeftReached || !isRightReached)
        {
             if(GameManager.Singlton.state == GameState.play && isSound)
            {
                SoundMenager.Singlton.PlaySound(SoundGame.pressBtn);
            }
        }
    }

    public void activategamePlayTop()
    {
        // activeTop makes this run once. gamePlayOnBrick1Break dims the ball again but leaves
        // activeTop true, so this will not undo that.
        if (!activeTop)
        {

            Ball.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            BallText.GetComponent<TextMesh>().color = new Color(1, 1, 1, 1);

            blackGamePlay.SetActive(false);
            blackGamePlayTop.SetActive(true);
            activeTop = true;
        }
    }

    public void activateAngle1()
    {
        blackGamePlayTop.SetActive(false);
        blackAngle1.SetActive(true);
        blackGamePlayFull.SetActive(false);
    }

    public void activateAngle2()
    {
        blackGamePlayTop.SetActive(false);
        blackAngle2.SetActive(true);
        blackGamePlayFull.SetActive(false);
    }

    public void gamePlayOnBrick1Break()
    {
        blackAngle1.SetActive(false);
        blackGamePlay.SetActive(true);
        Ball.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        BallText.GetComponent<TextMesh>().color = new Color(1, 1, 1, 0.5f);
        blackGamePlayFull.SetActive(true);
    }

    /// <summary>
    /// On step 0 it shows or hides the info text and left ball, and toggles the left button once,
    /// replaying its tween when it is shown. Step 1 does the same for the right side. Step 2
    /// schedules the win.
    /// </summary>
    public void activateUI(bool condition)
    {
        if (moveIndex == 0)
        {


            infoText.SetActive(condition);
            ball1.SetActive(condition);

            if (leftBtn.activeInHierarchy != condition && leftIndex == 0)
            {
                leftBtn.SetActive(condition);
                if (condition)
                {
                    leftBtn.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
                }
                leftIndex++;
            }



        }
        else if (moveIndex == 1)
        {
            infoText.SetActive(condition);
            ball2.SetActive(condition);

            // If the right side is already reached, the button is not toggled. It stops taking
            // raycasts instead, its tween is killed and its scale is reset to 1.
            if (rightBtn.activeInHierarchy != condition && rightIndex == 0)
            {
                if (!isRightReached)
                {
                    rightBtn.SetActive(condition);
                }
                else
                {
                    rightBtn.GetComponent<Image>().raycastTarget = false;
                    rightBtn.GetComponent<DG.Tweening.DOTweenAnimation>().DOKill();
                    rightBtn.transform.localScale = new Vector3(1, 1, 1);
                }
                if (condition)
                {
                    rightBtn.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
                }
                rightIndex++;
            }
        }
        else if (moveIndex == 2)
        {
            // The win is delayed 0.1 s. callWin skips it while the level is paused and does not
            // retry.
            Invoke("callWin", 0.1f);
        }
    }

    void callWin()
    {
        if (!LevelManager.isPause)
        {
            LevelManager.instance.levelWin();
        }
    }

    /// <summary>
    /// True only if the side for this step has been reached and the angle lies in [rotLimit2,
    /// rotLimit1]. For example, mode 3 on step 0 allows -10.9 to -5.5, so -8 passes and logs
    /// tutorial step 1. A modes outside 2 to 4 keeps the previous limits, which are 0 and 0 before
    /// any assignment.
    /// </summary>
    public bool checkCondition(float xVal, float angle)
    {
        bool isCorrect = false;

        if (moveIndex == 0)
        {
            if (isLeftReached)
            {
                if (mode == 2 || mode == 4)
                {
                    rotLimit1 = 7.9f;
                    rotLimit2 = -6.5f;
                }
                else if (mode == 3)
                {
                    rotLimit1 = -5.5f;
                    rotLimit2 = -10.9f;
                }

                if (angle <= rotLimit1 && angle >= rotLimit2)
                {
                    isCorrect = true;
                    AnalyticsEvent.TutorialStep(1);
                }
            }
            else
            {
                isCorrect = false;
            }
        }
        else if (moveIndex == 1)
        {
            if (isRightReached)
            {
                if (mode == 2 || mode == 4)
                {
                    rotLimit1 = 6.7f;
                    rotLimit2 = -6.6f;
                }
                else if (mode == 3)
                {
                    rotLimit1 = 13.4f;
                    rotLimit2 = 6.4f;
                }

                if (angle <= rotLimit1 && angle >= rotLimit2)
                {
                    isCorrect = true;
                    AnalyticsEvent.TutorialComplete("2");
                }
            }
            else
            {
                isCorrect = false;
            }
        }

        return isCorrect;
    }

    /// <summary>
    /// Points currentSlider and circles at the current side and zeroes the slider. The hint loop
    /// starts only once that side is reached.
    /// </summary>
    public void activeSlider()
    {
        if (moveIndex == 0)
        {
            currentSlider = sliders[0];
            currentSlider.value = 0f;
            circles[0] = circle1;
            circles[1] = circle2;
            if (isLeftReached)
            {
                startRoutine();
            }
        }
        else if (moveIndex == 1)
        {
            circles[0] = circle3;
            circles[1] = circle4;

            currentSlider = sliders[1];
            currentSlider.value = 0f;

            if (isRightReached)
            {
                startRoutine();
            }
        }
    }

    /// <summary>
    /// Stops the previous loop so only one slideText drives currentSlider.
    /// </summary>
    public void startRoutine()
    {
        if (move != null)
        {
            StopCoroutine(move);
        }
        currentSlider.gameObject.SetActive(true);
        move = StartCoroutine(slideText(1f));
    }

    public void stopRoutine()
    {

        currentSlider.value = 0f;
        currentSlider.gameObject.SetActive(false);

        // Hides the hand hint for the current step, so moveIndex must be 0 or 1 here.
        handles[moveIndex].SetActive(false);
        circles[0].SetActive(false);
        circles[1].SetActive(false);

        if (move != null)
        {
            StopCoroutine(move);
        }
    }

    /// <summary>
    /// One pass plays the handle tween for 0.4 s with the slider hidden. It then shows the slider
    /// and circle one, adds circle two after 0.3 s and hides both 0.2 s later. Next it waits
    /// `time`, steps the value up nine times at 0.1 s, holds 1.5 s and resets. The first pass takes
    /// 0.4+0.3+0.2+1+0.9+1.5 = 4.3 s.
    /// </summary>
    public IEnumerator slideText(float time)
    {
        currentSlider.gameObject.SetActive(false);
        handles[moveIndex].SetActive(true);
        handles[moveIndex].GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
        yield return new WaitForSeconds(0.4f);
        currentSlider.gameObject.SetActive(true);
        handles[moveIndex].SetActive(false);
        circles[0].SetActive(true);
        yield return new WaitForSeconds(0.3f);
        circles[1].SetActive(true);
        yield return new WaitForSeconds(0.2f);
        circles[0].SetActive(false);
        circles[1].SetActive(false);
        yield return new WaitForSeconds(time);
        for (int i = 0; i <= 8; i++)
        {
            currentSlider.value++;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1.5f);
        currentSlider.value = 0f;
        // Chains the next pass and stores it in move, so stopRoutine always stops the current one.
        move = StartCoroutine(slideText(0.2f));
    }

    /// <summary>
    /// Ball 1 slides toward the left reference ball1 and ball 2 toward the right reference ball2.
    /// The right case also resets rightBtn's scale, even while a slide is already running.
    /// </summary>
    public void BallAnim(int ball, GameObject mainBall)
    {
        if (ballAnimRoutine == null)
        {
            ballY = mainBall.transform.position.y;
        }
        if (ball == 1)
        {
            if (ballAnimRoutine == null)
            {
                ballAnimRoutine = StartCoroutine(ball1Animation(mainBall, ball1));
            }
        }
        else if (ball == 2)
        {
            rightBtn.transform.localScale = new Vector3(1, 1, 1);

            if (ballAnimRoutine == null)
            {
                ballAnimRoutine = StartCoroutine(ball1Animation(mainBall, ball2));
            }
        }

    }

    /// <summary>
    /// Each call moves at most 4 × deltaTime toward the reference. At a 0.016 s frame that is 0.064
    /// units, and the next step starts as a new coroutine 0.03 s later. Within 0.2 units it stops
    /// and restores the starting height ballY, then clears ballAnimRoutine so another slide can
    /// begin.
    /// </summary>
    public IEnumerator ball1Animation(GameObject mainBall, GameObject ballReference)
    {
        mainBall.transform.position = Vector3.MoveTowards(mainBall.transform.position, ballReference.transform.position, 4 * Time.deltaTime);
        float distance = Vector3.Distance(mainBall.transform.position, ballReference.transform.position);
        if (distance > 0.2f)
        {
            yield return new WaitForSeconds(0.03f);
            StartCoroutine(ball1Animation(mainBall, ballReference));
        }
        else
        {
            mainBall.transform.position = new Vector3(mainBall.transform.position.x, ballY, mainBall.transform.position.z);
            ballAnimRoutine = null;
        }
    }

}
