/*
 * Draws the main menu screen and the character-save switcher with Unity's immediate-mode GUI, and
 * handles deleting a save slot. GUIMainMenu runs every GUI pass and reacts to clicks by setting
 * shared flags (ShowOptions, ShowBuy, ShowMultipleSaves and others). Later in the same pass, or in
 * later passes, those flags cause it to draw the matching overlay. ShowSavesBox lists up to three
 * slots from SaveScript.Singleton.TempData.AllSavedCharacters and stores the chosen slot in
 * PlayerPrefs before reloading scene 0. DeleteCharacter rewrites the slot array, saves it and
 * recounts the slots.
 */
using UnityEngine;

public partial class MenuScript : MonoBehaviour
{
	public void GUIMainMenu ()
	{
		// While any overlay is open, the menu widgets behind it are drawn disabled, so clicks
		// reach only the overlay. The overlay methods at the end of this method, or ShowSavesBox
		// itself, turn GUI.enabled back on for their own widgets.
		if (ShowChallenges || ShowOptions > 0 || ShowBuy > 0 || HowToPage > 0 || ShowExit || ShowReward >= 0 || ShowIAP || ShowPlayTutorial > 0 || ShowMultipleSaves)
			GUI.enabled = false;
	
		GUIConstantFrame("Main Menu");
		
		// tScreenPart and tSpacing are the y offset and the square size of the top-right icon row:
		// 1% and 10% of the screen height. On a 1080 px tall screen each icon is 108 px, drawn
		// 10.8 px below the top.
		float tScreenPart = _ScreenHeight * 0.01f;
		float tSpacing = _ScreenHeight * 0.1f;
		
		bool tMyEnabled;
		
		// The reward-ad and purchase buttons are drawn only when the current slot's Money is not
		// the -9999 value. tMyEnabled keeps the incoming enabled state so it can be restored after
		// the purchase button is disabled.
		if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
		{
			tMyEnabled = GUI.enabled;
			if (GUI.Button(new Rect(_ScreenWidth * 0.64f, tScreenPart, tSpacing, tSpacing), GUIScript.Singleton.RewAdButton, GUIStyle.none))
			{
				// The method returns straight after setting ShowReward, so nothing else is drawn
				// this pass. Any value of 0 or more counts as an open overlay in the check at the
				// top.
				ShowReward = 999;
				return;
			}
			// Until the first price entry is filled in, the purchase button is greyed out.
			if (IAPPrices[0] == null || IAPPrices[0] == string.Empty)
				GUI.enabled = false;
			if (GUI.Button(new Rect(_ScreenWidth * 0.57f, tScreenPart, tSpacing, tSpacing), GUIScript.Singleton.IAPButton, GUIStyle.none))
				if (IAPPrices[0] == null)
					ShowBuy = 997;
				else
					ShowIAP = true;
			GUI.enabled = tMyEnabled;
		}
		
		if (GUI.Button(new Rect(_ScreenWidth * 0.71f, tScreenPart, tSpacing, tSpacing), GUIScript.Singleton.QuestionButton, GUIStyle.none))
		{
			// The how-to textures are loaded lazily by a coroutine on first use, so the page can
			// open before they finish arriving.
			if (HowToPages[0] == null)
				StartCoroutine(LoadHowToTextures());
			HowToPage = 1;
		}
		
		if (GUI.Button(new Rect(_ScreenWidth * 0.78f, tScreenPart, tSpacing, tSpacing), GUIScript.Singleton.TrophyButton, GUIStyle.none))
		{
			LoadChallenges();
			CurrentShownItem = 0;
			ShowChallenges = true;
		}
		
		if (GUI.Button(new Rect(_ScreenWidth * 0.85f, tScreenPart, tSpacing, tSpacing), GUIScript.Singleton.SettingsButton, GUIStyle.none))
			ShowOptions = 1;
		
		if (GUI.Button(new Rect(_ScreenWidth * 0.92f, tScreenPart, tSpacing, tSpacing), GUIScript.Singleton.ExitButton, GUIStyle.none))
			BackButton();
		
		
		// This icon uses Screen.width/height directly rather than the cached
		// _ScreenWidth/_ScreenHeight used elsewhere.
		if (GUI.Button(new Rect(Screen.width * 0.28f, Screen.height * 0.88f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.IconChange, GUIStyle.none))
			ShowMultipleSaves = true;
		
		
		
		float tCenterY = _ScreenHeight * 0.495f;
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.020f);
		
		
		
		///////////////////////////////////////JUMP-AIR-SPIN-SPEED-BALANCE///////////////////
		
		tScreenPart = _ScreenWidth * 0.3f;
		float tScreenPart2 = _ScreenWidth * 0.1f;
		float tScreenPart3 = _ScreenHeight * 0.1f;
		float tSkillBarWidth;
		// The skill labels, bars and upgrade button are hidden while options or challenges are
		// open, because those panels cover this area.
		if (ShowOptions == 0 && !ShowChallenges)
		{
			GUI.Label(new Rect(tScreenPart, _ScreenHeight * 0.3f, tScreenPart2, tScreenPart3), "Jump");
			GUI.Label(new Rect(tScreenPart, _ScreenHeight * 0.38f, tScreenPart2, tScreenPart3), "Air");
			GUI.Label(new Rect(tScreenPart, _ScreenHeight * 0.46f, tScreenPart2, tScreenPart3), "Spin");
			
			GUI.Label(new Rect(tScreenPart, _ScreenHeight * 0.54f, tScreenPart2, tScreenPart3), "Speed");
			GUI.Label(new Rect(tScreenPart, _ScreenHeight * 0.62f, tScreenPart2, tScreenPart3), "Balance");
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
			
			tScreenPart = _ScreenWidth * 0.4f;
			tScreenPart2 = _ScreenWidth * 0.2f;
			tScreenPart3 = _ScreenHeight * 0.02f;
									
			GUI.Box(new Rect(tScreenPart, _ScreenHeight * 0.31f, tScreenPart2, tScreenPart3), NothingString); // 0
			GUI.Box(new Rect(tScreenPart, _ScreenHeight * 0.39f, tScreenPart2, tScreenPart3), NothingString); // 1
			GUI.Box(new Rect(tScreenPart, _ScreenHeight * 0.47f, tScreenPart2, tScreenPart3), NothingString); // 2
			GUI.Box(new Rect(tScreenPart, _ScreenHeight * 0.55f, tScreenPart2, tScreenPart3), NothingString); // 3
			GUI.Box(new Rect(tScreenPart, _ScreenHeight * 0.63f, tScreenPart2, tScreenPart3), NothingString); // 4
			
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
			
			// Each skill value is scaled so that 100 fills the 20%-of-width background box. On a
			// 1000 px wide screen a skill of 50 gives 200 / 100 * 50 = 100 px, half the bar. A
			// width of zero or less skips the fill box entirely.
			tSkillBarWidth = _ScreenWidth * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0];
			if (tSkillBarWidth > 0)
				GUI.Box(new Rect(_ScreenWidth * 0.401f, _ScreenHeight * 0.31f, tSkillBarWidth, _ScreenHeight * 0.02f), NothingString); // 0
			tSkillBarWidth = _ScreenWidth * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1];
			if (tSkillBarWidth > 0)
				GUI.Box(new Rect(_ScreenWidth * 0.401f, _ScreenHeight * 0.39f, tSkillBarWidth, _ScreenHeight * 0.02f), NothingString); // 1
			tSkillBarWidth = _ScreenWidth * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2];
			if (tSkillBarWidth > 0)
				GUI.Box(new Rect(_ScreenWidth * 0.401f, _ScreenHeight * 0.47f, tSkillBarWidth, _ScreenHeight * 0.02f), NothingString); // 2
			tSkillBarWidth = _ScreenWidth * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3];
			if (tSkillBarWidth > 0)
				GUI.Box(new Rect(_ScreenWidth * 0.401f, _ScreenHeight * 0.55f, tSkillBarWidth, _ScreenHeight * 0.02f), NothingString); // 3
			tSkillBarWidth = _ScreenWidth * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4];
			if (tSkillBarWidth > 0)
				GUI.Box(new Rect(_ScreenWidth * 0.401f, _ScreenHeight * 0.63f, tSkillBarWidth, _ScreenHeight * 0.02f), NothingString); // 4
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
			// The button's y is derived from tCenterY and half the map picture height, so it lines
			// up with the "Custom Map" button under the map picture.
			if (GUI.Button(new Rect(_ScreenWidth * 0.35f, tCenterY + _ScreenWidth * 0.245f * 0.5f + _ScreenHeight * 0.02f , _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Upgrade character"))
			{
				UpgradeMenu = 0;
				InUpgradeMenu = true;
			}	
		}
		else
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		
		
	////////////////////////////						MAPS						/////////////////////////////
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		
		GUI.Box(new Rect(_ScreenWidth * 0.68f, tCenterY - _ScreenWidth * 0.245f * 0.5f - _ScreenHeight * 0.1f, _ScreenWidth * 0.253f, _ScreenHeight * 0.08f), NothingString);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		
		// The label style belongs to the shared GUI.skin, so its alignment is saved and put back
		// after centring the title. Otherwise every later label drawn with this skin would stay
		// centred.
		TextAnchor tAlignBackUp = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(_ScreenWidth * 0.68f, tCenterY - _ScreenWidth * 0.245f * 0.5f - _ScreenHeight * 0.1f, _ScreenWidth * 0.253f, _ScreenHeight * 0.08f), GameModeTitles[CurrentGameMode]);
		GUI.skin.label.alignment = tAlignBackUp;
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		
			// The game-mode arrows step CurrentGameMode within 0 to GameModeTitles.Length - 1.
			// Clicks at either end are ignored rather than wrapping around.
			if (GUI.Button(new Rect(_ScreenWidth * 0.68f, tCenterY - _ScreenWidth * 0.245f * 0.5f - _ScreenHeight * 0.1f, _ScreenHeight * 0.08f, _ScreenHeight * 0.08f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none))
				if (CurrentGameMode > 0)
					CurrentGameMode -= 1;
			if (GUI.Button(new Rect(_ScreenWidth * 0.933f - _ScreenHeight * 0.08f, tCenterY - _ScreenWidth * 0.245f * 0.5f - _ScreenHeight * 0.1f, _ScreenHeight * 0.08f, _ScreenHeight * 0.08f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none))
				if (CurrentGameMode < GameModeTitles.Length - 1)
					CurrentGameMode += 1;
		
			
		// The background frame is drawn first and the map picture second, so the picture sits
		// inside the frame. Both are centred vertically on tCenterY, with the frame slightly
		// larger.
		GUI.DrawTexture(new Rect(_ScreenWidth * 0.667f, tCenterY - _ScreenWidth * 0.246f * 0.5f, _ScreenWidth * 0.28f, _ScreenWidth * 0.246f), GUIScript.Singleton.MapBackground);
		GUI.DrawTexture(new Rect(_ScreenWidth * 0.68f, tCenterY - _ScreenWidth * 0.22f * 0.5f, _ScreenWidth * 0.253f, _ScreenWidth * 0.22f), MapTextures[ShownMap]);
		
		// ShownMap is clamped to the range of MapTextures in the same way as the game-mode index.
		if (GUI.Button(new Rect(_ScreenWidth * 0.68f - _ScreenHeight * 0.08f, _ScreenHeight * 0.46f, _ScreenHeight * 0.08f, _ScreenHeight * 0.08f), GUIScript.Singleton.YellowSmallerThan, GUIStyle.none))
			if (ShownMap > 0) ShownMap--;
		if (GUI.Button(new Rect(_ScreenWidth * 0.933f, _ScreenHeight * 0.46f, _ScreenHeight * 0.08f, _ScreenHeight * 0.08f), GUIScript.Singleton.YellowBiggerThan, GUIStyle.none))
			if (ShownMap < MapTextures.Length - 1) ShownMap++;
		
		if (GUI.Button(new Rect(_ScreenWidth * 0.68f, tCenterY + _ScreenWidth * 0.245f * 0.5f + _ScreenHeight * 0.02f , _ScreenWidth * 0.253f, _ScreenHeight * 0.08f), "Custom Map"))
			ChangeToCustom();
		
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		
		// Map 0 is never treated as locked. Other maps show a lock overlay, a price and a Buy
		// button until the current slot's BoughtMaps entry for that index is true. This means
		// BoughtMaps must have at least MapTextures.Length entries.
		if (ShownMap != 0 && !SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[ShownMap])
		{
			// Prices come from the map index: 1 gives 2000, 2 gives 5000, 3 gives 10000, and 4 and
			// 5 give 15000. Any other index keeps the 2000 default. "n0" formats with group
			// separators and no decimals, for example 10,000 under an English culture.
			int tPrice = 2000;
			if (ShownMap == 2)
				tPrice = 5000;
			if (ShownMap == 3)
				tPrice = 10000;
			if (ShownMap == 4)
				tPrice = 15000;
			if (ShownMap == 5)
				tPrice = 15000;
			
			GUI.DrawTexture(new Rect(_ScreenWidth * 0.68f, tCenterY - _ScreenWidth * 0.22f * 0.5f, _ScreenWidth * 0.253f, _ScreenWidth * 0.22f), GUIScript.Singleton.MapLocked);
			GUI.Label(new Rect(_ScreenWidth * 0.68f, tCenterY + _ScreenWidth * 0.07f, _ScreenWidth * 0.253f, _ScreenHeight * 0.1f), "Price: " + tPrice.ToString("n0"));
			if (GUI.Button(new Rect(_ScreenWidth * 0.755f, _ScreenHeight * 0.87f, _ScreenWidth * 0.115f, _ScreenHeight * 0.08f), "Buy"))
			{
				// The price is handed to the purchase overlay through AboutToBuyPrice. ShowBuy 11
				// picks which purchase dialog GUIMainMenu draws.
				AboutToBuyPrice = tPrice;
				ShowBuy = 11;
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		}
		else if (GUI.Button(new Rect(_ScreenWidth * 0.755f, _ScreenHeight * 0.87f, _ScreenWidth * 0.115f, _ScreenHeight * 0.08f), "Play"))
		{
			// On the first Play the flag is set and the method returns, so the tutorial prompt
			// opens instead of the map. The next Play click loads the map, because the stored
			// value is then 1.
			int tPlayedTutorial = PlayerPrefs.GetInt("PlayedTutorial");
			if (tPlayedTutorial == 0)
			{
				ShowPlayTutorial = 1;
				PlayerPrefs.SetInt("PlayedTutorial", 1);
				return;
			}
			PlayerPrefs.SetInt("LastPlayedMap", ShownMap);
			PlayerPrefs.SetInt("LastPlayedMode", CurrentGameMode);
			// Map and mode are stored before loading so they can be read back later. The level
			// passed is offset by one from ShownMap, so map index 2 loads level 3.
			LoadMap(1 + ShownMap , 0);
		}
		
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		// Overlays are drawn last because immediate-mode GUI paints in call order, so these appear
		// above the menu drawn earlier in this pass.
		if (ShowChallenges)
			GUIChallenges();
		
		if (ShowOptions != 0)
			GUIOptions();

		if (HowToPage > 0)
			GUIHowToPage();

		if (ShowPlayTutorial > 0)
			ShowTutorialBox();
		
		if (ShowMultipleSaves)
			ShowSavesBox();
		
		if (ShowExit)
			GUIShowExit();
			
		if (ShowGUIWait)
			GUIWait();
	}

	public void ShowSavesBox ()
	{
		// The menu disabled the GUI while ShowMultipleSaves is set, so the switcher re-enables it
		// for its own buttons.
		GUI.enabled = true;
		
		GUI.Box(new Rect(Screen.width * 0.30f, Screen.height * 0.30f, Screen.width * 0.40f, Screen.height * 0.50f), string.Empty);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Label(new Rect(Screen.width * 0.30f, Screen.height * 0.32f, Screen.width * 0.40f, Screen.height * 0.08f), "Switch Character");
		
		// With no saved characters there is nothing to switch to, so the flag is cleared and the
		// box closes on the next pass.
		if (AmountOfSavedChars == 0)
			ShowMultipleSaves = false;
		else
		{
			// While the delete confirmation is up, the slot list is drawn disabled. tMyEnabled is
			// the state each delete button restores after disabling itself.
			bool tMyEnabled = true;
			if (ShowDeleteYesNo)
			{
				GUI.enabled = false;
				tMyEnabled = false;
			}
		
			
			// The active slot is drawn in MyGUISkin2 and the others in MyGUISkin3. The same
			// pattern is used for slots 1 and 2 below.
			if (CurrentCharSave == 0)
				ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
			else
				ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
			if (GUI.Button(new Rect(Screen.width * 0.40f, Screen.height * 0.45f, Screen.width * 0.20f, Screen.height * 0.08f), SaveScript.Singleton.TempData.AllSavedCharacters[0].Name))
			{
				if (CurrentCharSave == 0)
					return;
				// Switching slots only records the index in PlayerPrefs and reloads scene 0, so
				// the whole menu starts again on the chosen save. Clicking the active slot does
				// nothing.
				PlayerPrefs.SetInt("CurrentCharSave", 0);
				UnityEngine.SceneManagement.SceneManager.LoadScene(0);
			}
				
			// A "New +" button fills the first free row: row two when one save exists, row three
			// when two exist. It reloads with the next slot index.
			if (AmountOfSavedChars == 1)
			{
				ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (GUI.Button(new Rect(Screen.width * 0.40f, Screen.height * 0.55f, Screen.width * 0.20f, Screen.height * 0.08f), "New +"))
				{
					PlayerPrefs.SetInt("CurrentCharSave", 1);
					UnityEngine.SceneManagement.SceneManager.LoadScene(0);
				}
			}
			
			GUISkin tTempSkin;
			// Delete buttons appear only when two or more saves exist, so the last remaining
			// character cannot be deleted. The active slot's delete button is drawn disabled.
			if (AmountOfSavedChars > 1)
			{
				if (CurrentCharSave == 1)
					ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
				else
					ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (GUI.Button(new Rect(Screen.width * 0.40f, Screen.height * 0.55f, Screen.width * 0.20f, Screen.height * 0.08f), SaveScript.Singleton.TempData.AllSavedCharacters[1].Name))
				{
					if (CurrentCharSave == 1)
						return;
					PlayerPrefs.SetInt("CurrentCharSave", 1);
					UnityEngine.SceneManagement.SceneManager.LoadScene(0);
				}
				
				// The skin and enabled state are saved before each delete button and restored
				// afterwards. This keeps the per-slot skin and enabled changes from leaking into
				// the next row.
				tTempSkin = GUI.skin;
				ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (CurrentCharSave == 0)
					GUI.enabled = false;
				if (GUI.Button(new Rect(Screen.width * 0.61f, Screen.height * 0.45f, Screen.width * 0.05f, Screen.height * 0.08f), DeleteIcon))
				{
					ShowDeleteYesNo = true;
					CharToDelete = 0;
				}
				
				GUI.enabled = tMyEnabled;
				GUI.skin = tTempSkin;
				
				
				tTempSkin = GUI.skin;
				ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (CurrentCharSave == 1)
					GUI.enabled = false;
				if (GUI.Button(new Rect(Screen.width * 0.61f, Screen.height * 0.55f, Screen.width * 0.05f, Screen.height * 0.08f), DeleteIcon))
				{
					ShowDeleteYesNo = true;
					CharToDelete = 1;
				}
				
				GUI.enabled = tMyEnabled;
				GUI.skin = tTempSkin;
			}
				
			if (AmountOfSavedChars == 2)
			{
				ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (GUI.Button(new Rect(Screen.width * 0.40f, Screen.height * 0.65f, Screen.width * 0.20f, Screen.height * 0.08f), "New +"))
				{
					PlayerPrefs.SetInt("CurrentCharSave", 2);
					UnityEngine.SceneManagement.SceneManager.LoadScene(0);
				}
			}
			
			if (AmountOfSavedChars == 3)
			{
				if (CurrentCharSave == 2)
					ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
				else
					ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (GUI.Button(new Rect(Screen.width * 0.40f, Screen.height * 0.65f, Screen.width * 0.20f, Screen.height * 0.08f), SaveScript.Singleton.TempData.AllSavedCharacters[2].Name))
				{
					if (CurrentCharSave == 2)
						return;
					PlayerPrefs.SetInt("CurrentCharSave", 2);
					UnityEngine.SceneManagement.SceneManager.LoadScene(0);
				}
				
				tTempSkin = GUI.skin;
				ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (CurrentCharSave == 2)
					GUI.enabled = false;
				if (GUI.Button(new Rect(Screen.width * 0.61f, Screen.height * 0.65f, Screen.width * 0.05f, Screen.height * 0.08f), DeleteIcon))
				{
					ShowDeleteYesNo = true;
					CharToDelete = 2;
				}
				
				GUI.enabled = tMyEnabled;
				GUI.skin = tTempSkin;
			}
				
			
			// The confirmation box is drawn over the list with GUI.enabled forced on. Only Delete
			// or Cancel can be clicked until it is closed. CharToDelete holds the row picked from
			// the list.
			if (ShowDeleteYesNo)
			{
				GUI.enabled = true;
				tTempSkin = GUI.skin;
				ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
				GUI.Box(new Rect(Screen.width * 0.30f, Screen.height * 0.30f, Screen.width * 0.40f, Screen.height * 0.50f), string.Empty);
				GUI.Label(new Rect(Screen.width * 0.30f, Screen.height * 0.32f, Screen.width * 0.40f, Screen.height * 0.10f), "Delete");
				ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.022f);
				GUI.Label(new Rect(Screen.width * 0.30f, Screen.height * 0.42f, Screen.width * 0.40f, Screen.height * 0.40f), "Are you sure you want to delete the character '" + SaveScript.Singleton.TempData.AllSavedCharacters[CharToDelete].Name + "'?" + "\r\n" + "\r\n" + "You can not undo this action.");
				ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
				if (GUI.Button(new Rect(Screen.width * 0.31f, Screen.height * 0.70f, Screen.width * 0.18f, Screen.height * 0.08f), "Delete"))
				{
					ShowDeleteYesNo = false;
					DeleteCharacter(CharToDelete);
				}
					
				if (GUI.Button(new Rect(Screen.width * 0.51f, Screen.height * 0.70f, Screen.width * 0.18f, Screen.height * 0.08f), "Cancel"))
					ShowDeleteYesNo = false;
				GUI.skin = tTempSkin;
			}
			else
				if (GUI.Button(new Rect(_ScreenWidth * 0.67f, _ScreenHeight * 0.28f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
					BackButton();
		}
	}

	public void DeleteCharacter(int charactertodelete)
	{
		// Slot 0's Money is checked before any slots are shifted, so tWasEmpty reflects the state
		// before the deletion.
		bool tWasEmpty = false;
		if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money == -9999)
			tWasEmpty = true;
		
		// Each branch closes the switcher. Deleting slot 2 just empties it.
		if (charactertodelete == 2)
		{
			ShowMultipleSaves = false;
			EmptyCharacter(2);
		}
		
		if (charactertodelete == 1)
		{
			ShowMultipleSaves = false;
			// When slot 2 has a name, CharToFrom(1, 2) is called and slot 2 is emptied; otherwise
			// slot 1 is emptied. Either way, no gap is left after slot 1.
			if (SaveScript.Singleton.TempData.AllSavedCharacters[2].Name != string.Empty)
			{
				CharToFrom(1, 2);
				EmptyCharacter(2);
			}
			else
				EmptyCharacter(1);
		}
		
		if (charactertodelete == 0)
		{
			ShowMultipleSaves = false;
			
			// Deleting slot 0 calls CharToFrom(0, 1) and then handles slots 1 and 2 the same way
			// as deleting slot 1.
			CharToFrom(0, 1);
			
			if (SaveScript.Singleton.TempData.AllSavedCharacters[2].Name != string.Empty)
			{
				CharToFrom(1, 2);
				EmptyCharacter(2);
			}
			else
				EmptyCharacter(1);
		}
		
		// The active index moves down when a lower slot was removed. For example, active slot 2
		// with slot 0 deleted becomes 1 and is written back to PlayerPrefs. The active slot itself
		// cannot be deleted, since its button is disabled.
		if (CurrentCharSave > charactertodelete)
		{
			CurrentCharSave -= 1;
			PlayerPrefs.SetInt("CurrentCharSave", CurrentCharSave);
		}
		
		// When slot 0 held -9999 before the delete, all three slots are set back to -9999 with
		// every map marked bought. Any BoughtMaps array for slots 1 or 2 shorter than two entries
		// is replaced by 20 entries first. The loop runs over slot 0's array length.
		if (tWasEmpty)
		{
			SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = -9999;
			SaveScript.Singleton.TempData.AllSavedCharacters[1].Money = -9999;
			SaveScript.Singleton.TempData.AllSavedCharacters[2].Money = -9999;
			if (SaveScript.Singleton.TempData.AllSavedCharacters[1].BoughtMaps.Length < 2)
				SaveScript.Singleton.TempData.AllSavedCharacters[1].BoughtMaps = new bool[20];
			if (SaveScript.Singleton.TempData.AllSavedCharacters[2].BoughtMaps.Length < 2)
				SaveScript.Singleton.TempData.AllSavedCharacters[2].BoughtMaps = new bool[20];
			for (var i = 0; i < SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps.Length; i++)
			{
				SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps[i] = true;
				SaveScript.Singleton.TempData.AllSavedCharacters[1].BoughtMaps[i] = true;
				SaveScript.Singleton.TempData.AllSavedCharacters[2].BoughtMaps[i] = true;
			}
		}
		
		// The edited temp data is persisted, then the slot count is read back so the switcher
		// shows the new number of rows on its next pass.
		SaveScript.Singleton.SaveFromTempData(true);
		AmountOfSavedChars = SaveScript.Singleton.AmountOfSaves();
	}
}
