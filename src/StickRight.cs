/*
 * Tilts the bat and the stick model right. Start finds the Bat on the object tagged bat and the
 * StickIdle on Control Idle; Press sets both to right, and PressExit sets both back to idle.
 */
using UnityEngine;

public class StickRight : MonoBehaviour
{
	
	public GameObject Stick;
	public GameObject batObj;
	public Bat bat;
	private StickIdle StickInfo;
	
	void Start ()
	{
		Stick = GameObject.Find ("Control Idle");
		StickInfo = Stick.GetComponent<StickIdle> ();
		batObj = GameObject.FindGameObjectWithTag ("bat");
		bat = batObj.GetComponent<Bat> ();
		
		
	}
	
	void Update ()
	{
	
	}
	
	public void Press ()
	{
		bat.direction = Bat.move.right;
		StickInfo.stickMove = StickIdle.direction.right;
	}
	public void PressExit ()
	{
		bat.direction = Bat.move.idle;
		StickInfo.stickMove = StickIdle.direction.idle;
	}
}
