/*
 * Fire button handler: unless firing is disabled, it marks fire as held, shoots while playing, and
 * in startbat launches the ball by switching to playing.
 */
using UnityEngine;

public class ButtonFire : MonoBehaviour
{
	
	private GameControl Control;
	private Bat bat;
	
	void Start ()
	{
		Control = GameObject.Find ("Camera").GetComponent<GameControl> ();
		bat = GameObject.FindGameObjectWithTag ("bat").GetComponent<Bat> ();
	}
	
	public void PressOnce ()
	{
		if (Control.disablePressFire) {
			return;
		}
		Control.pressFire = true;
		if (Control.state == GameControl.gameState.playing) {
			bat.Shoot ();
		}
		// checked after the shoot test, so the press that launches the ball does not also fire
		if (Control.state == GameControl.gameState.startbat) {
			Control.gameCommit = true;
			Control.state = GameControl.gameState.playing;
		}
	}
	public void PressExit ()
	{
		Control.pressFire = false;
	}
}
