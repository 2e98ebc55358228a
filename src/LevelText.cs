/*
 * Writes the level-select caption on each physics step while GameControl is in levelselection or
 * levelselected, and clears it otherwise. Locked levels show placeholder text, with a different
 * message above level 4; unlocked levels show their name and record time.
 */
using UnityEngine;

public class LevelText : MonoBehaviour {

	public GameObject CameraObj;
	public int levelSelected = 1;

	void FixedUpdate () {
		if(CameraObj.GetComponent<GameControl>().state == GameControl.gameState.levelselection || CameraObj.GetComponent<GameControl>().state == GameControl.gameState.levelselected) {
			if(CameraObj.GetComponent<GameControl>().levelLocked[levelSelected]) {
				if(levelSelected > 4) {
					GetComponent<UnityEngine.UI.Text>().text = "LEVEL SELECT\n\nLOCKED IN LITE VERSION\nRECORD TIME - ?:??"; 
				}
				else GetComponent<UnityEngine.UI.Text>().text = "LEVEL SELECT\n\n???????\nRECORD TIME - ?:??";
 			}
			else GetComponent<UnityEngine.UI.Text>().text = "LEVEL SELECT\n\n''" + CameraObj.GetComponent<GameControl>().levelName[levelSelected] + "''\nRECORD TIME - " + LevelClockDisplay(CameraObj.GetComponent<GameControl>().levelRecordTimerSeconds[levelSelected]);
		}
		else GetComponent<UnityEngine.UI.Text>().text = string.Empty;
	}
	/// <summary>
	/// Integer division truncates before RoundToInt, so 239 gives 3 minutes and 59 seconds, shown
	/// as 3:59; 65 gives 1:05 through the zero padding.
	/// </summary>
	string LevelClockDisplay(float levelTimerSeconds) {
		int seconds = (int)levelTimerSeconds;
		int modSeconds = seconds%60;
		int minutes = Mathf.RoundToInt(seconds/60);
 		string secondsString;
		if(modSeconds < 10) {
			secondsString = "0" + modSeconds.ToString();
		}
		else {
			secondsString = string.Empty + modSeconds;
		}
		string minutesString = string.Empty + minutes;

		return minutesString + ":" + secondsString;
	}
}
