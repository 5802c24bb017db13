/*
 * Drives the level editor through the GameTest host and checks what it leaves behind. Each test
 * loads the editor scene, then drops palette items onto grid cells, moves, undoes, deletes, saves
 * and reopens levels. It then checks which grid cells are tagged Filled, where placed pieces
 * stand, what lands in the data folder and in PlayerPrefs, and that PlayerLoop logged no errors.
 * The helpers turn a row and column into a board point, and a touch into press, move and release
 * followed by a short wait so the frames run. Saved levels are read back with BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : GameTest
{
    static LevelPortal Portal => LevelPortal.instance;

    static Vector3 At(int row, int column) => Scenes.CellPosition(row, column);

    /// <summary>
    /// Zero-based, row-major index of a cell, as stored in a saved level's brickPos; Index(1, 1) is
    /// 0 and Index(2, 1) is Columns.
    /// </summary>
    static int Index(int row, int column) => (row - 1) * Scenes.Columns + column - 1;

    /// <summary>
    /// The flags are set before Load so that they are already in place when the scene starts.
    /// </summary>
    static void Editor(bool demo = false)
    {
        LoadLevel.isLevelMaker = true;
        LoadLevel.isDemo = demo;
        Load("UnlimitedLevel", 0);
    }

    /// <summary>
    /// Drops the named palette item exactly on a cell's centre.
    /// </summary>
    static void Drop(string item, int row, int column) => DropItem(Named(item), At(row, column));

    // The cells tagged "Filled", by name.
    static string Filled() => string.Join(" ", Drag.instance.gridList.Where(c => c.tag == "Filled").Select(c => c.name).OrderBy(n => n, StringComparer.Ordinal));

    // The placed piece with that tag whose centre lies at the point.
    static GameObject Piece(string tag, Vector3 at) =>
        GameObject.FindGameObjectsWithTag(tag).SingleOrDefault(o => Vector3.Distance(o.transform.position, at) < 0.01f);

    static string Label(GameObject brick) => brick.transform.GetChild(0).GetComponent<TextMesh>().text;

    // Touches the board, drags to a point and lets go.
    static void Touch(Vector3 from, Vector3 to)
    {
        PlayerLoop.Press(from.x, from.y);
        PlayerLoop.Move(to.x, to.y);
        PlayerLoop.Release();
        Wait(0.2f);
    }

    /// <summary>
    /// dataPath comes from the base class; saved levels and the LevelData list are read from it.
    /// </summary>
    string Data(string name) => Path.Combine(dataPath, name);

    T Saved<T>(string name)
    {
        using FileStream file = File.OpenRead(Data(name));
#pragma warning disable SYSLIB0011
        return (T)new BinaryFormatter().Deserialize(file);
#pragma warning restore SYSLIB0011
    }

    [Fact]
    public void DropsSnapBrickAndEachHurdleShapeOntoTheGridAndUndoTakesBackTheLastOnce()
    {
        Editor();
        GameObject item = Named("Brick3");
        Vector3 home = item.transform.position;
        // The offset drop still snaps to cell (5, 3), and the palette item returns to where it
        // started.
        DropItem(item, At(5, 3) + new Vector3(0.2f, -0.25f, 0));
        Portal.clickHurdleOption("Rectangle");
        Drop("RectRight", 4, 5);
        Drop("RectUp", 4, 8);
        Portal.clickHurdleOption("Square");
        Drop("Square", 6, 10);
        Drop("SquareBox", 7, 12);

        // Cell names are row then column, sorted ordinally, so "38" is row 3, column 8, and "610"
        // sorts before "612". RectRight fills its cell and the one to the right, RectUp its cell
        // and the one above, and SquareBox a 2 by 2 block up and to the right.
        Assert.Equal("38 45 46 48 53 610 612 613 712 713", Filled());
        GameObject brick = Piece("BallBrick", At(5, 3));
        Assert.Equal("3", Label(brick));
        Assert.Equal(home, item.transform.position);
        // Two-cell and four-cell pieces are centred half a cell, 0.375, away from their anchor
        // cell, towards the extra cells.
        Assert.NotNull(Piece("Hurdle", At(4, 5) + new Vector3(0.375f, 0, 0)));
        Assert.NotNull(Piece("Hurdle", At(4, 8) + new Vector3(0, 0.375f, 0)));
        Assert.NotNull(Piece("Hurdle", At(6, 10)));
        GameObject box = Piece("Hurdle", At(7, 12) + new Vector3(0.375f, 0.375f, 0));
        Assert.NotNull(box);

        Drag.instance.undoDrag();
        // One frame passes so the undo takes effect before the checks.
        PlayerLoop.Frame();
        Assert.False(box.activeSelf);
        Assert.Equal("38 45 46 48 53 610", Filled());
        // A second undo would free the box's cells again, where the square now stands.
        Touch(At(6, 10), At(7, 12));
        Drag.instance.undoDrag();
        PlayerLoop.Frame();
        Assert.Equal("38 45 46 48 53 712", Filled());
        // The undone box is no piece any more: a tap on its anchor cell picks the square.
        GameObject square = Piece("Hurdle", At(7, 12));
        Touch(At(7, 12), At(7, 12));
        Portal.dragScript.GetComponent<DragGameObject>().deletePrefab();
        PlayerLoop.Frame();
        // The == null check is true once the piece has been destroyed.
        Assert.True(square == null);
        Assert.Equal("38 45 46 48 53", Filled());
        // The undone box is inactive and is not counted: that leaves the brick and the two
        // rectangles.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Hurdle").Length + GameObject.FindGameObjectsWithTag("BallBrick").Length);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void RefusesDropsOnFilledCellsAndShapesThatWouldLeaveTheGrid()
    {
        // Brick at (2, 16) and square at (3, 5) are the obstacles that each refused drop below
        // collides with or would need.
        Editor();
        Drop("Brick1", 2, 16);
        Drop("Square", 3, 5);
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // Console output is captured so that the "Vibrate" lines written on each refusal can be
        // counted.
        Console.SetOut(output);
        // Some drops land on a filled cell, some would overlap one (RectUp at (3, 16) needs (2,
        // 16), SquareBox at (4, 4) needs (3, 5)), and others would stick out past column 16 or
        // above row 1.
        var refused = new (string item, int row, int column)[]
        {
            ("Brick5", 2, 16), ("Square", 3, 5),
            ("RectRight", 4, 16), ("RectRight", 3, 4),
            ("RectUp", 1, 4), ("RectUp", 3, 16),
            ("SquareBox", 5, 16), ("SquareBox", 1, 6), ("SquareBox", 4, 4),
        };
        foreach (var (name, row, column) in refused)
        {
            GameObject item = Named(name);
            Vector3 home = item.transform.position;
            // Stopping the sound first means isPlaying proves that this drop played it.
            SoundMenager.Singlton.wrongArea.Stop();
            DropItem(item, At(row, column));
            Wait(0.2f);
            Assert.True(SoundMenager.Singlton.wrongArea.isPlaying, name);
            Assert.Equal(home, item.transform.position);
        }
        Console.SetOut(console);
        // Split yields one more part than there are matches; nine refusals with two vibrations
        // each give 18.
        Assert.Equal(2 * refused.Length, output.ToString().Split("Vibrate").Length - 1);
        Assert.Equal("216 35", Filled());
        // Only the two accepted drops were activated.
        Assert.Equal(2, Portal.activated.Count);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void MovesPlacedPiecesByTouchAndDeletesTheSelectedOne()
    {
        Editor();
        Drop("Brick5", 5, 3);
        Drop("RectRight", 4, 5);
        GameObject brick = Piece("BallBrick", At(5, 3));
        GameObject hurdle = Piece("Hurdle", At(4, 5) + new Vector3(0.375f, 0, 0));

        // A release slightly off a cell centre snaps the brick onto (6, 8).
        Touch(At(5, 3), At(6, 8) + new Vector3(0.1f, 0.1f, 0));
        Assert.Equal(At(6, 8), brick.transform.position);
        // The hurdle is picked up by its second cell (4, 6) and lands with its anchor on the
        // release cell, filling 310 and 311.
        Touch(At(4, 6), At(3, 10));
        Assert.Equal(At(3, 10) + new Vector3(0.375f, 0, 0), hurdle.transform.position);
        Assert.Equal("310 311 68", Filled());

        // The delete acts on the piece touched last, here the hurdle; the brick has to be touched
        // again before it can be deleted.
        Portal.dragScript.GetComponent<DragGameObject>().deletePrefab();
        PlayerLoop.Frame();
        Assert.True(hurdle == null);
        Assert.Equal("68", Filled());
        Touch(At(6, 8), At(6, 8));
        Portal.dragScript.GetComponent<DragGameObject>().deletePrefab();
        PlayerLoop.Frame();
        Assert.True(brick == null);
        Assert.Equal("", Filled());
        Assert.Empty(Portal.activated);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void HurdlePanelsOpenOneAtATimeToggleAndClose()
    {
        Editor();
        Portal.clickHurdleOption("Rectangle");
        Assert.True(Portal.rectHurdleList.activeSelf);
        Assert.False(Portal.pauseBtn.activeSelf);
        Portal.clickHurdleOption("Square");
        Assert.True(Portal.squareHurdleList.activeSelf);
        Assert.False(Portal.rectHurdleList.activeSelf);
        Portal.clickHurdleOption("Square");
        Assert.False(Portal.squareHurdleList.activeSelf);
        Assert.True(Portal.pauseBtn.activeSelf);

        Portal.clickHurdleOption("Other");
        Portal.closeHurdlePanel(Portal.otherHurdleList);
        Assert.False(Portal.otherHurdleList.activeSelf);
        Assert.True(Portal.pauseBtn.activeSelf);
        Portal.clickHurdleOption("Arrow");
        Portal.clickOptions();
        Assert.False(Portal.arrowHurdleList.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void SavesANewLevelWarnsWithoutABrickAndUpdatesIt()
    {
        Editor();
        // An undone brick is no brick of the level.
        Drop("Brick5", 5, 3);
        Drag.instance.undoDrag();
        Drop("Square", 6, 10);
        // test() saves the level. With no active brick it shows a warning instead, stays in the
        // editor and writes no file.
        Portal.test();
        Assert.True(CreateLevel.instance.saveWarningTxt.activeSelf);
        Assert.True(Portal.levelMaker.activeSelf);
        Assert.False(File.Exists(Data("1.txt")));
        // The warning is expected to be hidden after two seconds.
        Wait(2);
        Assert.False(CreateLevel.instance.saveWarningTxt.activeSelf);

        Drop("Brick3", 5, 3);
        Portal.test();
        Assert.Equal("Level Saved", Portal.levelSavedInfo.GetComponent<Text>().text);
        // LevelData holds the numbers of the saved levels.
        Assert.Equal(new List<int> { 1 }, Saved<List<int>>("LevelData.txt"));
        var level = Saved<LevelProgress>("1.txt");
        Assert.Equal(new List<int> { Index(5, 3) }, level.brickPos);
        Assert.Equal(new List<int> { 3 }, level.brickVal);
        Assert.Equal(new List<string> { "Square" }, level.hurdleType);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevels"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevelCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("Current"));
        Assert.False(Portal.saveBtn.activeSelf);
        Assert.True(Portal.updateBtn.activeSelf);

        // editLevel goes back to editing level 1, so the next save overwrites 1.txt rather than
        // adding a level.
        Portal.editLevel();
        Wait(0.5f);
        Drop("Brick10", 5, 8);
        Portal.test();
        Assert.Equal("Level Updated", Portal.levelSavedInfo.GetComponent<Text>().text);
        level = Saved<LevelProgress>("1.txt");
        // Sorted before comparing, since the test does not rely on the order in which bricks are
        // saved.
        Assert.Equal(new[] { 3, 10 }, level.brickVal.OrderBy(v => v));
        Assert.Equal(new List<int> { 1 }, Saved<List<int>>("LevelData.txt"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevels"));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void TestPlaysEditsBackWithTheBrickCountsStartsANewLevelAndKeepsTheBackground()
    {
        Editor();
        // A screen wider than 1.6: pieces are placed, and rebuilt, at 1.25 times their size.
        Camera.main.aspect = 2;
        Drop("Brick10", 3, 8);
        Drop("LifeItem", 6, 5);
        LevelManager.instance.changeBackground();
        Portal.test();
        Assert.False(Portal.levelMaker.activeSelf);
        Assert.True(Portal.gameManager.activeSelf);
        // The target text counts one: the life item is not a brick.
        Assert.Equal("1", Fail.instance.targetTxt.text);
        Swipe(At(3, 8));
        // Edit while the first balls have hit.
        Wait(0.6f);
        // By 0.6 s the balls have hit the brick and lowered its count.
        Assert.NotEqual("10", Label(Piece("BallBrick", At(3, 8))));

        Portal.editLevel();
        Wait(0.5f);
        Assert.True(Portal.levelMaker.activeSelf);
        Assert.False(Portal.gameManager.activeSelf);
        // Going back to editing rebuilds the brick with its saved count of 10, not the one left by
        // play.
        Assert.Equal("10", Label(Piece("BallBrick", At(3, 8))));
        Assert.Equal(new Vector3(1.25f, 1.25f, 1), Piece("BallBrick", At(3, 8)).transform.localScale);
        Assert.Equal(new Vector3(1.25f, 1.25f, 1), Piece("Life", At(6, 5)).transform.localScale);
        Assert.Equal("38 65", Filled());
        // changeBackground was called once before the save, and the saved index is 1.
        Assert.Equal(1, Saved<LevelProgress>("1.txt").backgroundIndex);

        Portal.newLevel();
        PlayerLoop.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("BallBrick"));
        Assert.Equal("", Filled());
        Assert.True(Portal.saveBtn.activeSelf);
        Assert.False(Portal.updateBtn.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void ASavedLevelOpensOnItsCellsAfterTheAppStartsAgain()
    {
        Editor();
        Drop("Brick3", 5, 3);
        Drop("Brick10", 5, 8);
        Drop("RectUp", 4, 12);
        Drop("SquareBox", 7, 12);
        Drop("LifeItem", 6, 5);
        LevelManager.instance.changeBackground();
        Portal.test();

        Relaunch();
        Load("UnlimitedLevel", 1, 1);
        Assert.Equal("312 412 53 58 612 613 65 712 713", Filled());
        Assert.Equal("3", Label(Piece("BallBrick", At(5, 3))));
        Assert.Equal("10", Label(Piece("BallBrick", At(5, 8))));
        Assert.Equal("RectUp", Piece("Hurdle", At(4, 12) + new Vector3(0, 0.375f, 0)).GetComponent<HurdlePrefab>().type);
        Assert.Equal("SquareBox", Piece("Hurdle", At(7, 12) + new Vector3(0.375f, 0.375f, 0)).GetComponent<HurdlePrefab>().type);
        Assert.NotNull(Piece("Life", At(6, 5)));
        // All five placed pieces are activated again when the level is reopened.
        Assert.Equal(5, Portal.activated.Count);
        Assert.True(Portal.updateBtn.activeSelf);
        Assert.False(Portal.saveBtn.activeSelf);
        Assert.Equal(1, LevelManager.instance.backImgIndex);
        // The material at the saved index is put back on the background plane.
        Assert.Same(LevelManager.instance.backgroundMat[1], LevelManager.instance.backgroundPlane.GetComponent<Renderer>().material);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void DeletingTheOpenLevelKeepsTheIndexAndTheNextSaveTakesANewNumber()
    {
        Editor();
        Drop("Brick1", 5, 3);
        Portal.test();

        // The level on screen is deleted: here the new one saved from the opened level 1.
        Relaunch();
        // Opening level 1 and then starting a new level makes the next save level 2.
        Load("UnlimitedLevel", 1, 1);
        Portal.newLevel();
        Drop("Brick1", 5, 3);
        Portal.test();
        CreateLevel.instance.deleteLevel();
        // The second call is expected to leave level 1 and its file in place.
        CreateLevel.instance.deleteLevel();
        Assert.False(File.Exists(Data("2.txt")));
        Assert.True(File.Exists(Data("1.txt")));
        Assert.Equal(new List<int> { 1 }, Saved<List<int>>("LevelData.txt"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevels"));

        Editor();
        Drop("Brick1", 5, 3);
        Portal.test();
        // The next save takes number 3, not the freed 2, and CurrentLevelCount ends at 3.
        Assert.True(File.Exists(Data("3.txt")));
        Assert.Equal(new List<int> { 1, 3 }, Saved<List<int>>("LevelData.txt"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalLevels"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevelCount"));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void TheEditorTutorialGuidesTheDropsSavesAndEndsWithTheWinOfItsTwoBricks()
    {
        Editor(demo: true);
        // A drop away from the guided cell is refused with a warning.
        Drop("Brick1", 1, 14);
        Assert.True(CustomDemo.instance.warningText.activeSelf);
        Assert.Equal("", Filled());
        // (-2.625, 1.5) is the centre of cell (5, 3), and (1.125, 1.5) below is that of (5, 8).
        DropItem(Named("Brick1"), new Vector3(-2.625f, 1.5f, 0));
        // The warning's arrow closes after 1.5 s, though the step moved on before.
        Wait(1.5f);
        Assert.False(CustomDemo.instance.boxArrows[0].activeSelf);
        DropItem(Named("Brick3"), new Vector3(1.125f, 1.5f, 0));
        Portal.clickCustomDemoHurdle("Rectangle");
        Assert.True(Portal.rectHurdleList.activeSelf);
        DropItem(Named("RectRight"), new Vector3(-1.125f, 3, 0));
        Portal.clickCustomDemoHurdle("Square");
        Assert.True(Portal.squareHurdleList.activeSelf);
        DropItem(Named("Square"), new Vector3(3.375f, 3, 0));
        Assert.NotNull(Piece("BallBrick", At(5, 3)));
        Assert.NotNull(Piece("BallBrick", At(5, 8)));
        Assert.NotNull(Piece("Hurdle", At(3, 5) + new Vector3(0.375f, 0, 0)));
        Assert.NotNull(Piece("Hurdle", At(3, 11)));
        // The save button is expected to be usable once all four guided drops are done.
        Assert.True(CustomDemo.instance.saveBtn.GetComponent<Button>().interactable);

        Portal.test();
        Assert.True(File.Exists(Data("1.txt")));
        Assert.True(CustomDemo.instance.startBtn.activeSelf);
        Wait(1);
        // The first test() saves and shows the start button; this second one starts play.
        Portal.test();
        Wait(1);
        // Each shot goes from (1.5, -3) towards one brick: first the one at (5, 8), then the one
        // at (5, 3), with four seconds for the balls to settle.
        foreach (float x in new[] { 1.125f, -2.625f })
        {
            // As the player aims in the README's example.
            PlayerLoop.Press(1.5f, -3);
            PlayerLoop.Move(x, x > 0 ? 0.9f : 1.5f);
            PlayerLoop.Release();
            Wait(4);
        }
        Assert.Equal("0", Fail.instance.targetTxt.text);
        Assert.True(LevelManager.instance.customDemoPanel.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }
}
