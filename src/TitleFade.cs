/*
 * Starts this mesh's material at black and brightens it to white while GameControl is in the
 * titles state.
 */
using UnityEngine;

public class TitleFade : MonoBehaviour
{
	
	public GameObject Control;
	private GameControl ControlInfo;
	private Material background;
	private float fadeValue;
	
	void Start ()
	{
		ControlInfo = Control.GetComponent<GameControl> ();
		background = GetComponent<MeshRenderer> ().material;
		background.color = new Color (0, 0, 0);
	}
	
	void FixedUpdate ()
	{
		//fade the title in
		if (ControlInfo.state == GameControl.gameState.titles) {
			// Time.time counts from game start and Lerp clamps t, so the fade reaches full white
			// at 2 seconds; at 1 second each channel is 0.5.
			fadeValue = Mathf.Lerp (0.0f, 1.0f, Time.time * 0.5f);
			
			background.color = new Color (fadeValue, fadeValue, fadeValue);
		}
		
		
	}
}
