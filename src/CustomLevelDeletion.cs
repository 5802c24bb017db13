/*
 * Toggles a level entry's selection for deletion: the tick image's visibility marks the selection,
 * and the entry's GameObject is added to or removed from mainManager.instance.deletedLevel to
 * match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomLevelDeletion : MonoBehaviour
{
    public GameObject tickImage;

    public static CustomLevelDeletion instance;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public void selectLevel()
    {
        if (!tickImage.activeInHierarchy)
        {
            tickImage.SetActive(true);
            mainManager.instance.deletedLevel.Add(gameObject);
        }
        else
        {
            tickImage.SetActive(false);
            mainManager.instance.deletedLevel.Remove(gameObject);
        }
    }
}
