/*
 * Saves, updates, deletes and loads player-made levels as binary files in
 * Application.persistentDataPath. saveLevelData captures a level from the scene into a
 * LevelProgress object, which is written to "<number>.txt"; a separate LevelData.txt holds the
 * List<int> of level numbers in use. PlayerPrefs carries the counters: TotalLevels counts saved
 * levels, CurrentLevelCount is the last number handed out, and Current names the level that
 * updateLevel and deleteLevel act on. Saving and updating go ahead only when
 * LevelPortal.instance.saveLevel() returns true; otherwise a warning shows for 1.5 s. loadLevel
 * reads a file back into the public lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;
using System;

public class CreateLevel : MonoBehaviour
{
    public GameObject updateText, saveWarningTxt;
    public int totalLevels, currentLevel;
    public GameObject updateBtn;

    public static CreateLevel instance;
    public List<int> brickValue = new List<int>();
    public List<int> brickPosition = new List<int>();
    public List<int> hurdlePosition = new List<int>();
    public List<string> hurdleType = new List<string>();
    public List<string> hurdleName = new List<string>();
    public List<int> levelName = new List<int>();

    // Use this for initialization
    void Start()
    {



        instance = this;

        totalLevels = PlayerPrefs.GetInt("TotalLevels");
        currentLevel = PlayerPrefs.GetInt("CurrentLevelCount");
    }

    /// <summary>
    /// Bricks are collected first, then hurdles and lives, which share the hurdle lists. The three
    /// values from one object are added together, so index i of hurdlePos, hurdleType and
    /// hurdleName always describes the same object.
    /// </summary>
    private LevelProgress saveLevelData()
    {
        LevelProgress data = new LevelProgress();

        GameObject[] brickPrefabs = GameObject.FindGameObjectsWithTag("BallBrick");
        foreach (GameObject brickPrefab in brickPrefabs)
        {
            data.brickVal.Add(brickPrefab.GetComponent<Brick>().brickCount);
            data.brickPos.Add(brickPrefab.GetComponent<Brick>().brickPosition);
        }

        GameObject[] hurdlePrefabs = GameObject.FindGameObjectsWithTag("Hurdle");
        foreach (GameObject hurdlePrefab in hurdlePrefabs)
        {
            data.hurdlePos.Add(hurdlePrefab.GetComponent<HurdlePrefab>().hurdlePosition);
            data.hurdleType.Add(hurdlePrefab.GetComponent<HurdlePrefab>().type);
            data.hurdleName.Add(hurdlePrefab.GetComponent<HurdlePrefab>().name);
        }

        GameObject[] lifePrefabs = GameObject.FindGameObjectsWithTag("Life");
        foreach (GameObject lifePrefab in lifePrefabs)
        {
            data.hurdlePos.Add(lifePrefab.GetComponent<HurdlePrefab>().hurdlePosition);
            data.hurdleType.Add(lifePrefab.GetComponent<HurdlePrefab>().type);
            data.hurdleName.Add(lifePrefab.GetComponent<HurdlePrefab>().name);
        }
        // The background choice is saved with the level, and loadLevel restores it through the
        // Background key.
        data.backgroundIndex = LevelManager.instance.backImgIndex;

        return data;
    }
    public void createLevel(GameObject btn)
    {
        bool isSave = LevelPortal.instance.saveLevel();
        if (isSave == true)
        {
           
           
            // Example: with TotalLevels 3 and CurrentLevelCount 5, the new level becomes 6.txt and
            // the counters become 4 and 6. deleteMethod lowers only TotalLevels, so a later level
            // gets a new number instead of reusing a deleted one.
            totalLevels += 1;
            PlayerPrefs.SetInt("TotalLevels", totalLevels);
            currentLevel += 1;
            PlayerPrefs.SetInt("CurrentLevelCount", currentLevel);

            LevelProgress data = saveLevelData();

            
            BinaryFormatter formatter = new BinaryFormatter();

            string destination = Application.persistentDataPath + "/";
            string path = Path.Combine(destination, currentLevel + ".txt");
            // File.Create replaces any file already at this path.
            FileStream file = File.Create(path);

            formatter.Serialize(file, data);
            file.Close();

            // The index file is created on the first save; later saves read the whole list, append
            // the new number and rewrite the file.
            if (File.Exists(Application.persistentDataPath + "/LevelData.txt") == false)
            {
                
                FileStream file2 = File.Create(Application.persistentDataPath + "/LevelData.txt");
                levelName.Add(currentLevel);
                formatter.Serialize(file2, levelName);
                file2.Close();
            }
            else
            {
                using FileStream file2 = File.Open(Application.persistentDataPath + "/LevelData.txt", FileMode.Open);
                levelName = (List<int>)formatter.Deserialize(file2);
                levelName.Add(currentLevel);
                // Closed before File.Create reopens the same path for writing.
                file2.Close();
                FileStream file3 = File.Create(Application.persistentDataPath + "/LevelData.txt");
                formatter.Serialize(file3, levelName);
                file3.Close();
            }
            // The pressed button is hidden and the update button shown, since Current now points
            // at this level.
            btn.SetActive(false);
            updateBtn.SetActive(true);
            PlayerPrefs.SetInt("Current", currentLevel);

            // In the custom-level tutorial, a successful save moves CustomDemo to its start step.
            // The LevelCreator flag lets the achievement check run only on the first such save.
            if (PlayerPrefs.GetInt("Mode") == 0 && LoadLevel.isDemo)
            {
                CustomDemo.instance.activateStartBtn();
                if (PlayerPrefs.GetInt("LevelCreator") == 0)
                {
                    AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.LevelCreater);
                    PlayerPrefs.SetInt("LevelCreator", 1);
                }
            }
        }
        else
        {
            saveWarning();//warning for saving
        }
    }

    public void updateLevel()
    {
        bool isSave = LevelPortal.instance.saveLevel();
        if (isSave == true)
        {
           
            editLevel(PlayerPrefs.GetInt("Current"));
        }
        else
        {
            saveWarning();//warning for saving
        }
    }
    public void editLevel(int levelNumber)
    {
      
        
        string loadPath = Application.persistentDataPath + "/" + levelNumber + ".txt";

        // Captured from the scene before the existence check. If the file is missing, nothing is
        // written and no message shows.
        LevelProgress data = saveLevelData();

        if (File.Exists(loadPath))
        {
            File.Delete(loadPath);
            BinaryFormatter formatter = new BinaryFormatter();

            FileStream file = File.Create(loadPath);

            formatter.Serialize(file, data);
            file.Close();

            StartCoroutine(updateInformation());
        }
    }


    IEnumerator updateInformation()
    {
        updateText.SetActive(true);
        // The text stays visible for 0.7 s while its tween replays from the start.
        updateText.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart(false);
        yield return new WaitForSeconds(0.7f);
        updateText.SetActive(false);
    }

    public void saveWarning()
    {
        saveWarningTxt.SetActive(true);
        Invoke("closeSaveWarning", 1.5f);
    }

    void closeSaveWarning()
    {
        saveWarningTxt.SetActive(false);
    }

    public void deleteLevel()
    {
        deleteMethod(PlayerPrefs.GetInt("Current"));
    }

    public void deleteMethod(int levelNumber)
    {
        // The number is removed from LevelData.txt only when the level file existed. LevelData.txt
        // is expected to exist here, as createLevel writes it.
        string loadPath = Application.persistentDataPath + "/" + levelNumber + ".txt";

        if (File.Exists(loadPath))
        {
            File.Delete(loadPath);
            totalLevels -= 1;
            PlayerPrefs.SetInt("TotalLevels", totalLevels);

            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/LevelData.txt", FileMode.Open);
            levelName = (List<int>)formatter.Deserialize(file);
            // IndexOf gives -1 when the number is not listed, and the list is then rewritten
            // unchanged.
            int index = levelName.IndexOf(levelNumber);
            if (index > -1)
            {
                levelName.RemoveAt(index);
            }
            file.Close();
            FileStream file2 = File.Create(Application.persistentDataPath + "/LevelData.txt");
            formatter.Serialize(file2, levelName);
            file2.Close();
        }
    }
    public void loadLevel(int levelLoad)
    {
        string destination = Application.persistentDataPath + "/";
        string path = Path.Combine(destination, levelLoad + ".txt");

        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream file = File.Open(path, FileMode.Open);

            LevelProgress data = (LevelProgress)formatter.Deserialize(file);
            file.Close();

            // Values are appended to whatever the lists already hold; nothing clears them first.
            foreach (int val in data.brickVal)
            {
                brickValue.Add(val);
            }

            foreach (int pos in data.brickPos)
            {
                brickPosition.Add(pos);
            }

            foreach (int hpos in data.hurdlePos)
            {
                hurdlePosition.Add(hpos);
            }

            foreach (string htype in data.hurdleType)
            {
                hurdleType.Add(htype);
            }

            foreach (string hname in data.hurdleName)
            {
                hurdleName.Add(hname);
            }


            // The background goes to the Background key in PlayerPrefs rather than to a field of
            // this class.
            PlayerPrefs.SetInt("Background", data.backgroundIndex);
        }
        else
        {
            // A missing file is only logged, and the lists stay as they were.
            Debug.Log("not found");
        }
    }

}
