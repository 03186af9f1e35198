using UnityEngine;
using System.Collections;

public partial class PlayerScript : MonoBehaviour
{
 Rect SlotRect(int i)
 //A HUD slot as OnGUI draws it: positions scale with the screen, both sizes with its width
 {
  return new Rect(_ScreenWidth*GUIPositions[i].x,_ScreenHeight*GUIPositions[i].y,_ScreenWidth*GUISizes[i].x,_ScreenWidth*GUISizes[i].y);
 }

 bool Touching(Rect r)
 //Touches count y from the bottom, GUI rects from the top
 {
  for (int i=0;i<Input.touchCount;i++)
  {
   Vector2 pos = Input.GetTouch(i).position;
   pos.y = Screen.height-pos.y;
   if (r.Contains(pos)) return true;
  }
  return false;
 }

 public virtual void GetHorAndVerInp()
 //HorInp turns (-1 left..1 right), VerInp pedals (1) or brakes (-1): arrow keys on PC, else the scheme in ControlWith
 {
  HorInp = VerInp = FakeVerInp = 0;
  FingerOnTurn = FingerOnSpeed = 0;
  //Movement buttons the tutorial hides give nothing
  if (DoingTutorial && !TutorialMaster.ShowMovementButton) return;
  if (OnPC)
  {
   HorInp = Input.GetAxis("Horizontal");
   VerInp = Input.GetAxis("Vertical");
  }
  else if (ControlWith == 1)
  {
   //Joystick: a finger on slot 10 (or up to half its size around it), full at a tenth of the screen width from the centre, as OnGUI draws the knob
   Rect r = SlotRect(10);
   Rect area = new Rect(r.x-r.width*0.5f,r.y-r.height*0.5f,r.width*2f,r.height*2f);
   for (int i=0;i<Input.touchCount;i++)
   {
    Vector2 pos = Input.GetTouch(i).position;
    pos.y = Screen.height-pos.y;
    if (!area.Contains(pos)) continue;
    HorInp = Mathf.Clamp((pos.x-r.x-r.width*0.5f)/(Screen.width*0.1f),-1f,1f);
    FakeVerInp = Mathf.Clamp((r.y+r.height*0.5f-pos.y)/(Screen.width*0.1f),-1f,1f);
   }
   VerInp = FakeVerInp;
  }
  else
  {
   //Tilt (0) or the left and right buttons (2) turn
   if (ControlWith == 0) HorInp = Mathf.Clamp(Input.acceleration.x*2f,-1f,1f);
   else if (Touching(SlotRect(6))) { HorInp = -1; FingerOnTurn = 1; }
   else if (Touching(SlotRect(7))) { HorInp = 1; FingerOnTurn = 2; }
   //The forward and backward buttons show only on the ground, off rails
   if ((Grounded || WallRiding) && !Sliding)
   {
    if (Touching(SlotRect(4))) { VerInp = 1; FingerOnSpeed = 1; }
    else if (Touching(SlotRect(5))) { VerInp = -1; FingerOnSpeed = 2; }
   }
  }
  if (DoingTutorial)
  {
   if (VerInp != 0) TutorialMaster.PlayerPressingForwOrBack();
   if (HorInp != 0) TutorialMaster.PlayerTurning();
  }
 }

 public virtual void CheckForJump()
 //Holding the jump slot (0, or space on PC) crouches: JumpCharge sinks from 1 to 0 in about 0.7 s. Letting go jumps, higher the deeper the crouch
 {
  if (Falling || !Grounded && !Sliding && !WallRiding) return;
  if (DoingTutorial && !TutorialMaster.ShowJumpButton) return;
  if (OnPC ? Input.GetKey(KeyCode.Space) : Touching(SlotRect(0)))
  {
   JumpCharge = Mathf.Clamp(JumpCharge-Time.deltaTime*1.5f,0f,1f);
   if (DoingTutorial) TutorialMaster.PressingJump(JumpCharge);
   return;
  }
  if (JumpCharge >= 1) return;
  float charge = JumpCharge;
  JumpCharge = 1;
  if (DoingTutorial && !TutorialMaster.AllowedToJump()) return;
  ForceStopSlide();
  if (WallRiding)
  {
   //Off a wall, turned 30 degrees away from it
   _transform.Rotate(Vector3.up*-30f*WallRideSide);
   WallRiding = false;
   WallRideSide = 0;
   Anim.SetInteger("WallRide",WallRideSide);
  }
  //4 to 7 upward, a quarter more with full Jump skill. A stopped rider (tutorial) gets it when let go
  var jump = Vector3.up*(4f+3f*(1f-charge))*(1f+0.25f*JumpSkill);
  if (Stop) StopVel = jump;
  else _rigidbody.velocity = jump;
  _rigidbody.drag = 0;
  JumpTime = Time.time;
  Sounds.OneSound(0);
  if (DoingTutorial) StartCoroutine(TutorialMaster.DidJump(charge));
 }

 public virtual void SpeedFromAngle()
 //Gravity along the slope: uphill slows, downhill speeds up
 {
  Speed += Physics.gravity.y*_transform.forward.y*Time.deltaTime;
 }

 public virtual void GetOrLooseSpeed()
 //On the ground: pedalling gains 4 a second up to TopSpeed, braking loses 8 and rolls back down to -2, rolling loses a tenth a second, plus the slope
 {
  SpeedFromAngle();
  if (VerInp > 0.1f) { if (Speed < TopSpeed) Speed += VerInp*4f*Time.deltaTime; }
  else if (VerInp < -0.1f) { if (Speed > -2f) Speed += VerInp*8f*Time.deltaTime; }
  else Speed -= Speed*0.1f*Time.deltaTime;
 }

 public virtual void SpeedWhenFlying()
 //Air drag as CalcLanding predicts it: 1.75 a second above speed 1, 1.2 more above 15. The Air skill keeps up to half of it
 {
  float keep = 1f-0.5f*AirSkill;
  if (Speed > 1f) Speed -= Time.deltaTime*1.75f*keep;
  if (Speed > 15f) Speed -= Time.deltaTime*1.2f*keep;
 }

 public virtual bool IsGrounded()
 //Ground under the front wheel (0.4 ahead, as SuperAllignWithGround probes) or the pivot, along the rider's down: within 0.2 to land, 0.5 to ride on.
 //Riding on, the rider stands on it and follows its slope. Leaving the top of a ramp nose up flies out over it (ToFlyOut 0: pressing back,
 //1: unless crouching) or goes up the vert from VertPoint
 {
  if (Trannying || _rigidbody.velocity.y > 1f) return false;
  var hit = new RaycastHit();
  float reach = Grounded ? 1f : 0.7f;
  if (Physics.Raycast(_transform.position+_transform.up*0.5f+_transform.forward*0.4f,-_transform.up,out hit,reach,GroundMask)
   || Physics.Raycast(_transform.position+_transform.up*0.5f,-_transform.up,out hit,reach,GroundMask))
  {
   if (Grounded)
   {
    _transform.position += _transform.up*(0.5f-hit.distance);
    _transform.rotation = Quaternion.FromToRotation(_transform.up,hit.normal)*_transform.rotation;
   }
   return true;
  }
  if (Grounded && !Falling && Speed > 0 && _transform.forward.y > 0.9f)
  {
   if (ToFlyOut == 0 ? VerInp < -0.1f : JumpCharge >= 1f)
   {
    FlyOutOverRampTime = Time.time;
    _transform.Rotate(Vector3.right*45f);
   }
   else
   {
    //Turned to face back down while the model keeps looking up (so ModelRotation reports it flipped); rising is negative Speed
    VertPoint = _transform.position;
    _transform.Rotate(Vector3.up*180f);
    Model.localEulerAngles = new Vector3(0,Model.localEulerAngles.y+180f,0);
    Speed = -Speed;
    _rigidbody.isKinematic = true;
    if (DoingTutorial) StartCoroutine(TutorialMaster.VertAir());
   }
  }
  return false;
 }

 public virtual bool IsSlope()
 //False when a wall blocks the way within 0.8 (behind when rolling back): on the ground a face more than 50 degrees off the rider's up, in the air a near-vertical one.
 //Flying at a wall 35 to 75 degrees off it, the angles CalcLanding predicts one for, starts a wall ride once it is within 0.9 aside
 {
  var hit = new RaycastHit();
  float reach = Mathf.Abs(Speed)*Time.deltaTime+0.8f;
  if (!Physics.Raycast(_transform.position+_transform.up*0.3f,_transform.forward*(Speed < 0 ? -1f : 1f),out hit,Grounded ? reach : reach+3f,GroundMask)) return true;
  if (Grounded ? Vector3.Angle(hit.normal,_transform.up) < 50f : Mathf.Abs(hit.normal.y) > 0.2f) return true;
  var wall = new Vector3(hit.normal.x,0,hit.normal.z).normalized;
  float facing = -(wall.x*_transform.forward.x+wall.z*_transform.forward.z);
  if (!Grounded && !WallRiding && !Sliding && Mathf.Abs(hit.normal.y) < 0.005f && facing > 0.26f && facing < 0.82f && hit.distance*facing < 0.9f)
  {
   WallRiding = true;
   WallRideSide = wall.x*_transform.right.x+wall.z*_transform.right.z < 0 ? 1 : -1;
   _transform.right = hit.normal*-WallRideSide;
   Anim.SetInteger("WallRide",WallRideSide);
   return true;
  }
  return hit.distance > reach;
 }

 public virtual bool IsSlopeVert()
 //A rail may slope up to 60 degrees; a steeper one throws the rider off
 {
  return Mathf.Abs(_transform.forward.y) < 0.87f;
 }

 public virtual void MoveOnVert()
 //Straight up and down over the lip under gravity. Back at the lip the rider rides down the ramp again
 {
  LandAngleObj.localEulerAngles = Vector3.zero;
  Speed -= Physics.gravity.y*Time.deltaTime;
  Vector3 pos = _transform.position+_transform.forward*Speed*Time.deltaTime;
  pos.x = VertPoint.x;
  pos.z = VertPoint.z;
  if (Speed > 0 && pos.y <= VertPoint.y)
  {
   pos = VertPoint;
   VertPoint = Vector3.zero;
   _rigidbody.isKinematic = false;
   LastVertTime = Time.time;
  }
  _transform.position = pos;
 }

 public virtual void Slide(Transform rail, float railWidth, bool rightSideOnly)
 //A rail met in the air (rightSideOnly: from its right side only). The rider locks onto its line (through its position along its forward, up to railWidth/2 aside),
 //faces along it the way it was going, and the model turns to the nearest quarter: 0 grinds (Slide 1), 180 fakie (9), 90 or 270 sideways (4, 12); a held manual gives 2, 3 (10, 11)
 {
  if (Sliding == rail || Grounded || Falling || Trannying || DroppingDown || VertPoint != Vector3.zero) return;
  var off = _transform.position-rail.position;
  float side = off.x*rail.right.x+off.y*rail.right.y+off.z*rail.right.z;
  if (rightSideOnly && side < 0) return;
  //Holding a trick or stopping mid-flip falls, as landing does
  if (PressingTrick > 0 || SaltoDouble || SaltoRotated > 30 && SaltoRotated < 330) { StartCoroutine(Fall(true)); return; }
  float along = off.x*rail.forward.x+off.y*rail.forward.y+off.z*rail.forward.z;
  var dir = rail.forward;
  var go = _transform.forward*Speed;
  if (go.x*dir.x+go.z*dir.z < 0) dir = -dir;
  var look = Model.forward;
  Sliding = rail;
  LockForMove = 1;
  LockWantedPos = rail.position+rail.forward*along+rail.right*Mathf.Clamp(side,-railWidth*0.5f,railWidth*0.5f);
  SlidePos = LockWantedPos;
  LandAngleObj.localEulerAngles = Vector3.zero;
  IsCalcLandingRunning = false;
  ResetSalto();
  _transform.rotation = Quaternion.LookRotation(dir);
  look.y = dir.y = 0;
  float rel = Vector3.Angle(dir,look);
  if (Vector3.Cross(dir,look).y < 0) rel = -rel;
  Model.localEulerAngles = new Vector3(0,rel,0);
  LockWantedRot = (int)((rel+405f)/90f)%4*90;
  int s = LockWantedRot == 180 ? 9 : 1;
  Anim.SetInteger("Slide",LockWantedRot%180 == 90 ? s+3 : s+Manual);
  Anim.SetBool("Fly",false);
  Speed = Mathf.Abs(Speed);
  _rigidbody.velocity = Vector3.zero;
  _rigidbody.isKinematic = true;
  Grounded = false;
  Balance = 0;
  BalanceSpeed = 0.4f;
  if (DoingTutorial) TutorialMaster.StartedSlide();
 }

 public virtual void StopSlide(Transform rail)
 //Leaving the trigger of the rail being ground
 {
  if (rail == Sliding) ForceStopSlide();
 }

 public virtual void ForceStopSlide()
 //Off the rail: physics back on, and GroundLastFrame set so the next Update takes it as a take-off (flight prediction, Fly, trick name released)
 {
  if (!Sliding) return;
  Sliding = null;
  LockForMove = 0;
  //A MoveTowards still running this frame finds the rider in place
  LockWantedPos = _transform.position;
  _rigidbody.isKinematic = false;
  Anim.SetInteger("Slide",0);
  Sounds.SlideSoundVol(0);
  Balance = 0;
  BalanceSpeed = 0.4f;
  GroundLastFrame = true;
 }

 public virtual void FallOffSlide(int side)
 //Balance lost on a rail: off to that side (1 right, -1 left) and down
 {
  ForceStopSlide();
  _transform.Translate(Vector3.right*side*0.5f);
  StartCoroutine(Fall(true));
 }

 public virtual void DropDown()
 //From a coping (layer 12) into its ramp, the side where the ground lies farther below; Update waits while DroppingDown
 {
  var hit = new RaycastHit();
  var from = _transform.position+Vector3.up*0.5f;
  float r = Physics.Raycast(from+_transform.right,Vector3.down,out hit,5f,GroundMask) ? hit.distance : 5f;
  float l = Physics.Raycast(from-_transform.right,Vector3.down,out hit,5f,GroundMask) ? hit.distance : 5f;
  float side = r > l ? 1f : -1f;
  ForceStopSlide();
  DroppingDown = true;
  Anim.Play(side > 0 ? "DropRight" : "DropLeft");
  StartCoroutine(DropIn(side));
 }

 IEnumerator DropIn(float side)
 //Half a second turning a quarter toward the ramp, then a step out over the edge (clear of the coping), nose down, let go
 {
  _rigidbody.isKinematic = true;
  Quaternion from = _transform.rotation;
  Quaternion to = Quaternion.Euler(0,90f*side,0)*from;
  for (float t=0;t<1f;t+=Time.deltaTime*2f)
  {
   _transform.rotation = Quaternion.Lerp(from,to,t);
   yield return null;
  }
  _transform.rotation = to;
  _transform.Translate(Vector3.forward);
  _transform.Rotate(Vector3.right*60f);
  Speed = 2f;
  _rigidbody.isKinematic = false;
  DroppingDown = false;
 }

 public virtual void BalanceCalc()
 //Balance (-1..1), once the wheels are on something, tips further the longer it is held (BalanceSpeed grows from 0.4, slower with the Balance skill).
 //Left/right on rails, up/down in manuals push it back; at -1 or 1 Update ends the manual or throws the rider off
 {
  if (!Grounded && !Sliding) return;
  if (!BalanceMeter.gameObject.activeSelf) BalanceMeter.gameObject.SetActive(true);
  float steady = 1f-0.5f*BalanceSkill;
  if (Balance == 0) Balance = Random.Range(0,2)*0.02f-0.01f;
  BalanceSpeed += Time.deltaTime*0.1f*steady;
  Balance += (Balance > 0 ? 1f : -1f)*BalanceSpeed*steady*Time.deltaTime;
  Balance += (Sliding ? HorInp : -VerInp)*1.5f*Time.deltaTime;
  Balance = Mathf.Clamp(Balance,-1f,1f);
  BalanceFront.localEulerAngles = new Vector3(0,0,Balance*-45f);
  Anim.SetFloat("Balance",Balance);
 }

 public IEnumerator StopMan()
 //After a manual ends, the next can start half a second later
 {
  StopManual = true;
  yield return new WaitForSeconds(0.5f);
  StopManual = false;
 }

 public virtual void FlipHorAndFlipVer()
 //Spins in the air, on vert or a tranny: HorInp turns the model about its up, 360 degrees a second (half more with the Spin skill).
 //Each half turn scores 100 and names the spin (180, 360, ...), a longer spin renaming the one on show
 {
  if (HorInp == 0) return;
  float deg = HorInp*Time.deltaTime*360f*(1f+0.5f*SpinSkill);
  Model.localEulerAngles = new Vector3(0,Model.localEulerAngles.y+deg,0);
  FlippedThisJump += deg;
  FlippedTmp += deg;
  if (FlippedTmp > -180f && FlippedTmp < 180f) return;
  FlippedTmp -= FlippedTmp > 0 ? 180f : -180f;
  int halves = (int)((Mathf.Abs(FlippedThisJump)+90f)/180f);
  string n = (halves*180).ToString();
  if (TrickNameLabel && CurTrickName == ((halves-1)*180).ToString())
  {
   CurTrickName = n;
   TrickNameLabel.GetComponent<GUIText>().text = n;
  }
  else ShowTrickName(n);
  TrickPointsThisFly += 100;
  PointsLabelUpdate();
 }

 public virtual bool IsState(int state)
 {
  return Anim.GetCurrentAnimatorStateInfo(0).fullPathHash == state;
 }

 public virtual void PointsForTrick()
 //The trick state the Animator is in is the current trick (its index + 1): entering it shows its name and scores 100, holding it 100 a second,
 //and its time counts for the challenges as grind, manual or grab
 {
  int found = 0;
  for (int i=0;i<TrickStateNames.Length;i++) if (IsState(TrickStates[i])) { found = i+1; break; }
  if (found != CurrentTrick)
  {
   CurrentTrick = found;
   if (found != 0)
   {
    ShowTrickName(TrickStateNames[found-1]);
    NewLastDoneTrick(found);
    TrickPointsThisFly += 100;
   }
  }
  if (found == 0) return;
  TrickPointsThisFly += 100*Time.deltaTime;
  if (IsStateSlide()) ChallengeSlidedFor += Time.deltaTime;
  else if (IsManual(found-1)) ChallengeManualedFor += Time.deltaTime;
  else ChallengeGrabbedFor += Time.deltaTime;
  PointsLabelUpdate();
 }

 Transform NewLabel(int slot, string text, Color col)
 //A GUIText from ptsPrefab at a HUD slot (viewport y counts from the bottom), as NewPoints makes the points label
 {
  var label = Instantiate<GameObject>(ptsPrefab,new Vector3(GUIPositions[slot].x,1-GUIPositions[slot].y,0),Quaternion.identity).transform;
  var t = label.GetComponent<GUIText>();
  t.fontSize = (int)(_ScreenWidth*0.03f);
  t.text = text;
  t.color = col;
  return label;
 }

 public virtual void ShowTrickName(string name)
 //The trick being done, named at slot 13 until released; the one before is released first
 {
  ReleaseTrickName();
  CurTrickName = name;
  TrickNameLabel = NewLabel(13,name,Color.yellow);
 }

 public virtual void ReleaseTrickName()
 //The trick is done: its name joins the trick line (TricksInLineText, shown from two tricks on) and MenuToMap's (S.K.A.T.E.), and floats away green, red when fallen
 {
  if (!TrickNameLabel) return;
  TricksInLineText = (TricksInLine == 0 ? "" : TricksInLineText+" + ")+CurTrickName;
  TricksInLine++;
  if (!Falling) MenToMap.GetComponent<MenuToMap>().TrickNameReleased(CurTrickName);
  TrickNameLabel.GetComponent<GUIText>().color = Falling ? Color.red : Color.green;
  TrickNameLabel.GetComponent<GuiTextScript>().StartMoving();
  TrickNameLabel = null;
 }

 public virtual void SpawnTrickName(string name)
 //A one-off word (Sketchy, Perfect, Variety) popping at slot 11
 {
  NewLabel(11,name,Color.yellow).GetComponent<GuiTextScript>().SizeUp();
 }

 public virtual void ResetVariety()
 //Empties the ring of last tricks, so Variety needs a new set of different ones
 {
  for (int i=0;i<LastDoneTricks.Length;i++) LastDoneTricks[i] = 0;
  DoneTricksCount = 0;
 }

 public virtual void DoRagDoll()
 //The ragdoll ("bmxPlayerRag", removed by Fall) takes the rider's place and motion and the cameras; the rider hides until Fall shows it again
 {
  var pfb = Resources.Load("bmxPlayerRag") as GameObject;
  var rag = Instantiate<GameObject>(pfb,Model.position,Model.rotation);
  foreach (Rigidbody rb in rag.GetComponentsInChildren<Rigidbody>()) rb.velocity = _rigidbody.velocity+_transform.forward*Speed;
  SetActivePlayerRenderers(false);
  (MainCam.GetComponent(typeof(SmoothFollow)) as SmoothFollow).target = rag.transform;
  if (FirstPerson != 0) (MainCam.GetComponent(typeof(FirstPersonCamera)) as FirstPersonCamera).SetCameraTo(rag.transform);
 }

 public virtual void SetActivePlayerRenderers(bool active)
 {
  foreach (SkinnedMeshRenderer r in ActivePlayerRenderers) if (r) r.enabled = active;
 }

 public virtual void GetExtraSkills()
 //The save slot's skills (0..100): Jump, Air, Spin, Speed (TopSpeed up to a quarter more), Balance
 {
  int[] skills = SaveScript.Singleton.TempData.AllSavedCharacters[PlayerPrefs.GetInt("CurrentCharSave",0)].Skills;
  JumpSkill = skills[0]/100f;
  AirSkill = skills[1]/100f;
  SpinSkill = skills[2]/100f;
  TopSpeed *= 1f+0.25f*skills[3]/100f;
  BalanceSkill = skills[4]/100f;
  SaltoSpeed *= 1f+0.5f*SpinSkill;
 }

 public virtual void PlayerControlChanged(int controlWith)
 //The tutorial's control picker: the new scheme with its default HUD, saved as the menu's Options > Controls saves it (MenuScript.SaveGUI)
 {
  ControlWith = controlWith;
  LoadDefaultGUI();
  string saved = null;
  for (int i=0;i<GUIPositions.Length;i++) saved += (i != 0 ? "-" : "")+GUIPositions[i].x.ToString(System.Globalization.CultureInfo.InvariantCulture)+","+GUIPositions[i].y.ToString(System.Globalization.CultureInfo.InvariantCulture);
  PlayerPrefs.SetString("GUIPositions",saved);
 }

 public virtual void SwitchDir(bool val)
 //Riding switch (fakie) or not: the model faces back or forward
 {
  RunningFakie = val;
  Model.localEulerAngles = new Vector3(0,val ? 180f : 0f,0);
  Anim.SetBool("Switch",val);
 }

 public void OnTriggerEnter(Collider col)
 //The maps' transitions are triggers named Tranny; StartTranny turns the rider to the tranny's heading, so only a rider already heading its way rolls in
 {
  if (col.name.Contains("Tranny") && Vector3.Angle(_transform.forward,col.transform.forward) < 90f) StartTranny(col.transform);
 }
}
