using UnityEngine;
using DG.Tweening;

/// <summary>
/// A numbered level of mode 2, 3 or 4, whose layout its scene holds. Its start button switches the
/// level from placing to play; in mode 2 only once every brick is placed.
/// </summary>
public class LoadDefinedLevel : MonoBehaviour
{
    public static LoadDefinedLevel instance;
    public GameObject startBtn;
    // Mode 4 level 6: the pulsing left button.
    public GameObject leftBtn;
    int mode;

    void Start()
    {
        instance = this;
        mode = PlayerPrefs.GetInt("Mode");
    }

    public void startGame()
    {
        if (mode == 2)
        {
            // The bricks placed so far, for the condition.
            LevelPortal.instance.activatedBrick.Clear();
            foreach (GameObject block in GameObject.FindGameObjectsWithTag("BallBrick"))
            {
                LevelPortal.instance.activatedBrick.Add(block.GetComponent<Brick>());
            }
            if (!BricksCondition.instance.checkCondition())
            {
                return;
            }
            BricksCondition.instance.deactivateReservedList();
            BricksCondition.instance.deactivateAllowedList();
        }
        else if (mode == 3)
        {
            HurdlesCondition.instance.deactivateReservedList();
        }
        LevelPortal.instance.test();
    }

    public void closeLeftBtnAnimation()
    {
        leftBtn.GetComponent<DOTweenAnimation>().DOKill();
    }
}
