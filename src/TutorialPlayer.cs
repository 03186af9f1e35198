/*
 * Runs an in-game tutorial as a state machine keyed by CurrentTutorial and CurrentStep. OnGUI
 * draws an overlay card with a Continue button at step 0 of each lesson, then tooltips and an
 * animated finger pointing at the control to use. Start stores the Player, its PlayerScript and
 * the MenuToMapPfb object, and hands this component to PlayerScript as TutorialMaster. The public
 * trigger methods (PressingJump, DidJump, PressingTrick, LandedGrind and the rest) advance the
 * step only when the current lesson and step match. Each frame, Update picks the finger's target
 * button and motion for MoveFinger, and ShowFingerGUI draws the resulting pixel position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialPlayer : MonoBehaviour  {

	/// <summary>
	/// CurrentTutorial picks the lesson (0 intro, 1 to 9 lessons, 10 closing card) and CurrentStep
	/// the stage inside it. Update, OnGUI and every trigger method branch on this pair, so
	/// renumbering a step means changing all three.
	/// </summary>
	public int CurrentTutorial = 0, CurrentStep = 0;
	
	/// <summary>
	/// Kept so the object can be reactivated later: Start deactivates it, and GameObject.Find does
	/// not return inactive objects.
	/// </summary>
	GameObject MenuToMapPfb;
	
	Transform Player;
	
	/// <summary>
	/// The Yel variants replace the normal finger while a press animation holds on the button.
	/// </summary>
	public Texture2D LeftFinger, RightFinger, LeftFingerShadow, RightFingerShadow, LeftFingerYel, RightFingerYel;
	
	/// <summary>
	/// Screen fractions (0 to 1 of width and height) that the finger points at. Start derives them
	/// from playerScript.GUIPositions and GUISizes, and the control select screen recomputes
	/// MovementButtonPos.
	/// </summary>
	public Vector2 MovementButtonPos, JumpButtonPos, TrickButtonPos, ManualButtonPos, FlipButtonPos;
	public Texture2D[] TiltPics = new Texture2D[3];
	/// <summary>
	/// Index into TiltPics that TiltChange cycles through 1, 2, 1, 0. A value of -1 ends that loop
	/// and hides the tilt picture.
	/// </summary>
	int TiltCur = 1;
	/// <summary>
	/// Gates drawing of the finger in most steps; when false, it also cancels a running
	/// DoShowToolTip.
	/// </summary>
	bool ShowFinger = false;
	
	/// <summary>
	/// FingerPositionX/Y are the finger's current pixel position. FingerOffset is the distance in
	/// pixels one press or release animation travels, 5% of screen height.
	/// </summary>
	float FingerPositionY, FingerPositionX, FingerOffset;
	
	/// <summary>
	/// True while ResetFingerAfter holds the finger in place; MoveFinger does not move it then.
	/// </summary>
	bool WaitingForReset = false;
	/// <summary>
	/// Pixel position the finger jumps to when ResetFingerAfter ends.
	/// </summary>
	float ResetXTo, ResetYTo;
	
	/// <summary>
	/// Player teleport points: index 0 in Start, 1 for flips, 2 for grinds and advanced grinds, 3
	/// for ramps.
	/// </summary>
	public Transform[] SpawnPositions = new Transform[3];
	
	public Texture2D blackoverlay; //This is used in two tuts, so hold off on this.. 
	
	/// <summary>
	/// Tooltip state driven by DoShowToolTip: text, fade alpha, the Time.time at which it stops,
	/// and its screen-fraction position.
	/// </summary>
	string TipTxt;
	float TipAlpha;
	float ShowToolTipUntill;
	Vector2 TipPosition;
	
	/// <summary>
	/// Visibility flags for the player's control buttons, switched on and off as each lesson needs
	/// them.
	/// </summary>
	public bool ShowMovementButton, ShowJumpButton, ShowManualButton, ShowFlipButton;
	PlayerScript playerScript;
	
	/// <summary>
	/// Set by Escape or the pause icon. While it is true, Time.timeScale is 0, which also freezes
	/// the scaled-time waits in every coroutine here.
	/// </summary>
	private bool Paused = false;
	
	/// <summary>
	/// Target of the previous MoveFinger call; a different target restarts the animation on the new
	/// button.
	/// </summary>
	Vector2 LastFingerMovePos  = Vector2.zero;
	/// <summary>
	/// 1 for a press animation and -1 for a release. ShowFingerGUI uses 1 to tint the held finger
	/// yellow.
	/// </summary>
	int FingerPOR = 0;
	
	[HideInInspector]
	public bool ShowControlSelect = true;
	/// <summary>
	/// While true, OnGUI shows the control selection screen instead of any lesson content.
	/// </summary>
	public bool ShowControlWith = false;
	
	/// <summary>
	/// Guards TiltChange against a second running loop and lets the jumping lesson stop the loop.
	/// </summary>
	bool RunTiltChange = false;
	
	/// <summary>
	/// Movement scheme: 0 tilt, 1 joystick, 2 four buttons. Start reads it from PlayerPrefs, where
	/// a missing key gives 0.
	/// </summary>
	int ControlWith = 0;
	
	/// <summary>
	/// Start is a coroutine: the two yields make it resume two frames later before it searches the
	/// scene by name. It then moves the player to the first spawn point, hides the menu object,
	/// registers this component with PlayerScript, and converts PlayerScript's button layout into
	/// finger targets.
	/// </summary>
	public virtual IEnumerator Start() {
		
		yield return null;
		yield return null;
		
		
		ShowMovementButton = ShowJumpButton = ShowManualButton = false;
		
		ControlWith = PlayerPrefs.GetInt("ControlWith");
		
		
		// For example, 54 px on a screen 1080 pixels high.
		FingerOffset = Screen.height * 0.05f;
		
		MenuToMapPfb = GameObject.Find("MenuToMapPfb(Clone)"); // Clone because its start is also called.
		
		Player = GameObject.Find("PlayerPfb(Clone)").transform;
		Player.position = SpawnPositions[0].position;
		Player.rotation = SpawnPositions[0].rotation;
		MenuToMapPfb.SetActive(false);
		
		// DoingTutorial and TutorialMaster set here are cleared again by the closing card in
		// OnGUI.
		playerScript = Player.GetComponent<PlayerScript>();
		playerScript.DoingTutorial = true;
		playerScript.TutorialMaster = this;
		
		
		// Integer division: on a 1920x1080 screen ratio2 is 1, and on 2560x1080 it is 2 (2.37
		// truncated).
		int ratio = Screen.height/Screen.width;
		int ratio2 = Screen.width/Screen.height;
		
		// Each target is a button's GUIPositions fraction plus small offsets, and offsets taken
		// from a button size are multiplied by ratio2. Example for JumpButtonPos with
		// GUIPositions[0] = (0.8, 0.6), GUISizes[0].x = 0.1 and ratio2 = 1: x = 0.8 + 0.05 - 0.02
		// = 0.83, y = 0.6 + 0.06 = 0.66.
		MovementButtonPos = new Vector2( playerScript.GUIPositions[4].x - 0.03f*ratio2, playerScript.GUIPositions[4].y + 0.01f);
		JumpButtonPos = new Vector2( playerScript.GUIPositions[0].x + (playerScript.GUISizes[0].x*ratio2)*0.5f - 0.02f, playerScript.GUIPositions[0].y + ((playerScript.GUISizes[0].x*ratio2)*0.6f));
		TrickButtonPos = new Vector2( playerScript.GUIPositions[0].x + 0.02f, playerScript.GUIPositions[0].y + (playerScript.GUISizes[0].y*ratio2)*0.6f);
		
		FlipButtonPos = new Vector2( playerScript.GUIPositions[2].x - 0.03f*ratio2, playerScript.GUIPositions[2].y + 0.01f);
		ManualButtonPos = new Vector2( playerScript.GUIPositions[9].x + ((playerScript.GUISizes[9].x*ratio2)*0.5f) - 0.02f, playerScript.GUIPositions[9].y + (playerScript.GUISizes[9].y*0.5f + 0.04f*ratio2));
		
		
		// With a joystick, the movement target is the joystick base (GUIPositions[10]) rather than
		// the forward button; the control select screen uses the same formula.
		if(ControlWith == 1) {//Joystick
			
			MovementButtonPos = new Vector2( playerScript.GUIPositions[10].x + 0.075f, playerScript.GUIPositions[10].y + 0.175f * (Screen.width/Screen.height));
		}
	}
	
	
	
	/// <summary>
	/// Brings the menu object back and deactivates this tutorial object.
	/// </summary>
	public virtual void QuitTutorial() {
		
		MenuToMapPfb.SetActive(true);
		gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Runs every frame even while the finger is hidden, so the animation keeps running and OnGUI
	/// decides whether to draw it. The (lor, por) pair picks the motion: (1,1) and (-1,1) slide a
	/// press onto the button, and (-1,-1) lifts off for a release.
	/// </summary>
	public virtual void Update() {	

		// Escape toggles the same pause as the pause icon drawn in OnGUI.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			
			Paused = !Paused;
			
			if(Paused)
				Time.timeScale = 0;
			else
				Time.timeScale = 1;
		}		
		
		
		if(CurrentTutorial == 1) 
			MoveFinger(MovementButtonPos, 1, 1);
		
		
		// Steps with no entry leave the finger wherever the last call put it.
		if(CurrentTutorial == 2) {
			if(CurrentStep == 0 || CurrentStep == 1)
				MoveFinger(JumpButtonPos, -1, 1);
			
			if(CurrentStep == 2)
				MoveFinger(JumpButtonPos, -1, -1);
		}
		
		// Lesson 3 points at the trick button on its card, then press and release of jump, then
		// press and release of the trick button.
		if(CurrentTutorial == 3) {
			if(CurrentStep == 0) 
				MoveFinger(TrickButtonPos, -1, 1);
			if(CurrentStep == 1)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 2)
				MoveFinger(JumpButtonPos, -1, -1);
			if(CurrentStep == 3)
				MoveFinger(TrickButtonPos, -1, 1);
			if(CurrentStep == 4)
				MoveFinger(TrickButtonPos, -1, -1);
		}
		
		if(CurrentTutorial == 4) {
			
		}
		
		if(CurrentTutorial == 5) {
			if(CurrentStep == 0)
				MoveFinger(FlipButtonPos, 1, 1);
			if(CurrentStep == 1)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 2)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 3)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 4)
				MoveFinger(JumpButtonPos, -1, -1);
			if(CurrentStep == 5)
				MoveFinger(FlipButtonPos, 1, 1);
			if(CurrentStep == 6)
				MoveFinger(FlipButtonPos, 1, -1);
			if(CurrentStep == 7) { /* Nothing happens here.. */ }
		}
		
		// Lesson 6 step 2 points at the movement target, where the balancing buttons are.
		if(CurrentTutorial == 6) {
			if(CurrentStep == 0 || CurrentStep == 1)
				MoveFinger(ManualButtonPos, -1, 1);
			if(CurrentStep == 2)
				MoveFinger(MovementButtonPos, 1, 1);
		}
		
		if(CurrentTutorial == 7) {
			if(CurrentStep == 1)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 2)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 3) {} //nothing happens here...
			if(CurrentStep == 4)
				MoveFinger(JumpButtonPos, -1, -1);

		}
		
		if(CurrentTutorial == 8) {
			if(CurrentStep == 1)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 2)
				MoveFinger(JumpButtonPos, -1, 1);
			if(CurrentStep == 3) {} //nothing happens here...
			if(CurrentStep == 4)
				MoveFinger(JumpButtonPos, -1, -1);
			if(CurrentStep == 5)
				MoveFinger(ManualButtonPos, -1, 1);			
		}

		if(CurrentTutorial == 9) {
			if(CurrentStep == 0 || CurrentStep == 2)
				MoveFinger(TrickButtonPos, -1, 1);
			else if (CurrentStep == 3)
				MoveFinger(TrickButtonPos, -1, -1);
		}
	}
	
	/// <summary>
	/// True only in lesson 3 steps 0 to 3 and lesson 9 steps 0 to 2.
	/// </summary>
	public virtual bool AreTricksAllowed() {
		return ((CurrentTutorial == 3 && CurrentStep < 4) || (CurrentTutorial == 9 && CurrentStep < 3));
	}
	
	/// <summary>
	/// Animates FingerPositionX/Y in pixels toward pos, a screen fraction, at Screen.height*0.1
	/// pixels per second on both axes. Traced for a press (1,1) on a 1080-pixel screen: a new pos
	/// snaps the finger onto the button, and the same frame passes the threshold. ResetFingerAfter
	/// then holds it there for 0.8 s in yellow and jumps it 54 px up and left. It glides back at
	/// 108 px/s for 0.5 s, and the cycle repeats.
	/// </summary>
	public virtual void MoveFinger(Vector2 pos, float lor, float por) {
		// Stored for ShowFingerGUI, which picks the yellow finger only for presses.
		FingerPOR = (int) por;
		
		// Calling with the same target every frame keeps the current animation running instead of
		// restarting it.
		if(pos != LastFingerMovePos) {
			FingerPositionX = Screen.width * pos.x; 
			FingerPositionY =  Screen.height * pos.y;
			ResetXTo = Screen.width * pos.x;
			ResetYTo = Screen.height * pos.y;
			// Clearing this lets the new animation start at once, and makes a running
			// ResetFingerAfter stop waiting early.
			WaitingForReset = false;
			
			LastFingerMovePos = pos;
		}
		
		if(!WaitingForReset) {
		
		// Press from the upper left: both coordinates grow until Y reaches the button.
		if(lor == 1 && por == 1) {
			
			FingerPositionY += Screen.height * 0.1f * Time.deltaTime;
			FingerPositionX += Screen.height * 0.1f * Time.deltaTime;
			if(FingerPositionY >= Screen.height * pos.y) {
				ResetXTo = Screen.width * pos.x - FingerOffset;
				ResetYTo = Screen.height * pos.y - FingerOffset;
				// ResetFingerAfter sets WaitingForReset before its first yield, so later frames
				// cannot start a second coroutine while the hold lasts.
				StartCoroutine(ResetFingerAfter());
			}
		}
		
		// Press from the upper right, mirrored in X.
		if(lor == -1 && por == 1) {
			FingerPositionY += Screen.height * 0.1f * Time.deltaTime;
			FingerPositionX -= Screen.height * 0.1f * Time.deltaTime;
			if(FingerPositionY >= Screen.height * pos.y) {
				ResetXTo = Screen.width * pos.x + FingerOffset;
				ResetYTo = Screen.height * pos.y - FingerOffset;
				StartCoroutine(ResetFingerAfter());
			}
		}
		
		if(lor == 1 && por == -1) {
			//						-----------------------------------------------------------------------------------------Not used right now.	
		}
		
		// Release: the finger starts on the button and moves up and right until it is FingerOffset
		// above it. After the hold, it is put back on the button.
		if(lor == -1 && por == -1) {
			FingerPositionY -= Screen.height * 0.1f * Time.deltaTime;
			FingerPositionX += Screen.height * 0.1f * Time.deltaTime;
			
			if(FingerPositionY <= Screen.height * pos.y - FingerOffset) {
				ResetXTo = Screen.width * pos.x ;
				ResetYTo = Screen.height * pos.y;
				StartCoroutine(ResetFingerAfter());
			}
		}
		}
	}
	
	/// <summary>
	/// Holds the finger for 0.8 s of scaled time, so the hold stops while paused, then moves it to
	/// ResetXTo/ResetYTo. If WaitingForReset is cleared meanwhile, it stops waiting on its next
	/// frame and still applies ResetXTo/ResetYTo, which the clearing call has just set to the new
	/// target.
	/// </summary>
	public virtual IEnumerator ResetFingerAfter() {
		WaitingForReset = true;
		
		float t = 0;
		
		while(t < 0.8f) {
			t += Time.deltaTime;
			if(!WaitingForReset)
				break;
			yield return null;
		}
		
		
		FingerPositionY = ResetYTo;
		FingerPositionX = ResetXTo;
		WaitingForReset = false;
	}
	
	/// <summary>
	/// Places the finger FingerOffset above the target point: to the right for xdir 1, to the left
	/// for xdir -1. It also cancels any hold in progress.
	/// </summary>
	public virtual void SetFingerPos(float x, float y, float xdir) {
		FingerPositionX = Screen.width * x  + FingerOffset * xdir;
		FingerPositionY = Screen.height * y - FingerOffset;
		ResetXTo = Screen.width * x + FingerOffset * xdir;
		ResetYTo = Screen.height * y - FingerOffset;
		WaitingForReset = false;
	}
	
	/// <summary>
	/// Cycles TiltCur through 1, 2, 1, 0 with 0.3 s between frames, so the tilt picture rocks both
	/// ways every 1.2 s. TiltCur == -1 ends it at the next check, and clearing RunTiltChange ends
	/// it after the current cycle.
	/// </summary>
	public virtual IEnumerator TiltChange() {
		// Only one loop runs at a time; a call while RunTiltChange is set returns at once.
		if(RunTiltChange)
			yield break;
		
		RunTiltChange = true;
		
		float WaitTime = 0.3f;
		
		while(TiltCur > -1) {
			yield return new WaitForSeconds(WaitTime);
			if(TiltCur == -1) break;
			TiltCur = 2;
			yield return new WaitForSeconds(WaitTime);		
			if(TiltCur == -1) break;
			TiltCur = 1;
			yield return new WaitForSeconds(WaitTime);
			if(TiltCur == -1) break;
			TiltCur = 0;
			yield return new WaitForSeconds(WaitTime);
			if(TiltCur == -1) break;		
			TiltCur = 1;
			
			// Once this exit is taken, RunTiltChange stays false, so a later TiltChange call would
			// start a new loop.
			if(!RunTiltChange) yield break;
		}
	}
	
	
	//Different tutorial steps:
	
	
	//triggers
	public virtual void PlayerPressingForwOrBack() {
		
		// In the movement lesson, any forward or back input hides the finger; in manuals step 2,
		// it moves on to step 3.
		if(CurrentTutorial == 1)
			ShowFinger = false;
		
		if(CurrentTutorial == 6 && CurrentStep == 2) {
			CurrentStep = 3;
			playerScript.StopPlayer(false);
		}
	}
	
	/// <summary>
	/// Stops TiltChange at its next check and hides the tilt picture once the player turns in
	/// lesson 1.
	/// </summary>
	public virtual void PlayerTurning() {
		if(CurrentTutorial == 1) 
			TiltCur = -1;
	}
	
	/// <summary>
	/// Ends lesson 1. After 0.3 s it sets up the jumping lesson at step 0 and disables the target
	/// circle and barricades, children found by name under this object.
	/// </summary>
	public virtual IEnumerator DidTutorialGetToCircle() {
		if(CurrentTutorial == 1) {
			ShowMovementButton = false;
			yield return new WaitForSeconds(0.3f);
			CurrentTutorial = 2;
			CurrentStep = 0;
			ShowFinger = true;
			playerScript.Speed = 0.01f;
			playerScript.StopPlayer(true);
			ShowMovementButton = false;
			ShowJumpButton = true;
			transform.Find("GoHereCirclePfb").gameObject.SetActive(false); transform.Find("Barricades").gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// In lessons 2 and 3 at step 1, a charge above 0.45 returns without advancing; otherwise the
	/// finger shows and the step becomes 2. In lessons 5, 7 and 8, a press at step 1 or 2 moves to
	/// step 3, and at step 3 it only calls StopPlayer(false).
	/// </summary>
	public virtual void PressingJump(float jumpCharge) {
		
		if(CurrentTutorial == 2 || CurrentTutorial == 3)
			if(CurrentStep  == 1) {
				// This returns from the whole method; the lesson 5, 7 and 8 branches below could
				// not match in lessons 2 and 3 anyway.
				if(jumpCharge > 0.45f) return;
			
				ShowFinger = true;
				playerScript.StopPlayer(false);
				CurrentStep = 2;
			}
		
		if(CurrentTutorial == 5) {
			if(CurrentStep == 1 || CurrentStep == 2) {
				CurrentStep = 3;
				playerScript.StopPlayer(false);
			} else
			if(CurrentStep == 3) {playerScript.StopPlayer(false);}
		} else if(CurrentTutorial == 7) {
			if(CurrentStep == 1 || CurrentStep == 2) {
				CurrentStep = 3;
				playerScript.StopPlayer(false);
			} else
			if(CurrentStep == 3) { playerScript.StopPlayer(false); }
		} else if(CurrentTutorial == 8) {
			if(CurrentStep == 1 || CurrentStep == 2) {
				CurrentStep = 3;
				playerScript.StopPlayer(false);
			} else
			if(CurrentStep == 3) { playerScript.StopPlayer(false); }
		}
	}
	
	/// <summary>
	/// Refuses a jump until the lesson reaches its release step: step 2 in lessons 2 and 3, step 4
	/// in lessons 5, 7 and 8. Refusing shows a "Hold" tooltip under the jump button and calls
	/// StopPlayer(true); every other case returns true.
	/// </summary>
	public virtual bool AllowedToJump() {
		if(CurrentTutorial == 2 || CurrentTutorial == 3) {
			if(CurrentStep < 2) {
				// DoShowToolTip adds 0.15 of screen height to this point before its first yield,
				// so TipPosition has to be set right before each start.
				TipPosition = JumpButtonPos;
				StartCoroutine(DoShowToolTip("Hold"));
				playerScript.StopPlayer(true);
				return false;
			}
		} else if(CurrentTutorial == 5 && CurrentStep < 4) {
			TipPosition = JumpButtonPos;
			StartCoroutine(DoShowToolTip("Hold"));
			ShowFinger = true;
			playerScript.StopPlayer(true);
			return false;
		} else if(CurrentTutorial == 7 && CurrentStep < 4) {
			TipPosition = JumpButtonPos;
			StartCoroutine(DoShowToolTip("Hold"));
			ShowFinger = true;
			playerScript.StopPlayer(true);
			return false;
		} else if(CurrentTutorial == 8 && CurrentStep < 4) {
			TipPosition = JumpButtonPos;
			StartCoroutine(DoShowToolTip("Hold"));
			ShowFinger = true;
			playerScript.StopPlayer(true);
			return false; 
		}
		
		return true;
	}
	
	/// <summary>
	/// Lesson 2 at step 2 waits 1.3 s, then starts lesson 3. Lesson 3 at step 2 moves to step 3
	/// after 0.1 s. Lessons 5, 7 and 8 call StopPlayer(true) and show the finger for a jump before
	/// step 4, and at step 4 move to step 5.
	/// </summary>
	public virtual IEnumerator DidJump(float jumpcharge) {	
		
		if(CurrentTutorial == 2) {
			if(CurrentStep == 2) {
				ShowFinger = false;
				ShowJumpButton = false;
				yield return new WaitForSeconds(1.3f);
				
				
				playerScript.Speed = 0.01f;
				CurrentTutorial = 3;
				CurrentStep = 0;
				ShowFinger = true;
				playerScript.StopPlayer(true);
			}
			
			yield break;
			
		} else if(CurrentTutorial == 3) {
			if(CurrentStep == 2) {
				ShowFinger = false;
				yield return new WaitForSeconds(0.1f);
				playerScript.StopPlayer(true);
				ShowFinger = true;
				FingerPositionY = Screen.width * 0.1f;
				CurrentStep = 3;
			}
			
			yield break;
			
		} else if(CurrentTutorial == 4) { //Wheels
			if(CurrentStep == 1) {
				CurrentStep =2;
				yield return new WaitForSeconds(0.1f);
				playerScript.StopPlayer(true);
				ShowFinger = true;
				FingerPositionY = Screen.width * 0.1f;
			}
			
			yield break;
			
		} else if(CurrentTutorial == 5) {
			if(CurrentStep < 4) {
				playerScript.StopPlayer(true);
				ShowFinger = true;
			}
			if(CurrentStep == 4) {
				ShowJumpButton = false;
				playerScript.StopPlayer(false);
				yield return new WaitForSeconds(0.1f);
				playerScript.StopPlayer(true);
				CurrentStep = 5;
				ShowFinger = true;
			}
			yield break;
			
		} else if(CurrentTutorial == 7) {
			if(CurrentStep < 4) {
				playerScript.StopPlayer(true);
				ShowFinger = true;
			}
			if(CurrentStep == 4) {
				ShowJumpButton = false;
				playerScript.StopPlayer(false);
				CurrentStep = 5;
			}
			yield break;
		} else if(CurrentTutorial == 8) {
			if(CurrentStep < 4) {
				playerScript.StopPlayer(true);
				ShowFinger = true;
			}
			if(CurrentStep == 4) {
				ShowJumpButton = false;
				ShowManualButton = true;
				CurrentStep = 5;
				playerScript.StopPlayer(false);
				yield return new WaitForSeconds(0.1f);
				playerScript.StopPlayer(true);
				ShowFinger = true;
			}
			yield break;
		}
		
		
		
		
	}
	
	/// <summary>
	/// Lessons 3 and 9 advance on the trick press and call StopPlayer(false). After 0.3 s they call
	/// StopPlayer(true) only if the step has not moved on, since StoppedPressingTrick advances it
	/// when the button is let go in time.
	/// </summary>
	public virtual IEnumerator PressingTrick() {
		if(CurrentTutorial == 3 && CurrentStep == 3) {
			CurrentStep = 4;
			playerScript.StopPlayer(false);
			yield return new WaitForSeconds(0.3f);
			if(CurrentStep == 4)
				playerScript.StopPlayer(true);
		}	
			
		// Lesson 4 calls StopPlayer(true) after the wait without rechecking the step.
		if(CurrentTutorial == 4 && CurrentStep == 3) {
			CurrentStep = 4;
			playerScript.StopPlayer(false);
			yield return new WaitForSeconds(0.3f);
			playerScript.StopPlayer(true);
		}
		
		if(CurrentTutorial == 9 && CurrentStep == 2) {
			CurrentStep = 3;
			playerScript.StopPlayer(false);
			yield return new WaitForSeconds(0.3f);
			if(CurrentStep == 3)
				playerScript.StopPlayer(true);
		}
			
		
	}
	
	/// <summary>
	/// Lesson 3 step 4 ends the tricks lesson and, after 0.9 s, sets up flips at SpawnPositions[1].
	/// Lesson 9 step 3 ends the ramps lesson and moves to the closing card (10) after 1.3 s.
	/// </summary>
	public virtual IEnumerator StoppedPressingTrick() {
		if(CurrentTutorial == 3 && CurrentStep == 4) {
			CurrentStep = 5;
			ShowFinger = false;
			playerScript.StopPlayer(false);
			yield return new WaitForSeconds(0.9f);
			playerScript.Speed = 0.01f;
			playerScript.StopPlayer(true);
			CurrentTutorial = 5;
			CurrentStep = 0;
			
			CurrentTutorial = 5;
			CurrentStep = 0;
			
			ShowJumpButton = false;
			// The main camera is parented to the player for the teleport. Setting transform.parent
			// keeps world positions, so the camera moves with the player and keeps its offset
			// after being unparented.
			GameObject cam = GameObject.FindWithTag("MainCamera");
			cam.transform.parent = Player;
			Player.position = SpawnPositions[1].position;
			Player.rotation = SpawnPositions[1].rotation;
			cam.transform.parent = null;
		}
		
		// Lesson 4 also moves on to flips, but without carrying the camera.
		if(CurrentTutorial == 4 && CurrentStep == 4) {
			yield return new WaitForSeconds(0.9f);
			playerScript.Speed = 0.01f;
			CurrentTutorial = 5;
			CurrentStep = 0;
			ShowJumpButton = false;
			Player.position = SpawnPositions[1].position;
			Player.rotation = SpawnPositions[1].rotation;
			playerScript.StopPlayer(true);
		}
		
		if(CurrentTutorial == 9 && CurrentStep == 3) {
			CurrentStep = 4;
			playerScript.StopPlayer(false);
			yield return new WaitForSeconds(1.3f);
			playerScript.StopPlayer(true);
			CurrentTutorial = 10;
			CurrentStep = 0;
			playerScript.Speed = 0.01f;
			
			
		}
		
		
	}
	
	/// <summary>
	/// Lesson 4 step 2 advances to step 3, which PressingTrick waits for.
	/// </summary>
	public virtual void PressingSpecial() { /*SPECIAL/WHEELS TUTORIAL */
		if(CurrentTutorial == 4 && CurrentStep == 2) {
			CurrentStep = 3;
		}	
	}
	
	/// <summary>
	/// At lesson 5 step 5, the flip press hides the finger, moves to step 6, and calls
	/// StopPlayer(true) again after 0.3 s.
	/// </summary>
	public virtual IEnumerator PressingFlip() {
		if(CurrentTutorial == 5 && CurrentStep == 5) {
			ShowJumpButton = false;
			ShowFinger = false;
		
			CurrentStep = 6;
			playerScript.StopPlayer(false);
			yield return new WaitForSeconds(0.3f);
			playerScript.StopPlayer(true);
		}
	}
	
	/// <summary>
	/// Releasing the flip at step 6 ends the flips lesson; after 1.5 s, manuals start at step 0
	/// with every control button hidden.
	/// </summary>
	public virtual IEnumerator NotPressingFlip() {
		if(CurrentTutorial == 5 && CurrentStep == 6) {
			playerScript.StopPlayer(false);
			yield return new WaitForSeconds(1.5f);
			CurrentTutorial = 6;
			CurrentStep = 0;
			ShowFinger = true;
			playerScript.StopPlayer(true);
			playerScript.Speed = 0.01f;
			ShowMovementButton = false;
			ShowJumpButton = false;
			ShowFlipButton = false;
		}
			
	}
	
	/// <summary>
	/// Lesson 6 step 1 moves to step 2 and shows the movement buttons for balancing. Lesson 8 step
	/// 5 moves to step 6, which has no Update or OnGUI branch.
	/// </summary>
	public virtual IEnumerator PressingManual() { //next step
		if(CurrentTutorial == 6 && CurrentStep == 1) {
			CurrentStep = 2;
			ShowMovementButton = true;
			yield return new WaitForSeconds(0.3f);
			playerScript.StopPlayer(true);
		}
		
		if(CurrentTutorial == 8 && CurrentStep == 5) {
			CurrentStep = 6;
			playerScript.StopPlayer(false);
		}
	}
	
	
	/// <summary>
	/// Ends manuals from step 3, reached through PlayerPressingForwOrBack. Step 4 has no Update or
	/// OnGUI branch, so nothing is pointed at during the 0.4 s wait; then grinds start at
	/// SpawnPositions[2].
	/// </summary>
	public virtual IEnumerator LandedManual() {
		if(CurrentTutorial == 6 && CurrentStep == 3) {
			CurrentStep = 4;
			yield return new WaitForSeconds(0.4f);
			CurrentStep = 0;
			CurrentTutorial = 7;
			playerScript.Speed = 0.01f;
			ShowJumpButton = false;
			ShowManualButton = false;
			ShowMovementButton = false;
			ShowFlipButton = false;
			GameObject cam = GameObject.FindWithTag("MainCamera");
			cam.transform.parent = Player;
			Player.position = SpawnPositions[2].position;
			Player.rotation = SpawnPositions[2].rotation;
			cam.transform.parent = null;
			playerScript.StopPlayer(true);
		}
	}
	
	/// <summary>
	/// Ends lesson 7 or 8 whatever the current step is.
	/// </summary>
	public virtual IEnumerator LandedGrind() {
		// Show Next STEP
		if(CurrentTutorial == 7) {
			// Step 9 matches no branch in Update, OnGUI or the triggers for these lessons, so
			// nothing is shown or advanced during the 0.4 s wait.
			CurrentStep = 9;
			yield return new WaitForSeconds(0.4f);
			CurrentTutorial = 8;
			CurrentStep = 0;
			playerScript.Speed = 0.01f;
			
			GameObject cam = GameObject.FindWithTag("MainCamera");
			cam.transform.parent = Player;
			Player.position = SpawnPositions[2].position;
			Player.rotation = SpawnPositions[2].rotation;
			cam.transform.parent = null;
			
			playerScript.StopPlayer(true);
			// Lesson 8 starts again at SpawnPositions[2], and both helper objects under this one
			// get ResetUsed before it runs.
			transform.Find("GoHereThenCrouchGrind").GetComponent<TutorialHelperScript>().ResetUsed();
			transform.Find("GoHereThenReleaseGrind").GetComponent<TutorialHelperScript>().ResetUsed();
			
		} else
		if(CurrentTutorial == 8) {
			CurrentStep = 9;
			yield return new WaitForSeconds(0.4f);
			CurrentTutorial = 9;
			CurrentStep = 0;
			playerScript.Speed = 0.01f;
			
			GameObject cam = GameObject.FindWithTag("MainCamera");
			cam.transform.parent = Player;
			Player.position = SpawnPositions[3].position;
			Player.rotation = SpawnPositions[3].rotation;
			cam.transform.parent = null;
			
			playerScript.StopPlayer(true);
		}
	}
	
	//This is a trigger:
	public virtual void WaitForPlayerToCrouch() {
		// Crouch trigger for lessons 5, 7 and 8: step 1 becomes 2, with the finger shown.
		if(CurrentTutorial == 5 && CurrentStep == 1) {
			ShowFinger = true;
			CurrentStep = 2;
			playerScript.StopPlayer(true);
		}
		
		if(CurrentTutorial == 7 && CurrentStep == 1) {
			ShowFinger = true;
			CurrentStep = 2;
			playerScript.StopPlayer(true);
		}
		
		if(CurrentTutorial == 8 && CurrentStep == 1) {
			ShowFinger = true;
			CurrentStep = 2;
			playerScript.StopPlayer(true);
		}
	}
	/// <summary>
	/// Release trigger: step 3 becomes 4 in lessons 5, 7 and 8, the step at which AllowedToJump
	/// starts returning true.
	/// </summary>
	public virtual void WaitForPlayerToRelease() {
		if(CurrentTutorial == 5 && CurrentStep == 3) {
			ShowFinger = true;
			CurrentStep = 4;
			playerScript.StopPlayer(true);
		}
		if(CurrentTutorial == 7 && CurrentStep == 3) {
			ShowFinger = true;
			CurrentStep = 4;
			playerScript.StopPlayer(true);
		}
		if(CurrentTutorial == 8 && CurrentStep == 3) {
			ShowFinger = true;
			CurrentStep = 4;
			playerScript.StopPlayer(true);
		}
	}
	
	/// <summary>
	/// In lesson 9, any call shows the jump button and, after 0.15 s, sets step 2, which brings up
	/// the trick finger and tooltip.
	/// </summary>
	public virtual IEnumerator VertAir() {
		if(CurrentTutorial == 9) {
			ShowJumpButton = true;
			yield return new WaitForSeconds(0.15f);
			playerScript.StopPlayer(true);
			CurrentStep = 2;
		}
		
	}
	
	//For tricks tut only
	public virtual void Fallen() {
		// In manuals, a fall goes through LandedManual, which only acts at step 3.
		if(CurrentTutorial == 6)
			StartCoroutine(LandedManual());
	}
	
	/// <summary>
	/// Immediate-mode GUI, called several times per frame. GUI.Button returns true only on the
	/// click event, so each step change inside these branches happens once per click.
	/// </summary>
	public virtual void OnGUI() {
		GUI.depth = 0;
		
		if(Paused) {
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
			GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.35f, Screen.width * 0.30f, Screen.height * 0.35f), string.Empty);
			GUI.Label(new Rect(Screen.width * 0.36f, Screen.height * 0.36f, Screen.width * 0.28f, Screen.height * 0.1f), "Paused");
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			if(GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.45f, Screen.width * 0.28f, Screen.height * 0.08f), "Resume")) {
				Paused = false;
				Time.timeScale = 1;
			}
			
			
			// Time.timeScale is global and survives scene loads, so it is set back to 1 before
			// scene 0 loads.
			if(GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.58f, Screen.width * 0.28f, Screen.height * 0.08f), "Quit")) {
				Time.timeScale = 1;
				Destroy(MenuToMapPfb);
				UnityEngine.SceneManagement.SceneManager.LoadScene(0);
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.33f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none)) {
				Paused = false;
				Time.timeScale = 1;
			}

		} else {
			
			// Hidden on every step 0 card, where Continue is the way forward.
			if(CurrentStep != 0 && GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.02f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.PauseIcon, GUIStyle.none)) {
				Paused = !Paused;
				
				if(Paused)
					Time.timeScale = 0;
				else
					Time.timeScale = 1;
			}
			
			// The control screen replaces all lesson drawing until one of its three choices is
			// clicked.
			if(ShowControlWith) {
				GUIShowControlWith();
			} else {
			
			// The CurrentStep check keeps the tip off the step 0 cards.
			if(Time.time < ShowToolTipUntill && CurrentStep != 0) {
				ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.03f);
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				Color tipColor = GUI.color;
				tipColor.a = TipAlpha;
				GUI.color = tipColor;
				GUI.Label(new Rect(Screen.width * TipPosition.x, Screen.height * TipPosition.y, Screen.width * 0.20f, Screen.height * 0.10f), TipTxt);
				
			}
			// Alpha is reset so everything drawn afterwards is opaque, whether or not the tip was
			// drawn.
			Color resetColor = GUI.color;
			resetColor.a = 1f;
			GUI.color = resetColor;
			
			//Do checks etc on the step count..
			if(CurrentTutorial == 0)
				if(CurrentStep == 0) {
					ShowOverlayBox("Welcome to the tutorial", "This tutorial is going to teach you the basics of the game.");
					if(ButtonNext()) {
						// Lesson 1 is entered either from the control screen or directly from this
						// card.
						if(ShowControlSelect) {
						
							StartCoroutine(TiltChange());
							ShowControlWith = true;
							
						} else {//Dunno if im going to concider this step..
							CurrentTutorial++;
							ShowFinger = true;
						
							StartCoroutine(TiltChange());
						
						}
					}
				}
			
			if(CurrentTutorial == 1) { /* STEERING */
				if(CurrentStep == 0) {
					
					string adtext = "To move, use the Up and Down buttons to gain or lose speed. Tilt your device to turn. \r\nYou can select different ways to control movement, from the settings in the main menu.";
					
					if(ControlWith == 1)
						adtext = "To move, use the joystick. \r\nYou can select different ways to control movement, from the settings in the main menu.";
					
					if(ControlWith == 2) 
						adtext = "To move, use the 4 directional buttons. \r\nYou can select different ways to control movement, from the settings in the main menu.";
								
					ShowOverlayBox("Movement (1/8)", adtext);
					if(ControlWith == 0 || ControlWith == 2) { //Dynammic Buttons
						// These rectangles use Screen.width for both width and height, so GUISizes
						// are fractions of screen width.
						GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[4].x,Screen.height*playerScript.GUIPositions[4].y,Screen.width*playerScript.GUISizes[4].x,Screen.width*playerScript.GUISizes[4].y), playerScript.ForwText );
						GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[5].x,Screen.height*playerScript.GUIPositions[5].y,Screen.width*playerScript.GUISizes[5].x,Screen.width*playerScript.GUISizes[5].y), playerScript.BackText );
						
						if(ControlWith == 2) {//also draw right and left buttons...
							GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[6].x,Screen.height*playerScript.GUIPositions[6].y,Screen.width*playerScript.GUISizes[6].x,Screen.width*playerScript.GUISizes[6].y), playerScript.LeftText );
							GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[7].x,Screen.height*playerScript.GUIPositions[7].y,Screen.width*playerScript.GUISizes[7].x,Screen.width*playerScript.GUISizes[7].y), playerScript.RightText );
						
						} else {
							// The tilt picture is shown only for tilt control, and only until
							// PlayerTurning sets TiltCur to -1.
							if(TiltCur != -1)
								DrawTilt();
						}
					} else {//Joystick
						GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[10].x,Screen.height*playerScript.GUIPositions[10].y,Screen.width*playerScript.GUISizes[10].x,Screen.width*playerScript.GUISizes[10].y), playerScript.JoyStickBack );
					}
				
					ShowFingerGUI(MovementButtonPos.x, MovementButtonPos.y, 0);
					
					
					
					if(ButtonNext()) {
						CurrentStep = 1;
						playerScript.StopPlayer(false);
						ShowMovementButton = true;
						
					}
					// Returning here skips the lesson 1 tooltip below, which sits outside the step
					// branches and so shows for every other step.
					return;
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(MovementButtonPos.x, MovementButtonPos.y, 0);
					
					if(ControlWith == 0 && TiltCur != -1)
						DrawTilt();
				} 

					if(ControlWith == 0)
						ShowToolTip("Movement - Move to the green circle. Use the Up and Down buttons to change speed, and tilt your device to turn.");
					else if(ControlWith == 1)
						ShowToolTip("Movement - Move to the green circle. Use the Joystick to move around.");
					else if(ControlWith == 2)
						ShowToolTip("Movement - Move to the green circle. Use the 4 directional buttons to move around."); 
				
			} else if(CurrentTutorial == 2) { /* JUMPING */
				
					if(CurrentStep == 0) {
					
					ShowOverlayBox("Jumping (2/8)", "Hold the Jump button to crouch and release it to jump. The longer you hold down the Jump button, the higher you jump.");
					GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[0].x,Screen.height*playerScript.GUIPositions[0].y,Screen.width*playerScript.GUISizes[0].x,Screen.width*playerScript.GUISizes[0].y), playerScript.JumpCircle1Text );
					ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					if(ButtonNext()) {
						CurrentStep = 1;
						ShowJumpButton = true;
						playerScript.StopPlayer(false);
						// Ends the tilt animation loop after its current cycle.
						RunTiltChange = false;
					}
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Jumping - Press and hold the jump button.");
				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Jumping - Release the jump button to jump.");
				}
				
			} else if(CurrentTutorial == 3) { /* TRICKS */
				
				if(CurrentStep == 0) {
					
					ShowOverlayBox("Tricks (3/8)", "While in the air, press one of the trick buttons to do a trick. The longer you hold the button, the longer you do the trick. But remember to let go of the button, before you land.");
					GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[0].x,Screen.height*playerScript.GUIPositions[0].y,Screen.width*playerScript.GUISizes[0].x,Screen.width*playerScript.GUISizes[0].y), playerScript.JumpCircle3Text );
					ShowFingerGUI(TrickButtonPos.x, TrickButtonPos.y, 1);
					if(ButtonNext()) {
						CurrentStep = 1;
						playerScript.StopPlayer(false);
						ShowJumpButton = true;
					}
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Tricks - Press and hold the jump button to crouch down.");

				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Tricks - Release the jump button to jump.");
				} else if(CurrentStep == 3) {
					if(ShowFinger)
						ShowFingerGUI(TrickButtonPos.x, TrickButtonPos.y, 1);
					
					ShowToolTip("Tricks - Press a trick button to do a trick.");
				} else if(CurrentStep == 4) {
					if(ShowFinger)
						ShowFingerGUI(TrickButtonPos.x, TrickButtonPos.y, 1);
					
					ShowToolTip("Tricks - Release the trick button before you land.");
					
				}
				
			} else if(CurrentTutorial == 4) { /* WHEELS */
				
				if(CurrentStep == 0) {
					
					ShowOverlayBox("Advanced Tricks", "advanced tricks mofo");
					GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[0].x,Screen.height*playerScript.GUIPositions[0].y,Screen.width*playerScript.GUISizes[0].x,Screen.width*playerScript.GUISizes[0].y), playerScript.JumpCircle3Text );
					ShowFingerGUI(TrickButtonPos.x, TrickButtonPos.y, 1);
					if(ButtonNext()) {
						CurrentStep = 1;
						playerScript.StopPlayer(false);
						ShowJumpButton = true;
					}
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(TrickButtonPos.x, TrickButtonPos.y, 1);
				} else if(CurrentStep == 3) {
					
				} else if(CurrentStep == 4) {
					
				}
				
			} else if(CurrentTutorial == 5) { /* FLIPS */
				
				
				if(CurrentStep == 0) {
					
					ShowOverlayBox("Flips (4/8)", "While in the air, press one of the flip buttons, \r\nto do a flip. Hold it down longer to do \r\nmultiple flips.");
					GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[2].x,Screen.height*playerScript.GUIPositions[2].y,Screen.width*playerScript.GUISizes[2].x,Screen.width*playerScript.GUISizes[2].y), playerScript.FlipForwTexture );
					GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[3].x,Screen.height*playerScript.GUIPositions[3].y,Screen.width*playerScript.GUISizes[3].x,Screen.width*playerScript.GUISizes[3].y), playerScript.FlipBackTexture );
					ShowFingerGUI(FlipButtonPos.x, FlipButtonPos.y, 0);
					if(ButtonNext()) {
						CurrentStep = 1;
						playerScript.StopPlayer(false);
						ShowJumpButton = true;
						ShowFlipButton = true;
						// Flips start the player at speed 10, replacing the 0.01 set when the
						// lesson began.
						playerScript.Speed = 10f;
					}
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Flips - Press and hold the jump button to crouch down.");

				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Flips - Press and hold the jump button to crouch down.");
				} else if(CurrentStep == 3) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Flips - Press and hold the jump button to crouch down."); //in place of wheels
				} else if(CurrentStep == 4) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					ShowToolTip("Flips - Release the jump button to jump.");
					
				
					
					
				} else if(CurrentStep == 5) {
					if(ShowFinger)
						ShowFingerGUI(FlipButtonPos.x, FlipButtonPos.y, 0);
					
					ShowToolTip("Flips - Press the flip button, to do a flip.");
				} else if(CurrentStep == 6) {
					if(ShowFinger)
						ShowFingerGUI(FlipButtonPos.x, FlipButtonPos.y, 0);
					
					ShowToolTip("Flips - Release the flip button.");
				}
				
			} else if(CurrentTutorial == 6) { /* MANUALS */
				
				if(CurrentStep == 0) {
					ShowOverlayBox("Manuals (5/8)", "Press on one of the manual buttons to do a manual. Keep your balance by using the Up and Down buttons. You can also land in a manual, by pressing one of the manual buttons, while you are in the air.");
					
					GUI.DrawTexture(new Rect(Screen.width*playerScript.GUIPositions[9].x,Screen.height*playerScript.GUIPositions[9].y,Screen.width*playerScript.GUISizes[9].x,Screen.width*playerScript.GUISizes[9].y), playerScript.ManualTexture );
					ShowFingerGUI(ManualButtonPos.x, ManualButtonPos.y, 1);
					if(ButtonNext()) {
						CurrentStep = 1;
						playerScript.StopPlayer(false);
						ShowJumpButton = false;
						ShowManualButton = true;
					}
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(ManualButtonPos.x, ManualButtonPos.y, 1);
					ShowToolTip("Manuals - Press the Manual button to start a Manual");
				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(MovementButtonPos.x, MovementButtonPos.y, 0);
					ShowToolTip("Manuals - Use the up and down buttons to balance.");
				} else if(CurrentStep == 3) {
					ShowToolTip("Manuals - Use the Up button to lean forward and end the manual.");
				}
				
			} else if(CurrentTutorial == 7) { /* GRINDS */ 
				
				if(CurrentStep == 0) {
					ShowOverlayBox("Grinding (6/8)", "To do a grind, simply jump and land on a rail. Depending on what direction you land in (forward, backwards or sideways), you can do different grinds."); 
					if(ButtonNext()) {
						CurrentStep = 1;
						playerScript.StopPlayer(false);
						ShowJumpButton = true;
						// Grinds use speed 8; the same value is set again for advanced grinds.
						playerScript.Speed = 8f;
					}
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Grinding - Press and hold the jump button to crouch down.");
				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Grinding - Press and hold the jump button to crouch down.");
					
				} else if(CurrentStep == 4) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Grinding - Release the jump button to jump.");
				}
				
			} else if(CurrentTutorial == 8) { /* MANUAL GRINDS */
				
				if(CurrentStep == 0) {
					ShowOverlayBox("Advanced Grinds (7/8)", "You can also use the Manual or Nose Manual button to do different grinds. Your grind still depends on what direction you land in (forward, backwards or sideways)."); 
					if(ButtonNext()) {
						CurrentStep = 1;
						playerScript.StopPlayer(false);
						ShowJumpButton = true;
						ShowManualButton = false;
						playerScript.Speed = 8f;
					}
				} else if(CurrentStep == 1) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Advanced Grinds - Press and hold the jump button to crouch down.");
				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Advanced Grinds - Press and hold the jump button to crouch down.");
					
				} else if(CurrentStep == 4) {
					if(ShowFinger)
						ShowFingerGUI(JumpButtonPos.x, JumpButtonPos.y, 1);
					
					ShowToolTip("Advanced Grinds - Release the jump button to jump.");
				} else if(CurrentStep == 5) {
					if(ShowFinger)
						ShowFingerGUI(ManualButtonPos.x, ManualButtonPos.y, 1);
					
					ShowToolTip("Advanced Grinds - Press the manual button to do an advanced grind.");
				}
				
			} else if(CurrentTutorial == 9) { /* RAMPS */ 

				
				if(CurrentStep == 0) {
					ShowOverlayBox("Ramps (8/8)", "To get air on a ramp, simply ride up a ramp with high speed. You dont need to use the jump button."); 
					if(ButtonNext()) {
						
						playerScript.StopPlayer(false);
						// Ramps use speed 12.
						playerScript.Speed = 12f;
						ShowManualButton = false;
						CurrentStep = 1;
					}
				} else if(CurrentStep == 1) {
					
				} else if(CurrentStep == 2) {
					if(ShowFinger)
						ShowFingerGUI(TrickButtonPos.x, TrickButtonPos.y, 1);
					
					ShowToolTip("Ramps - Press a trick button to do a trick.");
				} else if(CurrentStep == 3) {
					if(ShowFinger)
						ShowFingerGUI(TrickButtonPos.x, TrickButtonPos.y, 1);
					
					ShowToolTip("Ramps - Release the trick button before you land");
					
				}
				
			} else if(CurrentTutorial == 10) { /* THATS IT! */
				
				// Closing card. Continue clears PlayerScript's tutorial fields, reactivates the
				// menu object and starts its music, turns the player 180 degrees with
				// SwitchDir(true), and destroys this object.
				ShowOverlayBox("Thats it!", "Great Job! Now you know all the basics of the game. \r\nLets see what you can do!");
				if(ButtonNext()) {
					playerScript.DoingTutorial = false;
					playerScript.TutorialMaster = null;
					playerScript.StopPlayer(false);
					MenuToMapPfb.SetActive(true);
					((MenuToMap) MenuToMapPfb.GetComponent(typeof(MenuToMap))).StartMusicIfOn();
					Player.Rotate(Vector3.up, 180f);
					playerScript.SwitchDir(true);
					Destroy(gameObject);
					
				}
			}
			}
		}
	}
	
	/// <summary>
	/// Full-screen control choice. Each column is an empty GUI.Button drawn first, with the labels
	/// and pictures drawn over it afterwards. A click stores the choice in PlayerPrefs, passes it
	/// to PlayerScript.PlayerControlChanged, recomputes MovementButtonPos, and starts lesson 1 with
	/// the finger shown.
	/// </summary>
	public virtual void GUIShowControlWith() {
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackoverlay);
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.05f, Screen.width * 0.4f, Screen.height * 0.1f), "Controls");
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.023f);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.13f, Screen.width * 0.5f, Screen.height * 0.2f), "First, select how you want to control movement. You can always change this later through the options menu, in the main menu.");
			
			int ratio = Screen.width/Screen.height; // either 1 or 2
			
			if(GUI.Button(new Rect(Screen.width * 0.025f, Screen.height * 0.30f, Screen.width *0.30f, Screen.height * 0.68f), string.Empty)) {
				PlayerPrefs.SetInt("ControlWith", 1);
				ControlWith = 1;
				playerScript.PlayerControlChanged(ControlWith);
				MovementButtonPos = new Vector2( playerScript.GUIPositions[10].x + 0.075f, playerScript.GUIPositions[10].y + 0.175f * (Screen.width/Screen.height));
				ShowControlWith = false;
				CurrentTutorial = 1;
				ShowFinger = true;
			}

			if(GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.30f, Screen.width *0.30f, Screen.height * 0.68f), string.Empty)) {
				PlayerPrefs.SetInt("ControlWith", 0);
				ControlWith = 0;
				playerScript.PlayerControlChanged(ControlWith);
				ShowControlWith = false;
				CurrentTutorial = 1;
				ShowFinger = true;
				MovementButtonPos = new Vector2( playerScript.GUIPositions[4].x - 0.03f*ratio, playerScript.GUIPositions[4].y + 0.01f);
			}

			if(GUI.Button(new Rect(Screen.width * 0.675f, Screen.height * 0.30f, Screen.width * 0.30f, Screen.height * 0.68f), string.Empty)) {
				PlayerPrefs.SetInt("ControlWith", 2);
				ControlWith = 2;
				playerScript.PlayerControlChanged(ControlWith);
				ShowControlWith = false;
				CurrentTutorial = 1;
				ShowFinger = true;
				MovementButtonPos = new Vector2( playerScript.GUIPositions[4].x - 0.03f*ratio, playerScript.GUIPositions[4].y + 0.01f);
				
				// With button controls, the flip finger target is set to the same point as the
				// movement target.
				FlipButtonPos = new Vector2( playerScript.GUIPositions[4].x - 0.03f*ratio, playerScript.GUIPositions[4].y + 0.01f);
			}

			
			
			GUI.Label(new Rect(Screen.width * 0.025f, Screen.height * 0.32f, Screen.width * 0.30f, Screen.height * 0.50f), "Joystick");
			GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.30f, Screen.height * 0.50f), "Tilt (Default)");
			GUI.Label(new Rect(Screen.width * 0.675f, Screen.height * 0.32f, Screen.width * 0.30f, Screen.height * 0.50f), "Buttons");


			GUI.DrawTexture(new Rect(Screen.width*0.035f,Screen.height*0.40f,Screen.width * 0.28f,Screen.width * 0.28f), playerScript.JoyStickBack );
			GUI.DrawTexture(new Rect(Screen.width*0.1275f,Screen.height*0.40f + Screen.width * 0.0925f,Screen.width * 0.095f,Screen.width * 0.095f), playerScript.JoyStickStick );




			GUI.DrawTexture(new Rect(Screen.width*0.53f,Screen.height*0.47f,Screen.width * 0.10f,Screen.width * 0.10f), playerScript.ForwText );
			GUI.DrawTexture(new Rect(Screen.width*0.53f,Screen.height*0.67f,Screen.width * 0.10f,Screen.width * 0.10f), playerScript.BackText );

			// PlayerTurning sets TiltCur to -1 only in lesson 1, which choosing a scheme here
			// starts.
			GUI.DrawTexture(new Rect(Screen.width*0.35f,Screen.height*0.57f,Screen.width * 0.15f,Screen.width * 0.15f), TiltPics[TiltCur] );
			
			GUI.DrawTexture(new Rect(Screen.width*0.775f,Screen.height*0.40f,Screen.width * 0.10f,Screen.width * 0.10f), playerScript.ForwText );
			GUI.DrawTexture(new Rect(Screen.width*0.775f,Screen.height*0.40f + Screen.width * 0.2f,Screen.width * 0.10f,Screen.width * 0.10f), playerScript.BackText );
			
			GUI.DrawTexture(new Rect(Screen.width*0.675f,Screen.height*0.40f + Screen.width * 0.10f,Screen.width * 0.10f,Screen.width * 0.10f), playerScript.LeftText );
			GUI.DrawTexture(new Rect(Screen.width*0.875f,Screen.height*0.40f + Screen.width * 0.10f,Screen.width * 0.10f,Screen.width * 0.10f), playerScript.RightText );
	}
	
	/// <summary>
	/// Hides the manual button once a slide starts in lesson 8.
	/// </summary>
	public virtual void StartedSlide() {
		if(CurrentTutorial == 8)
			ShowManualButton = false;
	}
	
	/// <summary>
	/// The shared Continue button for every card; true only for the click event.
	/// </summary>
	public virtual bool ButtonNext() {
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		return GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.62f, Screen.width * 0.2f, Screen.height * 0.10f), "Continue");
	}
	
	/// <summary>
	/// Shows str for 3 s of scaled time with a fade. Alpha rises 2 per second while more than 2.5 s
	/// remain (full after 0.5 s), holds, then falls 1 per second over the last second. It ends
	/// early, hiding the tip, when the step changes or ShowFinger becomes false.
	/// </summary>
	public virtual IEnumerator DoShowToolTip(string str) {
		// Snapshot used to detect a step change while the tip is shown.
		int stp = CurrentStep;
		
		ShowToolTipUntill = Time.time + 3f;
		TipTxt = str;
		
		// Shifts the tip 0.15 of screen height on every call, so callers reset TipPosition first.
		TipPosition.y = TipPosition.y + 0.15f;
		
		TipAlpha = 0;
		
		while(Time.time < ShowToolTipUntill) {
			float dif = ShowToolTipUntill - Time.time;
			
			
			if(dif > 2.5f) {
				TipAlpha += Time.deltaTime*2;
				if(TipAlpha > 1) TipAlpha = 1;
			} else if(dif <= 1) {
				TipAlpha -= Time.deltaTime;
				if(TipAlpha < 0) TipAlpha = 0;
			}
			
			
			if(stp != CurrentStep || !ShowFinger) {
				TipAlpha = 0;
				ShowToolTipUntill = Time.time;
			}
			
			yield return null;	
		}
	}
	/// <summary>
	/// Callers check TiltCur != -1 first, since -1 is not a valid index.
	/// </summary>
	public virtual void DrawTilt() {
		GUI.DrawTexture(new Rect(Screen.width*0.425f,Screen.height*0.38f, Screen.width * 0.15f,Screen.width * 0.15f), TiltPics[TiltCur] );
	}
	
	/// <summary>
	/// x and y are screen fractions of the shadow's fixed spot; the moving finger is drawn
	/// at the animated pixel position. lor 1 uses the left-hand textures.
	/// </summary>
	public virtual void ShowFingerGUI(float x, float y, int lor) {
		Texture2D FingerNormal = RightFinger;
		Texture2D FingerShadow = RightFingerShadow;
		
		if(lor == 1) {
			FingerNormal = LeftFinger;
			FingerShadow = LeftFingerShadow;
			
			// The yellow finger appears only during the hold of a press animation, when FingerPOR
			// is 1.
			if(WaitingForReset)
				if(FingerPOR == 1) //Forw
					FingerNormal = LeftFingerYel;
			
		} else {
			if(WaitingForReset)
				if(FingerPOR == 1) //Forw
					FingerNormal = RightFingerYel;
		}
		
		
		GUI.DrawTexture(new Rect(Screen.width * x, Screen.height * y, Screen.width * 0.1f, Screen.width * 0.1f), FingerShadow);
		GUI.DrawTexture(new Rect(FingerPositionX, FingerPositionY, Screen.width * 0.1f, Screen.width * 0.1f), FingerNormal);
	}
	
	/// <summary>
	/// Full-screen dimming texture with a title and body text, used for the step 0 cards.
	/// </summary>
	public virtual void ShowOverlayBox(string title, string txt) {
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackoverlay);
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.05f, Screen.width * 0.4f, Screen.height * 0.1f), title);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.023f);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.13f, Screen.width * 0.5f, Screen.height * 0.3f), txt);
		
	}
	
	
	/// <summary>
	/// Fixed box in the top right for the current step's instruction.
	/// </summary>
	public virtual void ShowToolTip(string txt) {
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.02f);
		GUI.Box(new Rect(Screen.width * 0.61f, Screen.height * 0.02f, Screen.width * 0.38f, Screen.height * 0.19f), string.Empty);

		ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.023f);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.02f, Screen.width * 0.38f, Screen.height * 0.19f), txt);
	}
	
	
	/// <summary>
	/// Assigns the shared skin and sets its font sizes to size times screen width; for example,
	/// 0.03 on a 1920-wide screen gives 57. The sizes and alignments are written into the skin's
	/// styles, so each caller sets its own size here and any other alignment after this call.
	/// </summary>
	public virtual void ChangeSkin(GUISkin skin, float size)	{
		GUI.skin = skin;
		GUI.skin.button.fontSize = (int)((Screen.width)*size);
		GUI.skin.label.fontSize = (int)((Screen.width)*size);
		GUI.skin.box.fontSize = (int)((Screen.width)*size);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
	}
	
}
