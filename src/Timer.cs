/*
 * Runs the level clock, shown as m:ss and read by RecordTime. It is zeroed in the initialise state
 * and advances by the fixed step only in the playing, loss and startbat states while gameCommit is
 * set. So it holds still during resetbat and after a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	
	public float levelTimerSeconds = 0f;
	private int timerSeconds = 0;
	private int timerSecondsClock = 0;
	private int timerMinutesClock = 0;
	private Text TimerText;
	public LevelText LevelTextObj;
	private string displaySeconds;
	private string displayMinutes;
	private GameObject CameraObj;
	private GameControl Control;
	
	void Start ()
	{
		TimerText = GetComponent<Text> ();
		CameraObj = GameObject.Find ("Camera");
		Control = CameraObj.GetComponent<GameControl> ();
	}
	
	void FixedUpdate ()
	{
		// start racing
		if (Control.state == GameControl.gameState.initialise) {
			levelTimerSeconds = 0f;
		}
		
		if (Control.state == GameControl.gameState.playing || Control.state == GameControl.gameState.loss 
			|| Control.state == GameControl.gameState.startbat) {
			
			if (Control.gameCommit) {
				levelTimerSeconds += Time.deltaTime;
			}
		}
		
		
		timerSeconds = (int)levelTimerSeconds;
		timerSecondsClock = timerSeconds % 60;
		// Integer division already truncates the minutes. For example, 125.4 seconds gives 125,
		// then 5 seconds padded to 05 and 2 minutes, shown as 2:05.
		timerMinutesClock = Mathf.RoundToInt (timerSeconds / 60);
		if (timerSecondsClock < 10) {
			displaySeconds = "0" + timerSecondsClock;
		} else {
			displaySeconds = "" + timerSecondsClock;
		}
		displayMinutes = "" + timerMinutesClock;
		
		
		TimerText.text = displayMinutes + ":" + displaySeconds;
	}
}
