/*
 * Spins this object about the Z axis at 30 degrees per second, shows it only while the
 * introduction is on its instructions page, and removes it when GameControl reaches initialise.
 */
using UnityEngine;

public class InstructionCapsules : MonoBehaviour {

	GameControl Control;
	public float rotationZ;

	// Use this for initialization
	void Start () {
		Control = GameObject.Find("Camera").GetComponent<GameControl>();
	}
	
	// Update is called once per frame
	void Update () {
		rotationZ += 30f * Time.deltaTime;
		// Keeps the angle within 0 to 360.
		if(rotationZ > 360) rotationZ -=360;
        transform.eulerAngles = new Vector3(0, 0, rotationZ);

		if(Control.IntroTextState == "instructions") {
			GetComponent<Renderer>().enabled = true;
		}
		else GetComponent<Renderer>().enabled = false;

		if(Control.state == GameControl.gameState.initialise) {
			Destroy(gameObject);
		}
	}
}
