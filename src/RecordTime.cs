/*
 * Shows the best time for the current level as m:ss and updates that record when a level is won.
 * Each fixed step it reads the running time from the Timer on TimerObj and the stored record from
 * GameControl on the object named Camera. Start must cache both before the first step.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordTime : MonoBehaviour
{
	
	public float recordTimerSeconds = 0f;
	private int timerSeconds = 0;
	private int timerSecondsClock = 0;
	private int timerMinutesClock = 0;
	private string displaySeconds;
	private string displayMinutes;
	public GameObject TimerObj;
	private Timer TimerInfo;
	private Text RecordText;
	private float currentLevelTimerSeconds = 0f;
	public LevelText LevelTextObj;
	private GameObject CameraObj;
	private GameControl Control;

	void Start ()
	{
		CameraObj = GameObject.Find ("Camera");
		Control = CameraObj.GetComponent<GameControl> ();
		TimerInfo = TimerObj.GetComponent<Timer> ();
		RecordText = GetComponent<Text> ();
	}
	
	void FixedUpdate ()
	{
		currentLevelTimerSeconds = TimerInfo.levelTimerSeconds;
		// The record is read again every step, so it follows any change of currentLevel straight
		// away.
		recordTimerSeconds = CameraObj.GetComponent<GameControl> ().levelRecordTimerSeconds [CameraObj.GetComponent<GameControl> ().currentLevel];

		if (Control.state == GameControl.gameState.win) {
			// The guard stops at index 4, so winning level 4 unlocks nothing past it.
			if (Control.currentLevel < 4) {
				Control.levelLocked [Control.currentLevel + 1] = false;
			}

			// A shorter finishing time replaces the record, both in this display and in
			// GameControl's array.
			if (recordTimerSeconds > currentLevelTimerSeconds) {
				recordTimerSeconds = currentLevelTimerSeconds;
				Control.levelRecordTimerSeconds [Control.currentLevel] = currentLevelTimerSeconds;
			}
		}


		timerSeconds = (int)recordTimerSeconds;
		timerSecondsClock = timerSeconds % 60;
		// timerSeconds / 60 is integer division, so the minutes are already truncated. For
		// example, 95.7 seconds gives 95, then 35 seconds and 1 minute, shown as 1:35.
		timerMinutesClock = Mathf.RoundToInt (timerSeconds / 60);
		if (timerSecondsClock < 10) {
			displaySeconds = "0" + timerSecondsClock;
		} else {
			displaySeconds = "" + timerSecondsClock;
		}
		displayMinutes = "" + timerMinutesClock;

		// The record is shown only during play, loss and the bat start or reset states, and is
		// blank otherwise.
		if (Control.state == GameControl.gameState.playing || Control.state == GameControl.gameState.loss 
			|| Control.state == GameControl.gameState.startbat || Control.state == GameControl.gameState.resetbat) {
			RecordText.text = displayMinutes + ":" + displaySeconds;
		} else {
			RecordText.text = "";
		}
	}
}
