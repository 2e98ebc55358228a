/*
 * Runs the game as a state machine: Update tests gameState in a fixed order of separate if blocks,
 * so a block that changes the state lets a later block act on the new state in the same frame.
 * Titles fade a logo, then introduction cycles text pages every 12 seconds; initialise clears the
 * title objects and opens level selection, where stick input moves the shared LevelText selection
 * and LevelButton switches to levelselected. That state additively loads the level scene, fades it
 * in and, during play, checks for remaining bricks once gameCommit is set. Lock flags and record
 * times are read from a JSON profile in Start and written back after each completed level.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;// for the Text 

public class GameControl : MonoBehaviour {

	Score Score;
	public GameObject ScoreAsset;
	GameObject TextCanvas;
	public GameObject SelvinexLogoObj;
	public GameObject LevelSelectorAsset;
	GameObject LevelSelectorObj;
	public float levelSelectAnim;
	/// <summary>
	/// Indexed by laserBatDrop, which runs from 0 to 10; each 16-second tick during play advances
	/// the index and spawns a laser bat pickup when the entry is true. After a reset to 0, the
	/// fourth tick reaches index 4, the first true entry.
	/// </summary>
	public bool[] capsuleDrop = new bool[] {true,false,false,false,true,false,false,false,false,true,false};
	float levelFadeTimer;
	public GameObject TokenCapsules;
	GameObject TokenCapsulesObj;

	float laserBatDropTimer;
	int laserBatDrop;
	public GameObject laserBatAsset;

	public int capsuleDropCounter;

	float levelAnimTimer;

	GameObject[] Brix;
	public GameObject BrixTitleAsset;
	public GameObject BrixTitleObj;
	public GameObject Bat;
	float IntroTextTimer = 80f;
	float winTimer = 2f;
	public string IntroTextState;
	public float fadeTimer = 2f;
	Text MainText;
	Text BlinkText;

	GameObject TimerObj;
	Timer TimerInfo;
    
 	bool tapLeft;
	bool tapRight;
	public bool pressFire;
	public bool disablePressFire;

	bool levelLoaded;
	public bool gameCommit;

	public int currentLevel = 1;

	/// <summary>
	/// Index 0 is unused; levels are numbered 1 to 12 here, in the selection wrap-around and in
	/// LevelButton.Level.
	/// </summary>
	public string[] levelName = new string[13];
	public float[] levelRecordTimerSeconds = new float[13];
	public bool[] levelLocked = new bool[13];

	float logoAnimColor;
	public enum gameState {titles,introduction,fadeoutintroduction,levelselection,levelselected,levelstart,initialise,gameover,loadlevel,resetbat,startbat,playing,loss,win,none};
	public gameState state;
	float titleAnimTimer;
	float timeStop;
	public GameObject FadeObj;
	public GameObject FadeObj2;
	public float fadeTimer2;
	Color fadeColor;
	public AudioSource sfxStartGame;
	public AudioSource sfxWin;
	public AudioSource sfxGameover;
	public AudioSource sfxExtralife;
	public AudioSource sfxSelect;
	public AudioSource sfxSelected;

	GameObject LevelTextObj;

	/// <summary>
	/// Load runs last, so a saved profile overrides these defaults; a default record of 239 seconds
	/// displays as 3:59.
	/// </summary>
	void Start () {
		levelName[1] = "LEARNER";
		levelName[2] = "EYE";
		levelName[3] = "ATTACK1";
		levelName[4] = "HASHTAG";
		levelName[5] = "SPIRAL1";
		levelName[6] = "CHANNELS";
		levelName[7] = "INVADERS";
		levelName[8] = "WINDMILL";
		levelName[9] = "ALRIGHT";
		levelName[10] = "CHECK";
		levelName[11] = "SPIRAL2";
		levelName[12] = "ATTACK2";

		levelRecordTimerSeconds[1] = 239f;
		levelRecordTimerSeconds[2] = 239f;
		levelRecordTimerSeconds[3] = 239f;
		levelRecordTimerSeconds[4] = 239f;
		levelRecordTimerSeconds[5] = 239f;
		levelRecordTimerSeconds[6] = 239f;
		levelRecordTimerSeconds[7] = 239f;
		levelRecordTimerSeconds[8] = 239f;
		levelRecordTimerSeconds[9] = 239f;
		levelRecordTimerSeconds[10] = 239f;
		levelRecordTimerSeconds[11] = 239f;
		levelRecordTimerSeconds[12] = 239f;

		levelLocked[1] = false;
		levelLocked[2] = false;
		levelLocked[3] = true;
		levelLocked[4] = true;
		levelLocked[5] = true;
		levelLocked[6] = true;
		levelLocked[7] = true;
		levelLocked[8] = true;
		levelLocked[9] = true;
		levelLocked[10] = true;
		levelLocked[11] = true;
		levelLocked[12] = true;

		state = gameState.titles;
		titleAnimTimer = 25f;
		IntroTextTimer = 12f;
		TextCanvas = GameObject.Find("Text"); //gets the Text object from the scene
    	MainText = TextCanvas.GetComponent<Text> ();

		Load();
	}
	void Update () {
		if(state == gameState.titles) {	
			// Time.time counts from startup and Lerp clamps its factor, so the value falls from
			// 120 to -10 over about 13.3 seconds and then stays there. Above 90 the logo colour is
			// 2.5 - (timer - 90) * 0.25 (-5 at 120, 0 at 100, 2.5 at 90); it is held at 0 between
			// 40 and 50 and ramps down to 0 between 75 and 50.
			titleAnimTimer = Mathf.Lerp(120,-10f,Time.time*0.075f);
			if(titleAnimTimer > 90) {
				logoAnimColor = 2.5f-((titleAnimTimer-90)*0.25f);
			}
			if(titleAnimTimer > 40 && titleAnimTimer < 50) {
				logoAnimColor = 0 ;
			}
			if(titleAnimTimer > 50 && titleAnimTimer < 75) {
				logoAnimColor = (titleAnimTimer-50)*0.25f;
			}
			if(titleAnimTimer > 10) {
				SelvinexLogoObj.GetComponent<SpriteRenderer>().color = new Color(logoAnimColor,logoAnimColor,logoAnimColor);
			}
			// Reached about 8.7 seconds after startup; the state changes in the same step, so the
			// capsule display and the Score object are created once, and later states rely on
			// Score existing.
			if(titleAnimTimer < 35) {
				TokenCapsulesObj = Instantiate(TokenCapsules, new Vector3(0,0,0.8f), Quaternion.identity);

				Score = Instantiate(ScoreAsset, Vector3.zero, Quaternion.identity).GetComponentInChildren<Score>();

 				MainText.text = "\nCONTROLS\nTOUCH BAT OR JOYSTICK\n\nDESTROY THE BRIX\nTO COMPLETE THE GAME";
				state = gameState.introduction;
			}
		}
		// Lasts one frame: it hides the bat, removes every ball, brick, laser, indestructable
		// brick and capsule, and hands over to introduction, which runs in the same frame and
		// shows the controls page 12 seconds later.
		if(state == gameState.gameover) {
			sfxGameover.Play();
			MainText.text = "\n\nGAME OVER";
			Bat.GetComponent<Renderer>().enabled = false;
			IntroTextTimer = 12f;
			TokenCapsulesObj = Instantiate(TokenCapsules, new Vector3(0,0,0.8f), Quaternion.identity);
			Score.batLives = 0;
			GameObject[] balls = GameObject.FindGameObjectsWithTag("ball");
			foreach(GameObject ball in balls) {
				Destroy(ball);
			}
			GameObject[] brickies = GameObject.FindGameObjectsWithTag("brick");
			foreach(GameObject brick in brickies) {
				Destroy(brick);
			}
			GameObject[] lasers = GameObject.FindGameObjectsWithTag("laser");
			foreach(GameObject laser in lasers) {
				Destroy(laser);
			}
			GameObject[] indBrickies = GameObject.FindGameObjectsWithTag("indestructable");
			foreach(GameObject brick in indBrickies) {
				Destroy(brick);
			}
			GameObject[] capsuleObjs = GameObject.FindGameObjectsWithTag("capsule");
			foreach(GameObject capsuleObj in capsuleObjs) {
				Destroy(capsuleObj);
			}
			state = gameState.introduction;
			IntroTextState = "gameover";
		}
		if(state == gameState.introduction) {
			// Uses the same startup-based clock, so the logo's alpha falls from 3.75 at 35 to 0 at
			// 20 only on the first visit; after a game over the value is already 0 and the logo
			// branch is skipped.
			titleAnimTimer = Mathf.Lerp(120,0f,Time.time*0.075f);
			if(titleAnimTimer > 10 && titleAnimTimer < 35) {
				logoAnimColor = -(2.5f-((titleAnimTimer-10)*0.25f));
				SelvinexLogoObj.GetComponent<SpriteRenderer>().color = new Color(0,0,0,logoAnimColor);
			}
			if(BrixTitleObj == null) {
				BrixTitleObj = Instantiate(BrixTitleAsset, new Vector3(0,0,5f), Quaternion.Euler(90f,0,0));
			}
			IntroTextTimer -= Time.deltaTime;
			if(IntroTextTimer < 0) {
				IntroTextTimer = 12f;
				// Pages cycle every 12 seconds: token list, credits, game over banner, controls,
				// then the token list again; an unset or unknown state enters through the default
				// token list. InstructionCapsules is visible only while the state is instructions,
				// which is exactly while the token list is on screen.
				switch(IntroTextState) {
					case "instructions":
	   					MainText.text = "SELVINEX\n©2016 ALL RIGHTS RESERVED\n\n\nSPECIAL THANKS TO:\nJANE DOE\n& KIM ROE"; 
						IntroTextState = "maintext";
					break;
					case "moreinstructions":
	   					MainText.text = "TOKEN CAPSULES\n\nSLOW BALL\nFIRE BALL\nDOUBLE BALL\nEXTEND BAT\nSHOT BAT\nEXTRA LIFE"; 
						IntroTextState = "instructions";
					break;
					case "gameover":
	   					MainText.text = "\nCONTROLS\nTOUCH BAT OR JOYSTICK\n\nDESTROY THE BRIX\nTO COMPLETE THE GAME"; 
						IntroTextState = "moreinstructions";
					break;
					case "maintext":
	 					MainText.text = "\n\nGAME OVER\n(LITE VERSION ONLY)";
						IntroTextState = "gameover";
					break;
					default:
	 					MainText.text = "TOKEN CAPSULES\n\nSLOW BALL\nFIRE BALL\nDOUBLE BALL\nEXTEND BAT\nEXTRA LIFE\nLASER BAT"; 
						IntroTextState = "instructions";
					break;
				}
			}

		}
		// fadeTimer falls at twice real time, so from 2 the fade takes one second; alpha is 3 -
		// fadeTimer, starting at 1, then forced to opaque black before initialise.
		if(state == gameState.fadeoutintroduction) {
			fadeTimer -= Time.deltaTime*2;
			if(fadeTimer > 0f) {
				FadeObj.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,-(fadeTimer-3f));
			}
			else FadeObj.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0,1);
			if(fadeTimer < 0) {
				state = gameState.initialise;
			}
		}
		// The banner's vertical scale grows as 2.75 - winTimer, from 0.75 to 2.75 over two
		// seconds, then returns to 1.9 as progress is saved and selection reopens with a shorter
		// cover fade (3 instead of 4).
		if(state == gameState.win) {
 			MainText.text = "LEVEL COMPLETE";
			winTimer -= Time.deltaTime;
			if(winTimer < 2f) {
				MainText.rectTransform.localScale = new Vector3(2,2.75f-winTimer,1);
			}
			if(winTimer < 0) {
				MainText.rectTransform.localScale = new Vector3(2,1.9f,1);
				laserBatDropTimer = 16f;
				MainText.text = string.Empty;
				laserBatDrop = 0;
				Save();
				state = gameState.levelselection;
				fadeTimer2 = 3f;
			}
		}
		if(state == gameState.playing) {
			laserBatDropTimer -= Time.deltaTime;
			if(laserBatDropTimer <0) {
				laserBatDropTimer = 16f;
				laserBatDrop++;
				if(laserBatDrop > 10) laserBatDrop = 0;
				if(capsuleDrop[laserBatDrop]) {
					float laserSpawn = Random.Range(-3f,3f);
					Instantiate(laserBatAsset, new Vector3(laserSpawn,0,10f), Quaternion.identity);
				}
			}
		}
		if(state == gameState.initialise) {
			Destroy(SelvinexLogoObj);
			Destroy(TokenCapsulesObj);
			Destroy(BrixTitleObj);
			MainText.text = string.Empty;
			levelLoaded = false;
			state = gameState.levelselection;
			fadeTimer2 = 4f;
			laserBatDrop = 0;
			Score.score = 0;
			Score.displayScore = 0f;
		}
		if(state == gameState.levelselection) {
			FadeObj.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			// fadeTimer2 falls at 4 per second; from 4 the cover stays opaque for 0.75 s, fades
			// over the last 0.25 s, and fire input stays disabled until it reaches 0.
			if(fadeTimer2 >0f) {
				disablePressFire = true;
				fadeTimer2 -= 4f*Time.deltaTime;
			}
			else disablePressFire = false;
			if(fadeTimer2 > 1f) FadeObj2.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			if(fadeTimer2 > 0f && fadeTimer2 < 1f) {
				FadeObj2.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,fadeTimer2);
			}
			if(fadeTimer2 <0f) {
				FadeObj2.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			}
			if(LevelSelectorObj == null) {
				LevelSelectorObj = Instantiate(LevelSelectorAsset, new Vector3(0,1,1.975f), Quaternion.Euler(90f, 0, 0));
			}
			StickIdle stickInfo = GameObject.Find("Control Idle").GetComponent<StickIdle>();
			LevelTextObj = GameObject.Find("Level Text");
			
			// The tap flags latch a held stick, so each push moves the selection by one; returning
			// to idle rearms both.
			if(stickInfo.stickMove == StickIdle.direction.idle) {
					tapLeft = false;
					tapRight = false;
			}
			if(stickInfo.stickMove == StickIdle.direction.left && !tapLeft) {
				tapLeft = true;
				sfxSelect.Play();
				LevelTextObj.GetComponent<LevelText>().levelSelected--;
				if(LevelTextObj.GetComponent<LevelText>().levelSelected < 1) {
					LevelTextObj.GetComponent<LevelText>().levelSelected = 12;
				}
			}
			if(stickInfo.stickMove == StickIdle.direction.right && !tapRight) {
				tapRight = true;
				sfxSelect.Play();
				LevelTextObj.GetComponent<LevelText>().levelSelected++;
				if(LevelTextObj.GetComponent<LevelText>().levelSelected > 12) {
					LevelTextObj.GetComponent<LevelText>().levelSelected = 1;
				}
			}
			
		}
		if(state == gameState.levelselected) {
			disablePressFire = false;
			levelSelectAnim -= Time.deltaTime;
			// LevelButton sets levelSelectAnim to 1.25, so loading starts 0.5 s into the flash,
			// and levelLoaded blocks a second load. The int overload loads by build index, so
			// level N must be scene N in the build.
			if(levelSelectAnim < 0.75f && !levelLoaded) {
				levelLoaded = true;
				SceneManager.LoadSceneAsync(currentLevel,LoadSceneMode.Additive);
			}
			// After 1.25 s play begins with 2 lives; an object named Timer must exist by then, and
			// its count is zeroed for the time limit below.
			if(levelSelectAnim <0) {
				levelFadeTimer = 2f;
				state = gameState.levelstart;
				Score.batLives = 2;
				TimerObj = GameObject.Find("Timer");
				TimerInfo = TimerObj.GetComponent<Timer>();
				TimerInfo.levelTimerSeconds = 0;
				Destroy(LevelSelectorObj);
				levelLoaded = false;
			}
		}
		// levelFadeTimer starts at 2: for the first second the cover stays, then levelstart
		// becomes resetbat and the cover's alpha follows the timer from 1 down to 0.
		if(state == gameState.levelstart || state == gameState.startbat || state == gameState.playing || state == gameState.resetbat) {
			if(levelFadeTimer >0) {
				levelFadeTimer -= Time.deltaTime;
			}
			if(levelFadeTimer <1) {
				if(state == gameState.levelstart) {
					state = gameState.resetbat;
				}
				FadeObj.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,levelFadeTimer);
			}
		}
		if (state == gameState.playing || state == gameState.startbat) {
			// Nothing is judged until gameCommit is set. Only objects tagged brick count, so
			// indestructable bricks do not block a win; otherwise a level timer past 600 ends the
			// game.
			if(gameCommit) {
				GameObject remainingBrick = GameObject.FindGameObjectWithTag("brick");
				if(remainingBrick == null) {
					sfxWin.Play();
					GameObject[] balls = GameObject.FindGameObjectsWithTag("ball");
					foreach(GameObject ball in balls) {
						Destroy(ball);
					}
					GameObject[] brickies = GameObject.FindGameObjectsWithTag("brick");
					foreach(GameObject brick in brickies) {
						Destroy(brick);
					}
					GameObject[] lasers = GameObject.FindGameObjectsWithTag("laser");
					foreach(GameObject laser in lasers) {
						Destroy(laser);
					}
					GameObject[] indBrickies = GameObject.FindGameObjectsWithTag("indestructable");
					foreach(GameObject brick in indBrickies) {
						Destroy(brick);
					}
					GameObject[] capsuleObjs = GameObject.FindGameObjectsWithTag("capsule");
					foreach(GameObject capsuleObj in capsuleObjs) {
						Destroy(capsuleObj);
					}
					winTimer = 2f;
					gameCommit = false;
					state = gameState.win;
				}
				else if(TimerInfo.levelTimerSeconds > 600) {
					state = gameState.gameover;
				}
			}
		}
	}
	void Save() {
        UserData data = new UserData();
 
        data.levelLocked = levelLocked;
        data.levelRecordTimerSeconds =  levelRecordTimerSeconds;
 
        File.WriteAllText(Application.persistentDataPath + "/profile.dat", JsonUtility.ToJson(data));

    }
 
    /// <summary>
    /// Keeps the defaults from Start when the file is absent, when JsonUtility throws
    /// ArgumentException on bad text, or when it yields null; otherwise both arrays are replaced.
    /// </summary>
    void Load() {
        if(File.Exists(Application.persistentDataPath + "/profile.dat")) {
            UserData data;
            try {
                data = JsonUtility.FromJson<UserData>(File.ReadAllText(Application.persistentDataPath + "/profile.dat"));
            }
            catch(System.ArgumentException) {
                return;
            }
            if(data == null) return;
 
			levelLocked = data.levelLocked;
			levelRecordTimerSeconds =  data.levelRecordTimerSeconds;

        }
    }
}

/// <summary>
/// Serializable so JsonUtility writes its public arrays; both are sized 13 like GameControl's.
/// </summary>
[System.Serializable]
public class UserData {
	public float[] levelRecordTimerSeconds = new float[13];
	public bool[] levelLocked = new bool[13];
}
