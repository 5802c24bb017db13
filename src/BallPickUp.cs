using UnityEngine;

/// <summary>
/// The pick-up of mode 4 level 4: the first ball that takes it changes the balls to the pick-up
/// texture for the rest of the level.
/// </summary>
public class BallPickUp : MonoBehaviour
{
    public static bool isBallPickUp;

    void Start()
    {
        isBallPickUp = false;
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Ammo" && !isBallPickUp)
        {
            isBallPickUp = true;
            BallsShopManager.instance.changeBallPickUp();
            gameObject.SetActive(false);
        }
    }
}
