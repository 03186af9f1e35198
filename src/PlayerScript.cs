/*
 * Drives the skater rider each frame: Update first sets up the in-air trick overlay, drag and
 * animator heading. If the rider is not stopped, it then takes exactly one path among locked
 * movement toward a target, rail slide or manual, ground riding, vert riding and air control (wall
 * rides, saltos, stuck detection). Coroutines take over motion for timed stretches: TrannyBitch
 * carries the rider onto a tranny with physics off, and CalcLanding predicts the landing point and
 * hands the landing orientation to SlowTurn. SlowTurn eases LandAngleObj toward that orientation,
 * and the IsCalcLandingRunning flag lets StartTranny or touching ground cut it short. StopPlayer
 * freezes physics, animation, camera and audio, after which Update only runs StoppedUpdate.
 */
using UnityEngine;
using System.Collections;


public partial class PlayerScript : MonoBehaviour{

	//Inspector values (the rider prefab)
	public Transform Model, LandAngleObj;
	public float TopSpeed, Handling, SaltoSpeed, SlideDist, AcceptAngle;
	public Vector3 CenterOfMass;
	public LayerMask GroundMask, LandMask;
	public GameObject ptsPrefab, TrickCamPfb;
	public bool OnPC;
	public Texture2D BackText, DropDownText, FlipBackTexture, FlipForwTexture, ForwText, JoyStickBack, JoyStickStick, JumpCircle1Text, JumpCircle2Text, JumpCircle3Text, LeftText, ManualTexture, RightText, SelectText, SpecialSelect, SpecialTexture, TrickPage1, TrickPage1Yel, TrickPage2, TrickPage2Yel;
	//Animator states: Start hashes TrickStateNames into TrickStates, which ManualNumbers and SlideNumbers index; LastDoneTricks is the ring Variety checks
	public string[] TrickStateNames;
	public int[] TrickStates, ManualNumbers, SlideNumbers, LastDoneTricks;
	public SkinnedMeshRenderer[] ActivePlayerRenderers;
	/// <summary>
	/// Animator state hashes are computed once here and compared against the current state
	/// elsewhere, e.g. to refuse a tranny during a drop-down.
	/// </summary>
	public int FlyState = Animator.StringToHash("Base Layer.Fly"), RegularState = Animator.StringToHash("Base Layer.Regular"), Regular2State = Animator.StringToHash("Base Layer.Regular2"), StateDropLeft = Animator.StringToHash("Base Layer.DropLeft"), StateDropRight = Animator.StringToHash("Base Layer.DropRight");
	//Set and read by MenuToMap, TutorialPlayer and Headshotscript
	[HideInInspector] public Vector2[] GUIPositions, GUISizes;
	[HideInInspector] public TutorialPlayer TutorialMaster;
	[HideInInspector] public bool DoingTutorial, Grounded;
	[HideInInspector] public float Speed;
	[HideInInspector] public Transform PointsLabel, TrickCam;
	//How fast the rider turns level in the air
	public static float RetOpILuftFart = 2f;
	
	Animator Anim;
	Rigidbody _rigidbody;
	SoundScript Sounds;
	GameObject CamFollowObj;
	Transform _transform, SaltoObj, MainCam, MenToMap, BalanceMeter, BalanceFront, TrickCamSelected, TrickCamPage1, TrickCamPage2, TrickNameLabel;
	//What the rider is on: a rail, a tranny, the lip of a vert
	Transform Sliding, Trannying;
	/// <summary>
	/// VertPoint equal to Vector3.zero means the rider is not on a vert; every vert check in this
	/// file tests against zero. LockWantedPos is cleared back to zero when a locked move finishes.
	/// </summary>
	Vector3 VertPoint, SlidePos, LockWantedPos, StopVel;
	bool Falling, GroundLastFrame, WallRiding, RunningFakie, DroppingDown, IsCalcLandingRunning, Stop, StopWasKin, StopManual, SideJump;
	bool PressTrick, PressingSpecial, PressingFlipForw, PressingFlipBack, SaltoDouble;
	int LockForMove, LockWantedRot, Manual, WallRideSide, CurrentTrick, PressingTrick, SaltoTimes, Doubler, JumpFrom, GlitchCount;
	int ControlWith, FirstPerson, ToFlyOut, ToChangeTrickPage, ActiveTrickPage = 1, FingerOnTurn, FingerOnSpeed, DoneTricksCount, TricksInLine;
	/// <summary>
	/// JumpCharge starts at 1 and is reset to 1 on every takeoff.
	/// </summary>
	float _ScreenWidth, _ScreenHeight, HorInp, VerInp, FakeVerInp, JumpCharge = 1, JumpTime, InAirSince, FlyOutOverRampTime, LastVertTime, LastLandSpeedAdd, GlitchCount2, StopSpeed;
	/// <summary>
	/// BalanceSpeed starts at 0.4, and a cleanly ended manual sets it back to 0.4.
	/// </summary>
	float Balance, BalanceSpeed = 0.4f, SaltoDir, SaltoRotated, FlippedThisJump, FlippedTmp, TrickPointsThisFly, LastTrickPoints, ChallengeSlidedFor, ChallengeManualedFor, ChallengeGrabbedFor;
	//The save slot's skills, 0..1 (GetExtraSkills)
	float JumpSkill, AirSkill, SpinSkill, BalanceSkill;
	string CurTrickName = "", TricksInLineText;

/////////////Checkpoints	  ////////////////////
	

	public bool MoveTowards(){

		LandAngleObj.localEulerAngles = Vector3.zero;
		
		//Move to pos
		bool isMovementComplete = false;
		// Moves at max(Speed, 1) units per second, so a stopped rider still reaches the target.
		// While sliding, the target itself creeps forward at a fifth of that rate so the rider
		// keeps moving along the rail.
		if(_transform.position != LockWantedPos){
			
			var tmpspeed = Speed;
			if(Speed < 1f) tmpspeed=1;
			
			if(Sliding) LockWantedPos += _transform.forward * Time.deltaTime * tmpspeed * .2f;
			_transform.position = Vector3.MoveTowards(_transform.position, LockWantedPos, Time.deltaTime * tmpspeed);
		}else{
			isMovementComplete = true;
		}
		
		
		//Rotate
		bool isRotationComplete = false;
		// The current yaw is truncated to an int and compared with the wanted yaw, with 360
		// treated as 0. LockForMove 2 skips turning entirely.
		int currentRot = (int)Model.localEulerAngles.y;
		int wantedRot = LockWantedRot;
		if(wantedRot == 360) wantedRot = 0;
		if(LockForMove != 2 && currentRot != wantedRot){
			
			var rotDiff = Model.localEulerAngles.y - LockWantedRot;
			if(rotDiff <0) rotDiff*=-1;
			// Turns at 300 degrees per second, doubled when more than 30 degrees remain. The step
			// is clamped to the remaining difference so it cannot overshoot.
			var timespeed = Time.deltaTime*300;
			if(rotDiff > 30) timespeed *=2;
			var mvspeed = Mathf.Clamp(timespeed, 0, rotDiff);
			float turnSign = 1f;
			
			// The sign picks the turn direction for the two supported targets. From 20 toward 0 it
			// turns down by 20; from 350 toward 360 it turns up and wraps.
			if(LockWantedRot == 0 || LockWantedRot == 360) {
				if(Model.localEulerAngles.y < 180) 
					turnSign =-1f;
			}
			if(LockWantedRot == 180){
				if(Model.localEulerAngles.y > 180){
					turnSign =-1f;
				}
			}
			
			mvspeed *= turnSign;
			
			Model.localEulerAngles = new Vector3(0,Model.localEulerAngles.y + mvspeed,0);
			
		}else{
			isRotationComplete = true;	
		}
		
		
		// Only when both position and yaw are done is the lock released. For a checkpoint lock
		// (2), this also re-enables physics, marks the rider grounded, resets balance and aligns
		// to the ground.
		if(isRotationComplete){
		if(isMovementComplete){
			if(LockForMove == 2){//coming from checkpoint
				_rigidbody.isKinematic = false;
				AllignWithGround();
				Grounded = true;
				Balance = 0;
				SuperAllignWithGround();
			}
			
		LockForMove = 0;
		LockWantedPos = Vector3.zero;
		
		Model.localEulerAngles = new Vector3(0, Model.localEulerAngles.y, 0);
		// After the locked move, the slide is ended when the rider is more than 1 unit beyond both
		// the z and x size of the rail's BoxCollider.
		if(Sliding){
			var distance = Vector3.Distance(_transform.position, Sliding.position);
			
			if(distance > ((BoxCollider)Sliding.GetComponent(typeof(BoxCollider))).size.z+1f)
				if(distance > ((BoxCollider)Sliding.GetComponent(typeof(BoxCollider))).size.x+1f)
					StopSlide(Sliding);
		}
		}
		}
		// Returns only the movement result, so Update continues once the position is reached even
		// if the yaw is still turning. LockForMove stays set until both finish.
		return isMovementComplete;
	}
	
	public void StartTranny(Transform tranny){
		// Refuses while already on a tranny, sliding, on a vert, below the tranny's origin, or in
		// a drop-down animation.
		if(Trannying) return;
		if(Sliding) return;
		if(VertPoint != Vector3.zero) return;
		if(_transform.position.y < tranny.position.y) return;
		if(IsState(StateDropLeft) ||IsState(StateDropRight)) return;
		
		Trannying = tranny;
		// Physics is switched off for the scripted transition and only restored at the end of
		// TrannyBitch. Clearing IsCalcLandingRunning makes any running SlowTurn stop.
		_rigidbody.isKinematic = true;
		
		IsCalcLandingRunning = false;

		Vector3 tmp = transform.forward;
		tmp.y = 0f;
		
		GameObject Target = new GameObject();
		Target.transform.position = transform.position;

		Target.transform.position = Target.transform.position + transform.forward*0.4f;
	
		Target.transform.rotation = tranny.rotation;
		
		RaycastHit RayHit = new RaycastHit();
		Vector3 oribase = tranny.position;
		
		Ray DownRay = new Ray(oribase, Vector3.down);
		
		// With ground within 8 units below the tranny, the target sits at ground height, aligned
		// to its normal, raised 0.4 along that normal plus 0.3 upward, and tilted back 10 degrees.
		// Without ground, it is pitched 60 degrees, placed 1.2 below the tranny and 0.5 along its
		// forward.
		if(Physics.Raycast(DownRay, out RayHit, 8f, (int)GroundMask)) {

			Target.transform.position = new Vector3(Target.transform.position.x, RayHit.point.y,  Target.transform.position.z);
			Target.transform.rotation = Quaternion.FromToRotation(Target.transform.up, RayHit.normal) * Target.transform.rotation;
			
			Target.transform.position = Target.transform.position + Target.transform.up*0.4f;
					
			Target.transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + 0.3f,  Target.transform.position.z);
			Target.transform.Rotate(Target.transform.right*-10f);
		}else{
			Target.transform.Rotate(Vector3.right* 60f);
			Target.transform.position = new Vector3(Target.transform.position.x, tranny.position.y - 1.2f,  Target.transform.position.z);
			Target.transform.position = Target.transform.position + tranny.forward*0.5f;
		}
		
		// Position and rotation are passed as value copies, so the coroutine no longer needs
		// Target once it is destroyed.
		StartCoroutine(TrannyBitch(Target.transform.position, Target.transform.rotation, 0.5f));
		
		Destroy(Target);
			
	}
	
	/// <summary>
	/// Runs in two phases. The first lasts time/2 and lifts the rider 2 units per second while
	/// moving 1 unit per second forward. The second lasts time and interpolates from where the
	/// first phase ended to pos.
	/// </summary>
	public IEnumerator TrannyBitch(Vector3 pos, Quaternion rot, float time){
		float step2 = 0;
		float timeleft = time;
		Quaternion fromangle = _transform.rotation;
		
		timeleft *= 0.5f;
		while(timeleft > 0){
			timeleft -= Time.deltaTime;
			
			_transform.position = new Vector3(_transform.position.x, _transform.position.y + Time.deltaTime*2f, _transform.position.z);
			
			_transform.Translate(Vector3.forward*Time.deltaTime);
			
			// step2 runs across both phases and is scaled by 1.2, so the rotation reaches rot
			// early. With time 0.5, step2 is 0.5 after the first phase (t 0.6) and reaches 0.833
			// (t 1) about 0.17 s into the second.
			step2 += Time.deltaTime / time;
			transform.rotation = Quaternion.Lerp(fromangle, rot, step2* 1.2f);
			
			yield return null;
		}
		
		Vector3 startpos = _transform.position;
		
		timeleft = time;
		float step = 0;
		while(timeleft > 0){
			step += Time.deltaTime / time;
			step2 += Time.deltaTime / time;
			transform.position = Vector3.Lerp(startpos, pos, step);
			transform.rotation = Quaternion.Lerp(fromangle, rot, step2* 1.2f);
			timeleft -= Time.deltaTime;
			yield return null;
		}
	
		// Handing control back: the tranny reference is cleared, physics restored and the rider
		// snapped to the ground.
		Trannying = null;
		_rigidbody.isKinematic = false;
		SuperAllignWithGround();
	}
	
	
	public void HandleSound(){
		// The click volume follows the fraction of top speed. ClickLoop gets false while the rider
		// is grounded and pushing forward above 0.1, and true otherwise.
		var tmpspeed = Speed/TopSpeed;
		Sounds.ClickSoundVol(tmpspeed);

		if(VerInp > 0.1f && Grounded == true){
			Sounds.ClickLoop(false);
		}else{
			Sounds.ClickLoop(true);
		}
	}
	
	
	
	
	
	
	public IEnumerator CalcLanding(){
		// Waits three frames after takeoff and gives up if the rider is already back on the
		// ground.
		yield return null;
		yield return null;
		yield return null;
		
		if(Grounded){
		yield break;
		}
		
		Vector3 startpos = transform.position;
		Vector3 forw = _transform.forward;
		forw.y=0;
		
		startpos += forw*0.3f;
		
		// Within 0.5 s of leaving over a ramp, the prediction starts 1 unit higher and 0.5 further
		// back.
		if(Time.time < FlyOutOverRampTime + 0.5f){
			startpos.y+=1f;
			startpos-=forw*0.5f;
		}
		
		Vector3 predictedPos = startpos;
		
		float timeStep = 0.075f;
		
		float fakespeed = Speed;
		float verticalSpeed = _rigidbody.velocity.y;
		// Horizontal physics velocity and spin are zeroed, leaving only the vertical part. Forward
		// travel in the air is then simulated from Speed, matching the prediction below.
		_rigidbody.velocity = new Vector3(0, verticalSpeed, 0);
		_rigidbody.angularVelocity = Vector3.zero;
		
	
		Vector3 lastpos = startpos;
		Vector3 lookat = _transform.forward;
		lookat.y = 0f;
		lookat = lookat.normalized;
		Quaternion rot = Quaternion.LookRotation(lookat);
		
		GameObject directionHelper = new GameObject();
		directionHelper.transform.rotation = _transform.rotation;
		
		bool GonnaWallRide = false;
		
		Quaternion landAngle = new Quaternion();
		
		// Simulates 75 steps of 0.075 s, a 5.625 s horizon. Speed decays 1.75 per second above 1
		// and a further 1.2 above 15. The heading eases toward level at the RetOpILuftFart rate,
		// and gravity is added to vertical speed before each position step.
		for(int i=0; i < 75;i++){
			if(fakespeed > 1f)
				fakespeed -= timeStep*1.75f;
			if(fakespeed > 15f)
				fakespeed -= timeStep* 1.2f;
			
			
			
			
			predictedPos +=  forw*fakespeed*timeStep;
			
			directionHelper.transform.rotation = Quaternion.Lerp(directionHelper.transform.rotation, rot, timeStep*RetOpILuftFart);
			forw = directionHelper.transform.forward;
			verticalSpeed += timeStep*Physics.gravity.y;
			
			predictedPos.y += timeStep * verticalSpeed;
			
			if(i > 0){
				RaycastHit hit = new RaycastHit();
				// Each step linecasts from the previous point, and only the first LandMask hit is
				// used; the loop then breaks. The normal's y is made positive and rounded to 2
				// decimals, and layer 1 counts as flat ground.
				if(Physics.Linecast(lastpos, predictedPos, out hit, (int)LandMask)){
					Vector3 up = hit.normal;
					if(up.y < 0) up.y*=-1f;
					up.y = (float)System.Math.Round(up.y, 2);
					
					if(hit.transform.gameObject.layer == 1)
						up = Vector3.up;
					
						
					// A vertical surface is a wall. If the angle between its horizontal normal and
					// the rider's forward is 145 or more, or within 15 of 90, prediction is
					// abandoned. Otherwise a wall ride is set up: e.g. 120 becomes 30, signed by
					// the cross product, then yawed by that amount and rolled 45 degrees toward
					// the wall side.
					if(up.y == 0){
						
						LandAngleObj.localEulerAngles = Vector3.zero;
						
						Vector3 normal = hit.normal;
						normal.y = 0;
						normal = normal.normalized;
						
						float angle = Vector3.Angle(normal, _transform.forward);
						if(angle < 145){
							angle -= 90;
							
							if(angle > 15 || angle < -15){
								
								
								Vector3 cross = Vector3.Cross(normal, _transform.forward);
								
								if(cross.y < 0)
									angle*=-1;
								
								float plusminus = 1f;
								if(cross.y < 0) plusminus = -1f;
								LandAngleObj.Rotate(Vector3.up*-angle);
								LandAngleObj.Rotate(Vector3.forward*45f*plusminus);
								landAngle = LandAngleObj.rotation;
								
								LandAngleObj.localEulerAngles = Vector3.zero;
								
								GonnaWallRide = true;
							}else{
								Destroy(directionHelper);
								yield break;	
							}
						}else{
							Destroy(directionHelper);
							yield break;	
						}
					}
					
					if(GonnaWallRide == false){
						// Lands with up along the surface normal. LandAngleObj is borrowed at the
						// hit point to measure sideways tilt, then put back.
						landAngle = Quaternion.FromToRotation(_transform.up, up) * _transform.rotation;
						
						//calc fronthit for turn angle
						Vector3 tmppos = LandAngleObj.position; 
						Quaternion tmprot = LandAngleObj.rotation;
						
						LandAngleObj.position = hit.point;
						LandAngleObj.rotation = landAngle;
						
						// ydif is twice LandAngleObj.right, so the 0.3 threshold means right.y
						// beyond 0.15. The yaw correction is 40 times -ydif.y, clamped to ±40;
						// e.g. right.y 0.3 gives -24 degrees.
						Vector3 ydif = LandAngleObj.right - LandAngleObj.right* -1f;
						if(ydif.y > 0.3f || ydif.y < -0.3f){
							
							var turnDegrees = 40f* -ydif.y;
							
							if(turnDegrees > 40f) turnDegrees = 40f;
							if(turnDegrees < -40f) turnDegrees = -40f;
							
							LandAngleObj.Rotate(Vector3.up, turnDegrees);
							landAngle = LandAngleObj.rotation;
						}
						
						LandAngleObj.position = tmppos;
						LandAngleObj.rotation = tmprot;
					}
					
					// Time to impact minus a lead of 0.4 s (0.2 s for a wall ride). A hit at i = 9
					// gives 0.75 - 0.4 = 0.35 s of SlowTurn, while 0.1 s or less snaps
					// immediately.
					float InTime = timeStep*(i+1);
					
					if(GonnaWallRide == false) InTime-=0.4f;
					else InTime-=0.2f;
					
					if(InTime <= 0.1f) LandAngleObj.rotation = landAngle;
					else{
						IsCalcLandingRunning = true;
						StartCoroutine(SlowTurn(landAngle, InTime));
					}

					break;
				}
			}
			lastpos = predictedPos;
			
		}
		
		Destroy(directionHelper);
	}
	
	
	/// <summary>
	/// Interpolates LandAngleObj from its current rotation to toAngle over inTime seconds. It ends
	/// early when IsCalcLandingRunning is cleared elsewhere, or on touching ground (after
	/// aligning), and it waits without advancing t while the player is stopped.
	/// </summary>
	public IEnumerator SlowTurn(Quaternion toAngle, float inTime){
		Quaternion fromAngle = LandAngleObj.rotation;
		
		float t=0;
		
		while(t<1f){
			if(IsCalcLandingRunning == false){
				break;
			}
			
			if(Grounded){
				SuperAllignWithGround();
				IsCalcLandingRunning = false;
				break;
			}
		
			while(Stop)
				yield return null;
		
			LandAngleObj.rotation = Quaternion.Lerp(fromAngle, toAngle, t);
			yield return null;
			t+= Time.deltaTime/inTime;
		}
		
		IsCalcLandingRunning = false;
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	public void OnCollisionEnter(Collision col){
		// Any collision drops the predicted landing tilt back to neutral.
		LandAngleObj.localEulerAngles = Vector3.zero;
	}
	
	public void StoppedUpdate(){
		
		// While stopped, only a tutorial gets input. Each tutorial number and step enables just
		// the checks listed, and without a tutorial nothing runs.
		if(TutorialMaster == null) return;
		
		HandleSound();
		
		if(TutorialMaster.CurrentTutorial == 2 || TutorialMaster.CurrentTutorial == 3)
			CheckForJump();
		
		if(TutorialMaster.CurrentTutorial == 3 || TutorialMaster.CurrentTutorial == 4
		  || TutorialMaster.CurrentTutorial == 5 || TutorialMaster.CurrentTutorial == 9)
			CheckForTricks();
		
		if(TutorialMaster.CurrentTutorial == 5 || TutorialMaster.CurrentTutorial == 7
		  || TutorialMaster.CurrentTutorial == 8){
			if(TutorialMaster.CurrentStep < 5)
				CheckForJump();
			if(TutorialMaster.CurrentTutorial == 8 && TutorialMaster.CurrentStep >= 4)
				CheckForTricks();	
		}
		
		if(TutorialMaster.CurrentTutorial == 6 && TutorialMaster.CurrentStep == 2)
			GetHorAndVerInp();
	}
	
	
	public void StopPlayer(bool val){
		// Only a change of state acts, so repeated calls with the same value do nothing. Freezing
		// saves velocity, kinematic flag and animator speed; unfreezing restores them and turns
		// audio back up only when the "Mute" pref is 0.
		if(Stop == false && val != false){
			Stop = true;
			
			StopVel = _rigidbody.velocity;
			StopWasKin = _rigidbody.isKinematic;
			
			_rigidbody.isKinematic = true;
			
			StopSpeed = Anim.speed;
			Anim.speed = 0f;
			
			((SmoothFollow)MainCam.GetComponent(typeof(SmoothFollow))).Freeze = true;
			AudioListener.volume = 0f;
		}else
		if(Stop == true && val != true){
			Stop = false;
			
			
			_rigidbody.isKinematic = StopWasKin;
			_rigidbody.velocity = StopVel;
			
			
			Anim.speed = StopSpeed;
			
			((SmoothFollow)MainCam.GetComponent(typeof(SmoothFollow))).Freeze = false;
			if(PlayerPrefs.GetInt("Mute") == 0) AudioListener.volume = 1f;
		}
	}
	
	
   	public void Update(){
		
		//in air normal
		if(Grounded == false && !Sliding && WallRiding == false){		
			// The trick overlay shows only in normal flight, and in a tutorial only once the jump
			// button is shown. PressingTrick values n and n+8 share one of eight 45-degree slots;
			// e.g. 11 points the selector at 90 and 1 or 9 at 0.
			if(TrickCam){
				if(DoingTutorial == false || DoingTutorial && TutorialMaster.ShowJumpButton){
					if(TrickCam.gameObject.active == false)
						TrickCam.gameObject.SetActive(true);
					
					if(PressingTrick != 0){
						TrickCamSelected.gameObject.SetActive(true);
						TrickCamSelected.localEulerAngles = new Vector3(0, -180, 0);
						
						if(PressingTrick == 2 || PressingTrick == 10) TrickCamSelected.localEulerAngles = new Vector3(0, -180, 45);
						else if(PressingTrick == 3 || PressingTrick == 11) TrickCamSelected.localEulerAngles = new Vector3(0, -180, 90);
						else if(PressingTrick == 4 || PressingTrick == 12) TrickCamSelected.localEulerAngles = new Vector3(0, -180, 135);
						else if(PressingTrick == 5 || PressingTrick == 13) TrickCamSelected.localEulerAngles = new Vector3(0, -180, 180);
						else if(PressingTrick == 6 || PressingTrick == 14) TrickCamSelected.localEulerAngles = new Vector3(0, -180, 225);
						else if(PressingTrick == 7 || PressingTrick == 15) TrickCamSelected.localEulerAngles = new Vector3(0, -180, 270);
						else if(PressingTrick == 8 || PressingTrick == 16) TrickCamSelected.localEulerAngles = new Vector3(0, -180, 315);
					}
				}
				
				if(PressingTrick == 0){
					TrickCamSelected.gameObject.SetActive(false);
				}
				
				// Holding special or having page 2 active shows the second trick page instead of
				// the first.
				if(PressingSpecial || ActiveTrickPage == 2){
					if(TrickCamPage1.gameObject.active) TrickCamPage1.gameObject.SetActive(false);
					if(TrickCamPage2.gameObject.active == false) TrickCamPage2.gameObject.SetActive(true);
				}else{
					if(TrickCamPage1.gameObject.active == false) TrickCamPage1.gameObject.SetActive(true);
					if(TrickCamPage2.gameObject.active) TrickCamPage2.gameObject.SetActive(false);
				}
			}
		}else{//not in air
			if(TrickCam && TrickCam.gameObject.active)
				TrickCam.gameObject.SetActive(false);
		}
		
		if(Grounded == true){
			SaltoObj.localEulerAngles = Vector3.zero;
			
			// High drag from 0.2 s after a jump keeps the grounded rider stuck to the surface. In
			// the air drag is zero so jumps are not damped.
			if(Time.time > JumpTime + 0.2f){
				_rigidbody.drag = 20;
				_rigidbody.angularDrag = 10;
			}
			// When not falling, any model pose other than exactly forward (0) or back (180) is
			// snapped to 0.
			if(!Falling && Model.localEulerAngles != new Vector3(0, 180, 0) && Model.localEulerAngles != new Vector3(0, 0, 0))
				Model.localEulerAngles = Vector3.zero;
			
			if(Manual == 0)
				ReleaseTrickName();
		}else{
			_rigidbody.drag = 0;
			_rigidbody.angularDrag = 0;
		}
		
		//for 3d model orientation
		float tmpmodelrot = Model.localEulerAngles.y;
		// In the air on a vert the reported heading is flipped by 180; e.g. 270 becomes 450,
		// wrapped to 90.
		if(VertPoint != Vector3.zero && Grounded == false){
			tmpmodelrot +=180;
			if(tmpmodelrot > 360) tmpmodelrot -=360;
		}
		Anim.SetFloat("ModelRotation", tmpmodelrot);
		
		

		// When stopped, everything from here on is replaced by StoppedUpdate. The overlay, drag
		// and heading work above still runs.
		if(Stop)
			StoppedUpdate();
		else
		{

		// N toggles slow motion: any scale other than exactly 1 goes back to 1, otherwise 0.4.
		if(Input.GetKeyUp (KeyCode.N))
			if(Time.timeScale == 1f)
				Time.timeScale = 0.4f;
			else
				Time.timeScale = 1f;
		
		
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;
		
		
		if(Time.timeScale == 0)
			return;
		
		if(DroppingDown) return;
		
		// LockForMove 1 keeps input, balance and jumping alive during the approach, and saturated
		// balance drops the rider off. Any lock holds the rest of Update until MoveTowards reports
		// the position reached.
		if(LockForMove > 0){
			
			if(LockForMove == 1){
				GetHorAndVerInp();
				SpeedFromAngle();
				BalanceCalc();
				CheckForJump();
				
				if(Balance == 1f || Balance == -1f){
					FallOffSlide((int)Balance);
					return;
				}
				
				if(Falling == false)
					PointsForTrick();
			}
			
			if(!MoveTowards()){
				return;
			}
		}
		
		if(Falling == false)
			PointsForTrick();
		
		
		HandleSound();
		
		
		if(Sliding != null || Manual != 0)
		{
			GetHorAndVerInp();
			BalanceCalc();

				if(Sliding){
					
					CheckForSlideChange();
				
					var tmpspeed = Speed/TopSpeed;
					Sounds.SlideSoundVol(tmpspeed);
				
					// The slide origin's height is matched so only horizontal distance counts
					// against SlideDist.
					SlidePos.y = _transform.position.y;
					var distance = Vector3.Distance(_transform.position, SlidePos);
					if(distance > SlideDist){
						ForceStopSlide();
						return;
					}
				
					// Rails on layer 12 allow dropping down: J on PC, or a touch beginning inside
					// GUI slot 1 on touch screens. Touch y is flipped because touch coordinates
					// start at the bottom while the rect starts at the top.
					if(OnPC){
						if(Sliding.gameObject.layer == 12 && Input.GetKeyDown(KeyCode.J)){
							DropDown();
							return;
						}
					}else{
						if(Sliding.gameObject.layer == 12)
						for(int i=0;i < Input.touchCount;i++){
							Vector2 pos = Input.GetTouch(i).position;
							pos.y = Screen.height - pos.y;
							if(Input.GetTouch(i).phase == TouchPhase.Began){
								
								if(new Rect(_ScreenWidth * GUIPositions[1].x,_ScreenHeight * GUIPositions[1].y, _ScreenWidth*GUISizes[1].x, _ScreenWidth * GUISizes[1].y).Contains(pos)){
									DropDown();
									return;
								}
							}
						}
					}
					
					SpeedFromAngle();
				
					CheckForJump();				
					// Slides move by Translate at Speed rather than through the rigidbody.
					_transform.Translate(Vector3.forward* Time.deltaTime * Speed);
				
					if(Balance == 1f || Balance == -1f)
						FallOffSlide((int)Balance);
				
					// Leaving a surface that IsSlopeVert accepts ends the slide with a fall.
					if(!IsSlopeVert())
					{
						ForceStopSlide();
						StartCoroutine(Fall(true));
					}
					return;
				}
			
				// At full balance (±1), the manual ends cleanly only on the side that matches its
				// type. Riding forward, Manual 1 needs -1 and Manual 2 needs +1; fakie reverses
				// this. The other side falls.
				if(Balance == 1f || Balance == -1f)
				if(	(!RunningFakie && ((Manual == 1 && Balance == -1f) || (Manual == 2 && Balance == 1f))) 
	    		|| 		(RunningFakie && ((Manual == 1 && Balance == 1f) || (Manual == 2 && Balance == -1)))
				){
					StartCoroutine(StopMan());
					
					Manual = 0;
					Anim.SetInteger("Manual", Manual);
					
					Balance = 0;
					BalanceSpeed = 0.4f;
					BalanceMeter.gameObject.SetActive(false);
					
					ReleaseTrickName();
					
					// A clean exit closes the trick line and clears the current trick.
					EndTrickLine(true,false,1);
					CurrentTrick = 0;
				}else{
					StartCoroutine(Fall(true));
				}
		}else{
			if(BalanceMeter && BalanceMeter.gameObject.activeInHierarchy)
				BalanceMeter.gameObject.SetActive(false);

		}
		
		GetHorAndVerInp();
		

		// A falling rider gets no input, and Speed is pinned at 0.01.
		if(Falling){
			HorInp = 0;
			VerInp = 0;
		}
		
		if(Falling == false){
			Anim.SetFloat("Turn", HorInp);
			Anim.SetFloat("Speed", VerInp);
			Anim.SetFloat("Crouch", JumpCharge);
			
			// Wheel speed is Speed/8, negative when riding fakie. ActSpeed is Speed/17 capped at
			// 1; e.g. Speed 8.5 gives 0.5.
			var tmpwspeed = Speed/8f;
			if(RunningFakie == true)
				tmpwspeed *= -1;
			Anim.SetFloat("WheelSpeed", tmpwspeed);
			
			float tmpactspeed = Speed;
			tmpactspeed /= 17f;
			if(tmpactspeed > 1f)
				tmpactspeed = 1f;
			Anim.SetFloat("ActSpeed", tmpactspeed);
		}else{
			Speed = 0.01f;
		}
		
		// On a rideable slope the rider moves forward and challenge slot 7 accumulates distance
		// scaled by 1/1609. Otherwise, above speed 9 the rider falls, and below it stops and, if
		// grounded, is pushed back at 5.
		if(VertPoint == Vector3.zero && !Trannying){
			if(IsSlope()){
				_transform.Translate(Vector3.forward * Speed * Time.deltaTime);
				MenToMap.GetComponent<MenuToMap>().NewChalVals[7] += Speed * Time.deltaTime/1609;
			}else{
			
				if(Speed > 9f){
					StartCoroutine(Fall(true));
					return;
				}
				Speed = 0.01f;
				VerInp = 0f;
				
				Vector3 tmp_vel = transform.forward* -1f;
				if(Grounded) _rigidbody.velocity = tmp_vel*5f;
			}
		}
		
		Grounded = IsGrounded();
		
		// On a vert, challenge slot 4 counts air minutes, and Grounded is forced false so ground
		// handling is skipped.
		if(VertPoint != Vector3.zero){
			MenToMap.GetComponent<MenuToMap>().NewChalVals[4] += Time.deltaTime/60f;
			MoveOnVert();
			Grounded = false;
		}
		
		if(Grounded && VertPoint == Vector3.zero){
			
			// The air-to-ground edge triggers Land once.
			if(GroundLastFrame == false)
				Land();
			
			if(PointsLabel && Manual == 0)
				EndTrickLine(true, false, 1);
			
			if(Speed >= 0)
				CheckForJump();
			
			GetOrLooseSpeed();
			
			// Roll is mapped to -180..180. Beyond ±8 at speed above 0.5 the rider yaws against it
			// at roll degrees per second, e.g. roll 20 gives -20 degrees per second. Steering adds
			// HorInp × Handling, reversed when Speed is negative.
			var rotval = _transform.eulerAngles.z;
			if(rotval > 180f)
				rotval -= 360f;
			
			float degturn = 0f;
			
			
			if(rotval > 8f || rotval < -8f) if(Speed > .5f) degturn = Time.deltaTime*-rotval;
			if(Speed >= 0) degturn += HorInp*Time.deltaTime*Handling;
			else degturn += HorInp*Time.deltaTime*Handling*-1f;
			
			if(degturn != 0) _transform.Rotate(Vector3.up *degturn);
		}
		
		
		if(Grounded == false && !Trannying){//In air
			// Takeoff frame: unless falling, landing prediction starts (not on a vert), charge and
			// flip counters reset, and any manual ends.
			if(GroundLastFrame == true){//just lifted off
				
				if(Falling) return;
				
				if(VertPoint == Vector3.zero)
					StartCoroutine(CalcLanding());
				
				JumpCharge = 1f;
				
				if(BalanceMeter) BalanceMeter.gameObject.SetActive(false);
				
				Anim.SetBool("Fly", true);
				if(Manual == 0)
					ReleaseTrickName();
				
				InAirSince = Time.time;
				FlippedThisJump = 0;
				FlippedTmp = 0;
				
				Anim.SetInteger("Manual", 0);
				Manual = 0;
				
				if(_rigidbody.isKinematic == false)
					_rigidbody.angularVelocity = Vector3.zero;
			}
			
			if(_rigidbody.isKinematic == false)
				_rigidbody.angularVelocity = Vector3.zero;
			
			// Air on vert was counted above.
			if(VertPoint == Vector3.zero)
				MenToMap.GetComponent<MenuToMap>().NewChalVals[4] += Time.deltaTime/60f;

			
			SpeedWhenFlying();
			

			// Stuck detection: a barely sinking, nearly motionless rider for more than 0.6 s is
			// nudged 1 unit right and made to fall.
			if(_rigidbody.velocity.y < 0 && _rigidbody.velocity.y > -0.2f && _rigidbody.velocity.magnitude < 0.1f){
				GlitchCount2 += Time.deltaTime;
				if(GlitchCount2 > 0.6f){
					GlitchCount2 = 0f;
					_transform.Translate(Vector3.right);
					StartCoroutine(Fall(true));
					return;
				}
			}else
				GlitchCount2 = 0;
			
			// Still rising more than 1 s after the jump (outside tutorials) for more than 10
			// consecutive frames counts as a glitch and forces a fall. This is counted in frames,
			// so the duration depends on frame rate.
			if(_rigidbody.velocity.y > 0.1f && Time.time > 1f && Time.time - JumpTime > 1f && !DoingTutorial){
				GlitchCount ++;
				if(GlitchCount > 10){
					GlitchCount = 0;
					StartCoroutine(Fall(true));
					return;
				}
			}else
				GlitchCount = 0;
			
			if(VertPoint == Vector3.zero)
				RetOp();
			

			// The ray starts 0.4 ahead and 0.3 down and looks 0.95 toward the wall side. The rider
			// is kept 0.51 to 0.53 from the wall: at 0.6 it moves 0.07 closer. A tilted normal or
			// a missed ray ends the wall ride and resets switch stance.
			if(WallRiding){
				Vector3 PlusPos = _transform.position + _transform.forward* 0.4f;
				
				PlusPos += _transform.up * -0.3f;
				
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(PlusPos, _transform.right* WallRideSide, out hit, 0.95f, (int)GroundMask)){
					
					if(hit.distance > 0.53f)
						_transform.Translate(Vector3.right* WallRideSide* -(0.53f-hit.distance));
					
					if(hit.distance < 0.51f)
						_transform.Translate(Vector3.right* -WallRideSide *(0.51f-hit.distance));
					
					_transform.right = hit.normal * -WallRideSide;
					
					if(hit.normal.y > 0.02f || hit.normal.y < -0.02f){
						WallRiding = false;
						WallRideSide = 0;
						Anim.SetInteger("WallRide", WallRideSide);
						Anim.SetBool("Switch", false);
						RunningFakie= false;
					}
				}else{
					WallRiding = false;
					WallRideSide = 0;
					Anim.SetInteger("WallRide", WallRideSide);
					Anim.SetBool("Switch", false);
					RunningFakie= false;
				}
				
				CheckForJump();
			}else{
				FlipHorAndFlipVer();
				
			}
		}
		
		CheckForTricks();
		
		if(SaltoDir != 0){
			// Each extra salto adds 20% speed, capped at double; e.g. SaltoTimes 3 gives 1.4.
			var saltoSpeedMult = 1f;
			saltoSpeedMult += (SaltoTimes-1)* 0.2f;
			
			if(saltoSpeedMult > 2) saltoSpeedMult = 2f;
			
			// SaltoRotated counts degrees regardless of direction. At 360 a pending double
			// restarts the count once, otherwise the salto ends.
			SaltoRotated += Time.deltaTime* SaltoSpeed * saltoSpeedMult;
			if(SaltoRotated < 360f)
				SaltoObj.Rotate(Vector3.right * Time.deltaTime * SaltoSpeed * saltoSpeedMult * SaltoDir);
			else
			if(SaltoDouble == true){
				SaltoRotated = 0;
				SaltoDouble = false;
			}else
				SaltoDir = 0;
		}
		
		// On a tranny GroundLastFrame is left untouched, so no takeoff or landing edge fires
		// during the transition.
		if(Trannying){
			CheckForTricks();
			FlipHorAndFlipVer();
		}else{
			GroundLastFrame = Grounded;
		
			// Being grounded mid-trick falls unless the rider is in a slide state, the trick is a
			// manual, or the trick is 38 to 41.
			if(Grounded && CurrentTrick != 0){
				if(!IsStateSlide() 
					&& !IsManual(CurrentTrick-1) 
					&& CurrentTrick != 38 
					&& CurrentTrick != 39 
					&& CurrentTrick != 40 && CurrentTrick != 41) StartCoroutine(Fall(true));
			}
		}
		}
	}
}
