using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//сохранение и загрузка игры

[Serializable]
public class SaveProgress
{
    public int score;
    public int numberLine;
    public int totalBalls;
    public int endLine;

    public List<float> brickXPos = new List<float>();
    public List<float> brickYPos = new List<float>();
    public List<float> brickZPos = new List<float>();
    public List<int> brickVal = new List<int>();
    public List<int> brickLine = new List<int>();
    public List<int> brickNumber = new List<int>();
}
/// <summary>
/// Moves game progress between a JSON file and static fields that the game scene reads after
/// LoadGame.
/// </summary>
public class Serializer : MonoBehaviour
{

    public static bool isContinue = false;

    /// <summary>
    /// A count of zero tells the scene there is no brick layout to rebuild.
    /// </summary>
    public static int totalBricks = 0;//целое число показываем для определения, загружать, или нет.
    /// <summary>
    /// These six lists are parallel: entry i of each one describes the same brick.
    /// </summary>
    public static List<float> brixkX = new List<float>();
    public static List<float> brixkY = new List<float>();
    public static List<float> brixkZ = new List<float>();
    public static List<int> brickVal = new List<int>();
    public static List<int> brickLine = new List<int>();
    public static List<int> brickNumber = new List<int>();

    public static int numberLine = 0;
    public static int balls = 0;
    public static int endLine = 0;

    public static int score = 0;
    int bestScore;

    public static Serializer instance;

    private void Start()
    {
        instance = this;
        bestScore = PlayerPrefs.GetInt("BestScore");
    }

    //этот метод сохраняет игроку все данные
    SaveProgress CreateSaveGameObject()
    {
        SaveProgress save = new SaveProgress();

        save.numberLine = numberLine;
        // The score is taken from the stored ProgressScore, not from the static score field.
        save.score = PlayerPrefs.GetInt("ProgressScore");
        save.totalBalls = balls;
        save.endLine = endLine;
        save.brickXPos.AddRange(brixkX);
        save.brickYPos.AddRange(brixkY);
        save.brickZPos.AddRange(brixkZ);
        save.brickVal.AddRange(brickVal);
        save.brickLine.AddRange(brickLine);
        save.brickNumber.AddRange(brickNumber);

        if (bestScore < save.score)
        {
            bestScore = save.score;
            PlayerPrefs.SetInt("BestScore", save.score);
        }

        return save;
    }


    //этот метод позволяет сохранить наш процесс, и создаёт сохранение в нашей файлой системе
    public void SaveGame()
    {
        //создаём временное файловое пространство для хранения вещей, которые мы хотим сохранить
        SaveProgress save = CreateSaveGameObject();

        //переводим объект в JSON для последующего сохранения данных нашего процесса
        string json = JsonUtility.ToJson(save);

        //сохраняем в файл по тому пути, который хотим, все свои данные
        File.WriteAllText(Application.persistentDataPath + "/gamesave.save", json);

    }


    // это метод, который позволает вернуть наше сохранение, и впоследствии уже сделать проверку, продолжаем ли мы свою игру или нет

    public void LoadGame()
    {
        // A missing file means a fresh game, and the static state is left as it is.
        if (File.Exists(Application.persistentDataPath + "/gamesave.save"))
        {
            isContinue = true; //мы возобновили процесс
                               //если наше сохранение успешно существует

            //читаем данные из файла на физическом носителе
            string json = File.ReadAllText(Application.persistentDataPath + "/gamesave.save");

            //десериализовываем сохранённые данные
            SaveProgress save = JsonUtility.FromJson<SaveProgress>(json);


            // The static lists are emptied first, so that a second load gives each brick once.
            brixkX.Clear();
            brixkY.Clear();
            brixkZ.Clear();
            brickVal.Clear();
            brickLine.Clear();
            brickNumber.Clear();
            foreach (float x in save.brickXPos)
            {
                brixkX.Add(x);
            }

            foreach (float y in save.brickYPos)
            {
                brixkY.Add(y);
            }

            foreach (float z in save.brickZPos)
            {
                brixkZ.Add(z);
            }

            foreach (int value in save.brickVal)
            {
                brickVal.Add(value);
            }

            foreach (int line in save.brickLine)
            {
                brickLine.Add(line);
            }

            foreach (int number in save.brickNumber)
            {
                brickNumber.Add(number);
            }

            // Assumes all brick lists have the same length as the X list.
            totalBricks = save.brickXPos.Count;

            numberLine = save.numberLine;
            balls = save.totalBalls;
            endLine = save.endLine;

            score = save.score;


        }
        else
        {
            isContinue = false;
        }
    }

}
