/*
 * Handles dropping pieces onto a board of cells whose tags "Empty" and "Filled" record occupancy.
 * A UI piece taken from the panel follows the pointer through moving() and a self-restarting
 * coroutine. On release, stopped() finds the nearest cell and checks the drop: in normal play the
 * piece's footprint must fit, and in tutorial stages it must land near the guided cell. An
 * accepted drop is snapped, and LevelPortal is asked to spawn the matching prefab. Pieces already
 * on the board are moved by DragGameObject through checkCellValue and checkHurdleCell, which fill
 * the new cells and free the old ones; checkCurrentDragPos and clearCell locate and release them.
 * Every cell index is a position in gridList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class Drag : MonoBehaviour {
	/// <summary>
	/// Set only by an accepted UI drop in stopped().
	/// </summary>
	private bool undoEnable;
	public static bool isGameArea;
	private GameObject currentSelected;
	private GameObject undoSelected;		// the UI of the last drop that placed a piece
	/// <summary>
	/// Where the UI piece sat when the drag began; reSetButtonPosition puts it back there after
	/// every drop, accepted or refused.
	/// </summary>
	private Vector3 currentPos = Vector3.zero;
	/// <summary>
	/// Last pointer position in world space. An accepted placement check overwrites it with the
	/// chosen cell's centre, and stopped() passes it to LevelPortal as the spawn point.
	/// </summary>
	private Vector3 draggedPos = Vector3.zero;
	private Vector3 currentGridPos = Vector3.zero;
	private float smallestDistance;
	public static bool isDraging = false;
	public Transform grid;
	public List<Transform> gridList = new List<Transform>();
	/// <summary>
	/// Index into gridList of the nearest cell. For a multi-cell hurdle it is the anchor cell, and
	/// the other covered cells are reached from it by +1 and -column.
	/// </summary>
	private int selectedGrid;
	/// <summary>
	/// Result of the last placement check: true means the drop was accepted and its cells are now
	/// tagged Filled. Starts true.
	/// </summary>
	private bool isEmpty = true;
	/// <summary>
	/// Text of the dragged brick's first child, handed to LevelPortal with the spawned brick.
	/// </summary>
	private string currentBrickVal = string.Empty;
	/// <summary>
	/// index and gridDistance are scratch values shared by the nearest-cell loops below.
	/// </summary>
	private int index;
	private float gridDistance = 1f;
	public List<Transform> collidedCell = new List<Transform> ();
	long[] pattern = new long[] {30, 70};
	public int row;
	/// <summary>
	/// Cells per board row. Adding or subtracting it from a gridList index reaches the matching
	/// cell in the neighbouring row; with column = 5, index 12 pairs with 7 toward row "1".
	/// </summary>
	public int column;
	public int mode;		// from the ModeUI.cs = assign value for playerpref key = "Mode"
	public int level;		// mode = playerpref key "Mode", level = playerpref key "Current"
	public static Drag instance;		 // mode = custom(0), levelmode(1), typeA(2), typeB(3)
	private bool isRightBox;

	/// <summary>
	/// Fills gridList from grid's children in hierarchy order, which fixes every cell's index. Also
	/// reads the mode and level that pick the placement rules below.
	/// </summary>
	void Start () {
		// Other scripts reach this component through the static instance, so the last Drag to run
		// Start is the one they use.
		instance = this;
		foreach(Transform child in grid)
			gridList.Add(child);
		mode = PlayerPrefs.GetInt ("Mode");
		level = PlayerPrefs.GetInt ("Current");
	}

	/// <summary>
	/// Moves the dragged UI piece to the pointer, waits 0.02 s, then starts itself again. The chain
	/// ends on the first pass after stopped() clears isDraging.
	/// </summary>
	IEnumerator dragging() {
		if(isDraging) {
			// The z passed is minus the camera's z, so a camera at z = -10 facing +z puts the
			// point on the z = 0 plane.
			currentSelected.transform.position = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			draggedPos = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			yield return new WaitForSeconds(0.02f);
			StartCoroutine(dragging());
		}
	}

	void reSetButtonPosition() {
		currentSelected.transform.position = currentPos;
	}

	/// <summary>
	/// Starts a drag only if the piece's Image still takes raycasts. Tutorial stages halt the
	/// guide's routine: level 1 of modes 2 and 3, and mode 0 while LoadLevel.isDemo. The placement
	/// checks restart that routine on a wrong drop.
	/// </summary>
	public void moving(GameObject current) {
		if(current.GetComponent<Image> ().raycastTarget) {
			currentPos = current.transform.position;
			currentSelected = current;
			if(currentSelected.tag == "Brick") {
				// The brick's value is read from the Text on its first child, so a Brick UI needs
				// that child in place.
				currentBrickVal = currentSelected.transform.GetChild (0).GetComponent<Text> ().text;
			}
			isDraging = true;
			if((mode == 2 && level == 1) || (mode == 3 && level == 1)) {
				BricksDemo1.instance.stopRoutine ();
			} else if(mode == 0 && LoadLevel.isDemo) {
				CustomDemo.instance.stopRoutine ();
			}
			StartCoroutine (dragging ());
		}
	}

	/// <summary>
	/// Ends a UI drag. The piece's tag picks the brick or hurdle check, which sets isEmpty and may
	/// snap draggedPos. Any other tag skips both checks and reuses the previous isEmpty.
	/// </summary>
	public void stopped() {
		if (currentSelected != null) {
			isDraging = false;
			if(currentSelected.tag == "Brick") {
				checkGridPosistion ();
			} else if(currentSelected.tag == "HurdleUI"){
				checkHurdleGridPos ();
			}

			// On a refused drop nothing is spawned and the undo state is left as it was.
			if(isEmpty == false) {		//wrong area 
				StartCoroutine (vibrateDevice ());
				reSetButtonPosition ();
			} else {		//right area
				SoundMenager.Singlton.PlaySound (SoundGame.rightArea);
				undoEnable = true;
				undoSelected = currentSelected;
				if (currentSelected.tag == "Brick") {
					// By now draggedPos is the snapped cell centre and selectedGrid the anchor
					// index, so the spawned brick starts on its cell.
					LevelPortal.instance.activatePrefab (currentSelected.tag, draggedPos, currentBrickVal,null, selectedGrid);
					if(mode == 2) {
						BricksCondition.instance.checkRemainingBricks ();	
					}
				} else {
					LevelPortal.instance.activatePrefab ("HurdleUI", draggedPos, null, currentSelected, selectedGrid);
				}

				if(mode != 2 && mode != 3) {		/* when prefab is droped in the game area, the UI it self stays active at custom mode and leveltype mode and is only moved back */
					reSetButtonPosition ();
				} else {
					reSetButtonPosition ();		/* Transform the UI in optimized position to prevent the error of the UI is offset position */
					// In modes 2 and 3 each UI piece is used up by the drop; mode 3 also lists it
					// in HurdlesCondition.deactivatedUI.
					currentSelected.SetActive (false);
					if(mode == 3) {
						HurdlesCondition.instance.deactivatedUI.Add (currentSelected);
					}
				}
			}
		}
	}

	/// <summary>
	/// Feedback for a refused drop: the wrongArea sound unless it is already playing, then two
	/// vibrations of pattern[1], 0.15 s apart.
	/// </summary>
	IEnumerator vibrateDevice() {
		if (!SoundMenager.Singlton.wrongArea.isPlaying)
			SoundMenager.Singlton.PlaySound (SoundGame.wrongArea);
		Vibration.Vibrate (pattern [1]);
		yield return new WaitForSeconds (0.15f);
		Vibration.Vibrate (pattern [1]);
	}

	/* if dragging gameobject (brick or hurdle) to the game area , to check the gameobject is collide othe othe gameobject */
	void checkGridPosistion () {
		isRightBox = false;
		index = 0;
		currentGridPos = draggedPos;
		// Seeding with cell 0's distance needs gridList to hold at least one cell. The loop
		// compares with <=, so on a tie the later cell in gridList wins.
		smallestDistance = Vector3.Distance (draggedPos, gridList [0].transform.position);
		foreach (Transform cell in gridList) {
			gridDistance = Vector3.Distance (draggedPos, cell.transform.position);
			if (gridDistance <= smallestDistance) {
				smallestDistance = gridDistance;
				currentGridPos = cell.transform.position;
				selectedGrid = index;
			}
			index++;
		}
		if (mode == 2) {		/* if the mode is typeA and level is not equal to 1(show the guide) then dragging in the correct area and when area back to empty to prevent second time dragging */
			if (level != 1) {
				// An Empty cell is tagged Filled at once, so a later drop onto it is refused.
				if (gridList [selectedGrid].transform.gameObject.tag == "Empty") {
					draggedPos = currentGridPos;
					gridList [selectedGrid].transform.gameObject.tag = "Filled";
					isEmpty = true;
				} else if (gridList [selectedGrid].transform.gameObject.tag == "Filled") {
					isEmpty = false;
				}
			} else {		/* check the dragging site is correct with the guide (only for typeA mode) */
				// Finds the index of the cell named by the guide's current target. If several
				// cells match, the last one wins; if none does, the index stays 0.
				int moveIndex = 0;
				for (int i = 0; i < gridList.Count; i++) {
					if (gridList [i].transform.gameObject.name == BricksDemo1.instance.gridPos [BricksDemo1.instance.moveIndex]) {
						moveIndex = i;
					}
				}
				// A drop counts as on target when the nearest cell is the target, one or two cells
				// either side in the list, or one column away. With column = 5 and target 7,
				// indices 2, 5, 6, 7, 8, 9 and 12 pass, and the piece is snapped to 7 whichever of
				// them was nearest.
				if (selectedGrid == moveIndex || selectedGrid == moveIndex + 1 || selectedGrid == moveIndex - 1 || selectedGrid == moveIndex - column || selectedGrid == moveIndex + column || selectedGrid == moveIndex + 2 || selectedGrid == moveIndex - 2) {
					selectedGrid = moveIndex;
					currentGridPos = gridList [moveIndex].transform.position;		
					draggedPos = currentGridPos;
					gridList [selectedGrid].transform.gameObject.tag = "Filled";		
					isEmpty = true;
					/* for analytics */
					if(BricksDemo1.instance.moveIndex == 0) {
						// The guide's first and second moves report tutorial steps 1 and 2.
						AnalyticsEvent.TutorialStep (1);
					} else if (BricksDemo1.instance.moveIndex == 1) {
						AnalyticsEvent.TutorialStep (2);
					}
					// nextUI advances the guide only after the move is accepted.
					BricksDemo1.instance.nextUI ();
					BricksDemo1.instance.isSound = true;
				} else {
					// A miss restarts the guide's routine and arrow, which moving() halted.
					isEmpty = false;
					BricksDemo1.instance.startRoutine ();
					BricksDemo1.instance.activateArrow ();
					BricksDemo1.instance.isSound = true;
				}
			}
		} else if(mode == 0 && LoadLevel.isDemo) {	/* check the dragging site is correct with the guide (for the custom mode at tutorial stage). */
			int moveIndex = 0;
			for(int i = 0 ; i < gridList.Count ; i++) {
				if (gridList [i].transform.gameObject.name == CustomDemo.instance.gridPos [CustomDemo.instance.moveIndex]) {
					moveIndex = i;
				}
			}
			// Same target test as the mode 2 tutorial, measured against CustomDemo's guide.
			if (selectedGrid == moveIndex || selectedGrid == moveIndex + 1 || selectedGrid == moveIndex - 1 || selectedGrid == moveIndex - column || selectedGrid == moveIndex + column || selectedGrid == moveIndex + 2 || selectedGrid == moveIndex - 2) {
				selectedGrid = moveIndex;
				currentGridPos = gridList [moveIndex].transform.position;		
				draggedPos = currentGridPos;
				gridList [selectedGrid].transform.gameObject.tag = "Filled";		
				isEmpty = true;
				/* for analytics */
				if(CustomDemo.instance.moveIndex == 0) {
					AnalyticsEvent.TutorialStep (1);
				} else if (CustomDemo.instance.moveIndex == 1) {
					AnalyticsEvent.TutorialStep (2);
				}
				CustomDemo.instance.nextUI ();
			} else {
				isEmpty = false;
				CustomDemo.instance.startRoutine ();
				CustomDemo.instance.activateArrow ();
			}
		} else if (gridList [selectedGrid].transform.gameObject.tag == "Empty") { 		/* when the game load the level for custom mode, check the site that dragged and if the site is empty then set the dragged position */
			draggedPos = currentGridPos;
			gridList [selectedGrid].transform.gameObject.tag = "Filled";
			isEmpty = true; 
		} else if (gridList [selectedGrid].transform.gameObject.tag == "Filled") {
			isEmpty = false;
		}
	}

	/// <summary>
	/// Hurdle counterpart of checkGridPosistion, using the same nearest-cell search. It then runs
	/// either a tutorial target test or a footprint test in which every cell the hurdle would cover
	/// must be Empty. A single takes one cell and right adds selectedGrid + 1. Up adds selectedGrid
	/// - column, and box adds both plus selectedGrid - (column - 1).
	/// </summary>
	void checkHurdleGridPos() {
		index = 0;
		currentGridPos = draggedPos;
		smallestDistance = Vector3.Distance (draggedPos, gridList [0].transform.position);
		foreach (Transform cell in gridList) {
			gridDistance = Vector3.Distance (draggedPos, cell.transform.position);
			if (gridDistance <= smallestDistance) {
				smallestDistance = gridDistance;
				currentGridPos = cell.transform.position;
				selectedGrid = index;
			}
			index++;
		}

		// This tutorial branch applies to mode 3 level 1, whereas the brick check uses mode 2.
		if(mode == 3 && level == 1) {
			int moveIndex = 0;
			for (int i = 0; i < gridList.Count; i++) {
				if (gridList [i].transform.gameObject.name == BricksDemo1.instance.gridPos [BricksDemo1.instance.moveIndex]) {
					moveIndex = i;
				}
			}
			if (selectedGrid == moveIndex || selectedGrid == moveIndex + 1 || selectedGrid == moveIndex - 1 || selectedGrid == moveIndex - column || selectedGrid == moveIndex + column || selectedGrid == moveIndex + 2 || selectedGrid == moveIndex - 2) {
				selectedGrid = moveIndex;
				currentGridPos = gridList [moveIndex].transform.position;		
				draggedPos = currentGridPos;
				gridList [selectedGrid].transform.gameObject.tag = "Filled";		
				isEmpty = true;
				/* for analytics */
				if(BricksDemo1.instance.moveIndex == 0) {
					AnalyticsEvent.TutorialStep (1);
				} else if (BricksDemo1.instance.moveIndex == 1) {
					AnalyticsEvent.TutorialStep (2);
				}
				BricksDemo1.instance.nextUI ();
				BricksDemo1.instance.isSound = true;
			} else {
				isEmpty = false;
				BricksDemo1.instance.startRoutine ();
				BricksDemo1.instance.activateArrow ();
				BricksDemo1.instance.isSound = true;
			}
		} else if(mode == 0 && LoadLevel.isDemo) {
			int moveIndex = 0;
			for(int i = 0 ; i < gridList.Count ; i++) {
				if (gridList [i].transform.gameObject.name == CustomDemo.instance.gridPos [CustomDemo.instance.moveIndex]) {
					moveIndex = i;
				}
			}
			if (selectedGrid == moveIndex || selectedGrid == moveIndex + 1 || selectedGrid == moveIndex - 1 || selectedGrid == moveIndex - column || selectedGrid == moveIndex + column || selectedGrid == moveIndex + 2 || selectedGrid == moveIndex - 2) {
				selectedGrid = moveIndex;
				currentGridPos = gridList [moveIndex].transform.position;		
				draggedPos = currentGridPos;
				gridList [selectedGrid].transform.gameObject.tag = "Filled";		
				isEmpty = true;
				/* for analytics */
				if (CustomDemo.instance.moveIndex == 2) {
					AnalyticsEvent.TutorialStep (3);
				} else if (CustomDemo.instance.moveIndex == 3) {
					AnalyticsEvent.TutorialComplete ("5");
				}
				CustomDemo.instance.nextUI ();
			} else {
				isEmpty = false;
				CustomDemo.instance.startRoutine ();
				CustomDemo.instance.activateArrow ();
			}
		} else {
			string cell = gridList [selectedGrid].GetComponent<Transform> ().name;		/* get the cell name that is dragged with the gameobject (hurdle) */
			string cellColumn = string.Empty;
			string cellRow = cell.Substring (0, 1);		/* example between "1,1" : ---> * 1 * , 1 ~ get the first letter because it is presenting the grid row number */
			if (cell.Length == 3) {
				cellColumn = cell.Substring (1, 2);		/*  ---> 1 , * 1 * ~ if the name length is 3 then get 2 words to use it as a columns */
			}
			// The HurdlePrefab flags are tested in the order single, right, up, box; a hurdle with
			// none set leaves isEmpty unchanged.
			if (currentSelected.GetComponent<HurdlePrefab> ().single) {		
				if (gridList [selectedGrid].transform.gameObject.tag == "Empty") { /* if the selected grid is emptyed dragging and no other gameobject in the grid then dragging */
					draggedPos = currentGridPos;
					gridList [selectedGrid].transform.gameObject.tag = "Filled";
					isEmpty = true;
				} else {
					isEmpty = false;
				}
			} else if (currentSelected.GetComponent<HurdlePrefab> ().right) {		/* this is under the same condition as above comment but need to present the next cell grid. that is suit with the size of the hurdle */
				if (cellColumn == column.ToString ()) {		/* check the next grid for same rows */
					isEmpty = false;		/* if it is another row then occupied the site for dragging and till use the next rear comment */
				} else if (gridList [selectedGrid].transform.gameObject.tag == "Empty" && gridList [selectedGrid + 1].transform.gameObject.tag == "Empty") {
					draggedPos = currentGridPos;
					gridList [selectedGrid].transform.gameObject.tag = "Filled";
					gridList [selectedGrid + 1].transform.gameObject.tag = "Filled";
					isEmpty = true;
				} else {
					isEmpty = false;
				}
			} else if (currentSelected.GetComponent<HurdlePrefab> ().up) {
				// A cell name starting with "1" refuses an up hurdle, whose second cell sits at
				// selectedGrid - column.
				if (cellRow == "1") {
					isEmpty = false;
				} else if (gridList [selectedGrid].transform.gameObject.tag == "Empty" && gridList [selectedGrid - column].transform.gameObject.tag == "Empty") {
					draggedPos = currentGridPos;
					gridList [selectedGrid].transform.gameObject.tag = "Filled";
					gridList [selectedGrid - column].transform.gameObject.tag = "Filled";
					isEmpty = true;
				}  else {
					isEmpty = false;
				}
			} else if (currentSelected.GetComponent<HurdlePrefab> ().box) {
				// A box covers four cells; with column = 5 and anchor 12 they are 12, 13, 7 and 8.
				// It is refused under the same column and row tests as right and up combined.
				if ((cellColumn == column.ToString ()) || cellRow == "1") {
					isEmpty = false;
				} else if (gridList [selectedGrid].transform.gameObject.tag == "Empty" && gridList [selectedGrid + 1].transform.gameObject.tag == "Empty" && gridList [selectedGrid - column].transform.gameObject.tag == "Empty" && gridList [selectedGrid - (column - 1)].transform.gameObject.tag == "Empty") {
					draggedPos = currentGridPos;
					gridList [selectedGrid].transform.gameObject.tag = "Filled";	
					gridList [selectedGrid + 1].transform.gameObject.tag = "Filled";
					gridList [selectedGrid - column].transform.gameObject.tag = "Filled";
					gridList [selectedGrid - (column - 1)].transform.gameObject.tag = "Filled";
					isEmpty = true;
				}  else {
					isEmpty = false;
				}
			}
		}
	}	

	/// <summary>
	/// Re-places a brick already on the board, called by DragGameObject on release, using the same
	/// nearest-cell search. On an Empty cell the brick snaps there and the cell is marked Filled;
	/// the cell in brickPosition is freed and the new index stored. On a Filled cell the brick
	/// returns to startPos with the refusal buzz. Dropping a brick back onto its own cell finds
	/// that cell Filled, so it is sent back too.
	/// </summary>
	public void checkCellValue(Vector3 cellPos, GameObject currentPrefab, Vector3 startPos) {
		index = 0;
		currentGridPos = cellPos;
		smallestDistance = Vector3.Distance (cellPos, gridList [0].transform.position);
		foreach (Transform cell in gridList) {
			gridDistance = Vector3.Distance (cellPos, cell.transform.position);
			if (gridDistance <= smallestDistance) {
				smallestDistance = gridDistance;
				currentGridPos = cell.transform.position;
				selectedGrid = index;
			}
			index++;
		}
		// A cell tagged neither Empty nor Filled leaves the brick where it was dropped, with no
		// sound.
		if (gridList [selectedGrid].transform.gameObject.tag == "Empty") {
			cellPos = currentGridPos;	
			gridList [selectedGrid].transform.gameObject.tag = "Filled";
			currentPrefab.transform.position = cellPos;
			// The old cell must be freed using brickPosition before the next line overwrites it.
			changeStartCellTag (currentPrefab.GetComponent<Brick>().brickPosition);
			currentPrefab.GetComponent<Brick> ().brickPosition = selectedGrid;
			SoundMenager.Singlton.PlaySound (SoundGame.rightArea);
		} else if (gridList [selectedGrid].transform.gameObject.tag == "Filled") {
			currentPrefab.transform.position = startPos;
			StartCoroutine (vibrateDevice ());
		}
	}

	public void changeStartCellTag(int gridCell) {
		gridList [gridCell].transform.gameObject.tag = "Empty";
	}

	/// <summary>
	/// Re-places a hurdle already on the board with the footprint rules of checkHurdleGridPos. On
	/// success the hurdle is drawn at the cell centre plus its HurdlePrefab x and y. Its old
	/// footprint is then freed through changeHurdleStartCell, and hurdlePosition takes the new
	/// anchor. Any refusal returns it to startPos and buzzes. Since every new cell must be Empty, a
	/// move overlapping the hurdle's own old cells is refused.
	/// </summary>
	public void checkHurdleCell(Vector3 cellPos, GameObject currentPrefab, Vector3 startPos) {
		index = 0;
		currentGridPos = cellPos;
		smallestDistance = Vector3.Distance (cellPos, gridList [0].transform.position);
		foreach (Transform gridCell in gridList) {
			gridDistance = Vector3.Distance (cellPos, gridCell.transform.position);
			if (gridDistance <= smallestDistance) {
				smallestDistance = gridDistance;
				currentGridPos = gridCell.transform.position;
				selectedGrid = index;
			}
			index++;
		}
		string cell = gridList [selectedGrid].GetComponent<Transform> ().name;		/* get the cell name that is dragged with the gameobject (hurdle) */
		string cellColumn = string.Empty;
		string cellRow = cell.Substring (0, 1);
		if (cell.Length == 3) {
			cellColumn = cell.Substring (1, 2);
		}
		if (currentPrefab.GetComponent<HurdlePrefab> ().single) {
			if (gridList [selectedGrid].transform.gameObject.tag == "Empty") {	//single type
				cellPos = currentGridPos;	
				gridList [selectedGrid].transform.gameObject.tag = "Filled";
				//prefab center distance with cell //
				currentPrefab.transform.position = new Vector3 (currentPrefab.GetComponent<HurdlePrefab> ().x + cellPos.x, currentPrefab.GetComponent<HurdlePrefab> ().y + cellPos.y , cellPos.z);
				// The old footprint is freed from the old hurdlePosition, so this call must come
				// before hurdlePosition is overwritten.
				changeHurdleStartCell (currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition, currentPrefab);
				currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition = selectedGrid;
				SoundMenager.Singlton.PlaySound (SoundGame.rightArea);
			} else {
				currentPrefab.transform.position = startPos;
				StartCoroutine (vibrateDevice ());
			}
		} else if (currentPrefab.GetComponent<HurdlePrefab> ().right) {
			if (cellColumn == column.ToString ()) { 		//right type
				//reset the position to start
				currentPrefab.transform.position = startPos;
				StartCoroutine (vibrateDevice ());
			} else if (gridList [selectedGrid].transform.gameObject.tag == "Empty" && gridList [selectedGrid + 1].transform.gameObject.tag == "Empty") {
				cellPos = currentGridPos;	
				gridList [selectedGrid].transform.gameObject.tag = "Filled";
				gridList [selectedGrid + 1].transform.gameObject.tag = "Filled";
				currentPrefab.transform.position = new Vector3 (currentPrefab.GetComponent<HurdlePrefab> ().x + cellPos.x, currentPrefab.GetComponent<HurdlePrefab> ().y + cellPos.y , cellPos.z);
				changeHurdleStartCell (currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition, currentPrefab);
				currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition = selectedGrid;
				SoundMenager.Singlton.PlaySound (SoundGame.rightArea);
			} else {
				currentPrefab.transform.position = startPos;
				StartCoroutine (vibrateDevice ());
			}
		} else if (currentPrefab.GetComponent<HurdlePrefab> ().up) {
			if (cellRow == "1") {
				currentPrefab.transform.position = startPos;
				StartCoroutine (vibrateDevice ());
			} else if (gridList [selectedGrid].transform.gameObject.tag == "Empty" && gridList [selectedGrid - column].transform.gameObject.tag == "Empty") {
				cellPos = currentGridPos;	
				gridList [selectedGrid].transform.gameObject.tag = "Filled";
				gridList [selectedGrid - column].transform.gameObject.tag = "Filled";
				currentPrefab.transform.position = new Vector3 (currentPrefab.GetComponent<HurdlePrefab> ().x + cellPos.x, currentPrefab.GetComponent<HurdlePrefab> ().y + cellPos.y , cellPos.z);
				changeHurdleStartCell (currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition, currentPrefab);
				currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition = selectedGrid;
				SoundMenager.Singlton.PlaySound (SoundGame.rightArea); 
			} else {
				currentPrefab.transform.position = startPos;
				StartCoroutine (vibrateDevice ());
			}
		} else if (currentPrefab.GetComponent<HurdlePrefab> ().box) {
			if ((cellColumn == column.ToString ()) || cellRow == "1") {
				currentPrefab.transform.position = startPos;
				StartCoroutine (vibrateDevice ());
			} else if (gridList [selectedGrid].transform.gameObject.tag == "Empty" && gridList [selectedGrid + 1].transform.gameObject.tag == "Empty" && gridList [selectedGrid - column].transform.gameObject.tag == "Empty" && gridList [selectedGrid - (column - 1)].transform.gameObject.tag == "Empty") {
				cellPos = currentGridPos;			
				currentPrefab.transform.position = new Vector3 (currentPrefab.GetComponent<HurdlePrefab> ().x + cellPos.x, currentPrefab.GetComponent<HurdlePrefab> ().y + cellPos.y , cellPos.z);
				gridList [selectedGrid].transform.gameObject.tag = "Filled";	
				gridList [selectedGrid + 1].transform.gameObject.tag = "Filled";
				gridList [selectedGrid - column].transform.gameObject.tag = "Filled";
				gridList [selectedGrid - (column - 1)].transform.gameObject.tag = "Filled";
				changeHurdleStartCell (currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition, currentPrefab);
				currentPrefab.GetComponent<HurdlePrefab> ().hurdlePosition = selectedGrid;
				SoundMenager.Singlton.PlaySound (SoundGame.rightArea);
			} else {
				currentPrefab.transform.position = startPos;
				StartCoroutine (vibrateDevice ());
			}
		}
	} 

	/// <summary>
	/// Frees a hurdle's footprint from its anchor with the same offsets used for placement. The
	/// shape flags must therefore be the same as when the hurdle was placed.
	/// </summary>
	public void changeHurdleStartCell(int gridCell, GameObject prefab) {
		if (prefab.GetComponent<HurdlePrefab> ().single) {
			gridList [gridCell].transform.gameObject.tag = "Empty";
		} else if (prefab.GetComponent<HurdlePrefab> ().right) {
			gridList [gridCell].transform.gameObject.tag = "Empty";
			gridList [gridCell + 1].transform.gameObject.tag = "Empty";
		} else if (prefab.GetComponent<HurdlePrefab> ().up) {
			gridList [gridCell].transform.gameObject.tag = "Empty";
			gridList [gridCell - column].transform.gameObject.tag = "Empty";
		} else if (prefab.GetComponent<HurdlePrefab> ().box) {
			gridList [gridCell].transform.gameObject.tag = "Empty";
			gridList [gridCell + 1].transform.gameObject.tag = "Empty";
			gridList [gridCell - column].transform.gameObject.tag = "Empty";
			gridList [gridCell - (column - 1)].transform.gameObject.tag = "Empty";
		}
	}

	/// <summary>
	/// Frees a footprint chosen by a type name instead of HurdlePrefab flags. Null or "Single"
	/// frees one cell, which is how DragGameObject clears bricks; an unknown name frees nothing.
	/// </summary>
	public void clearCell(int cellNumber, string type) {
		if (type == null || type == "Single") {	
			gridList [cellNumber].transform.gameObject.tag = "Empty";
		}else if(type == "Right") {	
			gridList [cellNumber].transform.gameObject.tag = "Empty";
			gridList [cellNumber + 1].transform.gameObject.tag = "Empty";
		} else if(type == "Up") {	
			gridList [cellNumber].transform.gameObject.tag = "Empty";
			gridList [cellNumber - column].transform.gameObject.tag = "Empty";
		} else if(type == "Box") {	
			gridList [cellNumber].transform.gameObject.tag = "Empty";
			gridList [cellNumber + 1].transform.gameObject.tag = "Empty";
			gridList [cellNumber - column].transform.gameObject.tag = "Empty";
			gridList [cellNumber - (column - 1)].transform.gameObject.tag = "Empty";
		}
	}

	/* While paly the gameg if press any prefabs then dragging that gameobject to the gamearea even it is prefab or hurdle that is activating for hurdle */
	public GameObject checkCurrentDragPos(string currentCell) {
		// Maps a tapped cell name back to the piece covering it. The cell's index is found by
		// name, then every activated prefab is tested against its footprint. When several match,
		// the last in LevelPortal.activated is returned; when none does, the result stays null.
		GameObject selectedPrefab = null;		/* the gameobject that is dragging will be set here */
		int cellIndex = -1;		
		for (int i = 0; i < gridList.Count; i++) {
			if (gridList [i].name == currentCell) {
				cellIndex = i;
			}		/* the gameobject position is set here, to be easy compare with the hurdle position */
		}
		foreach(GameObject prefab in LevelPortal.instance.activated) {
			if (prefab.tag == "BallBrick") {
				if (prefab.GetComponent<Brick> ().brickPosition == cellIndex) {
					selectedPrefab = prefab;
				}
			} else if (prefab.tag == "Hurdle" || prefab.tag == "Life") {
				if (prefab.GetComponent<HurdlePrefab> ().single) {		/* single tab (prefab)*/
					if (prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex) {
						selectedPrefab = prefab;
					}
				} else if (prefab.GetComponent<HurdlePrefab> ().right) {	/* right tab (hurdle right) */
					// A right hurdle anchored one cell earlier also covers the tapped cell.
					if (prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex || prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex - 1) {
						selectedPrefab = prefab;		/* the dragging prefab size is same as the hurdle position size */
					}
				} else if (prefab.GetComponent<HurdlePrefab> ().up) {	/* up tab (hurdle up) */
					// An up hurdle's anchor is one column further along, so tapping its second
					// cell matches cellIndex + column.
					if (prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex || prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex + column) {
						selectedPrefab = prefab;
					}
				} else if (prefab.GetComponent<HurdlePrefab> ().box) {		/* box tab (hurdle box) */
					// With column = 5 a box anchored at 12 covers 12, 13, 7 and 8. Tapping 13
					// matches cellIndex - 1, tapping 8 matches cellIndex + (column - 1), and
					// tapping 7 matches cellIndex + column.
					if (prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex || prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex - 1 || prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex + (column - 1) || prefab.GetComponent<HurdlePrefab> ().hurdlePosition == cellIndex + column) {
						selectedPrefab = prefab;
					}
				}
			}
		}
		return selectedPrefab;
	}

	/// <summary>
	/// Only the most recent UI drop that placed a piece can be undone, and only once, because
	/// undoEnable is cleared after use; a refused drop in between is passed over.
	/// </summary>
	public void undoDrag() {
		if (undoEnable) {
			// Shows the UI piece again, which stopped() hides in modes 2 and 3, before
			// LevelPortal.deactivatePrefab is called.
			undoSelected.SetActive (true);
			LevelPortal.instance.deactivatePrefab ();
			undoEnable = false;
		}
	}
}
