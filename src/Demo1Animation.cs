/*
 * Plays an intro animation before the Demo1 tutorial. It runs the game 20% faster, hides
 * toDeactiveStart and shows toActiveStart. animationRoutine then advances by animIndex: tap the
 * hand, slide it toward its reference, and reveal the balls one by one. The public animUpComplete
 * swaps the background and plays the break effect (stage 3). animComplete counts finished balls,
 * and after the last one stage 4 restores the hidden objects, enables Demo1 and sets time back to
 * normal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Demo1Animation : MonoBehaviour {

    public Sprite backgroundNew;
    public GameObject[] toDeactiveStart;
    public GameObject toActiveStart;
    public GameObject otherDemo;

    public GameObject touchCircle1;
    public GameObject touchCircle2;
    public GameObject breakEffect;
    public GameObject hand;
    public GameObject arrow;
    public GameObject handRerfernce;
    public GameObject ballReferenceUp;
    public GameObject ballReferenceDown;
    public GameObject ballParent;
    public GameObject text;
    public List<GameObject> balls;
    /// <summary>
    /// animIndex is the current stage, ballIndex is the next ball to reveal, and ballReached counts
    /// balls passed to animComplete.
    /// </summary>
    int animIndex = 0, ballIndex = 0, ballReached = 0;
    bool moveUp = true;

	void Start ()
    {
        // Scales every WaitForSeconds and deltaTime-driven move, so a 0.3 s wait lasts 0.25 real
        // seconds. Stage 4 restores 1.
        Time.timeScale = 1.2f;
        foreach (var item in toDeactiveStart)
        {
            item.SetActive(false);
        }
        toActiveStart.SetActive(true);

        StartCoroutine(animationRoutine());
    }

    IEnumerator animationRoutine()
    {
        if (animIndex == 0)
        {
            yield return new WaitForSeconds(0.3f);
            hand.GetComponent<DOTweenAnimation>().DORestart();
            yield return new WaitForSeconds(0.4f);
            touchCircle1.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            touchCircle2.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            touchCircle1.SetActive(false);
            touchCircle2.SetActive(false);
            arrow.SetActive(true);
            animIndex = 1;
            StartCoroutine(animationRoutine());
        }

        else if (animIndex == 1)
        {
            // Each step moves the hand 9 × deltaTime every 0.1 s and ends once it is within 5
            // units of handRerfernce.
            float distance = Vector3.Distance(hand.transform.position, handRerfernce.transform.position);
            if (distance > 5)
            {
                hand.transform.position = Vector3.MoveTowards(hand.transform.position, handRerfernce.transform.position, Time.deltaTime * 9);
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(animationRoutine());
            }
            else
            {
                arrow.SetActive(false);
                hand.SetActive(false);
                animIndex = 2;

                StartCoroutine(animationRoutine());
            }
        }

        else if (animIndex == 2)
        {
            // Reveals one ball every 0.2 s. After the last ball the chain stops without moving to
            // another stage. balls must not be empty.
            balls[ballIndex].SetActive(true);
            if (ballIndex < balls.Count - 1)
            {
                ballIndex++;
                yield return new WaitForSeconds(0.2f);
                StartCoroutine(animationRoutine());
            }

        }

        else if (animIndex == 3)
        {
            breakEffect.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            breakEffect.SetActive(false);

        }
        else if (animIndex == 4)
        {
            text.SetActive(true);
            yield return new WaitForSeconds(1.2f);
            text.SetActive(false);
            toActiveStart.SetActive(false);
            foreach (var item in toDeactiveStart)
            {
                item.SetActive(true);
            }
            // Enabling Demo1 starts the tutorial, and its Start runs on this first enable.
            otherDemo.GetComponent<Demo1>().enabled = true;
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Hides the finished ball and counts it. The call that brings the count to balls.Count starts
    /// stage 4; with 5 balls that is the fifth call. The guard ignores any calls after that.
    /// </summary>
    public void animComplete(GameObject ball)
    {
        
        ball.SetActive(false);

        if(ballReached < balls.Count)
        { 
            ballReached++;
            if(ballReached == balls.Count)
            {
                animIndex = 4;
                StartCoroutine(animationRoutine());
            }
        }
    }

    /// <summary>
    /// Swaps the full-screen image to backgroundNew and runs the stage 3 break effect. It does the
    /// same each time it is called.
    /// </summary>
    public void animUpComplete()
    {
        toActiveStart.GetComponent<Image>().sprite = backgroundNew;
        animIndex = 3;
        StartCoroutine(animationRoutine());
    }
}
