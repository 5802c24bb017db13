/*
 * Lets the player tap a piece already on the board, drag it elsewhere, or delete the last one
 * tapped. Update raycasts the tap and, on a cell tagged "Filled", asks Drag.checkCurrentDragPos
 * for the covering piece and greys it. LateUpdate then follows the pointer, and on release hands
 * the drop to Drag.checkCellValue or checkHurdleCell, which snap the piece or send it back to
 * startPos.
 */
using UnityEngine;

public class DragGameObject : MonoBehaviour {
	GameObject selected, lastSelected;
	Coroutine moveRoutine;
	Vector3 startPos;
	Vector3 dropPosition = Vector3.zero;
	string currentCell = string.Empty;
	bool isMove;

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			if (!LevelManager.isPause) {
				Vector2 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// With a zero direction, the raycast only reports a collider under the touch point
				// itself.
				RaycastHit2D hit = Physics2D.Raycast (touchPos, Vector2.zero);
				if (hit.collider != null) {
					if (hit.transform.tag == "Filled") {
						currentCell = hit.transform.name;
						selected = Drag.instance.checkCurrentDragPos (currentCell);
						if (lastSelected != null) {
							// The previous pick is turned white again, except in mode 3.
							if(PlayerPrefs.GetInt("Mode") != 3)
								lastSelected.GetComponent<SpriteRenderer> ().color = Color.white;
						}
						if (selected != null) {
							selected.GetComponent<SpriteRenderer> ().color = Color.grey;
							startPos = selected.transform.position;
							lastSelected = selected;
							// isMove makes LateUpdate follow the pointer from this frame on.
							isMove = true;
						} 
					} else {
						if (lastSelected != null) {
							if(PlayerPrefs.GetInt("Mode") != 3)
								lastSelected.GetComponent<SpriteRenderer> ().color = Color.white;
						}
					}
				}
			} 
		}
	}

	void LateUpdate () {
		if (isMove) {
			checkDrag ();
		}
	}

	void checkDrag () {
		if (Input.GetMouseButton (0)) {
			selected.transform.position = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
		}
		if (Input.GetMouseButtonUp (0)) {
			isMove = false;
			dropPosition = selected.transform.position;
			if (selected.tag == "BallBrick") {
				Drag.instance.checkCellValue (dropPosition, selected, startPos);
			} else if (selected.tag == "Hurdle" || selected.tag == "Life") {
				Drag.instance.checkHurdleCell (dropPosition, selected, startPos);
			}
			// lastSelected is kept after release so deletePrefab can still act on this piece.
			selected = null;
		}
	}

	/* Removes the last selected gameobject from the game area and frees the grid cells it occupied */
	public void deletePrefab() {
		if (lastSelected != null) {
			if (lastSelected.tag == "Hurdle" || lastSelected.tag == "Life") {
				if (lastSelected.GetComponent<HurdlePrefab> ().single) {
					Drag.instance.clearCell (lastSelected.GetComponent<HurdlePrefab>().hurdlePosition, "Single");
				} else if (lastSelected.GetComponent<HurdlePrefab> ().right) {
					Drag.instance.clearCell (lastSelected.GetComponent<HurdlePrefab>().hurdlePosition, "Right");
				} else if (lastSelected.GetComponent<HurdlePrefab> ().up) {
					Drag.instance.clearCell (lastSelected.GetComponent<HurdlePrefab>().hurdlePosition, "Up");
				} else if (lastSelected.GetComponent<HurdlePrefab> ().box) {
					Drag.instance.clearCell (lastSelected.GetComponent<HurdlePrefab>().hurdlePosition, "Box");
				}
			} else if (lastSelected.tag == "BallBrick") {
				Drag.instance.clearCell (lastSelected.GetComponent<Brick>().brickPosition, null);
			}
			// Destroy takes effect at the end of the frame, so lastSelected can still be read
			// below.
			Destroy (lastSelected);
			lastSelected.GetComponent<SpriteRenderer> ().color = Color.white;
			if (PlayerPrefs.GetInt("Mode") == 3) {
				HurdlesCondition.instance.reActivateHurdleUI (lastSelected.name);
			}
			LevelPortal.instance.activated.Remove (lastSelected);
			lastSelected = null;
		}
	}
}
