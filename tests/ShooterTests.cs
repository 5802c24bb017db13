/*
 * Plays the brick-shooting game through the level maker and checks what each shot changes. A test
 * drops palette bricks or hurdles on the grid, starts play with LevelPortal.test, then swipes,
 * waits and reads back turns, target, bricks, flying balls and panels. State passes through
 * statics such as LevelPortal.isShooting, GameManager.endBallPos and the singletons' instance
 * fields, so every test first loads its level afresh. Turns and Target are read from the fail
 * screen's texts, so the counts are compared as strings. Most tests end by asserting that
 * PlayerLoop.errors is empty, so any error logged during play fails them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterTests : GameTest
{
    // The level maker with palette bricks (row, column, value) dropped on the grid, then played.
    static void Play(params (int row, int column, int value)[] bricks)
    {
        // Must be set before Load so the UnlimitedLevel scene opens with the maker's palette.
        LoadLevel.isLevelMaker = true;
        Load("UnlimitedLevel", 0);
        foreach (var b in bricks)
        {
            // The palette item is found by tag and name, so value 10 finds Brick10; First throws
            // when the palette has no such item.
            GameObject item = PlayerLoop.Objects.First(o => o.tag == "Brick" && o.name == "Brick" + b.value);
            DropItem(item, Scenes.CellPosition(b.row, b.column));
        }
        // Switches from editing to play; the frame after it lets play set up before the caller
        // swipes.
        LevelPortal.instance.test();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Matches a played brick by distance under 0.01 from the cell's position; it gives null once
    /// the brick is gone, which is how tests see a break.
    /// </summary>
    static Brick BrickAt(int row, int column) => GameObject.FindGameObjectsWithTag("BallBrick")
        .Select(o => o.GetComponent<Brick>())
        .FirstOrDefault(b => Vector3.Distance(b.transform.position, Scenes.CellPosition(row, column)) < 0.01f);

    static GameObject[] Ammo => GameObject.FindGameObjectsWithTag("Ammo");
    static Transform Ball => GameManager.Singlton.Ball;
    static string Turns => Fail.instance.turnTxt.text;
    static string Target => Fail.instance.targetTxt.text;

    // A shot straight up that hits no brick, and the balls' way back.
    static void Miss()
    {
        // Angle 0 is straight up, and 3 s is the same wait the other tests allow for a shot to
        // finish.
        SwipeAngle(0);
        Wait(3);
    }

    [Fact]
    public void ShotBreaksABrick()
    {
        // A 10 at (5,9) and a 3 at (1,1): the target counts 2 bricks, and the level starts with 3
        // turns.
        Play((5, 9, 10), (1, 1, 3));
        Assert.Equal("2", Target);
        Assert.Equal("3", Turns);
        Brick brick = BrickAt(5, 9);
        Swipe(Scenes.CellPosition(5, 9));
        // Half a second in, the shot has taken some of the brick's ten hits but not all, so its
        // count is 1 to 9 and its text shows the same number.
        Wait(0.5f);
        Assert.True(LevelPortal.isShooting);
        Assert.NotEmpty(Ammo);
        Assert.Equal("2", Turns);
        Assert.InRange(brick.brickCount, 1, 9);
        Assert.Equal(brick.brickCount.ToString(), brick.GetComponentInChildren<TextMesh>().text);
        // After 3 s the ten brick is gone: target 1, the other brick still reads 3, no balls fly,
        // and one particle effect is listed.
        Wait(3);
        Assert.True(brick == null);
        Assert.Equal("1", Target);
        Assert.Equal("3", BrickAt(1, 1).GetComponentInChildren<TextMesh>().text);
        Assert.False(LevelPortal.isShooting);
        Assert.Empty(Ammo);
        Assert.Single(LevelPortal.instance.particles);
        // The next shot starts where the first ball landed, right of the start after the bounce.
        Assert.Equal(GameManager.endBallPos, Ball.position);
        Assert.True(Ball.position.x > 1.6f);
        Assert.Equal(-2.4f, Ball.position.y);
        Assert.False(LevelManager.instance.failVideoPanel.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void LastBrickWinsTheLevel()
    {
        // One brick of value 1: breaking it sets the target to 0 and hides the ball, and 4.5 s
        // later the win panel shows with 25 coins saved.
        Play((5, 9, 1));
        Swipe(Scenes.CellPosition(5, 9));
        Wait(3);
        Assert.Equal("0", Target);
        Assert.False(Ball.gameObject.activeSelf);
        Wait(4.5f);
        Assert.True(LevelManager.instance.winPanel.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetInt("Coins"));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void LastTurnWithBricksLeftFails()
    {
        Play((1, 1, 3));
        // Each miss spends one turn, 3 to 2 to 1 to 0; the fail panel opens only after the third
        // miss leaves the brick standing.
        for (int turn = 1; turn <= 3; turn++)
        {
            Assert.False(LevelManager.instance.failVideoPanel.activeSelf);
            Miss();
            Assert.Equal((3 - turn).ToString(), Turns);
        }
        Assert.True(LevelManager.instance.failVideoPanel.activeSelf);
        Assert.Equal("1", Target);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void FiveTurnsPurchaseGivesFiveTurns()
    {
        // With the 5turns pref the level gives 5 turns: four misses leave 1, and only the fifth
        // opens the fail panel.
        PlayerPrefs.SetInt("5turns", 1);
        Play((1, 1, 3));
        Assert.Equal("5", Turns);
        for (int turn = 1; turn <= 4; turn++)
        {
            Miss();
        }
        Assert.Equal("1", Turns);
        Assert.False(LevelManager.instance.failVideoPanel.activeSelf);
        Miss();
        Assert.True(LevelManager.instance.failVideoPanel.activeSelf);
    }

    [Fact]
    public void CrossShowsWhileTheAimCannotShootAndItsReleaseCancels()
    {
        // Ball 2 chosen maps to index 1 of both the line materials and the ball textures.
        PlayerPrefs.SetInt("CurrentBall", 2);
        Play((1, 1, 3));
        GameObject cross = GameManager.Singlton.crossBtn;
        GameObject line = BallsShopManager.instance.lineRenderer;
        Vector3 ball = Ball.position;
        // Downwards, then too short: no angle to shoot at.
        PlayerLoop.Press(ball.x, ball.y - 1);
        PlayerLoop.Move(ball.x + 1, ball.y - 2);
        Assert.True(cross.activeSelf);
        Assert.False(line.activeSelf);
        // Moving above the ball gives an angle: the aim line shows with the chosen ball's material
        // and the cross hides.
        PlayerLoop.Move(ball.x, ball.y + 1);
        Assert.False(cross.activeSelf);
        Assert.True(line.activeSelf);
        Assert.Same(BallsShopManager.instance.lineRenderMat[1], line.GetComponent<LineRenderer>().material);
        PlayerLoop.Move(ball.x + 0.1f, ball.y - 1);
        Assert.True(cross.activeSelf);
        // Released while the cross shows, nothing is fired and the turn count stays 3.
        PlayerLoop.Release();
        Wait(0.5f);
        Assert.False(cross.activeSelf);
        Assert.False(line.activeSelf);
        Assert.False(LevelPortal.isShooting);
        Assert.Empty(Ammo);
        Assert.Equal("3", Turns);
        // The ball and its balls wear the chosen ball's texture.
        Sprite texture = BallsShopManager.instance.ballTexture[1];
        Assert.Same(texture, Ball.GetComponent<SpriteRenderer>().sprite);
        // A real shot then spends a turn, 3 to 2, and each fired ball carries the same texture.
        SwipeAngle(0);
        Wait(0.3f);
        Assert.All(Ammo, a => Assert.Same(texture, a.GetComponent<SpriteRenderer>().sprite));
        Assert.Equal("2", Turns);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void PauseDuringAShotEndsItAndResumeGoesOn()
    {
        Play((5, 9, 10), (1, 1, 3));
        Brick brick = BrickAt(5, 9);
        Swipe(Scenes.CellPosition(5, 9));
        Wait(0.5f);
        // Pausing mid-shot clears the flying balls, stops shooting and hides the ball; the brick's
        // count then stays frozen through a 2 s wait.
        LevelManager.instance.levelPause();
        PlayerLoop.Frame();
        Assert.True(LevelManager.instance.pausePanel.activeSelf);
        Assert.False(LevelPortal.isShooting);
        Assert.Empty(Ammo);
        Assert.False(Ball.gameObject.activeSelf);
        int left = brick.brickCount;
        Assert.InRange(left, 1, 9);
        Wait(2);
        Assert.Equal(left, brick.brickCount);

        // Resuming shows the ball again at the start, (1.5, -2.4).
        LevelManager.instance.levelResume();
        PlayerLoop.Frame();
        Assert.False(LevelManager.instance.pausePanel.activeSelf);
        Assert.True(Ball.gameObject.activeSelf);
        Assert.Equal(new Vector3(1.5f, -2.4f, 0), Ball.position);
        // The paused shot counts; the next one breaks what is left of the brick.
        Assert.Equal("2", Turns);
        Assert.Equal("2", Target);
        Swipe(Scenes.CellPosition(5, 9));
        Wait(3);
        Assert.True(brick == null);
        Assert.Equal("1", Turns);
        Assert.Equal("1", Target);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void BackToEditDuringTheLastShotRestoresTheBricks()
    {
        // Two misses leave 1 turn; the third shot takes it to 0 before editLevel is called while
        // its balls are still flying.
        Play((5, 9, 10), (1, 1, 3));
        Miss();
        Miss();
        Swipe(Scenes.CellPosition(5, 9));
        Wait(0.5f);
        Assert.Equal("0", Turns);
        Assert.InRange(BrickAt(5, 9).brickCount, 1, 9);
        // Back in the maker, each placed brick is rebuilt at full value with its collider off and
        // no fail panel opens, even with no turns left; the turns go back to 3.
        LevelPortal.instance.editLevel();
        PlayerLoop.Frame();
        Assert.False(LevelManager.instance.failVideoPanel.activeSelf);
        Brick brick = BrickAt(5, 9);
        Assert.Equal("10", brick.GetComponentInChildren<TextMesh>().text);
        Assert.False(brick.GetComponent<Collider2D>().enabled);
        Assert.Equal("3", BrickAt(1, 1).GetComponentInChildren<TextMesh>().text);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("BallBrick").Length);
        Assert.False(LevelPortal.isShooting);
        Assert.Empty(Ammo);
        Assert.True(LevelPortal.instance.levelMaker.activeSelf);
        Assert.True(Named("59").activeSelf);
        Assert.Equal("3", Turns);

        // Played again, the rebuilt brick takes all ten hits of one shot.
        LevelPortal.instance.test();
        PlayerLoop.Frame();
        Swipe(Scenes.CellPosition(5, 9));
        Wait(3);
        Assert.True(BrickAt(5, 9) == null);
        Assert.Equal("1", Target);
        Assert.Equal("2", Turns);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void ArrowsMoveTheBallWithinItsLimits()
    {
        Play((1, 1, 3));
        LevelPortal portal = LevelPortal.instance;
        // Holding left moves the ball from the start, 0.2 each 0.1 s; 0.35 s lands x between 0.6
        // and 1.2, endBallPos follows, and after release it stays.
        portal.leftClick();
        Wait(0.35f);
        portal.leftRelease();
        float x = Ball.position.x;
        Assert.InRange(x, 0.6f, 1.2f);
        Assert.Equal(Ball.position, GameManager.endBallPos);
        Wait(0.5f);
        Assert.Equal(x, Ball.position.x);
        // Let go and pressed again at once, it keeps its pace: 0.2 each 0.1 s.
        portal.leftClick();
        Wait(0.15f);
        portal.leftRelease();
        portal.leftClick();
        Wait(0.35f);
        portal.leftRelease();
        Assert.InRange(x - Ball.position.x, 1.1f, 1.3f);

        // Held long enough, each arrow stops at its limit: about -4.1 on the left and 7.3 on the
        // right.
        portal.leftClick();
        Wait(4);
        portal.leftRelease();
        Assert.InRange(Ball.position.x, -4.2f, -4f);
        portal.rightClick();
        Wait(7);
        portal.rightRelease();
        Assert.InRange(Ball.position.x, 7.2f, 7.4f);

        // The balls leave from there, and the ball stays while they fly.
        x = Ball.position.x;
        SwipeAngle(0);
        Wait(0.2f);
        // Each flying ball leaves from the moved x, and the left arrow does not move the ball
        // while they fly.
        Assert.All(Ammo, a => Assert.Equal(x, a.transform.position.x, 3));
        portal.leftClick();
        Wait(0.5f);
        portal.leftRelease();
        Assert.Equal(x, Ball.position.x);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void BallPickUpChangesTheBallsOnMode4Level4()
    {
        // A custom scene for Level44: one brick at (1,1), a trigger pick-up at (1.5, 0) straight
        // above the start, and LoadDefinedLevel to run it.
        PlayerLoop.sceneBuilder = name =>
        {
            LevelPortal portal = Scenes.Level();
            Object.Instantiate(portal.brick).transform.position = Scenes.CellPosition(1, 1);
            GameObject pickUp = Scenes.Obj("BallPickUp", new Vector3(1.5f, 0, 0));
            pickUp.AddComponent<BallPickUp>();
            Scenes.Box(pickUp, 0.5f, 0.5f, trigger: true);
            Scenes.Fill(Scenes.Script<LoadDefinedLevel>("LoadDefinedLevel"));
        };
        Load("Level44", 4, 4);
        LoadDefinedLevel.instance.startGame();
        PlayerLoop.Frame();
        Sprite[] textures = BallsShopManager.instance.ballTexture;
        Assert.Same(textures[0], Ball.GetComponent<SpriteRenderer>().sprite);
        // The ball itself touching it does not take it.
        Ball.position = new Vector3(1.5f, 0, 0);
        PlayerLoop.Frame();
        Assert.False(BallPickUp.isBallPickUp);
        Ball.position = new Vector3(1.5f, -2.4f, 0);
        PlayerLoop.Frame();

        // Shot straight up, the balls reach the pick-up: it hides, and the ball, the flying balls
        // and the later aim line switch to texture and material 2.
        SwipeAngle(0);
        Wait(0.4f);
        Assert.True(BallPickUp.isBallPickUp);
        Assert.False(Named("BallPickUp").activeSelf);
        Assert.Same(textures[2], Ball.GetComponent<SpriteRenderer>().sprite);
        Assert.All(Ammo, a => Assert.Same(textures[2], a.GetComponent<SpriteRenderer>().sprite));
        Wait(3);
        Vector3 ball = Ball.position;
        PlayerLoop.Press(ball.x, ball.y - 1);
        PlayerLoop.Move(ball.x, ball.y + 1);
        Assert.Same(BallsShopManager.instance.lineRenderMat[2], BallsShopManager.instance.lineRenderer.GetComponent<LineRenderer>().material);
        PlayerLoop.Release();
        Wait(0.3f);
        Assert.All(Ammo, a => Assert.Same(textures[2], a.GetComponent<SpriteRenderer>().sprite));
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void AimMaskSitsBelowTheNearestHurdleInTheWay()
    {
        // Squares at (2,8), (6,8) and (7,1) plus a brick; the aim below points towards column 8,
        // where the mask is expected 0.2 under row 6's cell.
        LoadLevel.isLevelMaker = true;
        Load("UnlimitedLevel", 0);
        LevelPortal.instance.clickHurdleOption("Square");
        foreach ((int row, int column) in new[] { (2, 8), (6, 8), (7, 1) })
        {
            DropItem(Named("Square"), Scenes.CellPosition(row, column));
        }
        DropItem(Named("Brick3"), Scenes.CellPosition(1, 1));
        LevelPortal.instance.test();
        PlayerLoop.Frame();
        Transform mask = Named("AimMask").transform;
        Vector3 ball = Ball.position;
        PlayerLoop.Press(ball.x, ball.y - 1);
        PlayerLoop.Move(1.125f, -1);
        PlayerLoop.Frame();
        PlayerLoop.Frame();
        Assert.True(mask.gameObject.activeSelf);
        Assert.Equal(Scenes.CellPosition(6, 8).y - 0.2f, mask.position.y, 3);
        PlayerLoop.Release();
        PlayerLoop.Frame();
        // Releasing hides the mask again.
        Assert.False(mask.gameObject.activeSelf);
        Assert.Empty(PlayerLoop.errors);
    }

    [Fact]
    public void DraggingABrickOverTheGridSetsTheGameArea()
    {
        LoadLevel.isLevelMaker = true;
        Load("UnlimitedLevel", 0);
        GameObject item = Named("Brick5");
        // Starts a drag of palette item Brick5; the pointer at y 2 is over the grid and sets
        // isGameArea, while at y -3 it is off it and clears it.
        Drag.instance.moving(item);
        PlayerLoop.Move(1.5f, 2);
        Wait(0.1f);
        Assert.True(Drag.isGameArea);
        PlayerLoop.Move(1.5f, -3);
        Wait(0.1f);
        Assert.False(Drag.isGameArea);
        Assert.Empty(PlayerLoop.errors);
    }
}
