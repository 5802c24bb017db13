/*
 * Sets the shared Drag.isGameArea flag while this trigger touches a "GamePlay"-tagged collider,
 * and clears it on exit.
 */
using UnityEngine;

public class BrickCollision : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="GamePlay")
        {
            Drag.isGameArea = true;
        }
    }

    public void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "GamePlay")
        {
            Drag.isGameArea = false;
        }
    }
}
