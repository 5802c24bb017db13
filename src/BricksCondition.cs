/*
 * Sets up a level's brick palette and its marked cells. It spawns one UI tile per entry in bricks,
 * and places reserved and allowed hurdle markers at cells that PreDefinedLevels resolves. Reserved
 * cells are tagged through setCellTag, and allowed markers are shown only where calculateCellTag
 * returns true. checkCondition requires every brick to be activated through LevelPortal, and
 * checkRemainingBricks counts placements down and animates the start button at zero.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;


public class BricksCondition : MonoBehaviour
{
    public List<string> bricks;
    public GameObject bricksUI;
    public GameObject conditionWarning;
    public List<GameObject> brickBgImg;
    public GameObject bricksParent;
    public GameObject startBtn;
    public List<Brick> brickList = new List<Brick>();
    public GameObject reservedPrefab;
    public GameObject allowedPrefab;
    public int totalBricks;
    private Vector3 reservedPos = Vector3.zero;
    public List<GameObject> reservedList = new List<GameObject>();
    private Vector3 allowedPos = Vector3.zero;
    public List<GameObject> allowedList = new List<GameObject>();
    public List<string> reservedPosition;
    public List<string> allowedPosition;
    private int level = 0;
    public static BricksCondition instance;
    private int reservedCell;
    private GameObject reservedHurdle;
    private int allowedCell;
    private GameObject allowedHurdle;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // totalBricks starts at the entry count and checkRemainingBricks counts it down.
        // populateBricks runs after 0.1 s and uses the value at that time.
        totalBricks = bricks.Count;
        level = PlayerPrefs.GetInt("Current");
        // Bricks fill after 0.1 s. Reserved cells appear after 0.5 s, then the allowed ones.
        Invoke("populateBricks", 0.1f);
        StartCoroutine(activateReservedHurdle());
        StartCoroutine(activateAllowed());
    }

    IEnumerator activateReservedHurdle()
    {
        // Scale is relative to a 1.6 aspect ratio, so at 0.5625 markers shrink to about 0.35 of
        // their prefab size. The aspect is read before the wait.
        float multiplier = Camera.main.aspect / 1.6f;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < reservedPosition.Count; i++)
        {
            reservedPos = PreDefinedLevels.instance.calculatePosition(reservedPosition[i]);
            // cellIndex is read right after calculatePosition for the same position string.
            reservedCell = PreDefinedLevels.instance.cellIndex;
            reservedHurdle = Instantiate(reservedPrefab);
            reservedHurdle.transform.localScale = new Vector3(reservedHurdle.transform.localScale.x * multiplier,
                                                              reservedHurdle.transform.localScale.y * multiplier, 1);
            reservedHurdle.transform.position = reservedPos;
            reservedList.Add(reservedHurdle);
            PreDefinedLevels.instance.setCellTag(reservedCell);
        }
        activateReservedList();
    }
    public void activateReservedList()
    {
        for (int i = 0; i < reservedList.Count; i++)
        {
            reservedList[i].SetActive(true);
        }
    }
    public void deactivateReservedList()
    {
        for (int i = 0; i < reservedList.Count; i++)
        {
            reservedList[i].SetActive(false);
        }
    }

    public void populateBricks()
    {
        // brickBgImg needs at least totalBricks entries. Tile i sits on background i, and every
        // tile takes the scale of background 0.
        for (int i = 0; i < totalBricks; i++)
        {
            GameObject ui = Instantiate(bricksUI, transform);
            ui.transform.SetParent(bricksParent.transform);
            ui.transform.position = brickBgImg[i].transform.position;
            ui.transform.localScale = brickBgImg[0].transform.localScale;
            ui.transform.GetChild(0).GetComponent<Text>().text = bricks[i];
            ui.SetActive(true);
            // On level 1 the tiles are also registered with BricksDemo1.
            if (level == 1)
            {
                BricksDemo1.instance.bricksUi.Add(ui);
            }
        }
    }

    public bool checkCondition()
    {
        // The list is rebuilt on each call, so the check counts the bricks active at that moment.
        // It passes only when that count equals the number of entries in bricks.
        brickList.Clear();
        foreach (var item in LevelPortal.instance.activatedBrick)
        {
            brickList.Add(item);
        }

        if (brickList.Count == bricks.Count)
        {
            return true;
        }

        else
        {
            SoundMenager.Singlton.PlaySound(SoundGame.dragAllCubes);
            StartCoroutine(warningRoutine());
            return false;
        }
    }

    IEnumerator warningRoutine()
    {
        conditionWarning.SetActive(true);
        yield return new WaitForSeconds(2f);
        conditionWarning.SetActive(false);
    }

    public void checkRemainingBricks()
    {
        // The count never drops below 0, and once it reaches 0 every later call replays the start
        // button tween.
        if (totalBricks > 0)
        {
            totalBricks = totalBricks - 1;
        }
        if (totalBricks == 0)
        {
            LoadDefinedLevel.instance.startBtn.GetComponent<DOTweenAnimation>().DORestart(false);
        }
    }

    IEnumerator activateAllowed()
    {
        float multiplier = Camera.main.aspect / 1.6f;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < allowedPosition.Count; i++)
        {
            allowedPos = PreDefinedLevels.instance.calculatePosition(allowedPosition[i]);
            allowedCell = PreDefinedLevels.instance.cellIndex;
            allowedHurdle = Instantiate(allowedPrefab);
            allowedHurdle.transform.localScale = new Vector3(allowedHurdle.transform.localScale.x * multiplier,
                                                             allowedHurdle.transform.localScale.y * multiplier, 1);
            allowedHurdle.transform.position = allowedPos;
            // Each allowed marker is named after its position string.
            allowedHurdle.name = allowedPosition[i];
            allowedList.Add(allowedHurdle);

        }
        activateAllowedList();
    }

    public void activateAllowedList()
    {
        // allowedList[i] pairs with allowedPosition[i], and markers whose cell check fails are not
        // activated here.
        bool status = true;
        for (int i = 0; i < allowedList.Count; i++)
        {
            status = PreDefinedLevels.instance.calculateCellTag(allowedPosition[i]);
            if (status)
            {
                allowedList[i].SetActive(true);
            }
        }
    }
    public void deactivateAllowedList()
    {
        for (int i = 0; i < allowedList.Count; i++)
        {
            allowedList[i].SetActive(false);
        }
    }
}
