/*
 * Runs a timed tutorial in stages, each chained to the next by Invoke with a delay. The first
 * stage hides the ball and static buttons, shows the overlay and the first highlights, and blinks
 * them. The second and third stages swap in the next highlights and pause the previous tweens. The
 * last stages show the moving buttons, then swap them back for the static ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Demo3 : MonoBehaviour
{
    public GameObject gamePlayBlack;
    public GameObject[] black1;
    public GameObject[] black2;
    public GameObject[] black3;


    public GameObject ball;
    public GameObject[] blinkFirstDemo;
    public GameObject[] blinkSecondDemo;
    public GameObject[] blinkThirdDemo;
    public GameObject[] ballMoveBtns;
    public GameObject[] ballStaticBts;

 

    // Start is called before the first frame update
    void Start()
    {
        // The stages are found by method name in Invoke strings, so renaming a stage method breaks
        // the chain without a compile error.
        Invoke("activateFirstDemo", 0.1f);
    }
  
    void activateFirstDemo()
    {
        foreach(GameObject go in ballStaticBts)
        {
            go.SetActive(false);
        }
        ball.SetActive(false);


        gamePlayBlack.SetActive(true);

        foreach(GameObject go in black1)
        {
            go.SetActive(true);
        }

        // Only the third element of black3 shows here, so black3 needs at least three elements.
        black3[2].SetActive(true);

        SoundMenager.Singlton.PlaySound(SoundGame.demo3Sound);
        StartCoroutine(startAnimation(blinkFirstDemo));
        // The blink restarts at 0, 1 and 2 seconds, so this 2.3 second delay lets the last restart
        // happen before the next stage pauses the tweens.
        Invoke("activateSecondDemo", 2.3f);
    }


    void activateSecondDemo()
    {
        foreach(GameObject go in blinkFirstDemo)
        {
            go.GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
        }
        foreach(GameObject go in black1)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in black2)
        {
            go.SetActive(true);
        }
        StartCoroutine(startAnimation(blinkSecondDemo));
        // The same timing applies here: restarts at 0, 1 and 2 seconds, then a pause at 2.4
        // seconds.
        Invoke("activateThirdDemo", 2.4f);
    }

    IEnumerator startAnimation(GameObject[] demoBlink)
    {
        // Three passes, each restarting every tween and waiting one second. The coroutine ends
        // about three seconds after it starts, and every object needs a DOTweenAnimation.
        for (int i = 0; i < 3; i++)
        {
            foreach (GameObject go in demoBlink)
            {
                go.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart(false);

            }
            yield return new WaitForSeconds(1f);

        }
    }


    void activateThirdDemo()
    {
        // The overlay is hidden here while all of black3 and the ball are shown.
        gamePlayBlack.SetActive(false);

        foreach(GameObject go in black2)
        {
            go.SetActive(false);
        }

        foreach(GameObject go in black3)
        {
            go.SetActive(true);
        }
        ball.SetActive(true);

        foreach(GameObject go in blinkSecondDemo)
        {
            go.GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
        }
        


        foreach (GameObject go in blinkThirdDemo)
        {
            go.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
        }

        Invoke("closeAllDemo",1f);
    }


    void closeAllDemo()
    {
        foreach (GameObject go in black3)
        {
            go.SetActive(false);
        }

        foreach (GameObject go in blinkThirdDemo)
        {
            go.GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
        }


        foreach (GameObject go in ballMoveBtns)
        {
            go.SetActive(true);
            go.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart(false);
        }

        Invoke("activateBallBtn",1f);
    }


    /// <summary>
    /// This restores the static buttons that the first stage hid, leaving the moving buttons
    /// hidden.
    /// </summary>
    void activateBallBtn()
    {
        foreach(GameObject go in ballMoveBtns)
        {
            go.SetActive(false);
        }
        foreach(GameObject go in ballStaticBts)
        {
            go.SetActive(true);
        }
    }
   
}
