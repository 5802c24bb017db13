/*
 * Opens a custom level from its list entry. The GameObject's name must parse as the level number,
 * which is stored as Current with Mode 1 before the UnlimitedLevel scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomLevelLoading : MonoBehaviour
{
    public void loadCustomLevel()
    {
        SoundMenager.Singlton.PlaySound(SoundGame.click1);
        PlayerPrefs.SetInt("Mode", 1);
        int levelToLoad = int.Parse(this.gameObject.name);
        PlayerPrefs.SetInt("Current", levelToLoad);
        LoadLevel.isDemo = false;
        StartCoroutine(loadLevel("UnlimitedLevel"));
    }

    IEnumerator loadLevel(string levelName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
        yield return async;
    }
}
