/*
 * Drives the score readout and the row of life icons. Update keeps one icon per remaining life and
 * counts the shown score up toward score. LoseLife and WinLife change batLives and GameControl's
 * state, and the next Update adds or removes icons to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
	
	public int score = 0;
	public float displayScore = 0f;
	private Text ScoreText;
	public GameObject CameraObj;
	private GameControl Control;
	public GameObject BatIconAsset;
	private GameObject[] BatIcon = new GameObject[8];
	public int batLives = 3;
	
	void Start ()
	{
		CameraObj = GameObject.Find ("Camera");
		Control = CameraObj.GetComponent<GameControl> ();
		ScoreText = GetComponent<Text> ();
		
	}
	
	void Update ()
	{
		// bat lives
		for (int X = 1; X < 8; X++) {
			// Slot 0 is never used, so slot X holds an icon while X is at most batLives; each icon
			// sits 0.5 further along z.
			if (BatIcon [X] == null && X < batLives + 1) {
				BatIcon [X] = Instantiate (BatIconAsset, new Vector3 (6, -0.25f, 10.2f + (X * 0.5f)), Quaternion.Euler (0, 90, 90));
			}
			if (BatIcon [X] != null && batLives < X) {
				Destroy (BatIcon [X]);
			}
		}
		// animate score
		if (displayScore < score) {
			// The shown score climbs 400 points per second and is clamped below so it never passes
			// score.
			displayScore += 10 * Time.deltaTime * 40;
		}
		if (displayScore > score) {
			displayScore = score;
		}
		ScoreText.text = animScore (displayScore);
	}
	
	string animScore (float newDisplayScore)
	{
		// Pads the integer part to eight digits, e.g. 1234.6 becomes 00001234; at 10,000,000 or
		// more the text is 00000000.
		if (displayScore < 10) {
			return "0000000" + (int)displayScore;
		} else if (displayScore < 100) {
			return "000000" + (int)displayScore;
		} else if (displayScore < 1000) {
			return "00000" + (int)displayScore;
		} else if (displayScore < 10000) {
			return "0000" + (int)displayScore;
		} else if (displayScore < 100000) {
			return "000" + (int)displayScore;
		} else if (displayScore < 1000000) {
			return "00" + (int)displayScore;
		} else if (displayScore < 10000000) {
			return "0" + (int)displayScore;
		} else
			return "00000000";
	}

	public void LoseLife ()
	{
		// At zero lives the game ends and lives go back to 3; otherwise one life is spent and the
		// bat reset state begins.
		if (batLives == 0) {
			Control.state = GameControl.gameState.gameover;
			batLives = 3;
		} else {
			batLives--;
			Control.state = GameControl.gameState.resetbat;
		}
	}
	
	public void WinLife ()
	{
		// Lives are capped at 3, but the extra-life sound plays either way.
		if (batLives < 3) {
			batLives++;
		}
		Control.sfxExtralife.Play ();
	}
}
