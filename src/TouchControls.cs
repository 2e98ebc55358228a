/*
 * Turns screen touches into presses on on-screen controls. Each touch is raycast against
 * touchInputMask, and the hit object, kept in colliderObj, is matched by name or tag to its
 * control script. A new touch sends Press or PressOnce, and sliding onto another object sends
 * PressExit to the old one. Holding repeats Press every frame for the bat and stick controls, and
 * lifting sends PressExit. One colliderObj is shared by every touch in the loop, and when no
 * touches remain the last object gets PressExit and is cleared.
 */
using UnityEngine;

public class TouchControls : MonoBehaviour
{
	
	public LayerMask touchInputMask;
	private GameObject colliderObj;
	
	// Update is called once per frame
	void Update ()
	{
		// looking for press once, press exit, press exit once
		// press once
		if (Input.touchCount > 0) {
			
			for (int X = 0; X < Input.touchCount; X++) {
				
				Camera cam = Camera.main;
				Touch touch = Input.GetTouch (X);
				Ray ray = cam.ScreenPointToRay (touch.position);
				
				// are we pressing the buttons
				if (Input.GetTouch (X).phase == TouchPhase.Began) {
					RaycastHit hit;
					// If the ray misses, colliderObj keeps the object left by earlier frames or
					// touches, and that object gets the press below.
					if (Physics.Raycast (ray, out hit, Mathf.Infinity, touchInputMask)) {
						colliderObj = hit.transform.gameObject;
					}
					// Level buttons are matched by tag rather than by name.
					if (colliderObj != null && colliderObj.tag == "levelbutton") {
						colliderObj.GetComponent<LevelButton> ().Press ();
					}
					if (colliderObj != null) switch (colliderObj.name) {
						case "Bat Left":
							colliderObj.GetComponent<BatLeft> ().Press ();
							break;
						case "Bat Right":
							colliderObj.GetComponent<BatRight> ().Press ();
							break;
						case "Bat Idle":
							colliderObj.GetComponent<BatIdle> ().Press ();
							break;
						case "Control Left":
							colliderObj.GetComponent<StickLeft> ().Press ();
							break;
						case "Control Right":
							colliderObj.GetComponent<StickRight> ().Press ();
							break;
						// Fire and Start get PressOnce only here, on the first frame of a touch,
						// so holding them does not repeat it.
						case "Button Fire":
							colliderObj.GetComponent<ButtonFire> ().PressOnce ();
							break;
						case "Button Start":
							colliderObj.GetComponent<ButtonStart> ().PressOnce ();
							break;
					}
					
				}
				// has the colliderObject changed
				if ((Input.GetTouch (X).phase == TouchPhase.Moved) || (Input.GetTouch (X).phase == TouchPhase.Stationary)) {
					RaycastHit hit;
					
					if (Physics.Raycast (ray, out hit, Mathf.Infinity, touchInputMask)) {
						GameObject newColliderObj = hit.transform.gameObject;
						// Sliding onto a new object only releases the old one here; the new one
						// gets its Press from the hold block below in the same frame.
						if (newColliderObj != colliderObj) {
							if (colliderObj != null) switch (colliderObj.name) {
								case "Bat Left":
									colliderObj.GetComponent<BatLeft> ().PressExit ();
									break;
								case "Bat Right":
									colliderObj.GetComponent<BatRight> ().PressExit ();
									break;
								case "Control Left":
									colliderObj.GetComponent<StickLeft> ().PressExit ();
									break;
								case "Control Right":
									colliderObj.GetComponent<StickRight> ().PressExit ();
									break;
								case "Button Fire":
									colliderObj.GetComponent<ButtonFire> ().PressExit ();
									break;
								case "Button Start":
									colliderObj.GetComponent<ButtonStart> ().PressExit ();
									break;
							}
						} else {
							// The touch is still on the same object, so hold-type controls are
							// pressed again.
							switch (newColliderObj.name) {
				
								case "Bat Left":
									newColliderObj.GetComponent<BatLeft> ().Press ();
									break;
								case "Bat Right":
									newColliderObj.GetComponent<BatRight> ().Press ();
									break;
								case "Bat Idle":
									newColliderObj.GetComponent<BatIdle> ().Press ();
									break;
								case "Control Left":
									newColliderObj.GetComponent<StickLeft> ().Press ();
									break;
								case "Control Right":
									newColliderObj.GetComponent<StickRight> ().Press ();
									break;
							}
						}
						colliderObj = newColliderObj;
					}
				
				}

				// press and hold
				
				if (colliderObj != null) switch (colliderObj.name) {
				
					// This block runs for every phase, including Began and Ended, so bat and stick
					// controls get Press each frame the touch lasts; Fire and Start are left out.
					case "Bat Left":
						colliderObj.GetComponent<BatLeft> ().Press ();
						break;
					case "Bat Right":
						colliderObj.GetComponent<BatRight> ().Press ();
						break;
					case "Bat Idle":
						colliderObj.GetComponent<BatIdle> ().Press ();
						break;
					case "Control Left":
						colliderObj.GetComponent<StickLeft> ().Press ();
						break;
					case "Control Right":
						colliderObj.GetComponent<StickRight> ().Press ();
						break;
				}

				// are we still pressing the buttons
				if ((Input.GetTouch (X).phase == TouchPhase.Ended) || (Input.GetTouch (X).phase == TouchPhase.Canceled)) {
					// Release happens only if the lifting finger's ray still hits the mask.
					// colliderObj is not cleared here, so while other touches remain, the hold
					// block can press it again on the next frame.
					RaycastHit hit;
					
					if (Physics.Raycast (ray, out hit, Mathf.Infinity, touchInputMask)) {
						
						if (colliderObj != null) switch (colliderObj.name) {
					
							// Bat Idle has no release case; it only ever receives Press.
							case "Bat Left":
								colliderObj.GetComponent<BatLeft> ().PressExit ();
								break;
							case "Bat Right":
								colliderObj.GetComponent<BatRight> ().PressExit ();
								break;
							case "Control Left":
								colliderObj.GetComponent<StickLeft> ().PressExit ();
								break;
							case "Control Right":
								colliderObj.GetComponent<StickRight> ().PressExit ();
								break;
							case "Button Fire":
								colliderObj.GetComponent<ButtonFire> ().PressExit ();
								break;
							case "Button Start":
								colliderObj.GetComponent<ButtonStart> ().PressExit ();
								break;
						}
						
					}
				}
				
			}
			
		} else if (colliderObj != null) {

			// With no touches left, the last object is released and forgotten; this also releases
			// an object whose Ended ray missed.
			switch (colliderObj.name) {
		
				case "Bat Left":
					colliderObj.GetComponent<BatLeft> ().PressExit ();
					break;
				case "Bat Right":
					colliderObj.GetComponent<BatRight> ().PressExit ();
					break;
				case "Control Left":
					colliderObj.GetComponent<StickLeft> ().PressExit ();
					break;
				case "Control Right":
					colliderObj.GetComponent<StickRight> ().PressExit ();
					break;
				case "Button Fire":
					colliderObj.GetComponent<ButtonFire> ().PressExit ();
					break;
				case "Button Start":
					colliderObj.GetComponent<ButtonStart> ().PressExit ();
					break;
			}
			colliderObj = null;
		}


	}
}
