/*
 * Start button handler that acts only on the introduction, playing the start sound, setting the
 * fade timer to 2 and moving to the fade-out state.
 */
using UnityEngine;

public class ButtonStart : MonoBehaviour
{
	
	private GameControl Control;
	
	void Start ()
	{
		Control = GameObject.Find ("Camera").GetComponent<GameControl> ();
	}
	
	public void PressOnce ()
	{
		if (Control.state == GameControl.gameState.introduction) {
			Control.sfxStartGame.Play ();
			Control.fadeTimer = 2f;
			Control.state = GameControl.gameState.fadeoutintroduction;
		}
	}
	public void PressExit ()
	{
	
	}
}
