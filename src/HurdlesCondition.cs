using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mode 3: each hurdle UI item places its hurdle once. The placed hurdles and the UI items that
/// placed them are kept in step, so that deleting a hurdle shows its item again.
/// </summary>
public class HurdlesCondition : MonoBehaviour
{
    public static HurdlesCondition instance;
    public List<GameObject> activatedHurdlePrefab = new List<GameObject>();
    public List<GameObject> deactivatedUI = new List<GameObject>();
    // The markers of the cells that take no hurdle, shown while placing.
    public List<GameObject> reservedList = new List<GameObject>();

    void Start()
    {
        instance = this;
    }

    public void reActivateHurdleUI(string hurdleName)
    {
        for (int i = 0; i < activatedHurdlePrefab.Count; i++)
        {
            // LevelPortal names hurdles from 0 again after each return to placing, so two can
            // share a name: the deleted one is that whose cell was just freed.
            int cell = activatedHurdlePrefab[i].GetComponent<HurdlePrefab>().hurdlePosition;
            if (activatedHurdlePrefab[i].name == hurdleName && Drag.instance.gridList[cell].tag == "Empty")
            {
                deactivatedUI[i].SetActive(true);
                deactivatedUI.RemoveAt(i);
                activatedHurdlePrefab.RemoveAt(i);
                return;
            }
        }
    }

    // Back to placing: the placed hurdles are grey again and can be moved and deleted.
    public void activateHurdles()
    {
        foreach (GameObject hurdle in activatedHurdlePrefab)
        {
            hurdle.GetComponent<SpriteRenderer>().color = Color.grey;
            LevelPortal.instance.activated.Add(hurdle);
        }
    }

    public void activateReservedList()
    {
        foreach (GameObject reserved in reservedList)
        {
            reserved.SetActive(true);
        }
    }

    public void deactivateReservedList()
    {
        foreach (GameObject reserved in reservedList)
        {
            reserved.SetActive(false);
        }
    }
}
