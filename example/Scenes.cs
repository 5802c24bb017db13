// The host's part: it builds the objects of the scenes that the scripts load, as the scenes would
// hold them. Blank placeholders stand for the panels, texts and buttons that the scripts' fields
// hold; the tests build their scenes with the same builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class Scenes
{
    // Drag's grid: cells "11" to "816", row 1 at the top, a cell 0.75 wide.
    public const int Rows = 8, Columns = 16;
    public const float Cell = 0.75f, Left = -4.125f, Top = 4.5f;

    public static void Build(string name)
    {
        if (name == "GUILevel")
        {
            GUILevel();
        }
        else if (name == "UnlimitedLevel")
        {
            UnlimitedLevel();
        }
        else
        {
            Console.WriteLine("Scene " + name + " is not built here");
        }
    }

    public static Vector3 CellPosition(int row, int column) => new Vector3(Left + (column - 1) * Cell, Top - (row - 1) * Cell, 0);

    public static GameObject Obj(string name, Vector3 position = default, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    public static T Script<T>(string name) where T : Component => Obj(name).AddComponent<T>();

    public static T Find<T>() => PlayerLoop.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    public static GameObject Named(string name) =>
        PlayerLoop.Objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name);

    public static Collider2D Box(GameObject go, float width, float height, bool trigger = false, bool enabled = true)
    {
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.enabled = enabled;
        return box;
    }

    // A panel, text or button: inactive where it stands for a panel.
    public static GameObject Placeholder(string name, bool active)
    {
        GameObject go = Obj(name, active: active);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<Text>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<DOTweenAnimation>();
        return go;
    }

    /// <summary>
    /// Gives every empty public field of a script what the scene would: placeholders for objects
    /// and components, seven of them for an array, empty lists and strings, blank sprites,
    /// materials and clips.
    /// </summary>
    public static void Fill(Component script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly))
        {
            string name = script.GetType().Name + "." + f.Name;
            object value = f.GetValue(script);
            Type type = f.FieldType;
            if (type.IsArray && (value == null || ((Array)value).Length == 0))
            {
                var array = Array.CreateInstance(type.GetElementType(), 7);
                for (int i = 0; i < 7; i++) array.SetValue(Part(name + "[" + i + "]", type.GetElementType()), i);
                f.SetValue(script, array);
            }
            else if (value == null && type == typeof(string))
            {
                f.SetValue(script, "");
            }
            else if (value == null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                f.SetValue(script, Activator.CreateInstance(type));
            }
            else if (value == null && typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                f.SetValue(script, Part(name, type));
            }
        }
    }

    static object Part(string name, Type type)
    {
        if (type == typeof(GameObject)) return Placeholder(name, false);
        if (typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = Placeholder(name, true);
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    static void GUILevel()
    {
        Common();
        var menu = Script<mainManager>("mainManager");
        menu.levelsParent = Obj("Levels").transform;
        menu.levelTile = PlayerLoop.Prefab("LevelTile");
        menu.levelTile.AddComponent<CustomLevelLoading>();
        menu.levelTile.AddComponent<CustomLevelDeletion>().tickImage = Obj("Tick", parent: menu.levelTile.transform, active: false);
        Fill(menu);
        menu.loginBtn.SetActive(true);
        Fill(Script<Rewards>("Rewards"));
        Fill(Script<CreateLevel>("CreateLevel"));
    }

    // What both scenes hold: the camera, sounds and music, achievements, the ball shop and the top
    // menu.
    static void Common()
    {
        Obj("Main Camera", new Vector3(1.5f, 1, -10)).AddComponent<Camera>().tag = "MainCamera";
        var sound = Script<SoundMenager>("SoundMenager");
        Fill(sound);
        GameObject music = Obj("Music");
        music.tag = "Music";
        var musicSource = music.AddComponent<AudioSource>();
        Fill(music.AddComponent<MusicManager>());
        Fill(Script<AchievementsScript>("AchievementsScript"));

        var shop = Script<BallsShopManager>("BallsShopManager");
        shop.ballsParent = Obj("Balls").transform;
        for (int i = 1; i <= 7; i++)
        {
            GameObject ballBtn = Placeholder("Ball" + i, true);
            ballBtn.transform.SetParent(shop.ballsParent);
            Placeholder("Ball" + i + "Lock", true).transform.SetParent(ballBtn.transform);
        }
        // The aim line; its box finds the hurdles in the way of the aim.
        shop.lineRenderer = Obj("AimLine", active: false);
        shop.lineRenderer.AddComponent<LineRenderer>();
        Box(shop.lineRenderer, 1, 1, trigger: true);
        shop.lineRenderer.AddComponent<ArrowCollision>().mask = Obj("AimMask", active: false).transform;
        Fill(shop);

        var top = Script<TopMenuManager>("TopMenuManager");
        top.soundAudioSource = typeof(SoundMenager).GetFields().Select(f => f.GetValue(sound)).OfType<AudioSource>().ToArray();
        top.musicAudioSource = new[] { musicSource };
        Fill(top);
        top.soundSlider.onValueChanged.AddListener(v => top.soundSliderValue());
        top.musicSlider.onValueChanged.AddListener(v => top.musicSliderValue());
        top.quitBtn.SetActive(true);
    }

    /// <summary>
    /// What every level scene holds: the grid, the editor's scripts, LevelPortal with its prefabs,
    /// the ball, walls and shooter, Fail and LevelManager. The level starts in placing.
    /// </summary>
    public static LevelPortal Level()
    {
        Common();
        GameObject grid = Obj("Grid");
        for (int row = 1; row <= Rows; row++)
        {
            for (int column = 1; column <= Columns; column++)
            {
                GameObject cell = Obj(row.ToString() + column, CellPosition(row, column), grid.transform);
                cell.tag = "Empty";
                Box(cell, Cell, Cell);
            }
        }
        GameObject area = Obj("GameArea", new Vector3(1.5f, Top - (Rows - 1) * Cell / 2, 0));
        area.tag = "GamePlay";
        Box(area, Columns * Cell, Rows * Cell, trigger: true);
        var drag = Script<Drag>("Drag");
        drag.grid = grid.transform;
        drag.row = Rows;
        drag.column = Columns;

        var portal = Script<LevelPortal>("LevelPortal");
        portal.dragScript = Obj("DragGameObject");
        portal.dragScript.AddComponent<DragGameObject>();
        portal.brick = PlayerLoop.Prefab("BallBrick");
        portal.brick.tag = "BallBrick";
        portal.brick.AddComponent<SpriteRenderer>();
        Box(portal.brick, Cell - 0.05f, Cell - 0.05f, enabled: false);
        var particles = PlayerLoop.Prefab("Particles");
        particles.AddComponent<ParticleSystem>();
        portal.brick.AddComponent<Brick>().particles = particles;
        Obj("Label", parent: portal.brick.transform).AddComponent<TextMesh>().text = "1";
        portal.life = Piece("Life", "Life", false, false);

        portal.ball = Obj("Ball", new Vector3(1.5f, -2.4f, 0), active: false);
        portal.ball.tag = "Ball";
        portal.ball.AddComponent<SpriteRenderer>();
        Box(portal.ball, 0.3f, 0.3f, trigger: true);
        portal.boundary = Obj("Boundary", active: false);
        Box(Obj("LeftWall", new Vector3(-5f, 1.2f, 0), portal.boundary.transform), 0.2f, 8.4f);
        Box(Obj("RightWall", new Vector3(8.4f, 1.2f, 0), portal.boundary.transform), 0.2f, 8.4f);
        Box(Obj("TopWall", new Vector3(1.7f, 5.3f, 0), portal.boundary.transform), 13.6f, 0.2f);

        var shooter = Script<GameManager>("GameManager");
        shooter.gameObject.SetActive(false);
        shooter.Ball = portal.ball.transform;
        shooter.ammo = PlayerLoop.Prefab("Ammo");
        shooter.ammo.tag = "Ammo";
        shooter.ammo.AddComponent<SpriteRenderer>();
        Box(shooter.ammo, 0.2f, 0.2f, trigger: true);
        Fill(shooter);
        portal.gameManager = shooter.gameObject;
        // The level maker's own buttons, shown in UnlimitedLevel only.
        GameObject editorButtons = Obj("EditorButtons", active: false);
        portal.saveBtn = Placeholder("LevelPortal.saveBtn", true);
        portal.updateBtn = Placeholder("LevelPortal.updateBtn", false);
        portal.newBtn = Placeholder("LevelPortal.newBtn", true);
        foreach (GameObject button in new[] { portal.saveBtn, portal.updateBtn, portal.newBtn })
        {
            button.transform.SetParent(editorButtons.transform);
        }
        Fill(portal);
        foreach (GameObject shown in new[] { portal.levelMaker, portal.background, portal.pauseBtn })
        {
            shown.SetActive(true);
        }

        Fill(Script<Fail>("Fail"));
        var levelManager = Script<LevelManager>("LevelManager");
        Fill(levelManager);
        levelManager.bgImgCollider.SetActive(true);
        return portal;
    }

    // A hurdle or life prefab of one shape, offset from its anchor cell by half a cell for each
    // cell more that it takes.
    public static GameObject Piece(string type, string tag, bool right, bool up)
    {
        GameObject piece = PlayerLoop.Prefab(type);
        piece.tag = tag;
        piece.AddComponent<SpriteRenderer>();
        var shape = piece.AddComponent<HurdlePrefab>();
        shape.type = type;
        shape.single = !right && !up;
        shape.right = right && !up;
        shape.up = up && !right;
        shape.box = right && up;
        shape.x = right ? Cell / 2 : 0;
        shape.y = up ? Cell / 2 : 0;
        piece.transform.position = new Vector3(shape.x, shape.y, 0);
        Box(piece, (right ? 2 : 1) * Cell - 0.05f, (up ? 2 : 1) * Cell - 0.05f, enabled: false);
        return piece;
    }

    // A hurdle UI item in one of LevelPortal's hurdle panels.
    public static HurdlePrefab HurdleItem(string name, GameObject panel, GameObject piece)
    {
        GameObject item = Obj(name, new Vector3(-3, -4, 0), panel.transform);
        item.tag = "HurdleUI";
        item.AddComponent<Image>();
        var data = item.AddComponent<HurdlePrefab>();
        HurdlePrefab shape = piece.GetComponent<HurdlePrefab>();
        data.single = shape.single;
        data.right = shape.right;
        data.up = shape.up;
        data.box = shape.box;
        data.prefab = piece;
        return data;
    }

    // A brick UI item of the palette, with its value on its label.
    public static GameObject BrickItem(int value, Vector3 position)
    {
        GameObject item = Obj("Brick" + value, position);
        item.tag = "Brick";
        item.AddComponent<Image>();
        Box(item, 0.6f, 0.6f, trigger: true);
        item.AddComponent<BrickCollision>();
        Obj("Value", position, item.transform).AddComponent<Text>().text = value.ToString();
        return item;
    }

    /// <summary>
    /// The level maker and the player of saved levels: a level scene with the palette (bricks 1, 3,
    /// 5 and 10; two hurdles in the rectangle panel, two in the square one, a life in the other),
    /// CreateLevel, LoadLevel and the editor's tutorial.
    /// </summary>
    static void UnlimitedLevel()
    {
        LevelPortal portal = Level();
        portal.saveBtn.transform.parent.gameObject.SetActive(true);
        GameObject[] bricks = new[] { 1, 3, 5, 10 }.Select((v, i) => BrickItem(v, new Vector3(-3 + 1.5f * i, -4, 0))).ToArray();
        var items = new List<HurdlePrefab>
        {
            HurdleItem("RectRight", portal.rectHurdleList, Piece("RectRight", "Hurdle", true, false)),
            HurdleItem("RectUp", portal.rectHurdleList, Piece("RectUp", "Hurdle", false, true)),
            HurdleItem("Square", portal.squareHurdleList, Piece("Square", "Hurdle", false, false)),
            HurdleItem("SquareBox", portal.squareHurdleList, Piece("SquareBox", "Hurdle", true, true)),
            HurdleItem("LifeItem", portal.otherHurdleList, portal.life),
        };
        var create = Script<CreateLevel>("CreateLevel");
        create.updateBtn = portal.updateBtn;
        Fill(create);

        var demo = Script<CustomDemo>("CustomDemo");
        demo.gameObject.SetActive(false);
        // Two bricks, a hurdle from the rectangle panel and one from the square panel.
        demo.gridPos = new[] { "53", "58", "35", "311" };
        demo.bricksArrow = Enumerable.Range(0, 4).Select(i => Placeholder("CustomDemo.bricksArrow[" + i + "]", false)).ToArray();
        demo.bricks = bricks;
        demo.hurdles = new[] { items[1].gameObject, items[3].gameObject, items[4].gameObject };
        demo.hurdlesToDeactive = demo.hurdles;
        demo.objectsToActive = new[] { bricks[0], bricks[1], Placeholder("RectanglePanelArrow", false), Placeholder("SquarePanelArrow", false) };
        demo.saveBtn = portal.saveBtn;
        demo.btnsToDeactive = new[] { portal.saveBtn, portal.newBtn };
        Fill(demo);

        var load = Script<LoadLevel>("LoadLevel");
        load.targetTxt = Find<Fail>().targetTxt;
        load.customDemo = demo.gameObject;
        load.hurdleItems = items;
    }
}
