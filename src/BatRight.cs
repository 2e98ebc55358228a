/*
 * Button handler that moves the bat right while pressed and back to idle on release.
 */
using UnityEngine;

public class BatRight : MonoBehaviour
{
	
	private Bat bat;
	
	void Start ()
	{
		bat = GameObject.FindGameObjectWithTag ("bat").GetComponent<Bat> ();
	}
	
	public void Press ()
	{
		bat.direction = Bat.move.right;
	}
	public void PressExit ()
	{
		bat.direction = Bat.move.idle;
	}
}
