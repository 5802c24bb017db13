using UnityEngine;

/// <summary>
/// Data on a hurdle or life prefab and on a hurdle UI item. The shape flags say which cells a piece
/// takes from its anchor cell: single the anchor, right also anchor + 1, up also anchor - column, box
/// all four. x and y offset the piece from the anchor cell's centre.
/// </summary>
public class HurdlePrefab : MonoBehaviour
{
    public int hurdlePosition;
    // Names the prefab in a saved level.
    public string type;
    public bool single, right, up, box;
    public float x, y;
    // On a UI item: the prefab it places.
    public GameObject prefab;
}
