/*
 * Runs the menu's rewarded-ad payout, input handling and camera options, and reads owned-clothing
 * strings for the character selected by CurrentCharSave. GiveRandomReward rolls a weighted reward,
 * changes SaveScript.Singleton.TempData and saves it, and leaves ShowReward and RewardInfoInt
 * (plus RewardInfoInt2 for clothing) for the UI to display. Update, GetDelta and GetDeltaPercent
 * all read and advance LastMousePos, so each frame's mouse delta is consumed once. StartCamOptions
 * and StopCamOptions are used as a pair: the first loads camera settings from PlayerPrefs and
 * enables one camera component, and the second can save the settings and restores the menu camera.
 * RewardClothing calls LoadBoughtClothing first, because its choice of ChangeToSaved depends on
 * the OwnedInCategoryAmount that call sets.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public partial class MenuScript : MonoBehaviour {
	
	public virtual void GiveRandomReward(){
		// One weight per outcome: 0-3 are 30/60/90/120 coins, 4 is a map, 5 is a skill point and 6
		// is clothing. Each table below adds up to 100.
		int[] RandomChances = new int[7];
		
		// The counter is incremented before the table is chosen, so the first three rewards a
		// player gets use the first table.
		int RewardsGiven = PlayerPrefs.GetInt("RewardsGiven");
		RewardsGiven++;
		PlayerPrefs.SetInt("RewardsGiven",RewardsGiven);
		
		PlayerPrefs.SetInt("PlayedSinceLastReward",0);
		
		Dictionary<string, object> AdGave = new Dictionary<string, object>();
		AdGave.Add("RewardsGiven", RewardsGiven);
		Analytics.CustomEvent("AdRewardGiven", AdGave);
		
		if(RewardsGiven<=3){
			RandomChances[0]=5; // 5% 30 coins
			RandomChances[1]=5; // 5% 60 coins
			RandomChances[2]=10; // 10% 90 coins
			RandomChances[3]=10; // 10% 120 coins
			RandomChances[4]=25; // 25% unlock map
			RandomChances[5]=20; // 20% skill
			RandomChances[6]=25; // 25% cosmetic
		} else {
			RandomChances[0]=47; // 47% 30 coins
			RandomChances[1]=14; // 60 coins
			RandomChances[2]=7; // 90 coins
			RandomChances[3]=4; // 120 coins
			RandomChances[4]=15; // map
			RandomChances[5]=4; // skill
			RandomChances[6]=9; // cosmetic
		}
		
		// Int Random.Range excludes the upper bound, so the roll is 0..100. The loop compares it
		// with running sums of the weights. For example, with the later table, a roll of 50 is
		// above 47 but not above 47+14=61, so reward 1 (60 coins) is picked. The last sum is 100,
		// so every roll picks some reward.
		int Rand = Random.Range(0,101);
		int Chances = RandomChances[0];
		int GiveReward=0;
		for(int j=0;j<RandomChances.Length;j++){
			if(Rand<=Chances){
				GiveReward=j;
				break;
			} else {
				if(j<RandomChances.Length-1)Chances+=RandomChances[j+1];
			}
		}
		
		// Cosmetic
		if(GiveReward==6){
			int OptionCount=((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllAppearanceGender[Gender].ClothesPlaces.Length;
			RewardInfoInt=Random.Range(0,OptionCount);
			OptionCount=((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllAppearanceGender[Gender].ClothesPlaces[RewardInfoInt].ClothesKinds.Length;
			RewardInfoInt2=Random.Range(0,OptionCount);
			if(RewardInfoInt==0 && RewardInfoInt2==0) RewardInfoInt2=1;
			ShowReward=GiveReward;
		}
		
		// Skill
		if(GiveReward==5){
			// If all five skills are at 100, the reward is changed to 120 coins. The coins block
			// below handles it because the checks run in descending reward order.
			if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0]==100 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1]==100 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2]==100 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3]==100 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4]==100){
				GiveReward=3;
			} else {
				bool HaveSkill=false;
				// This loop always ends, because the check above guarantees at least one skill is
				// below 100.
				while(!HaveSkill){
					Rand=Random.Range(0,5);
					if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[Rand]!=100){
						SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[Rand]+=1;
						StartCoroutine(SaveTempData());
						HaveSkill=true;
						ShowReward=GiveReward;
						RewardInfoInt=Rand;
						break;
					}
				}
			}
		}
		
		// Map
		if(GiveReward==4){
			// If map 3 is already bought, the reward becomes 60 coins and is paid out by the coins
			// block below.
			if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[3]){
				GiveReward=1;
			} else {
				ShowReward=GiveReward;
				int FoundMap=4;
				// Finds the first unbought map among 1..3. Map 3 is known to be unbought, so the
				// loop always stops by j=3 and the default of 4 is never used.
				for(int j=1;j<4;j++){
					if(!SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[j]){
						FoundMap=j;
						break;
					}
				}
				RewardInfoInt=FoundMap+1;
			}
		}
		
		// Coins
		if(GiveReward<4){
			int GivenCoins=30;// GiveReward==0
			if(GiveReward==1) GivenCoins=60;
			if(GiveReward==2) GivenCoins=90;
			if(GiveReward==3) GivenCoins=120;
			ShowReward=GiveReward;
			RewardInfoInt=GivenCoins;
			
			// Coins are not added while Money holds -9999, but the save below still runs.
			if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money+GivenCoins;
			
			StartCoroutine(SaveTempData());
		}
	}
	
	/// <summary>
	/// Shows a clothing reward on the model in the upgrade view. Places 0-3 each move the model to
	/// their own anchor transform.
	/// </summary>
	public virtual void RewardClothing(int clothesPlace,int ClothesKind){
		InUpgradeMenu=true;
		((Animator)Model.GetComponent(typeof(Animator))).Play("Stand");
		CurrentClothesPlace=clothesPlace;
		if(CurrentClothesPlace == 0){
			Model.position = HairPosition.position;
			Model.rotation = HairPosition.rotation;
		}
		if(CurrentClothesPlace == 1){
			Model.position = ShirtPosition.position;
			Model.rotation = ShirtPosition.rotation;
		}
		if(CurrentClothesPlace == 2){
			Model.position = PantsPosition.position;
			Model.rotation = PantsPosition.rotation;
		}
		if(CurrentClothesPlace == 3){
			Model.position = ShoesPosition.position;
			Model.rotation = ShoesPosition.rotation;
		}
		CurrentClothesKind=ClothesKind;
		LoadBoughtClothing(CurrentClothesPlace,CurrentClothesKind);
		// Place 0 keeps HatKind as the worn kind. ChangeToSaved gets 0 if the reward's kind is
		// already worn, 1 if the player owns something in this kind, and 2 otherwise.
		int CurrentClothes = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatKind;
		if(CurrentClothesPlace == 1)CurrentClothes = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtKind;
		if(CurrentClothesPlace == 2)CurrentClothes = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsKind;
		if(CurrentClothesPlace == 3)CurrentClothes = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesKind;
		if(ClothesKind == CurrentClothes) ChangeToSaved(0);
		else{
			if(OwnedInCategoryAmount>0) ChangeToSaved(1);
			else ChangeToSaved(2);
		}
		// The menu id is built as text. For example, place 1 gives "11"+"2"+"1", which is 1121.
		UpgradeMenu = int.Parse("11"+(clothesPlace + 1)+"1");
	}
	
	public virtual void Update(){
	    if (Input.GetKeyDown (KeyCode.Escape)){BackButton();}
		// Rotate character while dragging
		if(Input.GetMouseButtonDown(0) && ShowCustomizeGUI){
			// Input.mousePosition counts y from the bottom, and the layout rects count from the
			// top, so y is flipped before the hit test.
			Vector3 pos = Input.mousePosition;
			pos.y=_ScreenHeight-pos.y;
			for(int i=0;i<PlayGUIPositions.Length;i++){
				// Both the width and the height of the rect are scaled by screen width, so
				// PlayGUISizes are in screen-width units.
				Rect testrect = new Rect(_ScreenWidth*PlayGUIPositions[i].x, _ScreenHeight*PlayGUIPositions[i].y, _ScreenWidth*PlayGUISizes[i].x, _ScreenWidth*PlayGUISizes[i].y);
				if(testrect.Contains(pos)){
					bool[] ShownArray=ShownWhileGrounded;
					if(!GUIGrounded)ShownArray=ShownWhileInAir;
					if(ShownArray[i]){
						// The index is stored plus one, so 0 means nothing is being dragged.
						DragTexture = i+1;
						LastMousePos = Input.mousePosition;
						break;
					}
				}
			}
		}
		if(Input.GetMouseButton(0)){
			if(!ShowChallenges && ShowOptions==0 && UpgradeMenu == 0 && !InUpgradeMenu && ShowBuy == 0 && !ShowCustomizeGUI){
				// This rect uses the raw mouse position, which counts from the bottom of the
				// screen. A (0,0) LastMousePos is taken as "no previous sample", so the first
				// frame inside the area does not rotate the model. Leaving the area resets the
				// sample.
				if(new Rect(_ScreenWidth*0, _ScreenHeight*0.15f, _ScreenWidth*0.35f, _ScreenHeight*0.65f).Contains(Input.mousePosition)){
					if(LastMousePos==new Vector2(0,0))LastMousePos = Input.mousePosition;
					Vector3 DeltaMousePos = Input.mousePosition - (Vector3)LastMousePos;
					LastMousePos = Input.mousePosition;
					// Rotation is scaled by time and the horizontal mouse movement, negated, so
					// dragging right turns the model the other way around its vertical axis.
					Model.Rotate(Vector3.up * Time.deltaTime * DeltaMousePos.x * -30 );
				} else LastMousePos = new Vector2(0,0);
			}
			if(ShowCustomizeGUI && DragTexture>0){
				Vector2 DeltaPercent=GetDeltaPercent();
				// The horizontal position is clamped so the element stays fully on screen: between
				// 0 and 1 minus its width.
				float NewPos=(PlayGUIPositions[DragTexture-1].x+DeltaPercent.x);
				if(!(NewPos>=0))NewPos=0;
				if(!(NewPos+PlayGUISizes[DragTexture-1].x<=1))NewPos=1-PlayGUISizes[DragTexture-1].x;
				PlayGUIPositions[DragTexture-1].x=NewPos;
				
				// The delta is subtracted because the mouse y rises upward while layout y grows
				// downward. The size is measured in widths, so it is multiplied by width over
				// height to turn it into a fraction of the height before clamping.
				NewPos=(PlayGUIPositions[DragTexture-1].y-DeltaPercent.y);
				if(!(NewPos>=0))NewPos=0;
				if(!(NewPos+PlayGUISizes[DragTexture-1].y*(_ScreenWidth/_ScreenHeight)<=1))NewPos=1-PlayGUISizes[DragTexture-1].y*(_ScreenWidth/_ScreenHeight);
				PlayGUIPositions[DragTexture-1].y=NewPos;
			}
			// The upgrade views use a wider drag area (half the screen) with the same rotation
			// rule as the main menu.
			if(((UpgradeMenu > 0 && ShowBuy==0) || (InUpgradeMenu && UpgradeMenu == 0))){
				if(new Rect(_ScreenWidth*0, _ScreenHeight*0.15f, _ScreenWidth*0.5f, _ScreenHeight*0.65f).Contains(Input.mousePosition)){
					if(LastMousePos==new Vector2(0,0))LastMousePos = Input.mousePosition;
					Vector3 DeltaMousePos = Input.mousePosition - (Vector3)LastMousePos;
					LastMousePos = Input.mousePosition;
					Model.Rotate(Vector3.up * Time.deltaTime * DeltaMousePos.x * -30 );
				} else LastMousePos = new Vector2(0,0);
			}
		}
		// Releasing the button ends any layout drag and clears the sample, so the next press
		// starts with a zero delta.
		if(Input.GetMouseButtonUp(0)){DragTexture=0;LastMousePos=new Vector2(0,0);}
	}
	
	/// <summary>
	/// Turns GetDelta's pixel delta into fractions of the screen width and height. Because GetDelta
	/// moves LastMousePos forward, calling either method uses up the current delta.
	/// </summary>
	public virtual Vector2 GetDeltaPercent(){// Almost the same as Get Delta
		Vector2 DeltaPercent = new Vector2();
		Vector2 Delta = this.GetDelta();
		DeltaPercent.x = Delta.x/_ScreenWidth;
		DeltaPercent.y = Delta.y/_ScreenHeight;
		return DeltaPercent;
	}
	
	/// <summary>
	/// If there is no earlier sample, the current position is stored first, so the delta is zero.
	/// </summary>
	public virtual Vector2 GetDelta(){
		if(LastMousePos==new Vector2(0,0))LastMousePos = Input.mousePosition;
		Vector3 DeltaMousePos = Input.mousePosition - (Vector3)LastMousePos;
		LastMousePos = Input.mousePosition;
		return DeltaMousePos;
	}
	
	public virtual void ChangeToCustom(){
		bool ReverseValue=true;
		// Map slot 19 acts as the purchase flag here. If it is bought, control passes to
		// CreateCostumMapScript by disabling this component. Otherwise a buy prompt opens with
		// price 10000.
		if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[19]==ReverseValue){
			((CreateCostumMapScript)((Component)this).GetComponent(typeof(CreateCostumMapScript))).enabled = true;
			((MenuScript)((Component)this).GetComponent(typeof(MenuScript))).enabled = false;
		} else {
			AboutToBuyPrice = 10000;
			ShowBuy = 1900;
		}
	}
	
	public virtual void MakeSurCamSet(){
		// PlayerPrefs.GetFloat returns 0 for a missing key, so a distance of 0 is taken to mean
		// the settings were never saved.
		CamDistance = PlayerPrefs.GetFloat("CamDistance");
		if(CamDistance==0)SetCamDefault();
	}
	
	/// <summary>
	/// Resets and saves only the settings of the current camera mode (third-person when
	/// FirstPersonCameraEnabled is 0). The other mode's saved values stay as they are.
	/// </summary>
	public virtual void SetCamDefault(){
		if(FirstPersonCameraEnabled==0){
			CamDistance=2.9f;
			CamHeight=0.96f;
			CamDamping=3;
			CamTargetX=0;
			PlayerPrefs.SetFloat("CamDistance",CamDistance);
			PlayerPrefs.SetFloat("CamHeight",CamHeight);
			PlayerPrefs.SetFloat("CamDamping",CamDamping);
			PlayerPrefs.SetFloat("CamTargetX",CamTargetX);
		} else {
			CamOffsetX=-0.18f;
			CamOffsetY=0;
			CamAngle=-1.2f;
			NeverLookBack=false;
			PlayerPrefs.SetFloat("CamOffsetX",CamOffsetX);
			PlayerPrefs.SetFloat("CamOffsetY",CamOffsetY);
			PlayerPrefs.SetFloat("CamAngle",CamAngle);
			PlayerPrefs.SetInt("NeverLookBack",0);
		}
	}
	
	public virtual void StartCamOptions(){
		// The model is reset to zero rotation and idle so the camera preview starts from a fixed
		// pose.
		Model.eulerAngles=Vector3.zero;
		((Animator)Model.GetComponent(typeof(Animator))).Play("Idle");
		if(FirstPersonCameraEnabled==0){
			CamTargetX = PlayerPrefs.GetFloat("CamTargetX");
			CamDistance = PlayerPrefs.GetFloat("CamDistance");
			CamHeight = PlayerPrefs.GetFloat("CamHeight");
			CamDamping = PlayerPrefs.GetFloat("CamDamping");
			// The SmoothFollow camera follows the model's "CamPos" child, using the saved
			// distance, height and damping.
			followobj=Model.Find("CamPos");
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).enabled = true;
			((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).enabled = false;
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).target = followobj;
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = CamDistance;
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height = CamHeight;
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).heightDamping = CamDamping;
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).rotationDamping = CamDamping;
			
			// Body meshes other than shoes, hands and bike parts cast shadows and are drawn
			// normally in the third-person preview.
			foreach(Transform t in Model){
				if(((SkinnedMeshRenderer)t.GetComponent(typeof(SkinnedMeshRenderer))) != null && !t.name.Contains("Shoe") && !t.name.Contains("Hands") && !t.name.Contains("bmx")){
					((SkinnedMeshRenderer)t.GetComponent(typeof(SkinnedMeshRenderer))).shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
				}
			}
			Hands.SetActive(false);
		} else {
			CamOffsetX = PlayerPrefs.GetFloat("CamOffsetX");
			CamOffsetY = PlayerPrefs.GetFloat("CamOffsetY");
			CamAngle = PlayerPrefs.GetFloat("CamAngle");
			int ValueToTake=PlayerPrefs.GetInt("NeverLookBack");
			if(ValueToTake==0) NeverLookBack=false;
			else NeverLookBack=true;
			// An angle of 0 is taken to mean unset. The defaults are written before the values are
			// passed to FirstPersonCamera, so they are the ones applied.
			if(CamAngle==0)SetCamDefault();
			((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).enabled = true;
			((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).enabled = false;
			((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).PositionOffsetX = CamOffsetX;
			((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).PositionOffsetY = CamOffsetY;
			((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).OffsetY = CamAngle;
			
			foreach(Transform t in Model){
				// In first person the body meshes are drawn as shadows only, so they are hidden
				// from view but still cast shadows.
				if(((SkinnedMeshRenderer)t.GetComponent(typeof(SkinnedMeshRenderer))) != null && !t.name.Contains("Shoe") && !t.name.Contains("Hands") && !t.name.Contains("bmx")){
					((SkinnedMeshRenderer)t.GetComponent(typeof(SkinnedMeshRenderer))).shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly;
				}
				if(t.name.Contains("Head") && t.gameObject.active){
					Debug.Log("found head "+t.name);
					for(int i=0;i<((Renderer)t.GetComponent(typeof(Renderer))).sharedMaterials.Length;i++){
						string MatName = ((Renderer)t.GetComponent(typeof(Renderer))).sharedMaterials[i].name;
						if(MatName.Contains("Body")){
							Debug.Log("Found body material "+MatName);
							((Renderer)Hands.GetComponent(typeof(Renderer))).sharedMaterials[0].color=((Renderer)t.GetComponent(typeof(Renderer))).sharedMaterials[i].color;
							((Renderer)Hands.GetComponent(typeof(Renderer))).sharedMaterials[1].color=((Renderer)t.GetComponent(typeof(Renderer))).sharedMaterials[i].color;
						}
					}
				}
			}
			Hands.SetActive(true);
			
		}
	}
	
	/// <summary>
	/// Only the current mode's settings and the mode flag are saved. In every case both camera
	/// components are disabled, the camera goes back to its start pose, and the model is seated
	/// facing 180 degrees.
	/// </summary>
	public virtual void StopCamOptions(bool save){
		CircleTrans.gameObject.SetActive(false);
		BackgroundTrans.gameObject.SetActive(true);
		((Animator)Model.GetComponent(typeof(Animator))).Play("Sit");
		if(save){
			PlayerPrefs.SetInt("FirstPersonCameraEnabled",FirstPersonCameraEnabled);
			if(FirstPersonCameraEnabled==0){
				PlayerPrefs.SetFloat("CamTargetX",CamTargetX);
				PlayerPrefs.SetFloat("CamDistance",CamDistance);
				PlayerPrefs.SetFloat("CamHeight",CamHeight);
				PlayerPrefs.SetFloat("CamDamping",CamDamping);
			} else {
				PlayerPrefs.SetFloat("CamOffsetX",CamOffsetX);
				PlayerPrefs.SetFloat("CamOffsetY",CamOffsetY);
				PlayerPrefs.SetFloat("CamAngle",CamAngle);
				if(NeverLookBack)PlayerPrefs.SetInt("NeverLookBack",1);
				else PlayerPrefs.SetInt("NeverLookBack",0);
			}
		}
		((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).enabled = false;
		transform.position = CamStartPos;
		transform.eulerAngles = CamStartRot;
		((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).enabled = false;
		Model.eulerAngles = new Vector3(0, 180,0);
		
		// Shadows are turned back on here because first-person preview leaves the body set to
		// shadows-only.
		foreach(Transform t in Model){
			if(((SkinnedMeshRenderer)t.GetComponent(typeof(SkinnedMeshRenderer))) != null && !t.name.Contains("Shoe") && !t.name.Contains("Hands") && !t.name.Contains("bmx")){
				((SkinnedMeshRenderer)t.GetComponent(typeof(SkinnedMeshRenderer))).shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			}
		}
		Hands.SetActive(false);
	}
	
	/// <summary>
	/// The branch is chosen by the CurrentClothesPlace field, not by the place argument.
	/// Accessories (place 4) are stored per kind, and clothing is stored per place as ";"-separated
	/// entries of the form kind:num:colors:logo.
	/// </summary>
	public virtual void LoadBoughtClothing(int place,int kind){ // From MainScript
		OwnedInCategory=NothingString;
		string BoughtString;
		
		if(CurrentClothesPlace==4){
			BoughtString=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtAccessories[kind];
			if(BoughtString==NothingString){
				OwnedInCategory=NothingString;
				OwnedInCategoryAmount=0;
				return;
			}
		} else BoughtString=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[place];
		
		// A null or empty entry is replaced in the save data itself, so later reads see
		// NothingString.
		if(string.IsNullOrEmpty(BoughtString)){
			OwnedInCategory=NothingString;
			OwnedInCategoryAmount=0;
			if(CurrentClothesPlace==4)SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtAccessories[kind]=NothingString;
			else SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[place]=NothingString;
		} else {
			// Both branches leave out the last split piece. For example, "2:0:a:0;3:1:b:0;" splits
			// into three pieces, and for kind 2 this gives OwnedInCategory "2:0:a:0" and amount 1.
			string[] AmountArray=BoughtString.Split(";"[0]);
			if(CurrentClothesPlace==4){
				OwnedInCategory=BoughtString;
				OwnedInCategoryAmount=AmountArray.Length-1;
			} else {
				int AmountOwned=0;
				for(int j=0;j<AmountArray.Length-1;j++){
					// The prefix includes the colon, so kind 2 matches "2:..." but not "12:...".
					string KindString=(kind+":");
					if(AmountArray[j].StartsWith(KindString)){
						if(OwnedInCategory != NothingString) OwnedInCategory+=";";
						OwnedInCategory+=AmountArray[j];
						AmountOwned++;
					}
				}
				OwnedInCategoryAmount=AmountOwned;
			}
		}
	}
	
	/// <summary>
	/// Keeps every entry for the place rather than filtering by kind, and finds where the currently
	/// worn item sits in that list. Place 4 returns with only OwnedInCategory reset.
	/// </summary>
	public virtual void LoadBoughtClothingAll(int place){ // From MainScript
		OwnedInCategory=NothingString;
		if(CurrentClothesPlace==4)return;
		string BoughtString=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[place];
		
		if(string.IsNullOrEmpty(BoughtString)){
			OwnedInCategory=NothingString;
			OwnedInCategoryAmount=0;
			SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[place]=NothingString;
		} else {
			OwnedInCategory=BoughtString;
			// "a;b;" splits into three pieces and contains ";", so the count is 2. "a" has no
			// separator and counts as 1.
			OwnedInCategoryAmount=BoughtString.Split(";"[0]).Length;
			if(OwnedInCategory.Contains(";")) OwnedInCategoryAmount--;
			
			int Kind=0;
			int Num=0;
			string Colors="";
			int Logo=0;
			
			if(CurrentClothesPlace==0){
				Kind=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatKind;
				Num=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Hat;
				Colors=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatColors;
				Logo=0;
			}
			if(CurrentClothesPlace==1){
				Kind=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtKind;
				Num=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shirt;
				Colors=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtColors;
				Logo=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtLogo;
			}
			if(CurrentClothesPlace==2){
				Kind=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsKind;
				Num=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Pants;
				Colors=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsColors;
				Logo=0;
			}
			if(CurrentClothesPlace==3){
				Kind=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesKind;
				Num=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shoes;
				Colors=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesColors;
				Logo=0;
			}
			// Built in the same kind:num:colors:logo form as the stored entries. Only shirts carry
			// a logo, and other places use 0.
			string appearanceString = (Kind+":"+Num+":"+Colors+":"+Logo);
			OwnThisItem=2;
			// The substring check is followed by an exact match on each piece. If no piece matches
			// exactly, OwnedShownNumber keeps its previous value.
			if(BoughtString.Contains(appearanceString)){
				string[] AmountArray=BoughtString.Split(";"[0]);
				for(int j=0;j<AmountArray.Length;j++)if(AmountArray[j].Equals(appearanceString)){OwnedShownNumber=j;break;}
			}
		}
	}
}
