/*
 * Tests that drive the numbered levels of modes 2, 3 and 4 through a stepped frame loop, each on a
 * scene put together by Build. Build installs a scene builder on PlayerLoop and resets the three
 * star strings before loading, so every test starts from the same level, loaders and stars. After
 * that, tests place items with DropItem, shoot with swipes, and step time with Wait and WaitUntil.
 * The small helpers read the game's singletons (Drag, Fail, GameManager, LoadDefinedLevel) for
 * cell tags, turn text and brick labels. Every test ends by asserting that PlayerLoop recorded no
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Xunit;

/// <summary>
/// The numbered levels of modes 2, 3 and 4 and their tutorials, on scenes built as the level's
/// scene holds them.
/// </summary>
public class NumberedLevelTests : GameTest
{
    // Builds and loads the scene "Mode<mode>Level<level>": the shared level, its loaders and what
    // the setup adds. The star strings are those a first launch writes.
    static LevelPortal Build(int mode, int level, Action<LevelPortal> setup)
    {
        // Assigned only inside the builder, so the portal returned is the one from the scene that
        // Load built.
        LevelPortal portal = null;
        // The builder ignores the scene name it is given. It builds the shared level and both
        // loaders before it runs setup, so setup can already reach them; the level 6 test, for
        // one, finds LoadDefinedLevel inside its setup.
        PlayerLoop.sceneBuilder = name =>
        {
            portal = Scenes.Level();
            Scenes.Fill(Scenes.Script<LoadDefinedLevel>("LoadDefinedLevel"));
            Scenes.Script<PreDefinedLevels>("PreDefinedLevels");
            setup(portal);
        };
        // The strings are written before Load, so the loaders read this state at start. Each holds
        // 36 '0' characters, which lets a win be checked by one character, as the tests do with
        // DefinedStar.
        foreach (string key in new[] { "BricksStar", "HurdlesStar", "DefinedStar" })
        {
            PlayerPrefs.SetString(key, new string('0', 36));
        }
        // Mode 2 level 5, for example, loads the scene "Mode2Level5".
        Load("Mode" + mode + "Level" + level, mode, level);
        // Fails the test at once if the load ended on any other scene.
        Assert.Equal("Mode" + mode + "Level" + level, PlayerLoop.scene);
        return portal;
    }

    // A brick of the level's layout, placed on its cell as the scene holds it.
    static void PlaceBrick(LevelPortal portal, int row, int column, int count)
    {
        GameObject brick = UnityEngine.Object.Instantiate(portal.brick);
        brick.transform.position = Scenes.CellPosition(row, column);
        brick.transform.GetChild(0).GetComponent<TextMesh>().text = count.ToString();
        // A zero-based, row-major grid index, the same formula Cell uses, so both address the same
        // gridList entry. Row 2 column 8 gives Columns + 7.
        brick.GetComponent<Brick>().brickPosition = (row - 1) * Scenes.Columns + column - 1;
        // The cell object's name is the row digits followed by the column digits, so row 2 column
        // 8 is "28". The "Filled" tag marks the cell as taken before play starts.
        Scenes.Named(row.ToString() + column).tag = "Filled";
    }

    // Mode 2's condition: the bricks to place, their palette slots, the reserved and allowed cells.
    static BricksCondition Bricks(string[] values, params string[][] cells)
    {
        var condition = Scenes.Script<BricksCondition>("BricksCondition");
        condition.bricks = values.ToList();
        // cells[0] lists the reserved cells and cells[1] the allowed cells, in the same
        // row-then-column form. A missing array gives an empty list. With reserved "35", the first
        // test finds Cell(3, 5) already tagged "Filled" after load.
        condition.reservedPosition = cells.Length > 0 ? cells[0].ToList() : new List<string>();
        condition.allowedPosition = cells.Length > 1 ? cells[1].ToList() : new List<string>();
        // An inactive template item kept on the condition. The palette items the tests use are
        // found under bricksParent.
        condition.bricksUI = Scenes.BrickItem(0, Vector3.zero);
        condition.bricksUI.SetActive(false);
        condition.bricksParent = Scenes.Obj("Palette");
        // One slot per brick value, laid in a row 1.5 apart from x = -3 at y = -4. Two values give
        // slots at x = -3 and x = -1.5.
        condition.brickBgImg = values.Select((v, i) => Scenes.Obj("Slot" + i, new Vector3(-3 + 1.5f * i, -4, 0))).ToList();
        // Filled only after the lists are set, so Fill sees the final values.
        Scenes.Fill(condition);
        return condition;
    }

    // Mode 3's condition with one reserved-cell marker, and two hurdle UI items.
    static HurdlesCondition Hurdles(LevelPortal portal)
    {
        var condition = Scenes.Script<HurdlesCondition>("HurdlesCondition");
        // Exactly one marker, so the tests can read it with Single().
        condition.reservedList.Add(Scenes.Placeholder("ReservedMarker", true));
        // Each UI item is named for its piece and added to the portal's list for its shape. The
        // tests later find the items through Named("RectRight") and Named("Square").
        Scenes.HurdleItem("RectRight", portal.rectHurdleList, Scenes.Piece("RectRight", "Hurdle", true, false));
        Scenes.HurdleItem("Square", portal.squareHurdleList, Scenes.Piece("Square", "Hurdle", false, false));
        return condition;
    }

    // A tutorial of the play: it starts with the game-play UI, when the level goes to play.
    static T PlayScript<T>(LevelPortal portal) where T : Component
    {
        T script = Scenes.Script<T>(typeof(T).Name);
        // Parented under gamePlay, so the script's object follows the game-play object's
        // activation.
        script.transform.SetParent(portal.gamePlay.transform);
        return script;
    }

    /// <summary>
    /// Row and column are 1-based here. Row 5 column 3 is gridList index 4 * Columns + 2.
    /// </summary>
    static GameObject Cell(int row, int column) => Drag.instance.gridList[(row - 1) * Scenes.Columns + column - 1].gameObject;

    /// <summary>
    /// The turn count as shown on screen. The tests compare strings, such as "3" before a shot and
    /// "2" after it.
    /// </summary>
    static string Turns() => Fail.instance.turnTxt.text;

    /// <summary>
    /// Sorted, so the result does not depend on the order the objects are found in. It is an empty
    /// array once no BallBrick is left, which the tests take as every brick being broken.
    /// </summary>
    static string[] BrickLabels() =>
        GameObject.FindGameObjectsWithTag("BallBrick").Select(b => b.GetComponentInChildren<TextMesh>().text).OrderBy(t => t).ToArray();

    /// <summary>
    /// Steps one frame per 1/60 of timeout until done holds. The default 15 gives at most 900
    /// frames. The final assert turns a timeout into a test failure instead of a silent return.
    /// </summary>
    static void WaitUntil(Func<bool> done, float timeout = 15)
    {
        for (float t = 0; t < timeout && !done(); t += 1 / 60f)
        {
            PlayerLoop.Frame();
        }
        Assert.True(done());
    }

    // A swipe that shoots, then the balls' way back.
    static void Shoot(Vector3 target)
    {
        Swipe(target);
        // A swipe that is refused never reaches the Shoot state, so this separates a shot from a
        // rejected swipe.
        Assert.Equal(GameManager.State.Shoot, GameManager.Singlton.state);
        // Leaving Shoot is taken as the end of the balls' flight, so the assertions after a shot
        // see its result.
        WaitUntil(() => GameManager.Singlton.state != GameManager.State.Shoot);
    }

    /// <summary>
    /// Shoots at an angle measured from straight up, where positive degrees lean left because the
    /// sine is subtracted from x.
    /// </summary>
    static void ShootAngle(float degrees)
    {
        Vector3 ball = GameManager.Singlton.Ball.position;
        float radians = degrees * Mathf.Deg2Rad;
        // The target lies 3 units from the ball. At 30 degrees it sits at x = ball.x - 1.5 and y =
        // ball.y + 2.598.
        Shoot(new Vector3(ball.x - 3 * Mathf.Sin(radians), ball.y + 3 * Mathf.Cos(radians), 0));
    }

    /// <summary>
    /// Checks whether the object's DOTweenAnimation is running; the tests use it to tell whether a
    /// button's pulse is on.
    /// </summary>
    static bool Playing(GameObject go) => go.GetComponent<DOTweenAnimation>().isPlaying;

    /// <summary>
    /// Two bricks, "3" and "5", with cell 35 reserved. Start is refused until both are placed, and
    /// going back to edit restores the placed layout and the turns.
    /// </summary>
    [Fact]
    public void BricksLevelPlacesEachBrickOnceAndStartsOnlyWhenAllArePlaced()
    {
        BricksCondition condition = null;
        LevelPortal portal = Build(2, 5, p => condition = Bricks(new[] { "3", "5" }, new[] { "35" }));
        Wait(0.2f);
        // The palette children, in the order of the brick values.
        List<GameObject> items = condition.bricksParent.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        Assert.Equal(new[] { "3", "5" }, items.Select(i => i.transform.GetChild(0).GetComponent<Text>().text));
        Assert.All(items, i => Assert.True(i.activeInHierarchy));
        Assert.Equal("Filled", Cell(3, 5).tag);
        Assert.True(condition.reservedList.Single().activeSelf);

        // A drop on a free cell hides the item and creates one brick carrying its value.
        DropItem(items[0], Scenes.CellPosition(5, 3));
        Assert.False(items[0].activeSelf);
        Assert.Equal("Filled", Cell(5, 3).tag);
        Assert.Equal(new[] { "3" }, BrickLabels());
        GameObject startBtn = LoadDefinedLevel.instance.startBtn;
        // The start button does not pulse while a brick is still unplaced.
        Assert.False(Playing(startBtn));
        // One brick is missing: start warns and the level stays in placing.
        LoadDefinedLevel.instance.startGame();
        // The refused start shows the condition warning and plays the drag sound, and the level
        // stays in placing.
        Assert.True(condition.conditionWarning.activeSelf);
        Assert.True(SoundMenager.Singlton.dragAllCubes.isPlaying);
        Assert.True(portal.levelMaker.activeSelf);
        Assert.False(portal.gameManager.activeSelf);

        // Once the last brick is placed, the start button begins to pulse.
        DropItem(items[1], Scenes.CellPosition(5, 8));
        Assert.True(Playing(startBtn));
        LoadDefinedLevel.instance.startGame();
        Assert.False(portal.levelMaker.activeSelf);
        Assert.True(portal.gameManager.activeSelf);
        Assert.False(condition.reservedList.Single().activeSelf);
        Assert.Equal("2", Fail.instance.targetTxt.text);
        // One shot at the "5" brick takes the turn text from 3 to 2.
        Shoot(Scenes.CellPosition(5, 8));
        Assert.Equal("2", Turns());

        // Back to placing: the reserved cell is shown again and the bricks are as placed.
        portal.editLevel();
        // One frame lets the switch back to editing settle before the checks.
        PlayerLoop.Frame();
        Assert.True(portal.levelMaker.activeSelf);
        Assert.True(condition.reservedList.Single().activeSelf);
        // Both labels read "3" and "5" again, so the shot's effect on the bricks is undone in
        // edit.
        Assert.Equal(new[] { "3", "5" }, BrickLabels());
        // Going back to edit also restores the turn count to 3.
        Assert.Equal("3", Turns());
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// One brick "2", cell 46 reserved and cells 46, 47 and 48 allowed. The test follows the
    /// allowed markers through a refused drop, an accepted drop, play and edit.
    /// </summary>
    [Fact]
    public void ReservedCellsTakeNoBrickAndAllowedCellsShowOnlyWhileFree()
    {
        BricksCondition condition = null;
        LevelPortal portal = Build(2, 7, p => condition = Bricks(new[] { "2" }, new[] { "46" }, new[] { "46", "47", "48" }));
        Wait(0.2f);
        GameObject item = condition.bricksParent.transform.GetChild(0).gameObject;
        // The slot position is kept so a refused drop can be shown to send the item back where it
        // started.
        Vector3 slot = item.transform.position;
        // A reserved cell shows no allowed marker.
        Assert.Equal(new[] { false, true, true }, condition.allowedList.Select(a => a.activeSelf));

        // A drop on the reserved cell is refused: the item stays active, sits back on its slot,
        // and no brick is made.
        DropItem(item, Scenes.CellPosition(4, 6));
        Assert.True(item.activeSelf);
        Assert.Equal(slot, item.transform.position);
        Assert.Empty(BrickLabels());

        // Cell 47 is allowed and free, so this drop is accepted and the item is hidden.
        DropItem(item, Scenes.CellPosition(4, 7));
        Assert.False(item.activeSelf);
        LoadDefinedLevel.instance.startGame();
        // Play hides every allowed marker.
        Assert.All(condition.allowedList, a => Assert.False(a.activeSelf));
        // No frame is stepped after this call, so the markers must already be set again when
        // editLevel returns.
        portal.editLevel();
        // Under the placed brick no marker comes back.
        Assert.Equal(new[] { false, false, true }, condition.allowedList.Select(a => a.activeSelf));
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// Mode 3 with a brick of 20 at 2,8. The rectangle and square hurdles are each placed once, one
    /// is deleted, and placing resumes after play.
    /// </summary>
    [Fact]
    public void HurdlesLevelPlacesEachHurdleOnceAndADeletedHurdleGivesItsItemBack()
    {
        HurdlesCondition condition = null;
        LevelPortal portal = Build(3, 4, p =>
        {
            PlaceBrick(p, 2, 8, 20);
            condition = Hurdles(p);
        });
        GameObject rect = Named("RectRight"), square = Named("Square");
        // The single deleter is taken once and reused for both deletions.
        var deleter = Find<DragGameObject>();
        // The shape is chosen before its item is dropped.
        portal.clickHurdleOption("Rectangle");
        // Placed at 6,4, the rectangle also covers 6,5, as the tag check below shows.
        DropItem(rect, Scenes.CellPosition(6, 4));
        portal.clickHurdleOption("Square");
        // Undo after a refused drop takes back the rectangle, whose item shows again.
        DropItem(square, Scenes.CellPosition(6, 5));
        // Undo here takes back the rectangle, the last placed hurdle, and its item shows again.
        Drag.instance.undoDrag();
        Assert.True(rect.activeSelf);
        // The square is placed at 6,10, well away from the rectangle's cells.
        DropItem(square, Scenes.CellPosition(6, 10));
        portal.clickHurdleOption("Rectangle");
        DropItem(rect, Scenes.CellPosition(6, 4));
        Assert.False(rect.activeSelf);
        Assert.False(square.activeSelf);
        // The rectangle fills 6,4 and 6,5, and the square fills 6,10.
        Assert.Equal(new[] { "Filled", "Filled", "Filled" }, new[] { Cell(6, 4), Cell(6, 5), Cell(6, 10) }.Select(c => c.tag));

        // Tap the hurdle, delete it: its item is back and its cells are free.
        PlayerLoop.Press(Scenes.CellPosition(6, 5).x, Scenes.CellPosition(6, 5).y);
        // The press and release on 6,5 select the rectangle through one of its cells, and
        // deletePrefab then removes it.
        PlayerLoop.Release();
        deleter.deletePrefab();
        // One frame for the deletion to complete before the checks.
        PlayerLoop.Frame();
        Assert.True(rect.activeSelf);
        Assert.Equal(new[] { "Empty", "Empty" }, new[] { Cell(6, 4), Cell(6, 5) }.Select(c => c.tag));
        // Only the square is left as a hurdle.
        Assert.Single(GameObject.FindGameObjectsWithTag("Hurdle"));

        LoadDefinedLevel.instance.startGame();
        GameObject hurdle = GameObject.FindGameObjectWithTag("Hurdle");
        // In play, the placed hurdle is drawn white. Back in edit it turns grey, as checked below.
        Assert.Equal(Color.white, hurdle.GetComponent<SpriteRenderer>().color);
        Assert.False(condition.reservedList.Single().activeSelf);
        // The shot at the brick at 2,8 uses one turn, taking the count from 3 to 2.
        Shoot(Scenes.CellPosition(2, 8));
        Assert.Equal("2", Turns());

        // Back to placing the hurdle is grey and can be deleted again.
        portal.editLevel();
        PlayerLoop.Frame();
        Assert.True(condition.reservedList.Single().activeSelf);
        Assert.Equal(Color.grey, hurdle.GetComponent<SpriteRenderer>().color);
        // Tapping the square's cell in edit selects the square, and deleting it frees 6,10 and
        // shows its item again.
        PlayerLoop.Press(Scenes.CellPosition(6, 10).x, Scenes.CellPosition(6, 10).y);
        PlayerLoop.Release();
        deleter.deletePrefab();
        PlayerLoop.Frame();
        Assert.True(square.activeSelf);
        Assert.Equal("Empty", Cell(6, 10).tag);
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// Mode 4 level 6 has a designed layout and no placing phase. The setup starts the left
    /// button's pulse, which a press must stop.
    /// </summary>
    [Fact]
    public void DesignedLevelStartsAndIsWonAndLevelSixLeftButtonStopsItsPulse()
    {
        // A brick of count 1 at 5,8, so a single hit breaks it and wins the level.
        LevelPortal portal = Build(4, 6, p =>
        {
            PlaceBrick(p, 5, 8, 1);
            GameObject left = Find<LoadDefinedLevel>().leftBtn;
            left.SetActive(true);
            left.GetComponent<DOTweenAnimation>().DORestart();
        });
        LoadDefinedLevel.instance.startGame();
        Assert.False(portal.levelMaker.activeSelf);
        Assert.True(portal.ball.activeSelf);
        // The grid cell under the brick is hidden once play starts.
        Assert.False(Cell(5, 8).activeSelf);
        Assert.Equal("1", Fail.instance.targetTxt.text);

        GameObject leftBtn = LoadDefinedLevel.instance.leftBtn;
        // Pressing left stops the pulse, and the release leaves the ball at x 1.3, compared to
        // three decimal places.
        portal.leftClick();
        Assert.False(Playing(leftBtn));
        portal.leftRelease();
        Assert.Equal(1.3f, portal.ball.transform.position.x, 3);

        Shoot(Scenes.CellPosition(5, 8));
        // 1.1 seconds after the last brick breaks, the win image is up.
        Wait(1.1f);
        Assert.True(Find<LevelManager>().winImage.activeSelf);
        // The character at index 5 of DefinedStar, written as '0' by Build, now reads '3' for this
        // level 6 win.
        Assert.Equal('3', PlayerPrefs.GetString("DefinedStar")[5]);
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// Mode 2 level 1's tutorial guides the drops to cells 53 and 58, rejects other cells with a
    /// warning, and then hands over to the swipe tutorial.
    /// </summary>
    [Fact]
    public void BricksTutorialTakesOnlyTheGuidedDropsThenStartsTheSwipeTutorial()
    {
        BricksDemo1 demo = null;
        LevelPortal portal = Build(2, 1, p =>
        {
            Bricks(new[] { "1", "1" });
            demo = Scenes.Script<BricksDemo1>("BricksDemo1");
            demo.gridPos = new[] { "53", "58" };
            demo.bricksArrow = new[] { Scenes.Placeholder("Arrow0", false), Scenes.Placeholder("Arrow1", false) };
            Scenes.Fill(demo);
            // The swipe tutorial sits on the same object and starts disabled. totalBricks is set
            // to 2, matching the two guided bricks.
            var swipe = demo.gameObject.AddComponent<Demo1>();
            swipe.enabled = false;
            swipe.totalBricks = 2;
            Scenes.Fill(swipe);
        });
        List<GameObject> items = demo.bricksUi;
        // Only the first item is offered at the start, so the steps run one at a time.
        Assert.True(items[0].activeSelf);
        Assert.False(items[1].activeSelf);
        DropItem(items[0], Scenes.CellPosition(5, 3));
        Assert.Equal("Filled", Cell(5, 3).tag);
        // The second item appears 0.4 seconds after the first drop.
        Wait(0.4f);
        Assert.True(items[1].activeSelf);

        // Cell 2,12 is not the guided cell 5,8, so the drop is refused: the warning and its arrow
        // show, the item stays, and the cell stays empty.
        DropItem(items[1], Scenes.CellPosition(2, 12));
        Assert.True(demo.warningText.activeSelf);
        Assert.True(demo.boxArrows[1].activeSelf);
        Assert.True(items[1].activeSelf);
        Assert.Equal("Empty", Cell(2, 12).tag);
        Assert.False(demo.startBtn.activeSelf);

        // The guided drop completes the tutorial's placing and shows the start button and the
        // game-play arrows.
        DropItem(items[1], Scenes.CellPosition(5, 8));
        Assert.True(demo.startBtn.activeSelf);
        Assert.True(demo.arrowsGamePlay.activeSelf);
        // The warning's arrow closes after 1.5 s, though the step moved on before.
        Wait(1.5f);
        Assert.False(demo.boxArrows[1].activeSelf);
        // The start button starts the level and hands over to the swipe tutorial.
        LoadDefinedLevel.instance.startGame();
        // The test calls deactiveStartArrow itself right after startGame.
        demo.deactiveStartArrow();
        Wait(0.5f);
        Assert.True(portal.gameManager.activeSelf);
        Assert.False(demo.info.activeSelf);
        // The Demo1 hand shows, so the swipe tutorial is now running.
        Assert.True(demo.GetComponent<Demo1>().hand.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// With a guided cell, a drop up to two cells aside in the same row, or one row below, is
    /// accepted and snapped onto the guided cell. Three cells aside or a diagonal neighbour is
    /// refused.
    /// </summary>
    [Fact]
    public void GuidedDropIsTakenUpToTwoCellsAsideOrOneRowOffAndSnapsOntoTheGuidedCell()
    {
        Build(3, 1, p =>
        {
            PlaceBrick(p, 2, 8, 1);
            Hurdles(p);
            var demo = Scenes.Script<BricksDemo1>("BricksDemo1");
            demo.gridPos = new[] { "53", "58" };
            demo.bricksArrow = new[] { Scenes.Placeholder("Arrow0", false), Scenes.Placeholder("Arrow1", false) };
            demo.bricksUi = new List<GameObject> { Named("Square"), Named("RectRight") };
            Scenes.Fill(demo);
        });
        GameObject square = Named("Square"), rect = Named("RectRight");
        // Refused: three cells aside, and diagonally next to it.
        DropItem(square, Scenes.CellPosition(5, 6));
        // Cell 6,4 is diagonal to the guided 5,3, so this drop is refused like the one at 5,6
        // before it.
        DropItem(square, Scenes.CellPosition(6, 4));
        Assert.True(square.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Hurdle"));

        // Cell 5,1 is two cells left of 5,3, so the drop is accepted and the hurdle lands on 5,3;
        // cell 5,1 stays empty.
        DropItem(square, Scenes.CellPosition(5, 1));
        Assert.False(square.activeSelf);
        Assert.Equal(Scenes.CellPosition(5, 3), GameObject.FindGameObjectWithTag("Hurdle").transform.position);
        Assert.Equal("Filled", Cell(5, 3).tag);
        Assert.Equal("Empty", Cell(5, 1).tag);
        // Waits for the next item, as in the bricks tutorial.
        Wait(0.4f);
        // Cell 6,8 is one row below the guided 5,8, so this drop is accepted and the hurdle snaps
        // to 5,8.
        DropItem(rect, Scenes.CellPosition(6, 8));
        Assert.False(rect.activeSelf);
        Assert.Equal("Filled", Cell(5, 8).tag);
        Assert.Equal("Empty", Cell(6, 8).tag);
        Assert.True(BricksDemo1.instance.startBtn.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// Two one-hit bricks at 5,8 and 1,1. The hint hand hides while a shot is in flight and returns
    /// 0.6 seconds later, and breaking the last brick shows the praise image and then the win.
    /// </summary>
    [Fact]
    public void SwipeTutorialHintStopsOnTouchComesBackAndTheLastBrickIsPraised()
    {
        Demo1 demo = null;
        Build(4, 1, p =>
        {
            PlaceBrick(p, 5, 8, 1);
            PlaceBrick(p, 1, 1, 1);
            // Without its intro.
            demo = PlayScript<Demo1>(p);
            demo.totalBricks = 2;
            Scenes.Fill(demo);
        });
        LoadDefinedLevel.instance.startGame();
        Wait(0.5f);
        // The hand appears 0.5 seconds after play starts.
        Assert.True(demo.hand.activeSelf);
        Shoot(Scenes.CellPosition(5, 8));
        Assert.Single(BrickLabels());
        // The hand is hidden once the shot lands, with one brick left.
        Assert.False(demo.hand.activeSelf);
        Wait(0.6f);
        Assert.True(demo.hand.activeSelf);

        // A plain Swipe is used here, so the end is detected by the bricks running out rather than
        // by the shot's state.
        Swipe(Scenes.CellPosition(1, 1));
        WaitUntil(() => BrickLabels().Length == 0);
        Assert.True(GameManager.Singlton.appreciationImages[0].activeSelf);
        // Six seconds after the praise, the hand is gone and the win image is up.
        Wait(6);
        Assert.False(demo.hand.activeSelf);
        Assert.True(Find<LevelManager>().winImage.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// The intro sets a time scale of 1.2 and swaps its screens. The test calls its tween callbacks
    /// directly; only after the second ball returns and a further second passes does it restore the
    /// scene and enable the disabled swipe tutorial.
    /// </summary>
    [Fact]
    public void IntroAnimationFollowsItsTweensAndHandsOverToTheSwipeTutorial()
    {
        Demo1Animation intro = null;
        Demo1 demo = null;
        Build(4, 1, p =>
        {
            PlaceBrick(p, 5, 8, 1);
            demo = PlayScript<Demo1>(p);
            demo.enabled = false;
            demo.totalBricks = 1;
            Scenes.Fill(demo);
            intro = PlayScript<Demo1Animation>(p);
            intro.otherDemo = demo.gameObject;
            intro.balls = new List<GameObject> { Scenes.Placeholder("IntroBall0", false), Scenes.Placeholder("IntroBall1", false) };
            Scenes.Fill(intro);
            // Set active after Fill, so the test can see the intro hide it at start and show it
            // again at the end.
            intro.toDeactiveStart[0].SetActive(true);
        });
        LoadDefinedLevel.instance.startGame();
        PlayerLoop.Frame();
        // The intro takes effect within one frame of startGame.
        Assert.Equal(1.2f, Time.timeScale);
        Assert.True(intro.toActiveStart.activeSelf);
        Assert.False(intro.toDeactiveStart[0].activeSelf);
        Wait(1.5f);
        Assert.True(intro.balls.All(b => b.activeSelf));

        // The balls' tweens: up to the brick, then each one back.
        intro.animUpComplete();
        // Calling the callback directly replaces waiting for the balls' up tween. After it, the
        // background sprite is swapped and the break effect is shown.
        PlayerLoop.Frame();
        Assert.Same(intro.backgroundNew, intro.toActiveStart.GetComponent<Image>().sprite);
        Assert.True(intro.breakEffect.activeSelf);
        // The text waits for every ball: after the first ball returns it is still hidden, and it
        // shows only after the second.
        intro.animComplete(intro.balls[0]);
        Assert.False(intro.text.activeSelf);
        intro.animComplete(intro.balls[1]);
        Assert.True(intro.text.activeSelf);
        // The swipe tutorial stays disabled until the intro ends 1.1 seconds later.
        Assert.False(demo.enabled);
        Wait(1.1f);
        Assert.False(intro.toActiveStart.activeSelf);
        Assert.True(intro.toDeactiveStart[0].activeSelf);
        Assert.True(demo.enabled);
        // The intro's end also restores the normal time scale.
        Assert.Equal(1f, Time.timeScale);
        Wait(0.5f);
        Assert.True(demo.hand.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// Four steps, each taking only the shots inside its own angle range. Each step checks a swipe
    /// 0.3 degrees past both ends of its range, then shoots just inside the range.
    /// </summary>
    [Fact]
    public void AngleTutorialTakesOnlyEachStepsAngleRangeAndIsWonAfterTheFourth()
    {
        DefinedDemo1 demo = null;
        Build(4, 3, p =>
        {
            PlaceBrick(p, 1, 16, 99);
            demo = PlayScript<DefinedDemo1>(p);
            Scenes.Fill(demo);
        });
        LoadDefinedLevel.instance.startGame();
        Wait(1.5f);
        Assert.True(demo.slideImg.gameObject.activeSelf);
        Slider[] hints = { demo.slideImg, demo.slideImg1, demo.slideImg2, demo.slideImg3 };
        // The degree ranges per step, in ShootAngle's convention, where positive leans left of
        // straight up.
        float[][] ranges = { new[] { 9.1f, 19.6f }, new[] { -26.5f, -14f }, new[] { 67.1f, 75f }, new[] { -76.5f, -67.1f } };
        for (int step = 0; step < 4; step++)
        {
            Assert.True(hints[step].gameObject.activeSelf);
            string turns = Turns();
            // Each out-of-range swipe hides the step's hint and shows its box arrow and the swipe
            // text, while leaving the turns and the step index unchanged.
            foreach (float wrong in new[] { ranges[step][0] - 0.3f, ranges[step][1] + 0.3f })
            {
                SwipeAngle(wrong);
                Assert.False(hints[step].gameObject.activeSelf);
                Assert.True(demo.boxArrow[step].activeSelf);
                Assert.True(demo.swipeText.activeSelf);
                Assert.Equal(turns, Turns());
                Assert.Equal(step, demo.index);
            }
            // Even steps shoot just above the lower bound and odd steps just below the upper
            // bound: 9.4, -14.3, 67.4 and -67.4 degrees for steps 0 to 3.
            ShootAngle(ranges[step][step % 2] + (step % 2 == 0 ? 0.3f : -0.3f));
            Assert.Equal(step + 1, demo.index);
        }
        // The last hint is hidden after the fourth shot, and the win follows 1.1 seconds later.
        Assert.False(demo.slideImg3.gameObject.activeSelf);
        Wait(1.1f);
        Assert.True(Find<LevelManager>().winImage.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// Two one-hit bricks at 4,5 and 4,11, each with a side target on the ball's line. A swipe is
    /// accepted only after the ball reaches the current target and only at that side's angle.
    /// </summary>
    [Fact]
    public void SidesTutorialTakesTheLeftThenTheRightTargetEachAtItsAngles()
    {
        DefinedDemo2 demo = null;
        LevelPortal portal = Build(4, 2, p =>
        {
            PlaceBrick(p, 4, 5, 1);
            PlaceBrick(p, 4, 11, 1);
            demo = PlayScript<DefinedDemo2>(p);
            demo.Ball = p.ball;
            demo.BallText = Scenes.Obj("BallText", parent: p.ball.transform);
            demo.BallText.AddComponent<TextMesh>();
            // The targets sit under the two brick columns, so reaching one puts the ball straight
            // below its brick.
            demo.ball1 = Target("BDemo1", Scenes.CellPosition(4, 5).x);
            demo.ball2 = Target("BDemo2", Scenes.CellPosition(4, 11).x);
            Scenes.Fill(demo);
        });
        LoadDefinedLevel.instance.startGame();
        Wait(0.5f);
        Assert.True(demo.leftBtn.activeSelf);
        Assert.True(Playing(demo.leftBtn));
        Assert.True(demo.ball1.activeSelf);
        // Before the ball is on its target a swipe only asks for the button.
        SwipeAngle(0);
        // The refused swipe plays the press-button sound and uses no turn.
        Assert.True(SoundMenager.Singlton.pressBtn.isPlaying);
        Assert.Equal("3", Turns());

        portal.leftClick();
        Assert.False(Playing(demo.leftBtn));
        // Waits up to 6 seconds for DefinedDemo2 to report the ball on its target.
        WaitUntil(() => DefinedDemo2.isReached, 6);
        portal.leftRelease();
        // The ball ends on the left target's x, under the brick at 4,5.
        Assert.Equal(Scenes.CellPosition(4, 5).x, portal.ball.transform.position.x, 3);
        Assert.True(demo.blackAngle1.activeSelf);
        // Angles of 8.2 and -6.8 degrees are both refused, while 3 degrees is then accepted and
        // breaks the left brick.
        SwipeAngle(8.2f);
        SwipeAngle(-6.8f);
        Assert.Equal("3", Turns());
        ShootAngle(3f);
        Assert.Single(BrickLabels());
        // After the left brick, the tutorial moves to the right button and target.
        Assert.True(demo.rightBtn.activeSelf);
        Assert.True(demo.ball2.activeSelf);

        SwipeAngle(0);
        // The turn text stays at 2, the count left after the first shot.
        Assert.Equal("2", Turns());
        portal.rightClick();
        WaitUntil(() => DefinedDemo2.isReached, 6);
        portal.rightRelease();
        Assert.Equal(Scenes.CellPosition(4, 11).x, portal.ball.transform.position.x, 3);
        // Angles of 7 and -6.9 degrees are refused here, while -3 degrees is accepted and breaks
        // the last brick.
        SwipeAngle(7f);
        SwipeAngle(-6.9f);
        Assert.Equal("2", Turns());
        ShootAngle(-3f);
        Assert.Empty(BrickLabels());
        Wait(1.2f);
        Assert.True(Find<LevelManager>().winImage.activeSelf);
        // The character at index 1 of DefinedStar reads '3' after this level 2 win.
        Assert.Equal('3', PlayerPrefs.GetString("DefinedStar")[1]);
        Assert.Empty(PlayerLoop.errors);
    }

    // A side target of the sides tutorial, on the ball's line, that takes the ball.
    static GameObject Target(string tag, float x)
    {
        // Starts inactive; the test checks that the tutorial has shown the first target after play
        // begins.
        GameObject target = Scenes.Obj(tag, new Vector3(x, -2.4f, 0), active: false);
        target.tag = tag;
        // A 0.3 by 0.3 trigger box, with DemoCollision added next on the same object.
        Scenes.Box(target, 0.3f, 0.3f, trigger: true);
        target.AddComponent<DemoCollision>();
        return target;
    }

    /// <summary>
    /// Mode 4 level 5's button tutorial runs three timed demos, then the move buttons, then the
    /// static buttons. Counted from startGame, the checks fall at 0.2, 2.7, 5.0, 6.0 and 7.0
    /// seconds.
    /// </summary>
    [Fact]
    public void ButtonTutorialShowsItsThreeDemosThenTheBallButtons()
    {
        Demo3 demo = null;
        LevelPortal portal = Build(4, 5, p =>
        {
            PlaceBrick(p, 3, 8, 1);
            demo = PlayScript<Demo3>(p);
            demo.ball = p.ball;
            Scenes.Fill(demo);
        });
        LoadDefinedLevel.instance.startGame();
        Wait(0.2f);
        // During the first two demos, the ball is hidden behind the game-play overlay.
        Assert.False(portal.ball.activeSelf);
        Assert.True(demo.gamePlayBlack.activeSelf);
        Assert.True(demo.black1[0].activeSelf);
        Assert.True(demo.black3[2].activeSelf);
        Assert.False(demo.black3[0].activeSelf);
        Assert.True(Playing(demo.blinkFirstDemo[0]));
        Assert.True(SoundMenager.Singlton.demo3Sound.isPlaying);
        // 2.5 seconds later, the first demo gives way to the second, and its blink stops.
        Wait(2.5f);
        Assert.False(demo.black1[0].activeSelf);
        Assert.True(demo.black2[0].activeSelf);
        Assert.False(Playing(demo.blinkFirstDemo[0]));
        // 2.3 seconds later, the ball and the third demo appear, and the overlay is gone.
        Wait(2.3f);
        Assert.True(portal.ball.activeSelf);
        Assert.False(demo.gamePlayBlack.activeSelf);
        Assert.True(demo.black3[0].activeSelf);
        Assert.True(Playing(demo.blinkThirdDemo[0]));
        // A second later, the third demo closes and the move buttons show.
        Wait(1f);
        Assert.False(demo.black3[0].activeSelf);
        Assert.True(demo.ballMoveBtns[0].activeSelf);
        // A second later, the move buttons close and every static button shows.
        Wait(1f);
        Assert.False(demo.ballMoveBtns[0].activeSelf);
        Assert.True(demo.ballStaticBts.All(b => b.activeSelf));
        Assert.Empty(PlayerLoop.errors);
    }

    /// <summary>
    /// Mode 3 level 8: after an undo and a round of play and edit, deleting a hurdle placed later
    /// gives back that hurdle's own item and not the square's.
    /// </summary>
    [Fact]
    public void AHurdlePlacedAfterBackToEditGivesBackItsOwnItemWhenDeleted()
    {
        LevelPortal portal = Build(3, 8, p =>
        {
            PlaceBrick(p, 2, 8, 20);
            Hurdles(p);
        });
        GameObject rect = Named("RectRight"), square = Named("Square");
        // An undone hurdle is no placed one, though named as the rectangle will be.
        DropItem(square, Scenes.CellPosition(5, 10));
        // The undo removes the square dropped at 5,10, which counts as no placed hurdle.
        Drag.instance.undoDrag();
        // The square placed at 6,10 survives play and the return to edit, as the final tag check
        // shows.
        DropItem(square, Scenes.CellPosition(6, 10));
        LoadDefinedLevel.instance.startGame();
        portal.editLevel();
        PlayerLoop.Frame();
        // The names of placed hurdles start again: this one is named as the square.
        DropItem(rect, Scenes.CellPosition(6, 4));
        // The rectangle is tapped at 6,4 and deleted: its item returns, the square's item stays
        // hidden, and 6,10 stays filled.
        PlayerLoop.Press(Scenes.CellPosition(6, 4).x, Scenes.CellPosition(6, 4).y);
        PlayerLoop.Release();
        Find<DragGameObject>().deletePrefab();
        PlayerLoop.Frame();
        Assert.True(rect.activeSelf);
        Assert.False(square.activeSelf);
        Assert.Equal("Filled", Cell(6, 10).tag);
        Assert.Empty(PlayerLoop.errors);
    }
}
