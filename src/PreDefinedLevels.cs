using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the cells of a numbered level's layout on Drag's grid by their names.
/// </summary>
public class PreDefinedLevels : MonoBehaviour
{
    public static PreDefinedLevels instance;
    // The index of the cell that calculatePosition found last.
    public int cellIndex;

    void Start()
    {
        instance = this;
    }

    public Vector3 calculatePosition(string cellName)
    {
        List<Transform> grid = Drag.instance.gridList;
        cellIndex = grid.FindIndex(cell => cell.name == cellName);
        return grid[cellIndex].position;
    }

    // A reserved cell takes no piece.
    public void setCellTag(int cellNumber)
    {
        Drag.instance.gridList[cellNumber].gameObject.tag = "Filled";
    }

    // Whether the cell is free.
    public bool calculateCellTag(string cellName)
    {
        return Drag.instance.gridList.Find(cell => cell.name == cellName).gameObject.tag == "Empty";
    }
}
