using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the UnlimitedLevel scene for its mode: mode 0 is the level maker, an empty editor, or its
/// tutorial the first time (isDemo); mode 1 opens the saved level "Current" to play and update.
/// </summary>
public class LoadLevel : MonoBehaviour
{
    public static LoadLevel instance;
    public static bool isDemo;
    public static bool isLevelMaker;
    public Text targetTxt;
    public GameObject customDemo;
    // The hurdle and life UI items; a saved hurdle is laid by the item whose prefab has its type.
    public List<HurdlePrefab> hurdleItems = new List<HurdlePrefab>();

    void Start()
    {
        instance = this;
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            isLevelMaker = false;
            // After every Start of the scene, so that the grid and the level files are ready.
            Invoke("openLevel", 0f);
        }
        else if (isDemo)
        {
            customDemo.SetActive(true);
        }
    }

    /// <summary>
    /// Lays the bricks and hurdles on their cells as the editor placed them, so that they can be
    /// moved, deleted and saved again; deleteLevel removes this level.
    /// </summary>
    void openLevel()
    {
        int level = PlayerPrefs.GetInt("Current");
        CreateLevel.instance.loadLevel(level);
        List<Transform> grid = Drag.instance.gridList;
        int column = Drag.instance.column;
        for (int i = 0; i < CreateLevel.instance.brickPosition.Count; i++)
        {
            int cell = CreateLevel.instance.brickPosition[i];
            LevelPortal.instance.activatePrefab("Brick", grid[cell].position, CreateLevel.instance.brickValue[i].ToString(), null, cell);
            grid[cell].gameObject.tag = "Filled";
        }
        for (int i = 0; i < CreateLevel.instance.hurdlePosition.Count; i++)
        {
            int cell = CreateLevel.instance.hurdlePosition[i];
            string type = CreateLevel.instance.hurdleType[i];
            HurdlePrefab item = hurdleItems.Find(h => h.prefab.GetComponent<HurdlePrefab>().type == type);
            HurdlePrefab shape = item.prefab.GetComponent<HurdlePrefab>();
            LevelPortal.instance.activatePrefab("HurdleUI", grid[cell].position, null, item.gameObject, cell);
            grid[cell].gameObject.tag = "Filled";
            if (shape.right || shape.box)
            {
                grid[cell + 1].gameObject.tag = "Filled";
            }
            if (shape.up || shape.box)
            {
                grid[cell - column].gameObject.tag = "Filled";
            }
            if (shape.box)
            {
                grid[cell - (column - 1)].gameObject.tag = "Filled";
            }
        }
        LevelPortal.instance.saveBtn.SetActive(false);
        LevelPortal.instance.updateBtn.SetActive(true);
    }
}
