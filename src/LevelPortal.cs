/*
 * Runs a level editor for a ball-and-brick game and switches the scene between editing and play.
 * It places and undoes bricks, lives and hurdles on a grid. It also moves the ball left or right
 * while a button is held. activatePrefab fills activated, and test checks that list for a brick
 * before saving, updating or starting play. When play starts, test takes a snapshot of bricks,
 * their counts and lives, and editLevel uses it to rebuild the layout. Mode and level are read
 * from PlayerPrefs in Start and gate many branches, and pause hands play to resume through
 * isGamePlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

/// <summary>
/// Other scripts reach this component through the static instance. Most methods only switch the
/// scene objects held in its public fields on or off.
/// </summary>
public class LevelPortal : MonoBehaviour {
    public GameObject brick;
    public GameObject life;
    public GameObject levelSavedInfo;
    public GameObject stats;
    public GameObject rectHurdleList;
    public GameObject squareHurdleList;
    public GameObject otherHurdleList;
    public GameObject springHurdleList;
    public GameObject arrowHurdleList;
    public GameObject triangleHurdleList;
    public GameObject levelMaker;
    public GameObject gameManager;
    public GameObject dragScript;
    public GameObject ball;
    public GameObject boundary;
    public GameObject background;
    public GameObject newBtn;
    public GameObject editBtn;
    public GameObject saveBtn;
    public GameObject updateBtn;
    public GameObject gamePlay;

    /// <summary>
    /// The object made by the latest activatePrefab call; deactivatePrefab works on this object.
    /// </summary>
    GameObject currentPrefab;
    /// <summary>
    /// Suffix for the names activatePrefab gives, such as Brick0 or HurdleUI1. newLevel and
    /// editLevel reset it to 0, so later names can repeat earlier ones.
    /// </summary>
    int nameIndex;

    /// <summary>
    /// Hurdles placed through activatePrefab; only newLevel clears this list.
    /// </summary>
    public List<GameObject> hurdlesCollider = new List<GameObject>();
    /// <summary>
    /// Everything the editor counts as placed. Saving or updating needs a BallBrick-tagged object
    /// in it.
    /// </summary>
    public List<GameObject> activated = new List<GameObject>();
    /// <summary>
    /// activatedBrick and brickCount are filled together in test, so brickCount[i] is the count
    /// activatedBrick[i] had when play started. editLevel rebuilds bricks from this pair by index.
    /// </summary>
    public List<Brick> activatedBrick = new List<Brick>();
    /// <summary>
    /// Lives found when play starts; editLevel rebuilds them from their grid positions in modes 0
    /// and 1.
    /// </summary>
    public List<HurdlePrefab> activatedLife = new List<HurdlePrefab>();

    /// <summary>
    /// Destroyed and cleared by editLevel and deactivateOnPause; nothing in this class adds to it.
    /// </summary>
    public List<GameObject> particles = new List<GameObject>();

    public List<int> brickCount = new List<int>();

    /// <summary>
    /// Held-button flags. leftBall and rightBall keep stepping only while their own flag is true,
    /// and a press on one side clears the other side's flag.
    /// </summary>
    public bool isleftClick;
    public bool isRightClick;

    /// <summary>
    /// Set true just before GameManager.callEnd when play stops (edit, pause), and false just
    /// before the same call on resume.
    /// </summary>
    public static bool iscallEnd = false;
    /// <summary>
    /// While true, leftClick and rightClick ignore presses; this class only reads it.
    /// </summary>
    public static bool isShooting = false;
    public GameObject pauseBtn;

    /// <summary>
    /// Read from the PlayerPrefs key Mode in Start; a missing key gives 0.
    /// </summary>
    int mode;
    /// <summary>
    /// Read from the key Current; here it only matters together with mode 4, for levels 2 and 6.
    /// </summary>
    int level;

    /// <summary>
    /// True in mode 1 until play first starts, which lets test start play once without a brick.
    /// </summary>
    bool isMode1Start;

    /// <summary>
    /// Handles to the latest step of each movement coroutine, used by the release methods to stop
    /// it.
    /// </summary>
    Coroutine leftRoutineBall;
    Coroutine rightRoutineBall;

    /// <summary>
    /// Assigned in Start, so it is unset for anything that reads it before this component's Start
    /// runs.
    /// </summary>
    public static LevelPortal instance;

    /// <summary>
    /// Set by deactivateOnPause only when play was running, so activateOnResume restores play and
    /// never acts after a pause in the editor.
    /// </summary>
    bool isGamePlay;
    void Start()
    {
        // Time.timeScale carries over between scene loads, so it is reset to normal speed here.
        Time.timeScale = 1;
        instance = this;
        mode = PlayerPrefs.GetInt("Mode");
        level = PlayerPrefs.GetInt("Current");
        if (mode == 1)
        {
            isMode1Start = true;
        }
    }

    //method to instantiate a prefab
    public void activatePrefab(string tag, Vector3 pos, string brickCount, GameObject currentHurdle, int gridCell)
    {
        // Scale factor measured against a 1.6 aspect. At 16:10 it is 1 and the size stays the
        // same. At 16:9 it is about 1.78 / 1.6 = 1.11, which enlarges x and y by about 11% while z
        // is set to 1.
        float screenRatio = Camera.main.aspect / 1.6f;
        if (tag == "Brick")
        {
            currentPrefab = Instantiate(brick);
            currentPrefab.transform.position = pos;
            currentPrefab.transform.localScale = new Vector3(currentPrefab.transform.localScale.x * screenRatio, currentPrefab.transform.localScale.y * screenRatio, 1f);
            // The brick's first child holds its count label. The count arrives as text and is
            // shown unchanged.
            currentPrefab.transform.GetChild(0).GetComponent<TextMesh>().text = brickCount;
            currentPrefab.GetComponent<Brick>().brickPosition = gridCell;
            // Bricks and hurdles share one counter, so a brick then a hurdle are named Brick0 and
            // HurdleUI1.
            currentPrefab.name = tag + nameIndex;
            nameIndex++;
        }
        else if (tag == "HurdleUI")
        {
            // currentHurdle is the chosen UI item; the world object comes from the prefab its
            // HurdlePrefab refers to.
            currentPrefab = Instantiate(currentHurdle.GetComponent<HurdlePrefab>().prefab);
            currentPrefab.transform.localScale = new Vector3(currentPrefab.transform.localScale.x * screenRatio, currentPrefab.transform.localScale.y * screenRatio, 1f);
            // pos is added to the prefab's own x and y, so the prefab's built-in offset is kept. z
            // is taken from pos alone.
            currentPrefab.transform.position = new Vector3(currentPrefab.transform.position.x + pos.x, currentPrefab.transform.position.y + pos.y, pos.z);
            currentPrefab.GetComponent<HurdlePrefab>().hurdlePosition = gridCell;
            currentPrefab.name = tag + nameIndex;
            nameIndex++;
            // In mode 3 the hurdle joins HurdlesCondition's list and is tinted grey;
            // deactivatePrefab takes it out of that list again.
            if (mode == 3)
            {
                HurdlesCondition.instance.activatedHurdlePrefab.Add(currentPrefab);
                currentPrefab.GetComponent<SpriteRenderer>().color = Color.grey;
            }
            hurdlesCollider.Add(currentPrefab);
        }
        activated.Add(currentPrefab);
    }
    public void deactivatePrefab()
    {
        // The tag checked is the instantiated object's own tag (BallBrick, Hurdle or Life), not
        // the tag string passed to activatePrefab. The matching Drag call receives the grid
        // position the object stored.
        if (currentPrefab.tag == "BallBrick")
        {
            Drag.instance.changeStartCellTag(currentPrefab.GetComponent<Brick>().brickPosition);
        }
        else if (currentPrefab.tag == "Hurdle" || currentPrefab.tag == "Life")
        {
            Drag.instance.changeHurdleStartCell(currentPrefab.GetComponent<HurdlePrefab>().hurdlePosition, currentPrefab);
        }
        // The object is hidden, not destroyed. FindGameObjectsWithTag returns only active objects,
        // so test no longer counts it.
        currentPrefab.SetActive(false);
        activated.Remove(currentPrefab);
        if (mode == 3)
        {
            // The undone hurdle leaves HurdlesCondition's lists too, with its UI kept in step.
            int index = HurdlesCondition.instance.activatedHurdlePrefab.IndexOf(currentPrefab);
            if (index > -1)
            {
                HurdlesCondition.instance.activatedHurdlePrefab.RemoveAt(index);
                HurdlesCondition.instance.deactivatedUI.RemoveAt(index);
            }
        }
    }
    /// <summary>
    /// Returns true as soon as activated holds a BallBrick-tagged object; an empty list gives
    /// false.
    /// </summary>
    public bool saveLevel()
    {
        if (activated.Count > 0)
        {
            foreach (GameObject prefab in activated)
            {
                if (prefab.tag == "BallBrick")
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Handles the play button. It saves or updates the level when the matching button is shown,
    /// then either switches the scene to play or asks CreateLevel for the save warning.
    /// </summary>
    public void test()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        bool saveChecker = false;
        // Whichever of saveBtn and updateBtn is shown picks the action. newLevel shows save;
        // editLevel shows update outside the level maker.
        if (saveBtn.activeInHierarchy)
        {
            if (activated.Count > 0)
            {
                foreach (GameObject prefab in activated)
                {
                    if (prefab.tag == "BallBrick")
                    {
                        saveChecker = true;
                        break;
                    }
                }
                if (saveChecker)
                {
                    levelSavedInfo.GetComponent<Text>().text = "Level Saved";
                    levelSavedInfo.SetActive(true);
                    // The notice hides itself after 2 seconds through closeLevelSavedInfo.
                    Invoke(nameof(closeLevelSavedInfo), 2f);
                    CreateLevel.instance.createLevel(saveBtn);
                }
            }
        }
        else if (updateBtn.activeInHierarchy)
        {
            if(activated.Count > 0)
            {
                if (activated.Count > 0)
                {
                    foreach (GameObject prefab in activated)
                    {
                        if (prefab.tag == "BallBrick")
                        {
                            saveChecker = true;
                            break;
                        }
                    }
                    if (saveChecker)
                    {
                        levelSavedInfo.GetComponent<Text>().text = "Level Updated";
                        levelSavedInfo.SetActive(true);
                        Invoke(nameof(closeLevelSavedInfo), 2f);
                        CreateLevel.instance.updateLevel();
                    }
                }
            }
        }
        

        
        // The && binds tighter than ||, so play starts on the first press in mode 1 even without a
        // brick, or in modes 0 and 1 once a brick was found; without a brick they show the save
        // warning instead. A numbered level (modes 2 to 4) starts once LoadDefinedLevel has checked
        // it.
        if (mode == 1 && isMode1Start || (mode == 1 && saveChecker) || (mode == 0 && saveChecker) || mode > 1)
        {
            // With this flag cleared, later presses in mode 1 need a brick, just as in mode 0.
            isMode1Start = false;
            iscallEnd = false;
            levelMaker.SetActive(false);
            boundary.SetActive(true);
            gameManager.SetActive(true);
            ball.SetActive(true);
            background.SetActive(false);
            dragScript.SetActive(false);
            gamePlay.SetActive(true);
            // A mode 0 demo hides its arrows and the edit button while playing.
            if (mode == 0 && LoadLevel.isDemo)
            {
                CustomDemo.instance.arrowsGamePlay.SetActive(false);
                editBtn.SetActive(false);
            }
            // Grid cells stay hidden during play; editLevel and newLevel show them again.
            foreach (Transform gridItem in Drag.instance.gridList)
            {
                gridItem.gameObject.SetActive(false);
            }
            // The snapshot lists are rebuilt only from objects that are active now, so undone
            // placements are left out.
            activatedBrick.Clear();
            activatedLife.Clear();
            brickCount.Clear();
            bool isBrickFound = false;
            foreach (GameObject block in GameObject.FindGameObjectsWithTag("BallBrick"))
            {
                isBrickFound = true;
                // editLevel turns brick colliders off for editing; they come back on here so the
                // ball can hit them.
                block.GetComponent<SpriteRenderer>().color = Color.white;
                block.GetComponent<Collider2D>().enabled = true;
                activatedBrick.Add(block.GetComponent<Brick>());
                brickCount.Add(block.GetComponent<Brick>().brickCount);
            }
            foreach (GameObject wall in GameObject.FindGameObjectsWithTag("Hurdle"))
            {
                wall.GetComponent<SpriteRenderer>().color = Color.white;
                // A hurdle can carry several Collider2D, so each one is enabled. The white tint
                // replaces the grey that mode 3 placement gives.
                foreach (Collider2D item in wall.GetComponents<Collider2D>())
                {
                    item.enabled = true;
                }
            }
            foreach (GameObject life in GameObject.FindGameObjectsWithTag("Life"))
            {
                life.GetComponent<SpriteRenderer>().color = Color.white;
                life.GetComponent<Collider2D>().enabled = true;
                activatedLife.Add(life.GetComponent<HurdlePrefab>());
            }
            // The target shows the number of bricks. With no bricks, fail checks are switched off
            // and the stats are hidden.
            Fail.instance.targetTxt.text = activatedBrick.Count.ToString();
            if(isBrickFound)
            {
                GameManager.checkFailCondition = true;
                stats.SetActive(true);
            }
            else
            {
                GameManager.checkFailCondition = false;
                stats.SetActive(false);
            }
            
            Fail.instance.totalShooting = 0;
        }
        else
        {
            CreateLevel.instance.saveWarning();
        }
    }
    void closeLevelSavedInfo()
    {
        levelSavedInfo.SetActive(false);
    }
    /// <summary>
    /// Returns to an empty editor. It destroys every active brick, hurdle and life, tags every grid
    /// cell Empty and shows it, and clears all lists, with save shown and update hidden.
    /// </summary>
    public void newLevel()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        levelMaker.SetActive(true);
        gameManager.SetActive(false);
        ball.SetActive(false);
        boundary.SetActive(false);
        background.SetActive(true);
        dragScript.SetActive(true);
        gamePlay.SetActive(false);
        saveBtn.SetActive(true);
        updateBtn.SetActive(false);
        nameIndex = 0;

        foreach (GameObject block in GameObject.FindGameObjectsWithTag("BallBrick"))
        {
            Destroy(block);
        }
        foreach (GameObject wall in GameObject.FindGameObjectsWithTag("Hurdle"))
        {
            Destroy(wall);
        }
        foreach (GameObject life in GameObject.FindGameObjectsWithTag("Life"))
        {
            Destroy(life);
        }
        foreach (Transform gridItem in Drag.instance.gridList)
        {
            gridItem.gameObject.tag = "Empty";
        }
        foreach (Transform gridItem in Drag.instance.gridList)
        {
            gridItem.gameObject.SetActive(true);
        }
        activated.Clear();
        hurdlesCollider.Clear();
        brickCount.Clear();
        activatedBrick.Clear();
        activatedLife.Clear();
    }
    /// <summary>
    /// Stops play and restores the editor with the layout as it was when play started, taken from
    /// activatedBrick, brickCount and activatedLife.
    /// </summary>
    public void editLevel()
    {

        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        // activated is filled again below from the rebuilt bricks, the rebuilt lives and the
        // current hurdles, so it is emptied first.
        activated.Clear();
        if (GameManager.Singlton != null)
        {
            GameManager.Singlton.closeAppreciationImages();
        }
        levelMaker.SetActive(true);
        // The flag must be set before callEnd, matching the opposite order in activateOnResume.
        iscallEnd = true;
        GameManager.Singlton.callEnd();
        boundary.SetActive(false);
        background.SetActive(true);
        dragScript.SetActive(true);
        gamePlay.SetActive(false);
        ball.SetActive(false);
        gameManager.SetActive(false);


        // Outside the level maker the update button replaces save, so the next test call goes to
        // updateLevel.
        if (!LoadLevel.isLevelMaker)
        {
            saveBtn.SetActive(false);
            updateBtn.SetActive(true);
        }
        

  
        float screenRatio = Camera.main.aspect / 1.6f;
        // Bricks left in the scene are destroyed, and all bricks are rebuilt from the snapshot, so
        // counts return to their values at play start.
        foreach (GameObject block in GameObject.FindGameObjectsWithTag("BallBrick"))
        {
            Destroy(block);
        }
        // Lives are rebuilt only in modes 0 and 1. In mode 4 the existing lives stay and lose
        // their colliders below; in modes 2 and 3 they are left untouched.
        if (mode == 0 || mode == 1)
        {
            foreach (GameObject life in GameObject.FindGameObjectsWithTag("Life"))
            {
                Debug.Log("Lifeeee");
                Destroy(life);
            }
        }
        foreach (GameObject particle in particles)
        {
            Destroy(particle);
        }
        particles.Clear();
        // Each rebuilt brick is placed on the centre of its stored grid cell, so brickPosition
        // must be a valid index into gridList. Bricks placed in the editor get the aspect scale of
        // activatePrefab again; in mode 3, whose bricks the scene holds, rebuilt bricks keep the
        // prefab size and are not added to activated.
        for (int i = 0; i < activatedBrick.Count; i++)
        {
            GameObject rebuiltBrick = Instantiate(brick);
            rebuiltBrick.transform.GetChild(0).GetComponent<TextMesh>().text = brickCount[i].ToString();
            rebuiltBrick.GetComponent<Brick>().brickPosition = activatedBrick[i].brickPosition;
            rebuiltBrick.transform.position = Drag.instance.gridList[activatedBrick[i].brickPosition].transform.position;
            if (mode != 3)
            {
                rebuiltBrick.transform.localScale = new Vector3(rebuiltBrick.transform.localScale.x * screenRatio, rebuiltBrick.transform.localScale.y * screenRatio, 1f);
                activated.Add(rebuiltBrick);
            }
        }
        if (mode == 0 || mode == 1)
        {
            // Rebuilt lives get the same aspect scale as editor placements and go back into
            // activated.
            for (int i = 0; i < activatedLife.Count; i++)
            {
                GameObject rebuiltLife = Instantiate(life);
                rebuiltLife.GetComponent<HurdlePrefab>().hurdlePosition = activatedLife[i].hurdlePosition;
                rebuiltLife.transform.position = Drag.instance.gridList[activatedLife[i].hurdlePosition].transform.position;
                rebuiltLife.transform.localScale = new Vector3(rebuiltLife.transform.localScale.x * screenRatio, rebuiltLife.transform.localScale.y * screenRatio, 1f);
                activated.Add(rebuiltLife);
            }
        }
        // Rebuilt objects keep Unity's clone names; only new placements use the restarted counter.
        nameIndex = 0;
        if (mode != 3)
        {
            // Destroy waits until the end of the frame, so this search returns the old bricks
            // awaiting removal as well as the rebuilt ones.
            foreach (GameObject block in GameObject.FindGameObjectsWithTag("BallBrick"))
            {
                block.GetComponent<Collider2D>().enabled = false;
            }
        }
        // In modes 2 and 3, hurdles keep their colliders and stay out of activated. In other modes
        // the existing hurdle objects, which are not rebuilt, lose their colliders and go into
        // activated.
        if (mode != 2 && mode != 3)
        {
            foreach (GameObject wall in GameObject.FindGameObjectsWithTag("Hurdle"))
            {
                Collider2D[] allColliders = wall.GetComponents<Collider2D>();
                foreach (Collider2D item in allColliders)
                {
                    item.enabled = false;
                }
                activated.Add(wall);

            }
            foreach (GameObject life in GameObject.FindGameObjectsWithTag("Life"))
            {
                life.GetComponent<Collider2D>().enabled = false;
            }
        }
        foreach (Transform gridItem in Drag.instance.gridList)
        {
            gridItem.gameObject.SetActive(true);
        }
        if (mode == 3)
        {
            HurdlesCondition.instance.activateHurdles();
            HurdlesCondition.instance.activateReservedList();
        }
        if (mode == 2)
        {
            BricksCondition.instance.activateReservedList();
            BricksCondition.instance.activateAllowedList();
        }
        // Shots and turns are reset for the next run, with 3 turns shown.
        Fail.instance.shootCount = 0;
        Fail.instance.turns = 3;
        Fail.instance.turnTxt.text = "3";
    }
    /// <summary>
    /// Clears the board after a demo win: bricks and particle objects are destroyed, while hurdles
    /// and lives stay.
    /// </summary>
    public void deactivateOnDemoWin()
    {
        foreach (GameObject block in GameObject.FindGameObjectsWithTag("BallBrick"))
        {
            Destroy(block);
        }
        foreach (GameObject particle in particles)
        {
            Destroy(particle);
        }
    }
    /// <summary>
    /// Each category button toggles its own panel, and opening one closes the other five. pauseBtn
    /// stays hidden while a panel is open and returns when the same button closes it. A name
    /// outside the six hides pauseBtn and changes no panel.
    /// </summary>
    public void clickHurdleOption(string hurdleName)
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        pauseBtn.SetActive(false);
        if (hurdleName == "Rectangle")
        {
            if (rectHurdleList.activeInHierarchy)
            {
                rectHurdleList.SetActive(false);
                pauseBtn.SetActive(true);
            }
            else
            {
                rectHurdleList.SetActive(true);
                squareHurdleList.SetActive(false);
                springHurdleList.SetActive(false);
                arrowHurdleList.SetActive(false);
                triangleHurdleList.SetActive(false);
                otherHurdleList.SetActive(false);
            }
        }
        else if (hurdleName == "Square")
        {
            if (squareHurdleList.activeInHierarchy)
            {
                squareHurdleList.SetActive(false);
                pauseBtn.SetActive(true);
            }
            else
            {
                squareHurdleList.SetActive(true);
                rectHurdleList.SetActive(false);
                springHurdleList.SetActive(false);
                arrowHurdleList.SetActive(false);
                triangleHurdleList.SetActive(false);
                otherHurdleList.SetActive(false);
            }
        }
        else if (hurdleName == "Spring")
        {
            if (springHurdleList.activeInHierarchy)
            {
                springHurdleList.SetActive(false);
                pauseBtn.SetActive(true);
            }
            else
            {
                springHurdleList.SetActive(true);
                rectHurdleList.SetActive(false);
                squareHurdleList.SetActive(false);
                arrowHurdleList.SetActive(false);
                triangleHurdleList.SetActive(false);
                otherHurdleList.SetActive(false);
            }
        }
        else if (hurdleName == "Arrow")
        {
            if (arrowHurdleList.activeInHierarchy)
            {
                arrowHurdleList.SetActive(false);
                pauseBtn.SetActive(true);
            }
            else
            {
                arrowHurdleList.SetActive(true);
                rectHurdleList.SetActive(false);
                squareHurdleList.SetActive(false);
                springHurdleList.SetActive(false);
                triangleHurdleList.SetActive(false);
                otherHurdleList.SetActive(false);
            }
        }
        else if (hurdleName == "Triangle")
        {
            if (triangleHurdleList.activeInHierarchy)
            {
                triangleHurdleList.SetActive(false);
                pauseBtn.SetActive(true);
            }
            else
            {
                triangleHurdleList.SetActive(true);
                rectHurdleList.SetActive(false);
                squareHurdleList.SetActive(false);
                springHurdleList.SetActive(false);
                arrowHurdleList.SetActive(false);
                otherHurdleList.SetActive(false);
            }
        }
        else if (hurdleName == "Other")
        {
            if (otherHurdleList.activeInHierarchy)
            {
                otherHurdleList.SetActive(false);
                pauseBtn.SetActive(true);
            }
            else
            {
                otherHurdleList.SetActive(true);
                rectHurdleList.SetActive(false);
                squareHurdleList.SetActive(false);
                springHurdleList.SetActive(false);
                arrowHurdleList.SetActive(false);
                triangleHurdleList.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Demo version for Rectangle and Square only. The panel always opens rather than toggling, and
    /// CustomDemo is then told which button was pressed.
    /// </summary>
    public void clickCustomDemoHurdle(string hurdleName)
    {
        if (hurdleName == "Rectangle")
        {
            pauseBtn.SetActive(false);
            rectHurdleList.SetActive(true);
            squareHurdleList.SetActive(false);
            springHurdleList.SetActive(false);
            arrowHurdleList.SetActive(false);
            triangleHurdleList.SetActive(false);
            otherHurdleList.SetActive(false);
            CustomDemo.instance.hurdle1Pressed();
        }
        else if (hurdleName == "Square")
        {
            pauseBtn.SetActive(false);
            rectHurdleList.SetActive(false);
            squareHurdleList.SetActive(true);
            springHurdleList.SetActive(false);
            arrowHurdleList.SetActive(false);
            triangleHurdleList.SetActive(false);
            otherHurdleList.SetActive(false);
            CustomDemo.instance.hurdle2Pressed();
        }
    }
    /// <summary>
    /// Closes the given panel and brings pauseBtn back, which clickOptions does not do.
    /// </summary>
    public void closeHurdlePanel(GameObject panel)
    {
        panel.SetActive(false);
        pauseBtn.SetActive(true);
    }
    public void clickOptions()
    {
        otherHurdleList.SetActive(false);
        rectHurdleList.SetActive(false);
        squareHurdleList.SetActive(false);
        springHurdleList.SetActive(false);
        arrowHurdleList.SetActive(false);
        triangleHurdleList.SetActive(false);
    }
    /// <summary>
    /// Loads the GUILevel scene asynchronously; in the default single mode this scene is unloaded
    /// once loading finishes.
    /// </summary>
    public void main()
    {
        SceneManager.LoadSceneAsync("GUILevel");
    }
    /// <summary>
    /// Starts moving the ball left while the button is held, unless a shot is in progress. In mode
    /// 4 level 2 the demo's left button animation is paused; in level 6 LoadDefinedLevel closes its
    /// left button animation.
    /// </summary>
    public void leftClick()
    {
        if (!isShooting)
        {
            isleftClick = true;
            isRightClick = false;
            if (mode == 4 && level == 2)
            {
                DefinedDemo2.instance.activategamePlayTop();
                DefinedDemo2.instance.leftBtn.GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
            }
            else if (mode == 4 && level == 6)
            {
                LoadDefinedLevel.instance.closeLeftBtnAnimation();
            }
            // The coroutine handle is kept so leftRelease can stop it; leftBall keeps it on the
            // step that is waiting, so a press right after a release starts the only loop.
            leftRoutineBall = StartCoroutine(leftBall());
        }
    }
    /// <summary>
    /// Stops the movement sound and the step loop, then records where the ball stopped, both in
    /// GameManager.endBallPos and in GameManager's Ball transform.
    /// </summary>
    public void leftRelease()
    {
        if(SoundMenager.Singlton.ballMove.isPlaying)
        { 
            SoundMenager.Singlton.ballMove.Stop();
        }
    
        isleftClick = false;
        if (leftRoutineBall != null)
        {
            StopCoroutine(leftRoutineBall);
        }
        GameManager.endBallPos = ball.transform.position;
        GameManager.Singlton.Ball.position = ball.transform.position;
    }
    public void rightClick()
    {
        if(!isShooting)
        {
            isRightClick = true;
            isleftClick = false;
            if(mode == 4 && level == 2)
            {
                DefinedDemo2.instance.activategamePlayTop();
                DefinedDemo2.instance.rightBtn.GetComponent<DG.Tweening.DOTweenAnimation>().DOPause();
            }
            rightRoutineBall = StartCoroutine(rightBall());
        }
    }
    public void rightRelease()
    {
        if(SoundMenager.Singlton.ballMove.isPlaying)
        {
            SoundMenager.Singlton.ballMove.Stop();
        }
        isRightClick = false;
        if (rightRoutineBall != null)
        {
            StopCoroutine(rightRoutineBall);
        }
        GameManager.endBallPos = ball.transform.position;
        GameManager.Singlton.Ball.position = ball.transform.position;
    }

    /// <summary>
    /// Moves the ball 0.2 left, waits 0.1 s and starts a new step while isleftClick holds; at x of
    /// -4 or less it clears the flag instead. From x = 1.5, the 27th step leaves x near -3.9, the
    /// 28th reaches -4.1, and the next call ends the run about 2.8 s after the press.
    /// </summary>
    IEnumerator leftBall()
    {
        if (ball.transform.position.x > -4f)
        {
            if (isleftClick)
            {
                if (mode == 4 && level == 2)
                {
                    DefinedDemo2.instance.BallAnim(1, ball);
                }
                else
                {
                    ball.transform.position = new Vector3(ball.transform.position.x - 0.2f, ball.transform.position.y, ball.transform.position.z);
                }
            }
        }
        else { isleftClick = false; }
        if (isleftClick)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.ballMove);
            yield return new WaitForSeconds(0.1f);
            // Each step starts a new coroutine instead of looping, and its handle replaces the one
            // kept in leftRoutineBall.
            leftRoutineBall = StartCoroutine(leftBall());
        }
        // Each step reaches this line after starting the next step, so in mode 4 level 2 isSound
        // is cleared on every step, not only when movement ends.
        if(mode == 4 && level == 2)
        {
            DefinedDemo2.instance.isSound = false;
        }
        
    }
    /// <summary>
    /// Mirror of leftBall, with a limit of x below 7.2. From x = 1.5, the 28th step leaves x near
    /// 7.1, the 29th moves it to 7.3, and the next call clears isRightClick.
    /// </summary>
    IEnumerator rightBall()
    {
        if (ball.transform.position.x < 7.2f)
        {
            if (isRightClick)
            {
                if (mode == 4 && level == 2)
                {
                    DefinedDemo2.instance.BallAnim(2, ball);
                }
                else
                {
                    ball.transform.position = new Vector3(ball.transform.position.x + 0.2f, ball.transform.position.y, ball.transform.position.z);
                }
            }
        }
        else { isRightClick = false; }
        if (isRightClick)
        {
            SoundMenager.Singlton.PlaySound(SoundGame.ballMove);
            yield return new WaitForSeconds(0.1f);
            rightRoutineBall = StartCoroutine(rightBall());
        }
        if (mode == 4 && level == 2)
        {
            DefinedDemo2.instance.isSound = false;
        }
        
    }
    /// <summary>
    /// Sets the ball's x when the left target is reached: modes 4 and 2 use the given x, mode 3
    /// uses -3.7, and other modes keep the current x. It then marks the left side reached in
    /// DefinedDemo2 and clears both click flags, so a waiting step loop moves no further and ends.
    /// The position is recorded as GameManager.endBallPos.
    /// </summary>
    public void ball1Reached(float x)
    {
        if(mode == 4 || mode == 2)
        {
            ball.transform.position = new Vector3(x, ball.transform.position.y, ball.transform.position.z);
        }
        else if(mode == 3)
        {
            ball.transform.position = new Vector3(-3.7f, ball.transform.position.y, ball.transform.position.z);
        }
        
        DefinedDemo2.isReached = true;
        DefinedDemo2.instance.leftIndex = 0;
        DefinedDemo2.instance.isLeftReached = true;
        DefinedDemo2.instance.activateUI(false);
        GameManager.endBallPos = ball.transform.position;
        isleftClick = false;
        isRightClick = false;
        DefinedDemo2.instance.activateAngle1();
        DefinedDemo2.instance.activeSlider();
        SoundMenager.Singlton.PlaySound(SoundGame.swipe);
    }
    /// <summary>
    /// Right-side counterpart of ball1Reached. Mode 3 places the ball at 7.8, and DefinedDemo2's
    /// right index and reached flag are set.
    /// </summary>
    public void ball2Reached(float x)
    {
        if (mode == 4 || mode == 2)
        {
            ball.transform.position = new Vector3(x, ball.transform.position.y, ball.transform.position.z);
        }
        else if (mode == 3)
        {
            ball.transform.position = new Vector3(7.8f, ball.transform.position.y, ball.transform.position.z);
        }

        DefinedDemo2.isReached = true;
        DefinedDemo2.instance.isRightReached = true;
        DefinedDemo2.instance.rightIndex = 0;
        DefinedDemo2.instance.activateUI(false);
        GameManager.endBallPos = ball.transform.position;
        isRightClick = false;
        isleftClick = false;
        DefinedDemo2.instance.activateAngle2();
        DefinedDemo2.instance.activeSlider();
        SoundMenager.Singlton.PlaySound(SoundGame.swipe);
    }
    /// <summary>
    /// Makes the given object's UI Image receive raycasts again, so it can be clicked after its
    /// animation.
    /// </summary>
    public void ballAnimComplete(GameObject ball)
    {
        ball.GetComponent<Image>().raycastTarget = true;
    }
    /// <summary>
    /// Destroys particle objects. If play is running, it ends play and hides the ball and game
    /// manager, setting isGamePlay so that resume knows to restore them.
    /// </summary>
    public void deactivateOnPause()
    {
        foreach (GameObject particle in particles)
        {
            Destroy(particle);
        }
        particles.Clear();
        if (GameManager.Singlton != null)
        {
            if (gameManager.activeInHierarchy)
            {
                iscallEnd = true;
                GameManager.Singlton.callEnd();
                ball.SetActive(false);
                gameManager.SetActive(false);
                isGamePlay = true;
            }
        }
    }
    /// <summary>
    /// Undoes deactivateOnPause only when it had stopped play. Outside the mode 4 level 2 demo, the
    /// ball returns to (1.5, -2.4); converting the Vector2 sets z to 0.
    /// </summary>
    public void activateOnResume()
    {
        if (GameManager.Singlton != null)
        {
            if (isGamePlay)
            {
                iscallEnd = false;
                GameManager.Singlton.callEnd();
                ball.SetActive(true);
                if (mode == 4 && level == 2)
                {
                    if (!DefinedDemo2.isReached)
                    {
                        DefinedDemo2.instance.activateUI(true);
                    }
                }
                else
                {
                    ball.transform.position = new Vector2(1.5f, -2.4f);
                }
                gameManager.SetActive(true);
                isGamePlay = false;
            }
        }
    }
    public void deactivateOnFailWin()
    {
        // Only the ball is hidden; the game manager and board stay as they are.
        ball.SetActive(false);
    }
}

/// <summary>
/// Marked serializable so Unity can serialize its public lists of brick and hurdle data together
/// with a single background index.
/// </summary>
[System.Serializable]
public class LevelProgress
{
    public List<int> brickPos = new List<int>();
    public List<int> brickVal = new List<int>();
    public List<int> hurdlePos = new List<int>();
    public List<string> hurdleType = new List<string>();
    public List<string> hurdleName = new List<string>();
    public int backgroundIndex;
}
