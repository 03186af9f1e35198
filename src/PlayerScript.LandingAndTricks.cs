/*
 * Turns player input into tricks, manuals, slides and flips, settles each landing, and scores the
 * result. CheckForSlideChange and CheckForTricks read touches or keys and write animator
 * parameters and the Salto and Manual fields. Land later reads those fields and either ends the
 * trick line through EndTrickLine or starts Fall. TrickPointsThisFly is shared by all of them:
 * saltos and the variety bonus add to it, PointsLabelUpdate shows it, and EndTrickLine and
 * ReleasePoints either pay it out or drop it. A points label is created lazily and is cleared
 * whenever ReleasePoints hands it off.
 */
using UnityEngine;

public partial class PlayerScript : MonoBehaviour
{
	public virtual void CheckForSlideChange ()
	{
		// On PC the Q and E key presses switch slides directly. On touch every active touch is
		// tested, so two fingers can trigger both handlers in one frame.
		if (OnPC) {
			if (Input.GetKeyDown (KeyCode.Q)) {
				ManSlide ();
			}
			if (Input.GetKeyDown (KeyCode.E)) {
				NoseManSlide ();
			}
		} else {
			var i = 0;
			while (i < Input.touchCount) {
				var touch = Input.GetTouch (i).position;
				// Touch positions have a bottom-left origin, while the GUI rects here are laid out
				// from the top. Flipping y puts both in the same space.
				touch.y = Screen.height - touch.y;
				if (new Rect (_ScreenWidth * GUIPositions [9].x, _ScreenHeight * GUIPositions [9].y, _ScreenWidth * GUISizes [9].x, _ScreenWidth * GUISizes [9].y).Contains (touch)) {
					// The upper half of button 9 picks the nose slide and the lower half the plain
					// one.
					if (touch.y <= _ScreenHeight * GUIPositions [9].y + _ScreenWidth * GUISizes [9].y * 0.5f) {
						NoseManSlide ();
					} else {
						ManSlide ();
					}
				}
				// The two small squares next to the trick pad pick page 1 or page 2. This only
				// happens when the page is chosen directly, not through the special button.
				if (ToChangeTrickPage == 0 && !DoingTutorial) {
					if (new Rect (_ScreenWidth * GUIPositions [0].x - _ScreenWidth * 0.01f, _ScreenHeight * GUIPositions [0].y - _ScreenWidth * 0.01f, _ScreenWidth * 0.05f, _ScreenWidth * 0.05f).Contains (touch)) {
						ActiveTrickPage = 1;
					}
					if (new Rect (_ScreenWidth * GUIPositions [0].x + _ScreenWidth * 0.035f, _ScreenHeight * GUIPositions [0].y - _ScreenHeight * 0.05f - _ScreenWidth * 0.005f, _ScreenWidth * 0.05f, _ScreenWidth * 0.05f).Contains (touch)) {
						ActiveTrickPage = 2;
					}
				}
				i++;
			}
		}
	}
	
	public virtual void ManSlide ()
	{
		// The state is read once, so at most one branch fires, and unlisted states stay as they
		// are. ManSlide maps 1→2, 3→1, 5/6→2, 9→10, 11→9 and 13/14→10. NoseManSlide mirrors this
		// with 3 and 11. The set from 9 upward repeats the set from 1 upward, shifted by 8. Manual
		// follows the target: 1 for the plain slide, 2 for the nose slide, 0 when returning to the
		// base state.
		var slide = Anim.GetInteger ("Slide");
		if (slide == 1) {
			Anim.SetInteger ("Slide", 2);
			Manual = 1;
		} 
		if (slide == 3) {
			Anim.SetInteger ("Slide", 1);
			Manual = 0;
		} 
		if (slide == 5) {
			Anim.SetInteger ("Slide", 2);
			Manual = 1;
		} 
		if (slide == 6) {
			Anim.SetInteger ("Slide", 2);
			Manual = 1;
		} 
		if (slide == 9) {
			Anim.SetInteger ("Slide", 10);
			Manual = 1;
		} 
		if (slide == 11) {
			Anim.SetInteger ("Slide", 9);
			Manual = 0;
		} 
		if (slide == 13) {
			Anim.SetInteger ("Slide", 10);
			Manual = 1;
		} 
		if (slide == 14) {
			Anim.SetInteger ("Slide", 10);
			Manual = 1;
		} 
	}
	
	public virtual void NoseManSlide ()
	{
		// For example, from state 2 (plain slide) a nose press goes back to 1 and clears Manual.
		// From 1 it goes to 3 with Manual 2.
		var slide = Anim.GetInteger ("Slide");
		if (slide == 1) {
			Anim.SetInteger ("Slide", 3);
			Manual = 2;
		} 
		if (slide == 2) {
			Anim.SetInteger ("Slide", 1);
			Manual = 0;
		} 
		if (slide == 7) {
			Anim.SetInteger ("Slide", 3);
			Manual = 2;
		} 
		if (slide == 8) {
			Anim.SetInteger ("Slide", 3);
			Manual = 2;
		} 
		if (slide == 9) {
			Anim.SetInteger ("Slide", 11);
			Manual = 2;
		} 
		if (slide == 10) {
			Anim.SetInteger ("Slide", 9);
			Manual = 0;
		} 
		if (slide == 15) {
			Anim.SetInteger ("Slide", 11);
			Manual = 2;
		} 
		if (slide == 16) {
			Anim.SetInteger ("Slide", 11);
			Manual = 2;
		} 
	}
	
	public virtual void RetOp ()
	{
		// Runs only when the body's up axis differs from LandAngleObj's by more than 2 degrees. It
		// eases the body toward a level pose that keeps its current heading, at a rate of
		// Time.deltaTime times RetOpILuftFart.
		var ang = Vector3.Angle (transform.up, LandAngleObj.up);
		{
			if (ang > 2.0f) {
				// LandAngleObj's world rotation is saved first and restored afterwards, so
				// rotating the body does not move the landing reference.
				var savedLandRot = LandAngleObj.rotation;
				var target = _transform.forward;
				target.y = 0;
				target = target.normalized;
				var tRot = Quaternion.LookRotation (target);
				_transform.rotation = Quaternion.Lerp (_transform.rotation, tRot, Time.deltaTime * RetOpILuftFart);
				LandAngleObj.rotation = savedLandRot;
			}
		}
	}

	public virtual void ResetSalto ()
	{
		// If the flip pivot has turned away from the body, the model's world rotation is saved and
		// restored around the reset. This keeps the model from snapping when SaltoObj is zeroed.
		if (SaltoObj.right != _transform.right) {
			var modelRot = Model.rotation;
			
			SaltoObj.localEulerAngles = Vector3.zero;
			
			Model.rotation = modelRot;
		}
		// The pivot and every salto counter are then cleared unconditionally, ready for the next
		// jump.
		SaltoObj.localEulerAngles = Vector3.zero;
		SaltoDir = 0;
		SaltoRotated = 0;
		SaltoDouble = false;
		SaltoTimes = 0;
	}
	
	public virtual bool IsManual (int val)
	{
		// Linear search of ManualNumbers for val. An empty array returns false.
		for (var i = 0; i < ManualNumbers.Length; i++) {
			if (ManualNumbers [i] == val) {
				return true;
			}
		}
		return false;
	}
	
	public virtual bool IsStateManual ()
	{
		// ManualNumbers and SlideNumbers hold indexes into TrickStates. These two methods report
		// whether the animator is currently in any of those states.
		for (var i = 0; i < ManualNumbers.Length; i++) {
			if (IsState (TrickStates [ManualNumbers [i]])) {
				return true;
			}
		}
		return false;
	}
	
	public virtual bool IsStateSlide ()
	{
		for (var i = 0; i < SlideNumbers.Length; i++) {
			if (IsState (TrickStates [SlideNumbers [i]])) {
				return true;
			}
		}
		return false;
	}

	public virtual void Land ()
	{
		// There are three outcomes. A falling player just has motion and model rotation zeroed. A
		// trick button still held at touchdown means a bail. Otherwise the landing is judged
		// below.
		if (Falling) {
			SaltoObj.localEulerAngles = Vector3.zero;
			Model.localEulerAngles = Vector3.zero;
			_rigidbody.angularVelocity = Vector3.zero;
			_rigidbody.velocity = Vector3.zero;
		} else if (PressTrick || PressingTrick > 0) {
			_rigidbody.angularVelocity = Vector3.zero;
			_rigidbody.velocity = Vector3.zero;
			StartCoroutine (Fall (true));
		} else {
			Sounds.OneSound (1);
			_rigidbody.angularVelocity = Vector3.zero;
			_rigidbody.velocity = Vector3.zero;
			// The body takes the landing reference rotation, and that reference is zeroed. The
			// body is then fitted to the ground normal under the board.
			_transform.rotation = LandAngleObj.rotation;
			IsCalcLandingRunning = false;
			LandAngleObj.localEulerAngles = Vector3.zero;
			SuperAllignWithGround ();
			ReleaseTrickName ();
			// Touching down outside any state in this list means a fall. There is one grace case:
			// if the player left the ground less than 0.5 s ago, with InAirSince positive, the
			// landing is still accepted.
			if (!IsStateSlide () && 
			    !IsState (FlyState) && 
			    !IsStateManual () && 
			    !IsState (TrickStates [37]) && 
			    !IsState (TrickStates [38]) && 
			    !IsState (TrickStates [39]) && 
			    !IsState (TrickStates [40]) && 
			    !IsState (RegularState) && 
			    !IsState (Regular2State) && 
			    !IsState (StateDropLeft) && 
			    !IsState (StateDropRight) && 
			    (InAirSince <= 0 || 
			    Time.time - InAirSince >= 0.5f)) {
				StartCoroutine (Fall (true));
				return;
			}
			
			
			Anim.SetBool ("Fly", false);
			Anim.SetInteger ("Slide", 0);
			WallRiding = false;
			WallRideSide = 0;
			Anim.SetInteger ("WallRide", WallRideSide);
			SideJump = false;
			// This bails on a double salto, on any rotation between 30 and 330 degrees, or on a
			// started flip that turned only 0–30 degrees. For example, 340 degrees of rotation
			// passes, while 200 or 15 fails.
			if (SaltoDouble || SaltoRotated > 30 && SaltoRotated < 330 || SaltoDir != 0 && SaltoRotated > 0 && SaltoRotated < 30) {
				StartCoroutine (Fall (true));
			} else {
				ResetSalto ();
				Anim.SetFloat ("ModelRotation", Model.localEulerAngles.y);
				var angle = Model.localEulerAngles.y;
				var landed = false;
				var xRot = _transform.localEulerAngles.x;
				// Euler angles come back in 0–360, so pitch and roll are wrapped to ±180. For
				// example, 350 becomes -10.
				if (xRot > 180) {
					xRot = xRot - 360;
				} 
				var zRot = _transform.localEulerAngles.z;
				if (zRot > 180) {
					zRot = zRot - 360;
				}
					
				
				// Heavy roll without a steep nose-down pitch yaws the body against the roll. For
				// example, zRot 30 turns it by -6 degrees.
				if ((zRot > 25 || zRot < -25) && xRot > -15) {
					_transform.Rotate (Vector3.up * zRot * -0.2f);
				}
				// AcceptAngle is restored from this copy before the method ends, so the
				// per-landing values below do not persist.
				var origAccAngle = AcceptAngle;
				if (xRot > 10 || xRot < -10) {
					if (Time.time > LastVertTime + 0.8f) {
						var pitchBonus = Mathf.Clamp (xRot, 20.0f, 30.0f);
						AcceptAngle += pitchBonus;
					}
				}
				// Air time minus 0.5 s, floored at 0.1 and doubled, scales the speed gain. For
				// example, 1.2 s in the air gives 0.7, doubled to 1.4.
				var lastTimeBtw = Time.time - InAirSince;
				lastTimeBtw = lastTimeBtw - 0.5f;
				if (lastTimeBtw < 0.1f) {
					lastTimeBtw = 0.1f;
				}
				lastTimeBtw *= 2;
				// Landing with pitch above 10 degrees adds speed at most once per second. For
				// example, xRot 15 gives 15 × 0.1 × 1.4 = 2.1, reduced to 0.63 with no recent
				// vert. The gain is capped at 4, halved above half TopSpeed, and quartered above
				// three quarters of it.
				if (xRot > 10 && Time.time > LastLandSpeedAdd + 1) {
					var landSpeed = Mathf.Clamp (xRot, 10.0f, 20.0f);
					var speedAdd = landSpeed * 0.1f * lastTimeBtw;
					if (Time.time > LastVertTime + 0.8f) {
						speedAdd *= 0.3f;
					}
					if (speedAdd > 4) {
						speedAdd = 4;
					}
					if (Speed > TopSpeed * 0.5f) {
						speedAdd *= 0.5f;
					}
					if (Speed > TopSpeed * 0.75f) {
						speedAdd *= 0.5f;
					}
					Speed += speedAdd;
					LastLandSpeedAdd = Time.time;
				}
				// The landing tolerance shrinks with speed. It is 90 degrees below 7, 75 below 12,
				// 65 below 16, 50 below 20 and 40 from 20 upward.
				if (Speed < 7) {
					AcceptAngle = 90f;
				} else if (Speed < 12) {
					AcceptAngle = 75f;
				} else if (Speed < 16) {
					AcceptAngle = 65f;
				} else if (Speed < 20) {
					AcceptAngle = 50f;
				} else if (Speed >= 20) {
					AcceptAngle = 40f;
				}
				// The model's yaw is folded into its distance from the nearest forward or backward
				// axis, in the range 0–90. For example, 200 becomes 160 and then 20, and 100
				// becomes 80.
				var offAxisAngle = angle;
				if (offAxisAngle < 0) {
					offAxisAngle *= -1;
				}
				if (offAxisAngle >= 180.0f) {
					offAxisAngle = 360.0f - offAxisAngle;
				} 
				if (offAxisAngle > 90.0f) {
					offAxisAngle = 180.0f - offAxisAngle;
				}
				// Speed drops by that many percent. A 20 degree offset keeps 80 percent.
				Speed = Speed / 100 * (100 - offAxisAngle);
				var accAngleTmp = AcceptAngle - offAxisAngle;
				// Within 0.3 s of a vert, the tolerance is fixed at 40 and the margin at 21. The
				// margin then stays at or above 20, so such a landing is never marked sketchy.
				if (LastVertTime > Time.time - 0.3f) {
					AcceptAngle = 40.0f;
					accAngleTmp = 21;
				}
				var perfectNess = 1;
				// This is the forward window. The body is turned to where the model faced. For
				// example, with AcceptAngle 65, yaw 40 or 330 lands here.
				if (angle < AcceptAngle || angle > 360 - AcceptAngle) {
					landed = true;
					_transform.eulerAngles = _transform.eulerAngles + new Vector3 (0, angle, 0);
					// At low speed with a nose-down pitch, the heading is reversed and the player
					// rides switch with Speed 0.1. The thresholds are speed ≤ 3 with pitch below
					// -15, speed < 6 with pitch below -30, or any speed with pitch below -50.
					if (Speed <= 3 && xRot < -15 || (Speed < 6 && xRot < -30 || xRot < -50)) {
						_transform.forward = _transform.forward * -1; 
						Model.localEulerAngles = new Vector3 (0, 180, 0);
						RunningFakie = true;
						Anim.SetBool ("Switch", true);
						Speed = 0.1f;
					} else {
						Model.localEulerAngles = Vector3.zero;
						RunningFakie = false;
						Anim.SetBool ("Switch", false);
					}
					// A margin under 20 degrees, for example yaw 50 against AcceptAngle 65 (margin
					// 15), ends the line as sketchy (PerfLanding 2).
					if (accAngleTmp < 20) {
						Balance = 0;
						BalanceSpeed = 0.4f;
						EndTrickLine (true, false, 2);
					}
				}
				// This is the backward window around 180 degrees. The body turns 180 past the
				// model's yaw, so the player usually rides switch. At low speed with a nose-down
				// pitch, the heading flips back to regular instead.
				if (angle < 180 + AcceptAngle && angle > 180 - AcceptAngle) {
					landed = true;
					_transform.eulerAngles = _transform.eulerAngles + new Vector3 (0, angle + 180, 0);
					if (Speed <= 6 && xRot < -10) {
						_transform.forward = _transform.forward * -1;
						Model.localEulerAngles = Vector3.zero;
						RunningFakie = false;
						Anim.SetBool ("Switch", false);
					} else {
						Model.localEulerAngles = new Vector3 (0, 180, 0);
						RunningFakie = true;
						Anim.SetBool ("Switch", true);
					}
					if (accAngleTmp < 20) {
						Balance = 0;
						BalanceSpeed = 0.4f;
						EndTrickLine (true, false, 2);
					}
				}
				// Apart from the vert case, AcceptAngle - accAngleTmp equals offAxisAngle. So a
				// landing is perfect when the model is within 10 degrees of the axis after more
				// than 90 degrees of flip.
				if (AcceptAngle - accAngleTmp < 10 && (FlippedThisJump > 90 || FlippedThisJump < -90)) {
					perfectNess = 0;
				}
				AcceptAngle = origAccAngle;
				
				// A yaw that fits neither window is a fall. For example, 300 with AcceptAngle 65
				// fits neither.
				if (!landed) {
					StartCoroutine (Fall (true));
				} else {
					// With a manual active, the line is left open here, but the flip counters for
					// this jump are still cleared.
					if (Manual == 0) {
						Balance = 0;
						BalanceSpeed = 0.4f;
						EndTrickLine (true, false, perfectNess);
						JumpFrom = 0;
					}
					FlippedThisJump = 0;
					FlippedTmp = 0;
				}
			}
		}
	}
	
	public virtual void ChallengeReset ()
	{
		// Clears the per-line challenge timers and this jump's flip total.
		ChallengeSlidedFor = 0;
		ChallengeManualedFor = 0;
		ChallengeGrabbedFor = 0;
		FlippedThisJump = 0;
	}

	public virtual void AllignWithGround ()
	{
		// The ray starts 1 unit above the pivot and is 2 units long, so only ground within 1 unit
		// below counts. Its up axis is turned to the hit normal while the heading is kept.
		var hit = new RaycastHit ();
		var rayp = _transform.position + Vector3.up;
		var ray = new Ray (rayp, Vector3.down);
		if (Physics.Raycast (ray, out hit, 2, GroundMask)) {
			_transform.rotation = Quaternion.FromToRotation (_transform.up, hit.normal) * _transform.rotation;
		}
	}
	
	public virtual void SuperAllignWithGround ()
	{
		var hit = new RaycastHit ();
		// The ray is cast along the body's own down axis, from a point lifted 0.5 and moved 0.4
		// forward, so it samples ground under the board's front.
		var rayp = _transform.position + transform.up * 0.5f;
		rayp += _transform.forward * 0.4f;
		var ray = new Ray (rayp, -_transform.up);
		if (Physics.Raycast (ray, out hit, 2.5f, GroundMask)) {
			_transform.rotation = Quaternion.FromToRotation (_transform.up, hit.normal) * _transform.rotation;
			// A hit more than 1.2 from the ray start pulls the body down by the excess. For
			// example, a distance of 1.5 moves it 0.3.
			if (hit.distance > 1.2f) {
				var excess = hit.distance - 1.2f;
				_transform.position = _transform.position + -_transform.up * excess;
			}
		}
	}
	
	public virtual void SetTrickVar (int val)
	{
		// Marks a trick as held. Land treats a held trick at touchdown as a bail.
		PressTrick = true;
		PressingTrick = val;
		Anim.SetInteger ("Trick", val);
	}
	
	public virtual void EndTrickLine (bool landed, bool perfect, int PerfLanding)
	{
		// Lines worth less than 1 point are ignored entirely, including the counter resets at the
		// end.
		if (TrickPointsThisFly < 1) {
			return;
		}
		if (landed) {
			if (DoingTutorial) {
				if (TutorialMaster.CurrentTutorial == 6 && CurTrickName.Contains ("Manual")) {
					StartCoroutine (TutorialMaster.LandedManual ());
				}
				if (TutorialMaster.CurrentTutorial == 7 || TutorialMaster.CurrentTutorial == 8) {
					if (CurTrickName.Contains ("50/50") || CurTrickName.Contains ("Ice Pick") || CurTrickName.Contains ("Tooth Pick") || CurTrickName.Contains ("Crank Slide") || CurTrickName.Contains ("Smith") || CurTrickName.Contains ("Feeble")) {
						StartCoroutine (TutorialMaster.LandedGrind ());
					}
				}
			}
			((MenuToMap)MenToMap.GetComponent (typeof(MenuToMap))).NewTrick (1, ChallengeGrabbedFor, ChallengeSlidedFor, ChallengeManualedFor);
			// A sketchy landing keeps 90 percent, so 1000 becomes 900. A landing with PerfLanding
			// 0 above 500 points gets 110 percent, so 1000 becomes 1100. A value of 1 gets
			// neither.
			if (PerfLanding == 2) {
				TrickPointsThisFly *= 0.9f;
				SpawnTrickName ("Sketchy");
				PointsLabelUpdate ();
			}
			if (TrickPointsThisFly > 500 && PerfLanding == 0) {
				TrickPointsThisFly *= 1.1f;
				SpawnTrickName ("Perfect");
				PointsLabelUpdate ();
			}
			LastTrickPoints = TrickPointsThisFly;
			((MenuToMap)MenToMap.GetComponent (typeof(MenuToMap))).AddPoints ((int)TrickPointsThisFly, TricksInLine);
			// Green marks points that were paid out. A failed line turns red and adds nothing.
			ReleasePoints (Color.green);
		} else {
			ReleasePoints (Color.red);
		}
		ChallengeReset ();
		TricksInLine = 0;
	}
	
	public virtual void  PointsLabelUpdate ()
	{
		// No label appears below 50 points. Above 15000 points the player falls instead of showing
		// the total.
		if (TrickPointsThisFly < 50) {
			return;
		}
		if (TrickPointsThisFly > 15000) {
			StartCoroutine (Fall (false));
		} else {
			if (PointsLabel) {
				var pts = (int)TrickPointsThisFly;
				PointsLabel.GetComponent<GUIText> ().text = pts.ToString ();
			} else {
				NewPoints ();
			}
		}
	}
	
	public virtual void NewPoints ()
	{
		// GUIText positions use a bottom-left viewport origin, so the top-down GUI y is flipped.
		// The font size is 4 percent of screen width.
		var pos = new Vector2 (GUIPositions [12].x, 1 - GUIPositions [12].y);
		PointsLabel = Instantiate<GameObject> (ptsPrefab, new Vector3 (pos.x, pos.y, 0), Quaternion.identity).transform;
		PointsLabel.GetComponent<GUIText> ().fontSize = (int)(_ScreenWidth * 0.04f);
		var pts = (int)TrickPointsThisFly;
		PointsLabel.GetComponent<GUIText> ().text = pts.ToString ();
		PointsLabel.GetComponent<GUIText> ().color = Color.green;
	}
	
	public virtual void ReleasePoints (Color col)
	{
		// Without a label, nothing changes, and TrickPointsThisFly keeps its value.
		if (!PointsLabel) {
			return;
		}
		PointsLabel.GetComponent<GUIText> ().color = col;
		((GuiTextScript)PointsLabel.GetComponent (typeof(GuiTextScript))).StartMoving ();
		// The label is handed to its own mover and forgotten, so the next PointsLabelUpdate
		// creates a fresh one.
		PointsLabel = null;
		TrickPointsThisFly = 0;
	}

	public virtual void CheckForTricks ()
	{
		// In the tutorial, input is ignored on step 0 and when none of the jump, flip or manual
		// buttons is shown.
		if (DoingTutorial) {
			if (TutorialMaster.CurrentStep == 0) {
				return;
			}
			if (!TutorialMaster.ShowJumpButton && !TutorialMaster.ShowFlipButton && !TutorialMaster.ShowManualButton) {
				return;
			}
		}
		if (!OnPC) {
			// The held trick and flip flags are rebuilt from the touches every frame. On the
			// special page, a trick above 8 keeps the special flag set.
			PressTrick = false;
			if (ToChangeTrickPage == 1) {
				PressingSpecial = false;
				if (PressingTrick > 8) {
					PressingSpecial = true;
				}
			}
			PressingTrick = 0;
			var trickFound = 0;
			PressingFlipForw = false;
			PressingFlipBack = false;
			var i = 0;
			while (i < Input.touchCount) {
				var touch = Input.GetTouch (i).position;
				touch.y = Screen.height - touch.y;
				if (ToChangeTrickPage == 1 && !DoingTutorial && !PressingSpecial) {
					if (new Rect (_ScreenWidth * GUIPositions [1].x, _ScreenHeight * GUIPositions [1].y, _ScreenWidth * GUISizes [1].x, _ScreenWidth * GUISizes [1].y).Contains (touch)) {
						PressingSpecial = true;
						if (DoingTutorial) {
							TutorialMaster.PressingSpecial ();
						}
					}
				}
				if (ToChangeTrickPage == 0 && !DoingTutorial) {
					if (new Rect (_ScreenWidth * GUIPositions [0].x - _ScreenWidth * 0.01f, _ScreenHeight * GUIPositions [0].y - _ScreenWidth * 0.01f, _ScreenWidth * 0.05f, _ScreenWidth * 0.05f).Contains (touch)) {
						ActiveTrickPage = 1;
					}
					if (new Rect (_ScreenWidth * GUIPositions [0].x + _ScreenWidth * 0.035f, _ScreenHeight * GUIPositions [0].y - _ScreenHeight * 0.05f - _ScreenWidth * 0.005f, _ScreenWidth * 0.05f, _ScreenWidth * 0.05f).Contains (touch)) {
						ActiveTrickPage = 2;
					}
				}
				// Flip buttons only count in the air, off a rail, and not while wall riding.
				if (!Grounded && Sliding == null) {
					if (!WallRiding) {
						if (new Rect (_ScreenWidth * GUIPositions [2].x, _ScreenHeight * GUIPositions [2].y, _ScreenWidth * GUISizes [2].x, _ScreenWidth * GUISizes [2].y).Contains (touch)) {
							PressingFlipForw = true;
						}
						if (new Rect (_ScreenWidth * GUIPositions [3].x, _ScreenHeight * GUIPositions [3].y, _ScreenWidth * GUISizes [3].x, _ScreenWidth * GUISizes [3].y).Contains (touch)) {
							PressingFlipBack = true;
						}
					}
					if (!DoingTutorial || DoingTutorial && TutorialMaster.ShowFlipButton) {
						if (PressingFlipForw || PressingFlipBack) {
							if (DoingTutorial) {
								StartCoroutine (TutorialMaster.PressingFlip ());
							}
							// The first flip press picks its direction, aligns the pivot and
							// scores 250. A second press after more than 315 degrees of rotation
							// counts once as a double for another 250.
							if (SaltoDir == 0) {
								if (PressingFlipBack) {
									SaltoDir = -1.0f;
								} else {
									SaltoDir = 1.0f;
								}
								SaltoObj.rotation = _transform.rotation;
								SaltoRotated = 0;
								SaltoTimes++;
								ShowTrickName ("Salto");
								TrickPointsThisFly += 250;
								PointsLabelUpdate ();
							} else if (SaltoRotated > 315.0f && !SaltoDouble) {
								SaltoTimes++;
								SaltoDouble = true;
								ShowTrickName ("Salto");
								TrickPointsThisFly += 250;
								PointsLabelUpdate ();
							}
						}
					}
				}
				// The trick pad is a ring between 7.5 and 15 percent of screen width from its
				// centre. The angle from straight up picks one of 8 wedges, with 5 at the top and
				// 1 at the bottom. The left side runs 4, 3, 2 downward and the right side 6, 7, 8.
				// For example, a touch due right gives 7. Only the first ring touch counts.
				if (trickFound == 0 && new Rect (_ScreenWidth * GUIPositions [0].x, _ScreenHeight * GUIPositions [0].y, _ScreenWidth * GUISizes [0].x, _ScreenWidth * GUISizes [0].y).Contains (touch)) {
					var midPos = new Vector2 (_ScreenWidth * GUIPositions [0].x + _ScreenWidth * GUISizes [0].x * 0.5f, _ScreenHeight * GUIPositions [0].y + _ScreenWidth * GUISizes [0].y * 0.5f);
					var dist = Vector2.Distance (touch, midPos);
					if (dist > _ScreenWidth * 0.075f && dist < _ScreenWidth * 0.15f) {
						var dir = touch - midPos;
						var newAngle = Vector2.Angle (Vector2.up, dir);
						if (touch.x < midPos.x) {
							if (newAngle < 22.5) {
								trickFound = 5;
							} else if (newAngle < 67.5) {
								trickFound = 4;
							} else if (newAngle < 112.5) {
								trickFound = 3;
							} else if (newAngle < 157.5) {
								trickFound = 2;
							} else {
								trickFound = 1;
							}
						} else {
							if (newAngle < 22.5) {
								trickFound = 5;
							} else if (newAngle < 67.5) {
								trickFound = 6;
							} else if (newAngle < 112.5) {
								trickFound = 7;
							} else if (newAngle < 157.5) {
								trickFound = 8;
							} else {
								trickFound = 1;
							}
						}
					}
				}
				if (!DoingTutorial || DoingTutorial && TutorialMaster.ShowManualButton) {
					if (new Rect (_ScreenWidth * GUIPositions [9].x, _ScreenHeight * GUIPositions [9].y, _ScreenWidth * GUISizes [9].x, _ScreenWidth * GUISizes [9].y).Contains (touch)) {
						// The upper half of button 9 starts a nose manual (2) and the lower half a
						// plain one (1). Neither starts while falling, sliding, already in a
						// manual, or when StopManual is set.
						if (touch.y <= _ScreenHeight * GUIPositions [9].y + _ScreenWidth * GUISizes [9].y * 0.5f) {
							if (Falling || Sliding != null || Manual != 0 || StopManual) {
								// This touch starts no manual; the later touches are still read.
								i++;
								continue;
							}
							if (DoingTutorial) {
								StartCoroutine (TutorialMaster.PressingManual ());
							}
							Anim.SetFloat ("Balance", 0);
							Manual = 2;
							Anim.SetInteger ("Manual", 2);
						} else {
							if (Falling || Sliding != null || Manual != 0 || StopManual) {
								i++;
								continue;
							}
							if (DoingTutorial) {
								StartCoroutine (TutorialMaster.PressingManual ());
							}
							Anim.SetFloat ("Balance", 0);
							Manual = 1;
							Anim.SetInteger ("Manual", 1);
						}
					}
				}
				i++;
			}
			if (DoingTutorial && !PressingFlipForw && !PressingFlipBack) {
				StartCoroutine (TutorialMaster.NotPressingFlip ());
			}
			if (DoingTutorial) {
				// The tutorial can veto tricks. It is then told whether a trick is held.
				if (!TutorialMaster.ShowJumpButton || !TutorialMaster.AreTricksAllowed ()) {
					trickFound = 0;
					PressTrick = false;
				}
				if (trickFound != 0) {
					StartCoroutine (TutorialMaster.PressingTrick ());
				} else {
					StartCoroutine (TutorialMaster.StoppedPressingTrick ());
				}
			}
			if (trickFound != 0) {
				// Page 2 shifts the wedge by 8. For example, wedge 3 becomes trick 11.
				if (ToChangeTrickPage == 1 && PressingSpecial) {
					trickFound += 8;
				} 
				if (ToChangeTrickPage == 0 && ActiveTrickPage == 2) {
					trickFound += 8;
				} 
				SetTrickVar (trickFound);
			}
			if (!PressTrick) {
				Anim.SetInteger ("Trick", 0);
			}
		} else {
			if (!OnPC) {
				return;
			}
			if (!DoingTutorial || DoingTutorial && TutorialMaster.ShowManualButton) {
				// Q starts a plain manual and E a nose manual, under the same guards as the touch
				// button.
				if (Input.GetKey (KeyCode.Q)) {
					if (!Falling && Sliding == null && Manual == 0 && !StopManual) {
						if (DoingTutorial) {
							StartCoroutine (TutorialMaster.PressingManual ());
						}
						Anim.SetFloat ("Balance", 0);
						Manual = 1;
						Anim.SetInteger ("Manual", 1);
					}
				}
				if (Input.GetKey (KeyCode.E)) {
					if (!Falling && Sliding == null && Manual == 0 && !StopManual) {
						if (DoingTutorial) {
							StartCoroutine (TutorialMaster.PressingManual ());
						}
						Manual = 2;
						Anim.SetInteger ("Manual", 2);
						Anim.SetFloat ("Balance", 0);
					}
				}
			}
			var tVar = 0;
			// On the special page, holding P selects page 2. So does a trick above 8 that is
			// already held.
			if (ToChangeTrickPage == 1) {
				ActiveTrickPage = 1;
				PressingSpecial = false;
				if (Input.GetKey (KeyCode.P)) {
					ActiveTrickPage = 2;
					PressingSpecial = true;
				} 
				if (PressingTrick > 8) {
					ActiveTrickPage = 2;
				}
			}
			if (Input.GetKey (KeyCode.Alpha1)) {
				tVar = 1;
				
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			// Keys are checked in order from 1 to 8. Any frame without 1 held clears the trick
			// first, and each held key after it overwrites it, so the highest held key wins. A
			// release of a later key clears it again in that frame.
			if (Input.GetKey (KeyCode.Alpha1) == false) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			if (Input.GetKey (KeyCode.Alpha2)) {
				tVar = 2;
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha2)) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			
			if (Input.GetKey (KeyCode.Alpha3)) {
				tVar = 3;
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha3)) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			
			if (Input.GetKey (KeyCode.Alpha4)) {
				tVar = 4;
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha4)) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			
			if (Input.GetKey (KeyCode.Alpha5)) {
				tVar = 5;
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha5)) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			
			if (Input.GetKey (KeyCode.Alpha6)) {
				tVar = 6;
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha6)) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			
			if (Input.GetKey (KeyCode.Alpha7)) {
				tVar = 7;
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha7)) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			
			if (Input.GetKey (KeyCode.Alpha8)) {
				tVar = 8;
				if (ActiveTrickPage == 2) {
					tVar += 8;
				}
				
				Anim.SetInteger ("Trick", tVar);
				PressingTrick = tVar;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha8)) {
				Anim.SetInteger ("Trick", 0);
				PressingTrick = 0;
			}
			
			if (DoingTutorial) {
				if (PressingTrick != 0) {
					StartCoroutine (TutorialMaster.PressingTrick ());
				} else {
					StartCoroutine (TutorialMaster.StoppedPressingTrick ());
				}
			}
			// On the direct page scheme, releasing 9 or 0 picks page 1 or 2.
			if (ToChangeTrickPage == 0) {
				if (Input.GetKeyUp (KeyCode.Alpha9)) {
					ActiveTrickPage = 1;
				} 
				if (Input.GetKeyUp (KeyCode.Alpha0)) {
					ActiveTrickPage = 2;
				}
			}
			PressingFlipBack = false;
			PressingFlipForw = false;
			if (DoingTutorial && !TutorialMaster.ShowFlipButton) {
				return;
			}
			if (!Grounded && Sliding == null) {
				if (WallRiding) {
					return;
				}
				// H flips backward and J forward. H wins if both are held. Scoring follows the
				// same first and double rules as the touch buttons.
				if (Input.GetKey (KeyCode.H) || Input.GetKey (KeyCode.J)) {
					if (DoingTutorial) {
						StartCoroutine (TutorialMaster.PressingFlip ());
					}
					if (Input.GetKey (KeyCode.H)) {
						PressingFlipBack = true;
					} else {
						PressingFlipForw = true;
					}
					if (SaltoDir == 0) {
						if (Input.GetKey (KeyCode.H)) {
							SaltoDir = -1.0f;
						} else {
							SaltoDir = 1.0f;
						}
						SaltoRotated = 0;
						SaltoTimes++;
						ShowTrickName ("Salto");
						TrickPointsThisFly += 250;
						PointsLabelUpdate ();
					} else if (SaltoRotated > 315.0f && !SaltoDouble) {
						SaltoTimes++;
						SaltoDouble = true;
						ShowTrickName ("Salto");
						TrickPointsThisFly += 250;
						PointsLabelUpdate ();
					}
				} else if (DoingTutorial) {
					StartCoroutine (TutorialMaster.NotPressingFlip ());
				}
			}
		}
	}
	
	public virtual void NewLastDoneTrick (int trick)
	{
		// LastDoneTricks works as a ring buffer, and DoneTricksCount is the next slot to write,
		// wrapping to 0.
		LastDoneTricks [DoneTricksCount] = trick;
		var allUnique = true;
		// The bonus needs every slot filled with a non-zero value and no two slots equal. For
		// example, a four-slot buffer [3,5,2,7] qualifies, while [3,5,3,7] or one holding a 0 does
		// not.
		for (var i = 0; i < LastDoneTricks.Length; i++) {
			if (LastDoneTricks [i] == 0) {
				allUnique = false;
				break;
			} if (i == LastDoneTricks.Length - 1) {
				break;
			}
			for (var u = i + 1; u < LastDoneTricks.Length; u++) {
				if (LastDoneTricks [i] == LastDoneTricks [u]) {
					allUnique = false;
					break;
				}
			}
		}
		DoneTricksCount++;
		if (DoneTricksCount >= LastDoneTricks.Length) {
			DoneTricksCount = 0;
		}
		// Variety pays 200 points, and only in GameMode 0.
		if (allUnique && ((MenuToMap)MenToMap.GetComponent (typeof(MenuToMap))).GameMode == 0) {
			ResetVariety ();
			SpawnTrickName ("Variety");
			TrickPointsThisFly += 200;
		}
	}
}
