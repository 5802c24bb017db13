global using GameState = GameManager.State;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shooter. A touch and a swipe aim from the ball, and the release shoots the balls one after
/// another at that angle, unless a tutorial refuses it. The balls fly as points, bounce off the
/// solid boxes and lower the count of each brick they hit; a turn ends when every ball is back on
/// the ball's line, where the first one landed.
/// </summary>
public class GameManager : MonoBehaviour
{
    // The player may aim in play, which the pause and the tutorials also call Idle.
    public enum State { Idle, Aim, Shoot, play = Idle }

    public static GameManager Singlton;
    public static bool checkFailCondition;
    public static Vector3 endBallPos;

    public Transform Ball;
    public State state;
    // Shown while the swipe gives no angle to shoot at; a release there takes the aim back.
    public GameObject crossBtn;
    public GameObject ammo;
    public GameObject[] appreciationImages;
    public int ballCount = 10;
    public float ballSpeed = 15f;

    Vector3 touchStart;
    Vector2 direction;
    float angle;
    bool isAimValid;
    int returned;
    Coroutine shootRoutine;
    List<GameObject> balls = new List<GameObject>();
    List<Vector2> directions = new List<Vector2>();
    int mode;

    void Awake()
    {
        Singlton = this;
        mode = PlayerPrefs.GetInt("Mode");
    }

    void Start()
    {
        endBallPos = Ball.position;
        BallsShopManager.instance.changeAmmoTexture(Ball.gameObject);
    }

    void Update()
    {
        if (state == State.Idle && Input.GetMouseButtonDown(0) && !LevelManager.isPause)
        {
            touchAim();
        }
        else if (state == State.Aim)
        {
            if (Input.GetMouseButton(0))
            {
                aim();
            }
            if (Input.GetMouseButtonUp(0))
            {
                release();
            }
        }
        else if (state == State.Shoot)
        {
            moveBalls();
        }
    }

    void touchAim()
    {
        // Before the ball is on its target the two-sided tutorial asks for the button instead.
        if (DefinedDemo2.instance != null && !DefinedDemo2.isReached)
        {
            DefinedDemo2.instance.pressBtnSound();
            return;
        }
        touchStart = Input.mousePosition;
        isAimValid = false;
        state = State.Aim;
        // The tutorial hints stop on touch.
        if (Demo1.instance != null)
        {
            Demo1.instance.stopAnim();
        }
        if (DefinedDemo1.instance != null)
        {
            DefinedDemo1.instance.stopRoutine();
        }
        if (DefinedDemo2.instance != null)
        {
            DefinedDemo2.instance.stopRoutine();
        }
    }

    /// <summary>
    /// The angle is 0 straight up and grows to the left; up to 80 degrees either way can be shot.
    /// The aim line's box spans the aim, so that ArrowCollision finds the hurdles in its way.
    /// </summary>
    void aim()
    {
        Vector2 swipe = Input.mousePosition - touchStart;
        direction = swipe.normalized;
        angle = Mathf.Atan2(-swipe.x, swipe.y) * Mathf.Rad2Deg;
        isAimValid = swipe.magnitude > 0.2f && Mathf.Abs(angle) < 80f;
        crossBtn.SetActive(!isAimValid);
        GameObject line = BallsShopManager.instance.lineRenderer;
        line.SetActive(isAimValid);
        if (isAimValid)
        {
            BallsShopManager.instance.changeLineRendererTexture();
            Vector3 end = Ball.position + (Vector3)(direction * 10f);
            line.GetComponent<LineRenderer>().SetPosition(0, Ball.position);
            line.GetComponent<LineRenderer>().SetPosition(1, end);
            line.transform.position = (Ball.position + end) * 0.5f;
            line.transform.localScale = new Vector3(Mathf.Abs(end.x - Ball.position.x) + 0.1f, Mathf.Abs(end.y - Ball.position.y), 1);
        }
    }

    void release()
    {
        state = State.Idle;
        crossBtn.SetActive(false);
        BallsShopManager.instance.lineRenderer.SetActive(false);
        if (!isAimValid)
        {
            if (Demo1.instance != null)
            {
                Demo1.instance.playAnim();
            }
            return;
        }
        LevelPortal.isShooting = true;
        // A refused angle clears isShooting in DefinedDemo1 itself.
        if (DefinedDemo1.instance != null && !DefinedDemo1.instance.checkCondition(angle))
        {
            return;
        }
        if (DefinedDemo2.instance != null && !DefinedDemo2.instance.checkCondition(Ball.position.x, angle))
        {
            LevelPortal.isShooting = false;
            return;
        }
        Fail.instance.shoot();
        returned = 0;
        state = State.Shoot;
        shootRoutine = StartCoroutine(launchBalls());
    }

    IEnumerator launchBalls()
    {
        for (int i = 0; i < ballCount; i++)
        {
            GameObject ball = Instantiate(ammo, Ball.position, Quaternion.identity);
            BallsShopManager.instance.changeAmmoTexture(ball);
            balls.Add(ball);
            directions.Add(direction);
            yield return new WaitForSeconds(0.08f);
        }
    }

    void moveBalls()
    {
        for (int i = balls.Count - 1; i >= 0; i--)
        {
            Vector2 position = balls[i].transform.position;
            Vector2 dir = directions[i];
            float distance = ballSpeed * Time.deltaTime;
            for (int bounce = 0; bounce < 4 && distance > 0; bounce++)
            {
                RaycastHit2D hit = Physics2D.Raycast(position, dir, distance);
                if (hit.collider == null)
                {
                    position = position + dir * distance;
                    break;
                }
                position = hit.point + hit.normal * 0.01f;
                distance = distance - hit.distance;
                dir = Vector2.Reflect(dir, hit.normal);
                if (hit.collider.tag == "BallBrick")
                {
                    hitBrick(hit.collider.GetComponent<Brick>());
                }
            }
            balls[i].transform.position = position;
            directions[i] = dir;
            if (dir.y < 0 && position.y <= Ball.position.y)
            {
                if (returned == 0)
                {
                    endBallPos = new Vector3(position.x, Ball.position.y, Ball.position.z);
                }
                returned++;
                Destroy(balls[i]);
                balls.RemoveAt(i);
                directions.RemoveAt(i);
            }
        }
        if (returned == ballCount)
        {
            if (DefinedDemo1.instance != null)
            {
                DefinedDemo1.instance.index++;
                DefinedDemo1.instance.nextSlider();
            }
            callEnd();
        }
    }

    void hitBrick(Brick brick)
    {
        brick.brickCount--;
        if (brick.brickCount > 0)
        {
            brick.UpdateCount();
            return;
        }
        // Hidden at once, so that no other ball hits it before it is destroyed.
        brick.activateParticles();
        brick.gameObject.SetActive(false);
        Destroy(brick.gameObject);
        Fail.instance.targetTxt.text = GameObject.FindGameObjectsWithTag("BallBrick").Length.ToString();
        if (Demo1.instance != null)
        {
            Demo1.instance.countLeftBrick();
        }
        if (mode == 0 && LoadLevel.isDemo)
        {
            CustomDemo.instance.checkLeftBrick();
        }
        // The two-sided tutorial moves on to its other side, and wins after the second.
        if (DefinedDemo2.instance != null)
        {
            if (DefinedDemo2.instance.moveIndex == 0)
            {
                DefinedDemo2.instance.gamePlayOnBrick1Break();
            }
            DefinedDemo2.instance.moveIndex++;
            DefinedDemo2.isReached = false;
            DefinedDemo2.instance.activateUI(true);
        }
    }

    /// <summary>
    /// Ends the turn: the balls go and the ball waits where the first one landed. With
    /// LevelPortal.iscallEnd set (pause, back to edit) that is all; otherwise the turn is counted
    /// and the level may be won or lost, except in the tutorials that win by their own steps.
    /// </summary>
    public void callEnd()
    {
        if (shootRoutine != null)
        {
            StopCoroutine(shootRoutine);
        }
        foreach (GameObject ball in balls)
        {
            Destroy(ball);
        }
        balls.Clear();
        directions.Clear();
        state = State.Idle;
        LevelPortal.isShooting = false;
        crossBtn.SetActive(false);
        BallsShopManager.instance.lineRenderer.SetActive(false);
        if (LevelPortal.iscallEnd)
        {
            return;
        }
        Ball.position = endBallPos;
        foreach (Brick brick in LevelPortal.instance.activatedBrick)
        {
            brick.deactivateParticles();
        }
        int bricksLeft = GameObject.FindGameObjectsWithTag("BallBrick").Length;
        if (Demo1.instance != null)
        {
            if (bricksLeft > 0)
            {
                Demo1.instance.playAnim();
            }
            else
            {
                Demo1.instance.stopTargetSound();
            }
        }
        if (DefinedDemo1.instance == null && DefinedDemo2.instance == null && !(mode == 0 && LoadLevel.isDemo))
        {
            Fail.instance.endTurn(bricksLeft);
        }
    }

    public void closeAppreciationImages()
    {
        foreach (GameObject image in appreciationImages)
        {
            image.SetActive(false);
        }
    }

    // The tutorial's last brick is broken.
    public void demo1Appreciation()
    {
        appreciationImages[0].SetActive(true);
        Invoke("closeAppreciationImages", 1.5f);
    }
}
