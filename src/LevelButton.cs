/*
 * Drives one level button: its Level number indexes GameControl's arrays and is compared with
 * LevelText.levelSelected to dim or highlight it. The lock flag is copied once in Start. A mouse
 * click while pressFire is set, or a call to Press, starts the selected unlocked level: it
 * switches GameControl to levelselected with a 1.25-second animation and sets currentLevel. During
 * that state the chosen button flashes and the others are hidden.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public int Level;
	public bool locked;
	public string levelName;
	Sprite SpriteLevel;
	public Sprite SpriteLocked; 
	public Sprite SpriteLocked2; 
	public Sprite SpriteSelected; 
	float selectedAnim;

	public GameControl Control;
	public LevelText LevelTextObj;

	bool selected;

	public GameObject[] levelButtons;
	public GameObject[] cursors;

	// Use this for initialization
	void Start () {
		SpriteLevel = gameObject.GetComponent<SpriteRenderer>().sprite;
		Control = GameObject.Find("Camera").GetComponent<GameControl>();
		LevelTextObj = GameObject.Find("Level Text").GetComponent<LevelText>();
		levelButtons = GameObject.FindGameObjectsWithTag("level button");
		cursors = GameObject.FindGameObjectsWithTag("cursor");

		locked = Control.levelLocked[Level];
		if(locked) {
			// Levels above 4 use the second locked sprite, matching the separate locked caption
			// LevelText shows for them.
			if(Level > 4) {
				gameObject.GetComponent<SpriteRenderer>().sprite = SpriteLocked2;
			}
			else gameObject.GetComponent<SpriteRenderer>().sprite = SpriteLocked;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Unselected buttons are greyed and drawn at sorting order 6, one below the highlighted
		// button.
		if(Control.state == GameControl.gameState.levelselection && Level != LevelTextObj.levelSelected) {
			GetComponent<SpriteRenderer>().sortingOrder = 6;
			GetComponent<SpriteRenderer>().material.color = new Color(0.5f,0.5f,0.5f,1f);
		}
		else {
			GetComponent<SpriteRenderer>().sortingOrder = 7;
			GetComponent<SpriteRenderer>().material.color = new Color(1f,1f,1f,1f);
		}
		if(Control.state == GameControl.gameState.levelselected) {
			if(selected) {
				selectedAnim -= Time.deltaTime;
				// Toggles between the selected sprite and the button's own sprite every 0.075 s.
				if(selectedAnim < 0f) {
					selectedAnim = 0.075f;
					if(GetComponent<SpriteRenderer>().sprite == SpriteSelected) {
						GetComponent<SpriteRenderer>().sprite = SpriteLevel;
					}
					else GetComponent<SpriteRenderer>().sprite = SpriteSelected;
				}
				if(Level == LevelTextObj.levelSelected) {

					GetComponentInChildren<SpriteRenderer>().enabled = true;

				}
				else GetComponentInChildren<SpriteRenderer>().enabled = false;
			}
			else {
				GetComponent<SpriteRenderer>().enabled = false;
			}
		}
 		// Only the button matching the current selection reacts, and only when it is unlocked and
 		// on the frame the mouse button goes down.
 		if(Control.state == GameControl.gameState.levelselection && Control.pressFire) {
			if(Level == LevelTextObj.levelSelected && !locked && Input.GetMouseButtonDown(0)) {
				Control.sfxSelected.Play();
				Control.state = GameControl.gameState.levelselected;
				gameObject.GetComponent<SpriteRenderer>().sprite = SpriteSelected;
				selected = true;
				Control.levelSelectAnim = 1.25f;
				selectedAnim = 0.05f;
				Control.currentLevel = Level;
			}
 		}
	}
	/// <summary>
	/// Touch entry point: a tap on another button moves the selection there with the select sound,
	/// a tap on the selected unlocked button starts its level, and a tap on a selected locked
	/// button does nothing.
	/// </summary>
	public void Press() {
		if(Control.state == GameControl.gameState.levelselection) {
			if(Level == LevelTextObj.levelSelected) {
				if(!locked) {
					Control.sfxSelected.Play();
					Control.state = GameControl.gameState.levelselected;
					gameObject.GetComponent<SpriteRenderer>().sprite = SpriteSelected;
					selected = true;
					Control.levelSelectAnim = 1.25f;
					selectedAnim = 0.05f;
					Control.currentLevel = Level;
				}
			}
			else {
				Control.sfxSelect.Play();
				LevelTextObj.levelSelected = Level;
			}
		}
	}
}
