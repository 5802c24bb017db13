/*
 * Keeps a mask object just below the hurdle this trigger overlaps that has the highest
 * hurdlePosition. Each stay callback may move the mask to another overlapping hurdle. Leaving the
 * tracked hurdle, matched by name, clears it and hides the mask.
 */
using UnityEngine;

using DG.Tweening;

using UnityEngine.Analytics;

using UnityEngine.SceneManagement;

using UnityEngine.UI;


public class ArrowCollision : MonoBehaviour
{
    public Transform mask;
    bool isTrigger = false;
    public Transform lastHurdle;
    Coroutine maskRoutine;
    public static ArrowCollision instance;
    string colName = string.Empty;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }
    public void OnTriggerStay2D(Collider2D coll)    
    {
        if (coll.tag == "Hurdle")
        {
            // The first hurdle seen is taken without a position check. Later ones need an equal or
            // higher hurdlePosition, so on a tie the latest callback wins.
            if (lastHurdle == null)
            {
                lastHurdle = coll.transform;
                colName = coll.name;
                mask.position = new Vector3(0, lastHurdle.position.y - 0.2f, 0);
                mask.gameObject.SetActive(true);
            }
            else if (lastHurdle.GetComponent<HurdlePrefab>().hurdlePosition <= coll.GetComponent<HurdlePrefab>().hurdlePosition)
            {
                lastHurdle = coll.transform;
                colName = coll.name;
                mask.position = new Vector3(0, lastHurdle.position.y - 0.2f, 0);
                mask.gameObject.SetActive(true);
            }
        }
    }
    public void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Hurdle")
        {
            // The check is by name, so leaving any other overlapped hurdle keeps the mask shown.
            if (coll.name == colName)
            {
                lastHurdle = null;
                mask.gameObject.SetActive(false);
            }
        }
    }
}
