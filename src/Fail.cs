using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the shots of a level: 3 turns, 5 with the "5turns" purchase, and each shot uses one. At
/// the end of a turn a level with no brick left is won, and one with bricks left and no turn left
/// fails where its fail checks are on.
/// </summary>
public class Fail : MonoBehaviour
{
    public static Fail instance;
    public int shootCount;
    public int turns;
    // Every shot since play started, for the stars; a respawn does not lower it.
    public int totalShooting;
    public Text turnTxt, targetTxt, targetTitle;

    void Start()
    {
        instance = this;
        turns = turnLimit() - shootCount;
        turnTxt.text = turns.ToString();
    }

    int turnLimit()
    {
        if (PlayerPrefs.GetInt("5turns") == 1)
        {
            return 5;
        }
        return 3;
    }

    public void shoot()
    {
        shootCount++;
        totalShooting++;
        turns = turnLimit() - shootCount;
        turnTxt.text = turns.ToString();
    }

    public void endTurn(int bricksLeft)
    {
        if (bricksLeft == 0)
        {
            LevelManager.instance.levelWin();
        }
        else if (turns <= 0 && GameManager.checkFailCondition)
        {
            LevelManager.instance.levelFail();
        }
    }
}
