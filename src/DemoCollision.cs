/*
 * When a collider tagged Ball enters, this object counts only if its tag matches the current move
 * index. It then reports its x position to LevelPortal and deactivates itself.
 */
using UnityEngine;

public class DemoCollision : MonoBehaviour
{

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Ball") //ako je sudar sa loptom
        {
            // Index 0 pairs with BDemo1 and index 1 with BDemo2; any other combination is ignored.
            if (DefinedDemo2.instance.moveIndex == 0 && gameObject.tag == "BDemo1")
            {
                LevelPortal.instance.ball1Reached(gameObject.transform.position.x);
                gameObject.SetActive(false);
                DefinedDemo2.instance.leftBtn1.SetActive(true);

            }
            else if (DefinedDemo2.instance.moveIndex == 1 && gameObject.tag == "BDemo2")
            {
                LevelPortal.instance.ball2Reached(gameObject.transform.position.x);
                gameObject.SetActive(false);

            }
        }
    }
}
