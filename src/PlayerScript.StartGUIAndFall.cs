/*
 * Sets up and drives the player's on-screen touch controls and their surroundings. Start runs as a
 * coroutine: it caches components, reads PlayerPrefs into control, camera and sound settings,
 * waits one frame, and then builds the camera target and the trick camera. LoadDefaultGUI fills
 * GUIPositions, the normalized slot table that OnGUI scales by the cached screen size every frame,
 * so each drawn button depends on the slot index it reads. Fall and DoTrannying are coroutines
 * that reset or move the player over several frames, while ResetPlayer does an instant reset.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
public partial class PlayerScript : MonoBehaviour
{
 public virtual void LoadDefaultGUI()
 //Called when the player is already in the parent script
 { 
  // Fak places the top of a square 0.3 screen widths tall so that its bottom edge meets the screen
  // bottom; at 1920x1080, (1080 - 576) / 1080 gives 0.467.
  float Fak = (_ScreenHeight-_ScreenWidth*0.3f)/_ScreenHeight;
  //Basic Gui positions
  Vector2[] GUIPos = new Vector2[]
  {
   new Vector2 (0.02f,0.45f), //JumpCircle
   new Vector2 (0.75f,0.4f), //Show Trick Menu
   new Vector2 (0.75f,0.3f), //FlipForw
   new Vector2 (0.75f,0.5f), //FlipBack
   new Vector2 (0.85f,0.3f), //Forward Button
   new Vector2 (0.85f,0.5f), //Backward Button
   new Vector2 (0.65f,0.6f), //Left Button
   new Vector2 (0.85f,0.6f), //Right Button
   new Vector2 (0.91f,0.02f), //Show move options
   new Vector2 (0.32f,0.72f), //Manual Button
   new Vector2 (0.7f,Fak), //TrickCam,
   new Vector2 (0.4f,0.01f), //TrickInLine
   new Vector2 (0.35f,0.5f), //JoyStickBack
   new Vector2 (0.35f,0.58f), //JoyStickStick
   new Vector2 (0.35f,0.65f), //Text where you can type your tricksline
   new Vector2 (0.02f,0.38f), //Grinding text
   new Vector2 (0f,0.01f), //Change trick page
  };
  // The overrides run in order and later ones win; with ControlWith 1 and ToChangeTrickPage 1,
  // slot 1 ends at (0.8, 0.28), not (0.8, 0.32).
  if (ControlWith == 1)
  {
   GUIPos[1] = new Vector2 (0.8f,0.32f);
   GUIPos[2] = new Vector2 (0.74f,0.28f);
   GUIPos[3] = new Vector2 (0.85f,0.28f);
  }
  if (ControlWith == 2)
  {
   // In layout 2, slots 2 and 4 share one position and slots 3 and 5 share another, so the flip
   // and speed buttons overlap. OnGUI draws the flip buttons only in the air and the speed buttons
   // only on the ground.
   GUIPos[1] = new Vector2 (0.75f,0.6f);
   GUIPos[2] = new Vector2 (0.75f,0.43f);
   GUIPos[3] = new Vector2 (0.75f,0.77f);
   GUIPos[4] = new Vector2 (0.75f,0.43f);
   GUIPos[5] = new Vector2 (0.75f,0.77f);
  }
  // Changing the trick page with its own button (ToChangeTrickPage 1) moves slots 2 and 3, and in layout 1 slot 1 too, as the menu's default layout does.
  if (ToChangeTrickPage == 1 && ControlWith == 0)
  {
   GUIPos[2] = new Vector2 (0.75f,0.2f);
   GUIPos[3] = new Vector2 (0.75f,0.6f);
  }
  if (ToChangeTrickPage == 1 && ControlWith == 1)
  {
   GUIPos[1] = new Vector2 (0.8f,0.28f);
   GUIPos[2] = new Vector2 (0.7f,0.28f);
   GUIPos[3] = new Vector2 (0.9f,0.28f);
  }
  // The whole array is replaced, so OnGUI and Start see a consistent set of slots from this point
  // on.
  GUIPositions = GUIPos;
 }
 
 public virtual void ResetPlayer()
 //Called when the player is already in the parent script
 {
  // Anim is assigned in Start, so a call made before that does nothing at all, and it leaves even
  // the non-animator fields unchanged.
  if (!Anim) return;
  //Set all the things that need to be set to default
  RunningFakie = false;
  Model.localEulerAngles = Vector3.zero;
  Anim.SetFloat("Turn",0f);
  Anim.SetBool("Switch",false);
  Anim.SetFloat("Speed",0f);
  Anim.SetBool("Fly",false);
  Anim.SetInteger("Trick",0);
  Anim.SetInteger("Slide",0);
  
  Anim.SetInteger("Manual",0);
  // JumpCharge 1 hides the charge ring, because OnGUI draws that ring only while JumpCharge is
  // below 1.
  Anim.SetFloat("Crouch",1);
  Manual = 0;
  JumpCharge = 1;
  Anim.Play("Stopped");
 }
 
 public IEnumerator Start()
 //Called when the game is started
 {
  //Setting basic values
  Anim = Model.GetComponent(typeof(Animator)) as Animator;
  // PlayerPrefs returns 0 for a missing key, so every setting read here defaults to 0 on a fresh
  // install.
  FirstPerson = PlayerPrefs.GetInt("FirstPersonCameraEnabled");
  _ScreenWidth = Screen.width;
  _ScreenHeight = Screen.height;
  _transform = transform; 
  _rigidbody = GetComponent<Rigidbody>();
  SaltoObj = _transform.Find("LandAngleObj/SaltoObj");
  //Giving the trick states their hashes
  int i;
  // TrickStates must be at least as long as TrickStateNames. Each entry holds the full-path hash
  // "Base Layer.<name>", which matches the form that Animator state info reports.
  for (i=0;i<TrickStateNames.Length;i++) 
  {
   TrickStates[i] = Animator.StringToHash("Base Layer."+TrickStateNames[i]);
  }
  Sounds = _transform.Find("Sounds").GetComponent(typeof(SoundScript)) as SoundScript;
  //Setting the rigidbodies center of mass
  _rigidbody.centerOfMass = CenterOfMass;
  // GameObject.Find returns null when no object has this exact name, and reading .transform then
  // throws, which stops the coroutine.
  MenToMap = GameObject.Find("MenuToMapPfb(Clone)").transform;
  ControlWith = PlayerPrefs.GetInt("ControlWith");
  ToFlyOut = PlayerPrefs.GetInt("ToFlyOut");
  ToChangeTrickPage = PlayerPrefs.GetInt("ToChangeTrickPage",0);
  MainCam = GameObject.FindGameObjectWithTag("MainCamera").transform;
  // Everything below runs one frame later, so BalanceMeter, CamFollowObj, TrickCam and the
  // renderer list are still unset during the first frame.
  yield return 0;
  BalanceMeter = MainCam.Find("BalanceMeter");
  BalanceFront = BalanceMeter.Find("BalanceFront");
  BalanceMeter.gameObject.SetActive(false); 
  //Setting up camera target
  var CamTarget = new GameObject();
  CamTarget.transform.parent = _transform;
  CamTarget.transform.position = _transform.position;
  CamTarget.transform.rotation = _transform.rotation;
  float yPose = CamTarget.transform.position.y + 0.176f; 
  Vector3 camTargetPos = CamTarget.transform.position;
  camTargetPos.y = yPose;
  CamTarget.transform.position = camTargetPos;
  float CamTransX = PlayerPrefs.GetFloat("CamTargetX");
  CamTarget.transform.position += _transform.right*CamTransX;
  (MainCam.GetComponent(typeof(SmoothFollow)) as SmoothFollow  ).target = CamTarget.transform;
  CamFollowObj = CamTarget;
  //Setting camera follow settings
  float camSetting = PlayerPrefs.GetFloat("CamDistance");
  (MainCam.GetComponent(typeof(SmoothFollow)) as SmoothFollow  ).distance = camSetting;
  camSetting = PlayerPrefs.GetFloat("CamHeight");
  (MainCam.GetComponent(typeof(SmoothFollow)) as SmoothFollow  ).height = camSetting;
  // One damping value drives both the height damping and the rotation damping.
  camSetting = PlayerPrefs.GetFloat("CamDamping");
  (MainCam.GetComponent(typeof(SmoothFollow)) as SmoothFollow  ).heightDamping = camSetting;
  (MainCam.GetComponent(typeof(SmoothFollow)) as SmoothFollow  ).rotationDamping = camSetting;
  //Giving player extra skills
  GetExtraSkills();
  //Muting the game if needed
  if (PlayerPrefs.GetInt("Mute") == 1) AudioListener.volume = 0;
  else AudioListener.volume = 1;
  i = 0;
  // Only direct children of Model are visited. Active children that have a SkinnedMeshRenderer
  // fill ActivePlayerRenderers from index 0, so the array must be large enough to hold them all.
  foreach (Transform child in Model)
  {
   if (child.gameObject.activeSelf && child.GetComponent(typeof(SkinnedMeshRenderer)))
   {
    ActivePlayerRenderers[i] = child.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
    i++;
   }
  }
  //Setting up the trick cam
  TrickCam = (Instantiate(TrickCamPfb,Vector3.zero,Quaternion.identity) as GameObject).transform;
  (TrickCam.GetComponent(typeof(Camera)) as Camera).rect = new Rect(GUIPositions[0].x,1-GUIPositions[0].y-0.3f*Screen.width/Screen.height,0.3f,0.3f*Screen.width/Screen.height);
  // Viewport y grows upward while GUI y grows downward, so the rect is flipped with 1 - y -
  // height. The height 0.3*W/H keeps the view square in pixels: at 1920x1080 it is 0.533, and with
  // slot 0 at y 0.45 the viewport y is 0.017.
  TrickCamSelected = TrickCam.Find("BMXWheelChangeableblend/Selected");
  TrickCamPage1 = TrickCam.Find("BMXWheelChangeableblend/Page1");
  TrickCamPage2 = TrickCam.Find("BMXWheelChangeableblend/Page2");
  // Page 2 starts hidden, and the whole trick camera starts inactive until something enables it.
  TrickCamPage2.gameObject.SetActive(false);
  TrickCam.gameObject.SetActive(false);
 }

 public virtual void OnGUI()
 //Called when a new frame is drawed
 {
  //Setting map depth etc.
  GUI.depth = 1;
  // At 1920 pixels wide the base font is 67, and the trick-line block below resets it to this
  // value.
  GUI.skin.label.fontSize = (int)(_ScreenWidth*0.035f);
  // The two page icons appear only when pages are not changed with a dedicated button. The yellow
  // texture marks the active page, and the second icon sits 0.045 widths to the right and 0.04
  // heights higher.
  if (!DoingTutorial) if (ToChangeTrickPage == 0)
  {
   if (ActiveTrickPage == 1) 
   {
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[0].x,_ScreenHeight*GUIPositions[0].y,_ScreenWidth*0.035f,_ScreenWidth*0.035f),TrickPage1Yel);
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[0].x+_ScreenWidth*0.045f,_ScreenHeight*GUIPositions[0].y-_ScreenHeight*0.04f,_ScreenWidth*0.035f,_ScreenWidth*0.035f),TrickPage2);
   } else {
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[0].x,_ScreenHeight*GUIPositions[0].y,_ScreenWidth*0.035f,_ScreenWidth*0.035f),TrickPage1);
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[0].x+_ScreenWidth*0.045f,_ScreenHeight*GUIPositions[0].y-_ScreenHeight*0.04f,_ScreenWidth*0.035f,_ScreenWidth*0.035f),TrickPage2Yel);
   }
  }

  //Trickinline
  if ( TricksInLine > 1 )
  {
   // GUI.skin is shared by every later label, so the temporary alignment and font size are undone
   // right after drawing.
   var oldAlignment = GUI.skin.label.alignment;
   GUI.skin.label.alignment = TextAnchor.UpperLeft;
   GUI.skin.label.fontSize = (int)(_ScreenWidth*0.025f);
   var s = "<color=#0076FFFF>" + TricksInLineText + "</color>";
   // This rect takes its height from the screen height, while most other rects use the screen
   // width for both sides so they stay square.
   GUI.Label(new Rect(_ScreenWidth*GUIPositions[14].x,_ScreenHeight*GUIPositions[14].y,_ScreenWidth*GUISizes[14].x,_ScreenHeight*GUISizes[14].y),s);
   GUI.skin.label.alignment = oldAlignment;
   GUI.skin.label.fontSize = (int)(_ScreenWidth*0.035f);
  }
  
  if (ControlWith == 1) if (!DoingTutorial || TutorialMaster.ShowMovementButton)
  {
   GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[10].x,_ScreenHeight*GUIPositions[10].y,_ScreenWidth*GUISizes[10].x,_ScreenWidth*GUISizes[10].y),JoyStickBack);
   // The knob moves against FakeMove, clamped to 0.1 screen widths. At width 1000 with HorInp 1
   // and FakeVerInp 1, FakeMove is (-100, 100) and its length 141 is clamped to 100, so the knob
   // sits at center + (70.7, -70.7), up and to the right. With zero input the normalized vector is
   // zero and the knob stays centered.
   var FakeMove = new Vector2(HorInp, FakeVerInp);
   FakeMove.x *= Screen.width * -0.1f;
   FakeMove.y *= Screen.width * 0.1f;
   var center = new Vector2(_ScreenWidth*GUIPositions[10].x+_ScreenWidth*GUISizes[10].x*0.5f,_ScreenHeight*GUIPositions[10].y+_ScreenWidth*GUISizes[10].y*0.5f);
   var Len = Vector2.Distance(center, (center+FakeMove));
   if (Len > Screen.width * 0.1f) Len = Screen.width * 0.1f;
   var Dir = (center-(center+FakeMove)).normalized * Len;
   var NewPos = center + Dir;
   GUI.DrawTexture(new Rect(NewPos.x-Screen.width*0.05f,NewPos.y-Screen.width*0.05f,Screen.width*0.1f,Screen.width*0.1f),JoyStickStick);
  }
  if (ControlWith == 2) if (!DoingTutorial || TutorialMaster.ShowMovementButton)
  {
   // The highlight is drawn before the arrows so the arrow textures appear on top of it.
   if (FingerOnTurn == 1) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[6].x,_ScreenHeight*GUIPositions[6].y,_ScreenWidth*GUISizes[6].x,_ScreenWidth*GUISizes[6].y),SelectText);
   if (FingerOnTurn == 2) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[7].x,_ScreenHeight*GUIPositions[7].y,_ScreenWidth*GUISizes[7].x,_ScreenWidth*GUISizes[7].y),SelectText);
   GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[6].x,_ScreenHeight*GUIPositions[6].y,_ScreenWidth*GUISizes[6].x,_ScreenWidth*GUISizes[6].y),LeftText);
   GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[7].x,_ScreenHeight*GUIPositions[7].y,_ScreenWidth*GUISizes[7].x,_ScreenWidth*GUISizes[7].y),RightText);
  }
  if (!Sliding)
  {
   if (!DoingTutorial || (DoingTutorial && TutorialMaster.ShowManualButton))
   {
    // Manual 2 highlights the top half of the button and Manual 1 the lower half, which is offset
    // down by half the button's width.
    if (Manual == 2) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[9].x,_ScreenHeight*GUIPositions[9].y,_ScreenWidth*GUISizes[9].x,_ScreenWidth*GUISizes[9].y*0.5f),SelectText);
    if (Manual == 1) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[9].x,_ScreenHeight*GUIPositions[9].y+_ScreenWidth*GUISizes[9].x*0.5f,_ScreenWidth*GUISizes[9].x,_ScreenWidth*GUISizes[9].y*0.5f),SelectText);
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[9].x,_ScreenHeight*GUIPositions[9].y,_ScreenWidth*GUISizes[9].x,_ScreenWidth*GUISizes[9].y),ManualTexture);
   }
  } else
   if (!DoingTutorial)
   {
    if (Manual == 2) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[9].x,_ScreenHeight*GUIPositions[9].y,_ScreenWidth*GUISizes[9].x,_ScreenWidth*GUISizes[9].y*0.5f),SelectText);
    if (Manual == 1) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[9].x,_ScreenHeight*GUIPositions[9].y+_ScreenWidth*GUISizes[9].x*0.5f,_ScreenWidth*GUISizes[9].x,_ScreenWidth*GUISizes[9].y*0.5f),SelectText);
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[9].x,_ScreenHeight*GUIPositions[9].y,_ScreenWidth*GUISizes[9].x,_ScreenWidth*GUISizes[9].y),ManualTexture);
   }
  if (!Grounded && !Sliding && !WallRiding)
  {
   if (!DoingTutorial || (DoingTutorial && TutorialMaster.ShowFlipButton))
   {
    // The special button appears only in the mode that uses a dedicated page-change button.
    if (ToChangeTrickPage == 1)
    {
      if (PressingSpecial) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[1].x,_ScreenHeight*GUIPositions[1].y,_ScreenWidth*GUISizes[1].x,_ScreenWidth*GUISizes[1].y),SpecialSelect); 
      GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[1].x,_ScreenHeight*GUIPositions[1].y,_ScreenWidth*GUISizes[1].x,_ScreenWidth*GUISizes[1].y),SpecialTexture);
    }
    if (PressingFlipForw) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[2].x,_ScreenHeight*GUIPositions[2].y,_ScreenWidth*GUISizes[2].x,_ScreenWidth*GUISizes[2].y),SelectText);
    if (PressingFlipBack) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[3].x,_ScreenHeight*GUIPositions[3].y,_ScreenWidth*GUISizes[3].x,_ScreenWidth*GUISizes[3].y),SelectText);
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[2].x,_ScreenHeight*GUIPositions[2].y,_ScreenWidth*GUISizes[2].x,_ScreenWidth*GUISizes[2].y),FlipForwTexture);
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[3].x,_ScreenHeight*GUIPositions[3].y,_ScreenWidth*GUISizes[3].x,_ScreenWidth*GUISizes[3].y),FlipBackTexture);
   }
  } else 
  {
   if (!DoingTutorial || (DoingTutorial && TutorialMaster.ShowJumpButton)) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[0].x,_ScreenHeight*GUIPositions[0].y,_ScreenWidth*GUISizes[0].x,_ScreenWidth*GUISizes[0].y),JumpCircle1Text);
   if (JumpCharge < 1)
   {
    // The first width computed here is overwritten, so only Fac shapes the ring. With JumpCharge
    // 0.45, Fac is 1 and PosCorrect is 0. With JumpCharge 0.95, Fac is 0.5 and the smaller ring
    // shifts by 0.075 screen widths.
    var NewYWith = _ScreenWidth*0.3f;
    NewYWith *= JumpCharge;
    var PosCorrect = (_ScreenWidth*0.3f-NewYWith)/2;
    NewYWith = _ScreenWidth*0.3f;
    var Fac = 1.45f - JumpCharge;
    NewYWith *= Fac;
    PosCorrect = (_ScreenWidth*0.3f-NewYWith)/2;
    GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[0].x+PosCorrect,_ScreenHeight*GUIPositions[0].y+PosCorrect,_ScreenWidth*GUISizes[0].x*Fac,_ScreenWidth*GUISizes[0].x*Fac),JumpCircle2Text);
   }
   if (!Sliding)
   {
    if (ControlWith == 0 || ControlWith == 2) if (!DoingTutorial || (DoingTutorial && TutorialMaster.ShowMovementButton))
    {
     if (FingerOnSpeed == 1) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[4].x,_ScreenHeight*GUIPositions[4].y,_ScreenWidth*GUISizes[4].x,_ScreenWidth*GUISizes[4].y),SelectText);
     if (FingerOnSpeed == 2) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[5].x,_ScreenHeight*GUIPositions[5].y,_ScreenWidth*GUISizes[5].x,_ScreenWidth*GUISizes[5].y),SelectText);
     GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[4].x,_ScreenHeight*GUIPositions[4].y,_ScreenWidth*GUISizes[4].x,_ScreenWidth*GUISizes[4].y),ForwText);
     GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[5].x,_ScreenHeight*GUIPositions[5].y,_ScreenWidth*GUISizes[5].x,_ScreenWidth*GUISizes[5].y),BackText);
    }
   } else if (Sliding.gameObject.layer == 12) GUI.DrawTexture(new Rect(_ScreenWidth*GUIPositions[1].x,_ScreenHeight*GUIPositions[1].y,_ScreenWidth*GUISizes[1].x,_ScreenWidth*GUISizes[1].y),DropDownText); 
  }
 }

 public virtual void Main()
 //Called when the player is already in the parent script
 {

 }

 public IEnumerator Fall(bool rag)
 //Called when the player already in the parent script or when some other object needs it
 {
  // The guard stops a second fall from overlapping the first. Falling is set before the first
  // yield, so a call in the same frame also returns here.
  if (Falling) yield break;
  if (DoingTutorial) TutorialMaster.Fallen();
  LandAngleObj.localEulerAngles = Vector3.zero;
  Anim.SetFloat("Turn",0);
  Anim.SetFloat("Speed",0);
  Anim.SetBool("Fly",false);
  Anim.SetInteger("Trick",0);
  Anim.SetInteger("Slide",0);
  Anim.SetInteger("Manual",0);
  Anim.SetBool("Switch",false);
  Anim.Play("Stopped");
  Manual = 0;
  // The ragdoll path waits 1.5 seconds, while the other path blinks the renderers instead.
  if (rag) DoRagDoll();
  RunningFakie = false;
 
  BalanceMeter.gameObject.SetActive(false);
 
  Falling = true;
  ReleaseTrickName();
  ResetVariety();
  EndTrickLine(false,false,1);
  Balance = 0;
  BalanceSpeed = 0.4f;
  CurrentTrick = 0;
  _rigidbody.isKinematic = false;
  JumpCharge = 1;
  WallRiding = false;
  WallRideSide = 0;
  Anim.SetInteger("WallRide",WallRideSide);
  Doubler = 0;
  SideJump = false;
  VertPoint = Vector3.zero;
  IsCalcLandingRunning = false;
  ResetSalto();
  Model.localEulerAngles = Vector3.zero;
  LandAngleObj.localEulerAngles = Vector3.zero;
  Speed = 0;
 
  if (rag)
  {
   (MenToMap.GetComponent(typeof(MenuToMap)) as MenuToMap).Fallen();
   yield return new WaitForSeconds(1.5f);
  }
  else
  {
   var Active = false;
   // The five toggles go hidden, shown, hidden, shown, hidden over about 0.5 seconds. The call
   // that follows forces the renderers visible again.
   for (int i=0;i<5;i++)
   {
    SetActivePlayerRenderers(Active);
    Active = !Active;
    yield return new WaitForSeconds(0.1f);
   }
  }
  SetActivePlayerRenderers(true);
  // Falling is cleared only after the wait, so new falls are ignored for the whole blink or
  // ragdoll period.
  Falling = false;
 
  if (rag)
  {
   (MainCam.GetComponent(typeof(SmoothFollow)) as SmoothFollow  ).target = CamFollowObj.transform;
   // After a ragdoll, both cameras are pointed back at the player, and the ragdoll is found by its
   // clone name and destroyed.
   if (FirstPerson != 0) (MainCam.GetComponent(typeof(FirstPersonCamera)) as FirstPersonCamera  ).SetCameraTo(Model);
   Destroy(GameObject.Find("bmxPlayerRag(Clone)"));
  }
 }

 /// <summary>
 /// Moves the player in two timed phases and then hands it back to physics. If time is zero or
 /// negative, both loops are skipped and only the final steps run.
 /// </summary>
 public IEnumerator DoTrannying(Vector3 pos, Quaternion rot, float time)
 {
  var t = 0.0f;
  var timetemp = time;
  var startRot = this.transform.rotation;
  timetemp *= 0.5f;
  // The first phase lasts time/2. The body rises 2 units per second and moves forward 1 unit per
  // second in its own space while it turns toward rot.
  while( timetemp > 0 )
  {
   timetemp -= Time.deltaTime;
   Vector3 risePos = _transform.position;
   risePos.y = _transform.position.y+Time.deltaTime*2;
   _transform.position = risePos;
   _transform.Translate(Vector3.forward*Time.deltaTime);
   // t keeps counting into the second phase, and t*1.2 reaches 1 once t is 0.83. Quaternion.Lerp
   // clamps its factor, so the rotation finishes before the move does. With time 1, the first
   // phase ends near t 0.5 with a factor of 0.6.
   t += Time.deltaTime / time;
   this.transform.rotation = Quaternion.Lerp(startRot, rot, t*1.2f);
   yield return 0;
  }
  var startPos = _transform.position;
  timetemp = time;
  var posT = 0.0f;
  // The second phase lasts a full time and blends linearly from wherever the rise ended to pos.
  // Vector3.Lerp clamps posT, so overshoot on the last frame cannot pass pos.
  while( timetemp > 0 )
  {
   posT += Time.deltaTime / time;
   t += Time.deltaTime / time;
   timetemp -= Time.deltaTime;
   this.transform.position = Vector3.Lerp(startPos, pos, posT);
   this.transform.rotation = Quaternion.Lerp(startRot, rot, t*1.2f);
   yield return 0;
  }
  // Clearing Trannying and turning physics back on happen only after both phases complete.
  Trannying = null;
  _rigidbody.isKinematic = false;
  SuperAllignWithGround();
 }
}
