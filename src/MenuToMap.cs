/*
 * Runs one play session on a map. It spawns the rider and camera, wires the on-screen music and
 * exit buttons, and then drives one of three game modes from Update and OnGUI. Mode 0 is a
 * 150-second scored round, mode 1 is a SKATE game that walks the rider through fixed spots and
 * tricks, and mode 2 keeps only the latest score with no timer. Progress arrives through the
 * public calls AddPoints, TrickNameReleased, NewTrick and Fallen. GameOver settles high scores and
 * coins, the result screens load scene 0, and BackToMenu there turns NewChalVals into completed
 * challenges, rating and purchase prompts.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Needs a MusicScript on the same GameObject, fetched in Start. Round state lives in instance
/// fields, which InitializeThis resets between rounds on the same map.
/// </summary>
[Serializable]
public class MenuToMap : MonoBehaviour
{
	/// <summary>
	/// Build index of the custom map scene. Start looks for CustomMap there, and quitting from it
	/// keeps this object alive so Update can open the custom screen in scene 0.
	/// </summary>
	[NonSerialized]
	private static int LastLevel = 7;
	/// <summary>
	/// Highest zero-based spot index in SKATE mode, so a game has 4 spots. A trick landed past
	/// trick 4 moves to the next spot, and one past spot 3 ends the game with 20 points.
	/// </summary>
	[NonSerialized]
	private static int SkateMaxSpots = 3;
	/// <summary>
	/// Highest zero-based trick index within a spot, so each spot has 5 tricks.
	/// </summary>
	[NonSerialized]
	private static int SkateMaxTricks = 4;
	public GameObject TrannyPfb;
	/// <summary>
	/// Child names under the rider model to switch on at spawn. The first empty entry ends the
	/// list, so entries after a gap are never activated.
	/// </summary>
	public string[] ItemNamesEnabled = new string[15];
	public GameObject PlayerPfb;
	public GameObject MainCamPfb;
	[NonSerialized]
	private static string ModelName = "LandAngleObj/SaltoObj/bmxPlayerModel";
	/// <summary>
	/// Set once the player is spawned at SpawnPos. Update does nothing and OnGUI draws nothing
	/// until it is true, unless IFinishedMap is set.
	/// </summary>
	private bool RightPlace;
	private bool ShowQuit;
	/// <summary>
	/// Seconds left in a mode 0 round. Update counts it down and InitializeThis restores it to 150.
	/// </summary>
	public float TimeLeft = 150;
	private string TimeString;
	private int PointsEarned;
	private bool TimeUp;
	private Transform player;
	private SoundScript Sounds;
	/// <summary>
	/// Which confirmation the pause menu shows: 0 none, 1 return to the main menu, 2 set the
	/// marker, 3 go to the marker.
	/// </summary>
	private int QuitTo;
	private int HighestTrick;
	private int FallenDownTimes;
	private int BestTrickLine;
	private bool Exitting;
	/// <summary>
	/// Whole-second value last written to TimeLabel. It starts above any real time, so the first
	/// counting Update always writes the label.
	/// </summary>
	private int LastSecTime = 1000;
	[HideInInspector]
	public int GameMode;
	/// <summary>
	/// TimePlayed and TimeSinceLastAd grow by scaled time in Update, so they stand still while
	/// Time.timeScale is 0 in the pause menu.
	/// </summary>
	private float TimePlayed;
	private float TimeSinceLastAd;
	private GameObject SkateParent;
	/// <summary>
	/// Parts of the current trick, taken from the spot's SKATEScript. LoadSkateTrickText reads
	/// entries 0 to 2 and treats an empty string as an unused part.
	/// </summary>
	private string[] SkateCurrentTrickArray = new string[5];
	private string SkateCurrentTrickText;
	/// <summary>
	/// Number of screen lines the current trick prompt needs; GUISkateMode sizes its box from it.
	/// </summary>
	private int SkateTrickLength;
	private int SkateCurrentSpotInt;
	private int SkateCurrentTrickInt;
	private bool SkateGUIShow;
	private string LastTricksText = string.Empty;
	/// <summary>
	/// SKATE letters earned by bailing; the fifth one ends the game in Fallen.
	/// </summary>
	private int SkateLetters;
	private bool ShowTrickList;
	private bool ShowGrindList;
	private Texture2D TrickListTexture;
	private Texture2D GrindListTexture;
	[HideInInspector]
	public Vector2[] GUIPositions = new Vector2[15];
	[HideInInspector]
	public Vector2[] GUISizes = new Vector2[15];
	/// <summary>
	/// Set when the timer ends a mode 0 round; after that, Update stops before doing any play work.
	/// </summary>
	public bool DoneFlag;
	private int OldHighScore;
	private int NewHighScore;
	/// <summary>
	/// Set when leaving for scene 0; OnGUI then runs the end-of-map overlays once the menu scene is
	/// active.
	/// </summary>
	private bool IFinishedMap;
	/// <summary>
	/// Values that BackToMenu checks against challenge thresholds, one per challenge index: 0
	/// finished timed rounds, 1 completed SKATE games, 2 tricks landed, 3, 5 and 6 grab, slide and
	/// manual time divided by 60, 8 points from finished rounds, 9 coins.
	/// </summary>
	public float[] NewChalVals = new float[10];
	/// <summary>
	/// Filled by BackToMenu with entries of the form text;reward, and read in order by
	/// ChallengeOverlay. An empty entry ends the list.
	/// </summary>
	public string[] ChallengesCompleted = new string[10];
	private bool BackToMenuFlag;
	/// <summary>
	/// Index into ChallengesCompleted of the overlay now shown; both of ChallengeOverlay's buttons
	/// advance it.
	/// </summary>
	private int NextChallenge;
	/// <summary>
	/// Coins for the finished round as computed by GameOver. GiveDoubleReward animates it up to
	/// twice its value for display.
	/// </summary>
	private int EarnedThisRound;
	private float LongestSlide;
	private float LongestManual;
	private float LongestGrab;
	private int LandedThisRound;
	private string SkateTricksFailed;
	/// <summary>
	/// Number of pieces in the split failure log; NextSkateTrickFailedLine stops scrolling at this
	/// bound.
	/// </summary>
	private int SkateTricksFailedLength;
	private string SkateTricksFailedShow;
	/// <summary>
	/// Index of the first failure piece now shown on the SKATE result screen.
	/// </summary>
	private int SkateTricksShowLine;
	/// <summary>
	/// Selects the Bailed wording and the Retry button in the SKATE window; it is cleared when that
	/// window closes.
	/// </summary>
	private bool FellInSkate;
	/// <summary>
	/// Build index of the map, saved by GameOver to pick the SKATE coin rate.
	/// </summary>
	private int MapWas;
	private bool CheckQuality;
	private bool ShowMusicMenu;
	private bool IsMusicOff;
	private float MusicVolume = 0.5f;
	private float WasMusicVolume = 0.5f;
	private MusicScript musicScript;
	[HideInInspector]
	public int Tutorial;
	public GameObject TutorialPfb;
	/// <summary>
	/// Read from PlayerPrefs in Start. A non-zero value keeps Start and the marker options from
	/// starting or resuming music.
	/// </summary>
	public int Mute;
	/// <summary>
	/// Set by BackToMenu. OnGUI shows the rating prompt before the purchase offer, and each waits
	/// until its flag is cleared.
	/// </summary>
	private bool AskForRating;
	private bool SuggestIAP;
	public GameObject MenuToMapCanvasPfb;
	private GameObject MenuToMapCanvas;
	private Transform SongNameLabel;
	private Text TimeLabel;
	private Text ScoreLabel;
	/// <summary>
	/// Character slot read from PlayerPrefs. It selects the slot in SaveScript and the high-score
	/// key.
	/// </summary>
	private int CurrentCharSave;
	/// <summary>
	/// Set when quitting from the custom map scene. Update then waits for scene 0 so it can open
	/// the menu's custom screen.
	/// </summary>
	private bool MoveToCustomOnReturn;
	/// <summary>
	/// While true, OnGUI draws only the ad-break card.
	/// </summary>
	private bool PausedForAd;
	private float PausedForAdTime;
	/// <summary>
	/// Opacity of the result screen's fade-in; at 1 or more, the full results are drawn.
	/// </summary>
	private float GameOverAlpha;
	/// <summary>
	/// -1 hides the double-coin button, -2 shows it disabled while the reward is paid, and 0 and 1
	/// show it enabled.
	/// </summary>
	private int DoubleCoinButtonState = 0;
	private string GameOverMessageBox = string.Empty; // Ad Error..
	
	/// <summary>
	/// Reads the character slot and waits one frame. It then spawns the rider at SpawnPos, points a
	/// camera at it, sets up the canvas, equipment and music, and finally spawns the tutorial when
	/// Tutorial is above 0.
	/// </summary>
	public virtual IEnumerator Start()
	{
		CurrentCharSave = PlayerPrefs.GetInt("CurrentCharSave", 0);
		yield return null;
		DoneFlag = false;
		int BuildIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		// On the custom map scene, CustomMap's Playable coroutine is started on this component, so
		// it stops if this object is destroyed.
		if (BuildIndex == LastLevel)
		{
			GameObject customMap = GameObject.Find("CustomMap");
			if (customMap)
			{
				StartCoroutine(((CreateCostumMapScript) customMap.GetComponent(typeof(CreateCostumMapScript))).Playable());
			}
		}
		Transform SpawnObj = GameObject.Find("SpawnPos").transform;
		if (SpawnObj)
		{
			RightPlace = true;
			// The player must exist first, because LoadSkateSpot below moves and resets it.
			this.player = UnityEngine.Object.Instantiate<GameObject>(PlayerPfb, SpawnObj.position, SpawnObj.rotation).transform;
			((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).GUIPositions = GUIPositions;
			((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).GUISizes = GUISizes;
			this.CanvasSetup();
			if (this.GameMode == 1)
			{
				// SKATE mode needs an object named SKATE-Parent holding the spots. LoadSkateSpot
				// then puts the rider on spot 0 and loads its first trick.
				this.SkateParent = GameObject.Find("SKATE-Parent");
				this.LoadSkateSpot();
			}
			// A camera already tagged MainCamera is reused; otherwise one is made from MainCamPfb
			// at the spawn point. Either way it needs a SmoothFollow component to follow the
			// player.
			GameObject sceneCam = GameObject.FindWithTag("MainCamera");
			Transform cam = null;
			if (!sceneCam)
			{
				cam = UnityEngine.Object.Instantiate<GameObject>(MainCamPfb, SpawnObj.position, SpawnObj.rotation).transform;
			}
			else
			{
				cam = sceneCam.transform;
			}
			((SmoothFollow) cam.GetComponent(typeof(SmoothFollow))).target = this.player;
			int Quality = PlayerPrefs.GetInt("Quality");
			// Quality setting 3 switches the main camera to vertex-lit rendering.
			if (Quality == 3)
			{
				Camera.main.renderingPath = RenderingPath.VertexLit;
			}
			this.Sounds = ((SoundScript) player.Find("Sounds").GetComponent(typeof(SoundScript)));
			Transform Model = player.Find(ModelName);
			int i = 0;
			// The loop's step clause activates the named child and then advances i, so a name is
			// enabled only after it passes the empty check. With entries A, B and an empty string,
			// A and B are shown and the loop stops at index 2.
			for (; i < this.ItemNamesEnabled.Length; Model.Find(this.ItemNamesEnabled[i]).gameObject.SetActive(true), i++)
			{
				if (this.ItemNamesEnabled[i] == string.Empty)
				{
					break;
				}
			}
			// Music starts one frame later through StartMusic, and only when neither the music
			// switch nor Mute is set.
			Mute = PlayerPrefs.GetInt("Mute");
			musicScript = ((MusicScript) GetComponent(typeof(MusicScript)));
			MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
			musicScript.SetVolume(MusicVolume);
			WasMusicVolume = MusicVolume;
			if (!this.IsMusicOff && Mute == 0)
			{
				this.StartCoroutine(this.StartMusic());
			}
		}
		// Tutorial 1 shows the tutorial with its control choice; Tutorial 2 shows it with
		// ShowControlSelect turned off.
		if (this.Tutorial > 0)
		{
			GameObject tutorial = UnityEngine.Object.Instantiate(this.TutorialPfb, Vector3.zero, Quaternion.identity);
			if (this.Tutorial == 2)
			{
				((TutorialPlayer) tutorial.GetComponent(typeof(TutorialPlayer))).ShowControlSelect = false;
			}
		}
	}

	/// <summary>
	/// Creates the canvas at this object's position, hooks its buttons to the handlers below and
	/// hides the labels a mode does not use: the timer in modes 1 and 2, and the score in mode 1.
	/// It also loads the stored music switch into IsMusicOff, which later calls rely on.
	/// </summary>
	public virtual void CanvasSetup()
	{
		if (PlayerPrefs.GetInt("IsMusicOff") == 1)
			IsMusicOff = true;
		else
			IsMusicOff = false;

		this.MenuToMapCanvas = GameObject.Instantiate(this.MenuToMapCanvasPfb, transform.position, transform.rotation);
		this.SongNameLabel = this.MenuToMapCanvas.transform.Find("MusicNameBG/SongTitle").transform;
		// The four music buttons are joined to their handlers whatever the setting; with music off they
		// start hidden, and turning music on from the pause menu shows them again.
		((UnityEngine.UI.Button) this.MenuToMapCanvas.transform.Find("MusicPrevious").GetComponent(typeof(UnityEngine.UI.Button))).onClick.AddListener(this.PrevSongBtn);
		((UnityEngine.UI.Button) this.MenuToMapCanvas.transform.Find("MusicNext").GetComponent(typeof(UnityEngine.UI.Button))).onClick.AddListener(this.NextSongBtn);
		((UnityEngine.UI.Button) this.MenuToMapCanvas.transform.Find("MusicPause").GetComponent(typeof(UnityEngine.UI.Button))).onClick.AddListener(this.PlayPauseBtn);
		((UnityEngine.UI.Button) this.MenuToMapCanvas.transform.Find("MusicPlay").GetComponent(typeof(UnityEngine.UI.Button))).onClick.AddListener(this.PlayPauseBtn);
		if (IsMusicOff)
			DisableOrEnableMusicButtons(false);
		
		((UnityEngine.UI.Button) this.MenuToMapCanvas.transform.Find("Exit").GetComponent(typeof(UnityEngine.UI.Button))).onClick.AddListener(this.ExitBtn);
		this.TimeLabel = (Text) this.MenuToMapCanvas.transform.Find("TimeLabel").GetComponent(typeof(Text));
		if (this.GameMode == 1 || this.GameMode == 2)
		{
			this.TimeLabel.transform.gameObject.SetActive(false);
		}
		this.ScoreLabel = (Text) this.MenuToMapCanvas.transform.Find("ScoreLabel").GetComponent(typeof(Text));
		if (this.GameMode == 1)
		{
			this.ScoreLabel.transform.gameObject.SetActive(false);
		}
		float width = Screen.width;
		float height = Screen.height;
		float cw = width / height;
		float ch = height / width;
	}

	/// <summary>
	/// Shows or hides the four music buttons together. When showing, it hides Play again, so only
	/// Pause is visible, the same pair PlayPauseBtn shows for music that is not paused.
	/// </summary>
	public virtual void DisableOrEnableMusicButtons(bool on)
	{
		this.MenuToMapCanvas.transform.Find("MusicPrevious").gameObject.SetActive(on);
		this.MenuToMapCanvas.transform.Find("MusicNext").gameObject.SetActive(on);
		this.MenuToMapCanvas.transform.Find("MusicPause").gameObject.SetActive(on);
		this.MenuToMapCanvas.transform.Find("MusicPlay").gameObject.SetActive(on);
		if (on)
		{
			this.MenuToMapCanvas.transform.Find("MusicPlay").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Like the other canvas handlers, it does nothing while Time.timeScale is 0, so only the IMGUI
	/// pause menu responds while it is open. Steps back one song.
	/// </summary>
	public virtual void PrevSongBtn()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		musicScript.PlayNextOrPrev(-1);
	}

	/// <summary>
	/// Reports the skip to MusicScript before moving one song forward.
	/// </summary>
	public virtual void NextSongBtn()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		musicScript.ReportSongSkipped();
		musicScript.PlayNextOrPrev(1);
	}

	/// <summary>
	/// Toggles the music, then reads MusicScript.Paused after the toggle to show Play while paused
	/// and Pause while playing.
	/// </summary>
	public virtual void PlayPauseBtn()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		musicScript.PauseOrResumeMusic();
		if (this.musicScript.Paused)
		{
			this.MenuToMapCanvas.transform.Find("MusicPlay").gameObject.SetActive(true);
			this.MenuToMapCanvas.transform.Find("MusicPause").gameObject.SetActive(false);
		}
		else
		{
			this.MenuToMapCanvas.transform.Find("MusicPlay").gameObject.SetActive(false);
			this.MenuToMapCanvas.transform.Find("MusicPause").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Opens the pause menu through BackButton. It is ignored while paused, like the other canvas
	/// buttons.
	/// </summary>
	public virtual void ExitBtn()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		this.BackButton();
	}

	/// <summary>
	/// Continues from the last song unless the player turned music off.
	/// </summary>
	public virtual void StartMusicIfOn()
	{
		if (!this.IsMusicOff)
		{
			this.musicScript.ContinueFromLastSong();
		}
	}

	/// <summary>
	/// Waits one frame and then continues from the last song; Start uses it after setting the
	/// volume.
	/// </summary>
	public virtual IEnumerator StartMusic()
	{
		yield return null;
		this.musicScript.ContinueFromLastSong();
	}

	/// <summary>
	/// Resets the round counters, the timer and SKATE progress for another round on the same map.
	/// It also removes a leftover ragdoll and, in SKATE mode, moves the rider back to spot 0.
	/// NewChalVals, LandedThisRound and the longest-trick records are not reset here.
	/// </summary>
	public virtual void InitializeThis()
	{
		this.TimeUp = false;
		// The rider stays on the map, so Update and OnGUI go on as after Start.
		this.RightPlace = this.player;
		this.ShowQuit = false;
		this.TimeLeft = 150;
		this.PointsEarned = 0;
		this.QuitTo = 0;
		this.HighestTrick = 0;
		this.FallenDownTimes = 0;
		this.BestTrickLine = 0;
		this.Exitting = false;
		// Only the first object named RagDollPfb(Clone) is found and destroyed.
		GameObject OldRagDoll = GameObject.Find("RagDollPfb(Clone)");
		if (OldRagDoll)
		{
			UnityEngine.Object.Destroy(OldRagDoll);
		}
		this.TimePlayed = 0;
		this.SkateCurrentSpotInt = 0;
		this.SkateCurrentTrickInt = 0;
		this.SkateGUIShow = false;
		this.SkateLetters = 0;
		if (this.GameMode == 1)
		{
			this.LoadSkateSpot();
		}
	}

	/// <summary>
	/// Counts a bail. In SKATE mode it returns the rider to the spot if they strayed more than 18
	/// units, clears the half-entered trick, adds a letter and logs the missed trick. The fifth
	/// letter ends the game; otherwise the Bailed window opens after 0.3 seconds. In mode 2 it may
	/// start an ad break.
	/// </summary>
	public virtual void Fallen()
	{
		this.FallenDownTimes = this.FallenDownTimes + 1;
		if (this.GameMode == 1)
		{
			// Distance is measured to the current spot's transform; within 18 units the rider
			// stays where they fell.
			float dist = Vector3.Distance(player.transform.position, ((SkateParentScript) SkateParent.GetComponent(typeof(SkateParentScript))).SkateSpots[this.SkateCurrentSpotInt].position);
			if (dist > 18)
			{
				this.LoadSkatePlayerPos();
			}
			this.LastTricksText = string.Empty;
			this.SkateLetters = this.SkateLetters + 1;
			// Failed tricks are separated by a blank line, and the fifth, game-ending trick gets
			// no separator. After three misses the log holds T1, a blank line, T2, a blank line,
			// T3 and a trailing line break pair.
			this.SkateTricksFailed = RuntimeServices.op_Addition(this.SkateTricksFailed, this.SkateCurrentTrickText);
			if (this.SkateLetters < 5)
			{
				this.SkateTricksFailed = RuntimeServices.op_Addition(this.SkateTricksFailed, RuntimeServices.op_Addition("\r\n", "\r\n"));
			}
			// GameOver runs before FellInSkate and ExpandWindow are reached, so the last bail
			// shows the result screen instead of the Bailed window.
			if (this.SkateLetters >= 5)
			{
				this.GameOver();
				return;
			}
			this.FellInSkate = true;
			this.StartCoroutine(this.ExpandWindow());
		}
		// Ad breaks happen only in mode 2, for money other than -9999, once more than 150 seconds
		// of play have passed since the last ad and an interstitial is ready.
		if (this.GameMode == 2 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
		{
			if (!(this.TimeSinceLastAd <= 150) && NJAdscript2.Singleton.InterstitialReady())
			{
				this.StartCoroutine(this.StopForAd());
			}
		}
	}

	/// <summary>
	/// Ad break for mode 2. After 0.8 seconds it freezes the rider in place (script off, kinematic
	/// body, animator stopped, trick camera hidden), fades the music and sets PausedForAd so OnGUI
	/// shows the Ad Break card for 2 seconds. It then shows the interstitial, and one frame later
	/// it undoes each freeze step and fades the music back in.
	/// </summary>
	public virtual IEnumerator StopForAd()
	{
		yield return new WaitForSeconds(0.8f);
		this.PausedForAd = true;
		this.PausedForAdTime = 0;
		// The interval is reset here and again after the ad, so the next break is measured from
		// the end of this one.
		this.TimeSinceLastAd = 0;
		this.Sounds.GamePaused(true);
		this.musicScript.FadeOutAndDie();
		((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = false;
		this.player.GetComponent<Rigidbody>().isKinematic = true;
		((Animator) ((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).Model.GetComponent(typeof(Animator))).speed = 0f;
		((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).TrickCam.gameObject.SetActive(false);
		yield return new WaitForSeconds(2.0f);
		NJAdscript2.Singleton.ShowInterstitial();
		yield return null;
		this.TimeSinceLastAd = 0;
		this.PausedForAd = false;
		((Animator) ((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).Model.GetComponent(typeof(Animator))).speed = 1.0f;
		this.Sounds.GamePaused(false);
		((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = true;
		this.player.GetComponent<Rigidbody>().isKinematic = false;
		((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).TrickCam.gameObject.SetActive(true);
		this.musicScript.FadeBackIn();
	}

	/// <summary>
	/// Ends the round. It freezes the rider, hides the canvas, sets the double-coin button state,
	/// updates the per-slot high score for modes 0 and 1, builds the SKATE failure list, works out
	/// the coins, adds them to the slot's money and saves. Setting TimeUp stops Update and
	/// AddPoints and makes OnGUI draw the result screen.
	/// </summary>
	public virtual void GameOver()
	{
		this.TimeUp = true;
		this.MapWas = SceneManager.GetActiveScene().buildIndex;
		this.Sounds.GamePaused(true);
		musicScript.FadeOutAndDie();
		MenuToMapCanvas.SetActive(false);
		// State 1 marks a rewarded ad as ready. Money of -9999 or AlwaysDoubleBought then sets -1,
		// which hides the button even when an ad is ready.
		if (NJAdscript2.Singleton.IsRewardedReady())
			DoubleCoinButtonState = 1;
		if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999 || SaveScript.Singleton.TempData.AlwaysDoubleBought)
			DoubleCoinButtonState = -1;
		((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = false;
		this.player.GetComponent<Rigidbody>().isKinematic = true;
		((Animator) ((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).Model.GetComponent(typeof(Animator))).speed = 0f;
		string scoretag;
		// The key is the slot's tag plus the build index, so slot 1 on scene 3 uses HighScore1Map3
		// and each map keeps its own best. Slots other than 1 and 2 use the plain tag.
		if (this.GameMode == 0)
		{
			scoretag = "HighScoreMap";
			if (CurrentCharSave == 1)
				scoretag = "HighScore1Map";
			if (CurrentCharSave == 2)
				scoretag = "HighScore2Map";
			this.OldHighScore = PlayerPrefs.GetInt(RuntimeServices.op_Addition(scoretag, SceneManager.GetActiveScene().buildIndex));
			if (this.PointsEarned > this.OldHighScore)
			{
				this.NewHighScore = this.PointsEarned;
				PlayerPrefs.SetInt(RuntimeServices.op_Addition(scoretag, SceneManager.GetActiveScene().buildIndex), this.NewHighScore);
			}
			else
			{
				this.NewHighScore = this.OldHighScore;
			}
		}
		if (this.GameMode == 1)
		{
			scoretag = "SkateScoreMap";
			if (CurrentCharSave == 1)
				scoretag = "SkateScore1Map";
			if (CurrentCharSave == 2)
				scoretag = "SkateScore2Map";
			this.OldHighScore = PlayerPrefs.GetInt(RuntimeServices.op_Addition(scoretag, SceneManager.GetActiveScene().buildIndex));
			if (this.PointsEarned > this.OldHighScore)
			{
				this.NewHighScore = this.PointsEarned;
				PlayerPrefs.SetInt(RuntimeServices.op_Addition(scoretag, SceneManager.GetActiveScene().buildIndex), this.NewHighScore);
			}
			else
			{
				this.NewHighScore = this.OldHighScore;
			}
			// The failure log is split at each carriage return, so each line break leaves its
			// newline at the start of the next piece, and the first eight pieces form the visible
			// list. Five misses give nine pieces, so the fifth trick starts off screen until the
			// down arrow is used.
			if (this.SkateLetters > 0)
			{
				string[] array = this.SkateTricksFailed.Split(new char[]{"\r\n"[0]});
				this.SkateTricksFailedLength = array.Length;
				int i = 0;
				for (; i < 8; i++)
				{
					if (i >= array.Length)
					{
						break;
					}
					this.SkateTricksFailedShow = RuntimeServices.op_Addition(this.SkateTricksFailedShow, array[i]);
				}
			}
			else
			{
				this.SkateTricksFailedLength = 1;
				this.SkateTricksFailedShow = RuntimeServices.op_Addition(RuntimeServices.op_Addition(" ", "\r\n"), " ");
			}
		}
		// Mode 0 coins are 50 plus points/60 up to 5,000 points, or 50 plus 83 plus (points -
		// 5,000)/80 above that, capped at 500. For 3,000 points that is 50 + 50 = 100; for 13,000
		// it is 50 + 83 + 100 = 233; the cap is reached at 34,360 points.
		if (this.GameMode == 0)
		{
			this.EarnedThisRound = 50;
			if (this.PointsEarned > 5000)
			{
				this.EarnedThisRound = this.EarnedThisRound + 83;
				this.EarnedThisRound = this.EarnedThisRound + (this.PointsEarned - 5000) / 80;
			}
			else
			{
				this.EarnedThisRound = this.EarnedThisRound + (this.PointsEarned / 60);
			}
			if (this.EarnedThisRound > 500)
			{
				this.EarnedThisRound = 500;
			}
		}
		// SKATE coins scale with the map's build index: 10, 15, 20 or 25 per point, plus that
		// amount once. So 20 points on build index 2 give 20 × 15 + 15 = 315. On build index 0,
		// EarnedThisRound keeps its previous value.
		if (this.GameMode == 1)
		{
			if (this.MapWas == 1)
			{
				this.EarnedThisRound = this.PointsEarned * 10 + 10;
			}
			if (this.MapWas == 2)
			{
				this.EarnedThisRound = this.PointsEarned * 15 + 15;
			}
			if (this.MapWas == 3)
			{
				this.EarnedThisRound = this.PointsEarned * 20 + 20;
			}
			if (this.MapWas >= 4)
			{
				this.EarnedThisRound = this.PointsEarned * 25 + 25;
			}
		}
		// The coins count toward challenge 9 even when the slot's money is -9999 and therefore
		// left unchanged.
		this.NewChalVals[9] = this.NewChalVals[9] + this.EarnedThisRound;
		if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
		{
			SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money + EarnedThisRound;
			// With AlwaysDoubleBought, the round's coins are added a second time. EarnedThisRound
			// itself stays single, and the result screen adds an x2 tag to it.
			if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
				SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money + EarnedThisRound;
		}
		SaveScript.Singleton.SaveFromTempData(true);
	}

	public virtual IEnumerator FreeModePause(float wait)
	{
		yield return new WaitForSeconds(wait);
		((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = false;
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Opens the SKATE window 0.3 seconds after a landing or a bail, and disables the rider until
	/// the window's button runs EnablePlayerIn.
	/// </summary>
	public virtual IEnumerator ExpandWindow()
	{
		yield return new WaitForSeconds(0.3f);
		this.SkateGUIShow = true;
		((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = false;
	}

	/// <summary>
	/// Receives a scored trick, and does nothing after TimeUp. Mode 0 adds val to the running score
	/// and mode 2 replaces the score with it; both update the label, the best trick and the best
	/// line. In SKATE mode val is ignored: the call only checks whether the names gathered by
	/// TrickNameReleased match the current trick, then clears them.
	/// </summary>
	public virtual void AddPoints(int val, int trickline)
	{
		if (this.TimeUp)
		{
			return;
		}
		if (this.GameMode == 0)
		{
			PointsEarned += val;
			ScoreLabel.text = PointsEarned + "";
			if (val > this.HighestTrick)
			{
				this.HighestTrick = val;
			}
			if (trickline > this.BestTrickLine)
			{
				this.BestTrickLine = trickline;
			}
		}
		if (this.GameMode == 1)
		{
			// The match is an exact string comparison, so the parts must arrive in order. Parts A
			// and B are stored as A, a line break, then B, and TrickNameReleased builds the
			// released names the same way.
			if (this.LastTricksText.Equals(this.SkateCurrentTrickText))
			{
				((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).Speed = 0.01f;
				this.StartCoroutine(this.ExpandWindow());
				this.PointsEarned = this.PointsEarned + 1;
				// Progress walks tricks 0 to 4 within a spot, then moves to trick 0 of the next
				// spot. The rider is moved there only when the window's Next button calls
				// LoadSkatePlayerPos.
				if (this.SkateCurrentTrickInt < SkateMaxTricks)
				{
					this.SkateCurrentTrickInt = this.SkateCurrentTrickInt + 1;
					this.LoadSkateTrickText();
				}
				else
				{
					if (this.SkateCurrentSpotInt < SkateMaxSpots)
					{
						this.SkateCurrentTrickInt = 0;
						this.SkateCurrentSpotInt = this.SkateCurrentSpotInt + 1;
						this.LoadSkateTrickText();
					}
					else
					{
						// Landing trick 4 of spot 3 counts a completed SKATE game and ends with 20
						// points, the full score.
						this.NewChalVals[1] = this.NewChalVals[1] + 1;
						this.SkateCurrentTrickInt = this.SkateCurrentTrickInt + 1;
						this.GameOver();
					}
				}
			}
			this.LastTricksText = string.Empty;
		}
		if (this.GameMode == 2)
		{
			PointsEarned = val;
			ScoreLabel.text = PointsEarned + "";
			if (val > this.HighestTrick)
			{
				this.HighestTrick = val;
			}
			if (trickline > this.BestTrickLine)
			{
				this.BestTrickLine = trickline;
			}
		}
	}

	/// <summary>
	/// Escape, the canvas Exit button and the pause menu's close button all come here. It does
	/// nothing while the SKATE window is open, and with a confirmation open it only closes that.
	/// Otherwise it toggles the pause menu, stopping time, sounds, music and the rider together and
	/// restoring them on the next press.
	/// </summary>
	public virtual void BackButton()
	{
		if (!this.SkateGUIShow)
		{
			if (this.QuitTo != 0)
			{
				this.QuitTo = 0;
			}
			else
			{
				this.ShowQuit = !this.ShowQuit;
				this.Sounds.GamePaused(this.ShowQuit);
				((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = !this.ShowQuit;
				if (this.ShowQuit)
				{
					Time.timeScale = 0f;
					this.musicScript.PauseMusic();
				}
				else
				{
					Time.timeScale = 1.0f;
					this.musicScript.ResumeMusic();
				}
			}
		}
	}

	/// <summary>
	/// Each frame it first finishes a pending return to the custom screen. Then, only during live
	/// play, it advances the play and ad timers, updates the song title, handles Escape and runs
	/// the mode 0 countdown.
	/// </summary>
	public virtual void Update()
	{
		// This check comes before the play gating, so it still runs after the map scene has been
		// replaced.
		if (this.MoveToCustomOnReturn)
		{
			if (SceneManager.GetActiveScene().buildIndex == 0)
			{
				((MenuScript) GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).SetScreenWidthAndHeight();
				((MenuScript) GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).ChangeToCustom();
				GameObject.Destroy(this.gameObject);
				return;
			}
		}
		if (!RightPlace || TimeUp)
		{
			return;
		}
		if (DoneFlag)
		{
			return;
		}
		this.TimePlayed += Time.deltaTime;
		this.TimeSinceLastAd += Time.deltaTime;
		string songname = musicScript.ShowName();
		if (songname != string.Empty)
		{
			this.SongNameLabel.parent.gameObject.SetActive(true);
			((Text) SongNameLabel.GetComponent(typeof(Text))).text = songname;
		}
		else
		{
			this.SongNameLabel.parent.gameObject.SetActive(false);
		}
		// Escape closes the innermost open panel first: the music menu, then the trick list
		// (dropping its textures), and only after that does it toggle the pause menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (ShowMusicMenu)
			{
				ShowMusicMenu = false;
				return;
			}
			else if (ShowTrickList)
			{
				ShowTrickList = false;
				ShowGrindList = false;
				TrickListTexture = null;
				GrindListTexture = null;
				return;
			}
			else
			{
				this.BackButton();
			}
		}
		if (this.GameMode == 0)
		{
			// When time runs out while the player's PointsLabel is still set, the clock holds at
			// 00:00 and the round waits. Once it clears, the round counts for challenges 0 and 8
			// and GameOver runs, and DoneFlag keeps Update from repeating it.
			if (!(this.TimeLeft > 0))
			{
				if (((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).PointsLabel)
				{
					TimeLeft = 0;
					TimeString = "00:00";
					TimeLabel.text = TimeString;
					return;
				}
				this.NewChalVals[0] = this.NewChalVals[0] + 1;
				this.NewChalVals[8] = this.NewChalVals[8] + this.PointsEarned;
				this.DoneFlag = true;
				this.GameOver();
			}
			else
			{
				this.TimeLeft -= Time.deltaTime;
				// The label is rebuilt only when the whole-second part changes. At 125.4 seconds
				// left it reads 02:05, and from 10 seconds down it turns red.
				if (this.LastSecTime != UnityBuiltins.parseInt(this.TimeLeft))
				{
					this.LastSecTime = (int) this.TimeLeft;
					int minutes = ((int) Mathf.Abs(this.TimeLeft / 60));
					int seconds = ((int) (this.TimeLeft % 60));
					this.TimeString = RuntimeServices.op_Addition(RuntimeServices.op_Addition(minutes.ToString("00"), ":"), seconds.ToString("00"));
					TimeLabel.text = TimeString;
					if (!(this.TimeLeft > 10))
					{
						((Graphic) this.TimeLabel).color = Color.red;
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts the rider on the current spot and loads that spot's current trick prompt.
	/// </summary>
	public virtual void LoadSkateSpot()
	{
		this.LoadSkatePlayerPos();
		this.LoadSkateTrickText();
	}

	/// <summary>
	/// Teleports the rider to the current spot's transform and resets it, then moves SpawnPos there
	/// as well, so Go to Marker returns to this spot.
	/// </summary>
	public virtual void LoadSkatePlayerPos()
	{
		this.player.position = ((SkateParentScript) this.SkateParent.GetComponent(typeof(SkateParentScript))).SkateSpots[this.SkateCurrentSpotInt].position;
		this.player.rotation = ((SkateParentScript) this.SkateParent.GetComponent(typeof(SkateParentScript))).SkateSpots[this.SkateCurrentSpotInt].rotation;
		((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).ResetPlayer();
		Transform Spawn = GameObject.Find("SpawnPos").transform;
		Spawn.position = player.position;
		Spawn.rotation = player.rotation;
	}

	/// <summary>
	/// Builds the trick prompt from up to three parts joined by line breaks and counts its screen
	/// lines: one per part, plus one for each part over 27 characters. Parts of 30, 10 and 0
	/// characters give 3 lines, so GUISkateMode's box is 0.03 + 3 × 0.04 = 0.15 of the screen
	/// height. The trick array needs at least three entries.
	/// </summary>
	public virtual void LoadSkateTrickText()
	{
		this.SkateCurrentTrickArray = ((SKATEScript) ((SkateParentScript) this.SkateParent.GetComponent(typeof(SkateParentScript))).SkateSpots[this.SkateCurrentSpotInt].GetComponent(typeof(SKATEScript))).AllTricks[this.SkateCurrentTrickInt];
		this.SkateTrickLength = 1;
		this.SkateCurrentTrickText = this.SkateCurrentTrickArray[0];
		if (this.SkateCurrentTrickArray[0].Length > 27)
		{
			this.SkateTrickLength = this.SkateTrickLength + 1;
		}
		if (this.SkateCurrentTrickArray[1] != string.Empty)
		{
			if (this.SkateCurrentTrickArray[1].Length > 27)
			{
				this.SkateTrickLength = this.SkateTrickLength + 1;
			}
			this.SkateTrickLength = this.SkateTrickLength + 1;
			this.SkateCurrentTrickText = RuntimeServices.op_Addition(this.SkateCurrentTrickText, RuntimeServices.op_Addition("\r\n", this.SkateCurrentTrickArray[1]));
		}
		if (this.SkateCurrentTrickArray[2] != string.Empty)
		{
			if (this.SkateCurrentTrickArray[2].Length > 27)
			{
				this.SkateTrickLength = this.SkateTrickLength + 1;
			}
			this.SkateTrickLength = this.SkateTrickLength + 1;
			this.SkateCurrentTrickText = RuntimeServices.op_Addition(this.SkateCurrentTrickText, RuntimeServices.op_Addition("\r\n", this.SkateCurrentTrickArray[2]));
		}
	}

	/// <summary>
	/// In SKATE mode, appends each released trick name to LastTricksText, separated by line breaks,
	/// for AddPoints to compare. Other modes ignore it.
	/// </summary>
	public virtual void TrickNameReleased(string txt)
	{
		if (this.GameMode == 1)
		{
			if (this.LastTricksText == string.Empty)
			{
				this.LastTricksText = txt;
			}
			else
			{
				this.LastTricksText = RuntimeServices.op_Addition(this.LastTricksText, RuntimeServices.op_Addition("\r\n", txt));
			}
		}
	}

	/// <summary>
	/// Records a landed trick for the result screen and the challenges. It counts the trick, keeps
	/// the longest grab, slide and manual seen, and adds each duration divided by 60 to challenges
	/// 3, 5 and 6. A slide value of 3 adds 0.05.
	/// </summary>
	public virtual void NewTrick(int newtrick, float grabfor, float slidefor, float manfor)
	{
		this.NewChalVals[2] = this.NewChalVals[2] + 1;
		this.LandedThisRound++;
		if (!(grabfor <= this.LongestGrab))
		{
			this.LongestGrab = grabfor;
		}
		this.NewChalVals[3] = this.NewChalVals[3] + grabfor / 60.0f;
		if (!(slidefor <= this.LongestSlide))
		{
			this.LongestSlide = slidefor;
		}
		this.NewChalVals[5] = this.NewChalVals[5] + slidefor / 60.0f;
		if (!(manfor <= this.LongestManual))
		{
			this.LongestManual = manfor;
		}
		this.NewChalVals[6] = this.NewChalVals[6] + manfor / 60.0f;
	}

	/// <summary>
	/// Runs once in the menu scene after a finished map. It hides the menu GUI, compares each
	/// challenge's new value with its thresholds, records at most one newly reached level per
	/// challenge, stores the new values in the slot and saves. It then decides whether to ask for a
	/// rating and whether to suggest a purchase.
	/// </summary>
	public virtual void BackToMenu()
	{
		((MenuScript) GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).HideGUI = true;
		int NextEmpty = 0;
		int i = 0;
		// Thresholds are walked in order until the first one the saved value has not reached, and
		// only that level can be completed now. With thresholds 10, 50 and 100, a saved 12 and a
		// new 120, only the 50 level is recorded; 100 waits for a later return.
		for (; i < SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges.Length; i++)
		{
			int j = 0;
			for (; j < ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers.Length; j++)
			{
				if (!(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges[i] >= ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers[j]))
				{
					if (!(this.NewChalVals[i] < ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers[j]))
					{
						// The entry is the challenge text with xxx replaced by the threshold,
						// followed by a semicolon and the reward; ChallengeOverlay splits the two
						// apart again.
						string str = ChallengesScript.Singleton.AllDifferentChallenges[i].Text;
						str = str.Replace("xxx", ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers[j].ToString());
						str = RuntimeServices.op_Addition(str, RuntimeServices.op_Addition(";", ChallengesScript.Singleton.AllDifferentChallenges[i].Price[j]));
						var dict = new Dictionary<string, object>();
						dict.Add("Challenge", ChallengesScript.Singleton.AllDifferentChallenges[i].Text);
						dict.Add("ChallengeLevel", j);
						UnityEngine.Analytics.Analytics.CustomEvent("ChallengeComplete", dict);
						ChallengesCompleted[NextEmpty] = str;
						NextEmpty++;
						// The reward also counts toward challenge 9, twice with
						// AlwaysDoubleBought. The coins themselves are paid when the overlay's
						// Okay is pressed.
						NewChalVals[9] = NewChalVals[9] + ChallengesScript.Singleton.AllDifferentChallenges[i].Price[j];
						if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
							NewChalVals[9] = NewChalVals[9] + ChallengesScript.Singleton.AllDifferentChallenges[i].Price[j];
					}
					break;
				}
			}
			// The saved value is replaced with NewChalVals[i] whether or not a level was reached.
			SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges[i] = NewChalVals[i];
		}
		SaveScript.Singleton.SaveFromTempData(true);
		// The rating prompt is due once challenge 0 reaches NextAskToRate (12 by default, with 0
		// treated as 12) and AskedToRate is below 3. Rating sets AskedToRate to 5, which stops
		// further prompts.
		int times = PlayerPrefs.GetInt("AskedToRate", 0);
		int next = PlayerPrefs.GetInt("NextAskToRate", 12);
		if (next == 0)
		{
			next = 12;
			PlayerPrefs.SetInt("NextAskToRate", 12);
		}
		if (times < 3 && !(this.NewChalVals[0] < next))
		{
			this.AskForRating = true;
		}
		
		if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
		{
			// A purchase is suggested at most 5 times, once challenge 0 reaches NextIAPSuggestion
			// (4 by default). If the first price has loaded, the next suggestion moves 12 rounds
			// on; if not, it moves only 1, so the offer is tried again soon.
			int timessh = PlayerPrefs.GetInt("SuggestedIAPTimes", 0);
			int nextsh = PlayerPrefs.GetInt("NextIAPSuggestion", 4);
			if (nextsh == 0)
			{
				nextsh = 4;
				PlayerPrefs.SetInt("NextIAPSuggestion", 4);
			}
			if (timessh < 5 && !(this.NewChalVals[0] < nextsh))
			{
				string[] IAPs = ((MenuScript) GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).IAPPrices;
				if (IAPs[0] != string.Empty && IAPs[0] != null)
				{
					SuggestIAP = true;
					PlayerPrefs.SetInt("SuggestedIAPTimes", timessh + 1);
					PlayerPrefs.SetInt("NextIAPSuggestion", nextsh + 12);
				}
				else
					PlayerPrefs.SetInt("NextIAPSuggestion", nextsh + 1);
			}
		}
	}

	/// <summary>
	/// Sets the active IMGUI skin and sizes its button, label and box fonts as a fraction of screen
	/// width; on a 1920-pixel screen, 0.03 gives about 57. It writes into the skin asset itself and
	/// resets label alignment to UpperCenter, so later draws inherit these values until the next
	/// call.
	/// </summary>
	public virtual void ChangeSkin(GUISkin skin, float size)
	{
		GUI.skin = skin;
		GUI.skin.button.fontSize = UnityBuiltins.parseInt(((float) Screen.width) * size);
		GUI.skin.label.fontSize = UnityBuiltins.parseInt(((float) Screen.width) * size);
		GUI.skin.box.fontSize = UnityBuiltins.parseInt(((float) Screen.width) * size);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
	}

	/// <summary>
	/// Ad-break card drawn by OnGUI while PausedForAd is set: a grey overlay, a box, the
	/// exclamation icon and the caption.
	/// </summary>
	public virtual void ShowAdBreak()
	{
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
		GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.6f), string.Empty);
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - Screen.height * 0.15f, Screen.height * 0.25f, Screen.height * 0.3f, Screen.height * 0.3f), GUIScript.Singleton.Exclamation);
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.62f, Screen.width * 0.4f, Screen.height * 0.1f), "Ad Break");
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
	}

	/// <summary>
	/// Chooses what to draw on each GUI event, and the ad card takes precedence over everything.
	/// After a finished map in scene 0, it runs BackToMenu once and then steps through the
	/// challenge, rating and purchase overlays before handing the menu back and destroying itself.
	/// During play it draws the loading text, the SKATE HUD, the pause menu and the result screen
	/// as their flags require.
	/// </summary>
	public virtual void OnGUI()
	{
		if (this.PausedForAd)
		{
			ShowAdBreak();
			return;
		}
		if (!this.RightPlace && !this.IFinishedMap)
		{
			return;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
		if (this.IFinishedMap)
		{
			if (SceneManager.GetActiveScene().buildIndex == 0)
			{
				// BackToMenuFlag limits BackToMenu to one run, since OnGUI is called several times
				// per frame.
				if (!this.BackToMenuFlag)
				{
					this.BackToMenuFlag = true;
					this.BackToMenu();
				}
				// Overlays come one at a time: every completed challenge first, then the rating
				// prompt, then the purchase offer.
				if (!(this.ChallengesCompleted[this.NextChallenge] == string.Empty))
				{
					this.ChallengeOverlay();
				}
				else
				{
					if (AskForRating)
					{
						AskForRatingOverlay();
					}	
					else if (SuggestIAP)
					{
						SuggestIAPOverlay();
					}
					else
					{
						// Saves once more when challenge rewards may have been paid, then shows
						// the menu GUI again. Destroying this object ends the overlays.
						if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999 && ChallengesCompleted[0] != string.Empty)
							SaveScript.Singleton.SaveFromTempData(true);
						((MenuScript) GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).HideGUI = false;
						GameObject.Destroy(this.gameObject);
					}
				}
				return;
			}
		}
		if (this.Exitting)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GUIScript.Singleton.DarkGray);
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.2f), "Loading main menu...");
		}
		else
		{
			if (this.GameMode == 1)
			{
				this.GUISkateMode();
			}
			if (this.ShowQuit)
			{
				this.ShowQuitScreen();
			}
			if (this.TimeUp)
			{
				if (this.GameMode == 0)
				{
					this.ReturnScreenArcade();
				}
				if (this.GameMode == 1)
				{
					this.ReturnScreenSkate();
				}
			}
		}
	}

	/// <summary>
	/// Draws SKATE between two lines at the given height. GUI.color starts red and turns yellow at
	/// the first letter not yet earned, then stays yellow, so with 2 letters S and K are red and A,
	/// T and E are yellow. The label font is left at 3% of the screen width.
	/// </summary>
	public virtual void ShowSkateLetters(float height)
	{
		GUI.DrawTexture(new Rect(Screen.width * 0.35f, Screen.height * (height-0.01f), Screen.width * 0.3f, Screen.height * 0.003f), GUIScript.Singleton.WhiteLine);
		GUI.DrawTexture(new Rect(Screen.width * 0.35f, Screen.height * (height+0.13f), Screen.width * 0.3f, Screen.height * 0.003f), GUIScript.Singleton.WhiteLine);
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		Color oldColor = GUI.color;
		GUI.color = Color.red;
		GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.06f);
		if (this.SkateLetters < 1)
		{
			GUI.color = Color.yellow;
		}
		GUI.Label(new Rect(Screen.width * 0.4f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "S");
		if (this.SkateLetters < 2)
		{
			GUI.color = Color.yellow;
		}
		GUI.Label(new Rect(Screen.width * 0.44f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "K");
		if (this.SkateLetters < 3)
		{
			GUI.color = Color.yellow;
		}
		GUI.Label(new Rect(Screen.width * 0.48f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "A");
		if (this.SkateLetters < 4)
		{
			GUI.color = Color.yellow;
		}
		GUI.Label(new Rect(Screen.width * 0.52f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "T");
		if (this.SkateLetters < 5)
		{
			GUI.color = Color.yellow;
		}
		GUI.Label(new Rect(Screen.width * 0.56f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "E");
		GUI.color = oldColor;
		GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * 0.03f);
	}
	
	/// <summary>
	/// SKATE HUD during play: the trick prompt box, the letters along the top and, while
	/// SkateGUIShow is set, the Trick Landed or Bailed window with progress and the next or current
	/// trick. Its Next or Retry button closes the window, puts the rider back on the spot and
	/// re-enables them 0.2 seconds later.
	/// </summary>
	public virtual void GUISkateMode()
	{
		if (this.GameMode == 1)
		{
			if (this.TimeUp)
			{
				return;
			}
			// The box height grows with SkateTrickLength so the whole prompt fits.
			GUI.Box(new Rect(0, Screen.height * 0.04f, Screen.width * 0.305f, Screen.height * 0.03f + Screen.height * 0.04f * this.SkateTrickLength), string.Empty);
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
			GUI.Label(new Rect(Screen.width * GUIPositions[16].x, Screen.height * GUIPositions[16].y, Screen.width * GUISizes[16].x, Screen.width * GUISizes[16].y), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Trick To Do: ", "\r\n"), this.SkateCurrentTrickText));
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.032f);
			Color oldColor = GUI.color;
			GUI.color = Color.red;
			if (this.SkateLetters < 1)
			{
				GUI.color = Color.yellow;
			}
			GUI.Label(new Rect(Screen.width * 0.425f, Screen.height * 0.01f, Screen.width * 0.03f, Screen.height * 0.15f), "S");
			if (this.SkateLetters < 2)
			{
				GUI.color = Color.yellow;
			}
			GUI.Label(new Rect(Screen.width * 0.455f, Screen.height * 0.01f, Screen.width * 0.03f, Screen.height * 0.15f), "K");
			if (this.SkateLetters < 3)
			{
				GUI.color = Color.yellow;
			}
			GUI.Label(new Rect(Screen.width * 0.485f, Screen.height * 0.01f, Screen.width * 0.03f, Screen.height * 0.15f), "A");
			if (this.SkateLetters < 4)
			{
				GUI.color = Color.yellow;
			}
			GUI.Label(new Rect(Screen.width * 0.515f, Screen.height * 0.01f, Screen.width * 0.03f, Screen.height * 0.15f), "T");
			if (this.SkateLetters < 5)
			{
				GUI.color = Color.yellow;
			}
			GUI.Label(new Rect(Screen.width * 0.545f, Screen.height * 0.01f, Screen.width * 0.03f, Screen.height * 0.15f), "E");
			GUI.color = oldColor;
			if (this.SkateGUIShow)
			{
				ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.045f);
				GUI.Box(new Rect(Screen.width * 0.28f, Screen.height * 0.1f, Screen.width * 0.44f, Screen.height * 0.85f), string.Empty);
				string label = "Trick Landed!";
				if (this.FellInSkate)
				{
					label = "Bailed..";
				}
				GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.12f, Screen.width * 0.6f, Screen.height * 0.7f), label);
				ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.023f);
				GUI.Label(new Rect(Screen.width * 0.4f, Screen.height * 0.42f, Screen.width * 0.2f, Screen.height * 0.1f), "Progress:");
				label = "Next Trick:";
				if (this.FellInSkate)
				{
					label = "Current Trick:";
				}
				GUI.Label(new Rect(Screen.width * 0.4f, Screen.height * 0.59f, Screen.width * 0.2f, Screen.height * 0.1f), label);
				ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.023f);
				// Progress shows one-based indexes against fixed totals. Spot index 1 and trick
				// index 2 read Spot (2/4) and Trick (3/5).
				GUI.Label(new Rect(Screen.width * 0.28f, Screen.height * 0.47f, Screen.width * 0.44f, Screen.height * 0.2f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Spot  (", this.SkateCurrentSpotInt + 1), "/4)"), "\r\n"), "Trick ("), this.SkateCurrentTrickInt + 1), "/5)"));
				GUI.Label(new Rect(Screen.width * 0.28f, Screen.height * 0.64f, Screen.width * 0.44f, Screen.height * 0.4f), this.SkateCurrentTrickText);
				this.ShowSkateLetters(0.25f);
				ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
				label = "Next";
				if (this.FellInSkate)
				{
					label = "Retry";
				}
				if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.85f, Screen.width * 0.2f, Screen.height * 0.08f), label))
				{
					this.SkateGUIShow = false;
					this.StartCoroutine(this.EnablePlayerIn(0.2f));
					// The rider is moved here rather than on landing, so they reach a new spot
					// only after the window closes. After a bail, this returns them to the start
					// of the same spot.
					this.LoadSkatePlayerPos();
					this.FellInSkate = false;
				}
			}
		}
	}

	/// <summary>
	/// Turns the rider's PlayerScript back on after the given delay in scaled time.
	/// </summary>
	public virtual IEnumerator EnablePlayerIn(float time)
	{
		yield return new WaitForSeconds(time);
		((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = true;
	}
	
	/// <summary>
	/// Rating prompt. Close and Not Now count a refusal and set the next prompt 12 rounds past
	/// challenge 0's current value. Tapping the picture or Rate opens the menu's
	/// OtherGameLinkAnd[0] address and sets AskedToRate to 5.
	/// </summary>
	public virtual void AskForRatingOverlay()
	{
		if (AskForRating)
		{
			MenuScript ms = (MenuScript) GameObject.Find("Main Camera").GetComponent(typeof(MenuScript));
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
			GUI.Box(new Rect((Screen.width * 0.2f), Screen.height * 0.14f, Screen.width * 0.6f, Screen.height * 0.76f), string.Empty);
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
			if (GUI.Button(new Rect(Screen.width * 0.77f, Screen.height * 0.11f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
			{
				int keer = PlayerPrefs.GetInt("AskedToRate");
				keer++;
				PlayerPrefs.SetInt("AskedToRate", keer);
				float NextAt = NewChalVals[0] + 12;
				PlayerPrefs.SetInt("NextAskToRate",(int)NextAt);
				AskForRating = false;
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.18f, Screen.width * 0.4f, Screen.height * 0.3f), "Do you like the game?");
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.32f, Screen.height * 0.35f, Screen.height * 0.35f), ms.OtherGameTextures[0]);
			ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.03f);
			GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.3f), "Please take a moment and rate your experience!");
			GUI.DrawTexture(new Rect(Screen.width * 0.47f, Screen.height * 0.55f, Screen.width * 0.3f, Screen.width * 0.075f), ms.FiveStars);
			if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.32f, Screen.width * 0.5f, Screen.height * 0.35f), string.Empty,GUIStyle.none))
			{
				UnityEngine.Application.OpenURL(ms.OtherGameLinkAnd[0]);
				AskForRating = false;
				PlayerPrefs.SetInt("AskedToRate", 5);
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
			if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.19f, Screen.height * 0.08f), "Not Now"))
			{
				int keer = PlayerPrefs.GetInt("AskedToRate");
				keer++;
				PlayerPrefs.SetInt("AskedToRate", keer);
				float NextAt = NewChalVals[0] + 12;
				PlayerPrefs.SetInt("NextAskToRate",(int)NextAt);
				AskForRating = false;
			}
			if (GUI.Button(new Rect(Screen.width * 0.51f, Screen.height * 0.8f, Screen.width * 0.19f, Screen.height * 0.08f), "Rate"))
			{
				UnityEngine.Application.OpenURL(ms.OtherGameLinkAnd[0]);
				AskForRating = false;
				PlayerPrefs.SetInt("AskedToRate", 5);
			}
		}
	}

	/// <summary>
	/// Purchase offer with five packs. Each button sends its purchase message to the object named
	/// IAP and closes the offer. The double-coins pack is disabled once bought and the last pack
	/// when money is -9999, with GUI.enabled restored after each. Prices come from
	/// MenuScript.IAPPrices.
	/// </summary>
	public virtual void SuggestIAPOverlay()
	{
		GUI.enabled = true;
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
		GUI.Box(new Rect(Screen.width * 0.1f, Screen.height * 0.15f, Screen.width * 0.8f, Screen.height * 0.66f), string.Empty);
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.17f, Screen.width * 0.4f, Screen.height * 0.12f), "Need a boost?");
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.022f);
		GUI.skin.box.alignment = TextAnchor.MiddleCenter;
		if (GUI.Button(new Rect(Screen.width * 0.87f, Screen.height * 0.11f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
			SuggestIAP = false;
		ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.03f);
		if (GUI.Button(new Rect(Screen.width * 0.105f, Screen.height * 0.27f, Screen.width * 0.15f, Screen.height * 0.51f), string.Empty))
		{
			GameObject.Find("IAP").SendMessage("BuySmallGold");
			SuggestIAP = false;
		}
		if (GUI.Button(new Rect(Screen.width * 0.265f, Screen.height * 0.27f, Screen.width * 0.15f, Screen.height * 0.51f), string.Empty))
		{
			GameObject.Find("IAP").SendMessage("BuyMediumGold");
			SuggestIAP = false;
		}
		if (GUI.Button(new Rect(Screen.width * 0.425f, Screen.height * 0.27f, Screen.width * 0.15f, Screen.height * 0.51f), string.Empty))
		{
			GameObject.Find("IAP").SendMessage("BuyBigGold");
			SuggestIAP = false;
		}
		if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
			GUI.enabled = false;
		if (GUI.Button(new Rect(Screen.width * 0.585f, Screen.height * 0.27f, Screen.width * 0.15f, Screen.height * 0.51f), string.Empty))
		{
			GameObject.Find("IAP").SendMessage("BuyAlwaysDouble");
			SuggestIAP = false;
		}
		GUI.enabled = true;
		if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999)
			GUI.enabled = false;
		if (GUI.Button(new Rect(Screen.width * 0.745f, Screen.height * 0.27f, Screen.width * 0.15f, Screen.height * 0.51f), string.Empty))
		{
			GameObject.Find("IAP").SendMessage("BuyUnlimitedGold");
			SuggestIAP = false;
		}
		GUI.enabled = true;
		GUI.DrawTexture(new Rect(Screen.width * 0.11f, Screen.height * 0.415f, Screen.width * 0.14f, Screen.width * 0.14f), GUIScript.Singleton.DollarSmall);
		GUI.DrawTexture(new Rect(Screen.width * 0.27f, Screen.height * 0.415f, Screen.width * 0.14f, Screen.width * 0.14f), GUIScript.Singleton.DollarMedium);
		GUI.DrawTexture(new Rect(Screen.width * 0.43f, Screen.height * 0.415f, Screen.width * 0.14f, Screen.width * 0.14f), GUIScript.Singleton.DollarBig);
		GUI.DrawTexture(new Rect(Screen.width * 0.59f, Screen.height * 0.415f, Screen.width * 0.14f, Screen.width * 0.14f), GUIScript.Singleton.DollarTimesHalf);
		GUI.DrawTexture(new Rect(Screen.width * 0.77f, Screen.height * 0.415f + Screen.width * 0.02f, Screen.width * 0.1f, Screen.width * 0.1f), GUIScript.Singleton.DollarUnlimited);
		ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.024f);
		GUI.Label(new Rect(Screen.width * 0.105f, Screen.height * 0.28f, Screen.width * 0.15f, Screen.height * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("10.000", "\r\n"), "coins"));
		GUI.Label(new Rect(Screen.width * 0.265f, Screen.height * 0.28f, Screen.width * 0.15f, Screen.height * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("22.000", "\r\n"), "coins"));
		GUI.Label(new Rect(Screen.width * 0.425f, Screen.height * 0.28f, Screen.width * 0.15f, Screen.height * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("50.000", "\r\n"), "coins"));
		GUI.Label(new Rect(Screen.width * 0.585f, Screen.height * 0.28f, Screen.width * 0.15f, Screen.height * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Double Coins", "\r\n"), "Earned"));
		GUI.Label(new Rect(Screen.width * 0.745f, Screen.height * 0.28f, Screen.width * 0.15f, Screen.height * 0.19f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Infinite", "\r\n"), "coins"), "\r\n"), "+ No Ads"));
		TextAnchor al = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.LowerCenter;
		string[] IAPs = ((MenuScript) GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).IAPPrices;
		GUI.Label(new Rect(Screen.width * 0.105f, Screen.height * 0.62f, Screen.width * 0.15f, Screen.height * 0.15f), IAPs[0]);
		GUI.Label(new Rect(Screen.width * 0.265f, Screen.height * 0.62f, Screen.width * 0.15f, Screen.height * 0.15f), IAPs[1]);
		GUI.Label(new Rect(Screen.width * 0.425f, Screen.height * 0.62f, Screen.width * 0.15f, Screen.height * 0.15f), IAPs[2]);
		GUI.Label(new Rect(Screen.width * 0.585f, Screen.height * 0.62f, Screen.width * 0.15f, Screen.height * 0.15f), IAPs[3]);
		GUI.Label(new Rect(Screen.width * 0.745f, Screen.height * 0.62f, Screen.width * 0.15f, Screen.height * 0.15f), IAPs[3]);
		GUI.skin.label.alignment = al;
	}

	/// <summary>
	/// Shows ChallengesCompleted[NextChallenge], split at the semicolon into text and reward. Okay
	/// pays the reward to the slot's money before advancing: twice with AlwaysDoubleBought, and not
	/// at all when money is -9999. The close button advances without paying.
	/// </summary>
	public virtual void ChallengeOverlay()
	{
		string[] arr = ChallengesCompleted[NextChallenge].Split(new char[]{";"[0]});
		string txt = arr[0];
		string val = arr[1];
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.5f), string.Empty);
		if (GUI.Button(new Rect(Screen.width * 0.67f, Screen.height * 0.27f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
		{
			this.NextChallenge++;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.3f, Screen.height * 0.41f), "Challenge Complete");
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		GUI.Label(new Rect(Screen.width * 0.31f, Screen.height * 0.45f, Screen.width * 0.38f, Screen.height * 0.3f), txt);
		TextAnchor al = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.59f, Screen.width * 0.199f, Screen.height * 0.1f), "Reward: ");
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(Screen.width * 0.501f, Screen.height * 0.59f, Screen.width * 0.1f, Screen.height * 0.1f), val);
		GUI.DrawTexture(new Rect(Screen.width * 0.55f, Screen.height * 0.59f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.YellowMoneyIcon);
		if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
			GUI.Label(new Rect(Screen.width * 0.55f + Screen.height*0.07f, Screen.height * 0.59f, Screen.width * 0.05f, Screen.height * 0.1f), "x2");
		GUI.skin.label.alignment = al;
		if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.68f, Screen.width * 0.2f, Screen.height * 0.1f), "Okay"))
		{
			if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
			{
				SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money + int.Parse(val);
				if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money + int.Parse(val);
			}
			this.NextChallenge++;
		}
	}

	/// <summary>
	/// Starts the double-coin payout coroutine.
	/// </summary>
	public virtual void RewardAdSuccess()
	{
		StartCoroutine(GiveDoubleReward());
	}

	/// <summary>
	/// Double-coin payout. It disables the button, counts the coins again for challenge 9, then
	/// raises the shown EarnedThisRound to double over about 3 seconds, so 120 climbs to 240. It
	/// then adds the extra to the slot's money, saves, and after half a second loads scene 0 with
	/// IFinishedMap set.
	/// </summary>
	public virtual IEnumerator GiveDoubleReward()
	{
		DoubleCoinButtonState = -2;
		yield return new WaitForSeconds(0.3f);
		NewChalVals[9] = NewChalVals[9] + EarnedThisRound;
		int earnedwas = EarnedThisRound;
		float MoneyToAd = 0;
		float t = 0f;
		while (t < 3.0f)
		{
			MoneyToAd = MoneyToAd + ((earnedwas) * Time.deltaTime) / 3.0f;
			EarnedThisRound = (int) (earnedwas + MoneyToAd);
			t = t + Time.deltaTime;
			yield return null;
		}
		// The frame-by-frame sum only approximates earnedwas, so both values are set exactly here.
		MoneyToAd = earnedwas;
		EarnedThisRound = (int) (earnedwas*2.0f);
		if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
			SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money = (int) (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money+MoneyToAd);
		SaveScript.Singleton.SaveFromTempData(true);
		yield return new WaitForSeconds(0.5f);
		Exitting = true;
		IFinishedMap = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}
	
	/// <summary>
	/// These messages open the Error box on the result screen, which disables its other buttons
	/// until Okay clears it.
	/// </summary>
	public virtual void RewardAdSkipped()
	{
		GameOverMessageBox = "Ad skipped. Watch the ad to the end to get your reward.";
	}
	
	public virtual void RewardAdFailed()
	{
		GameOverMessageBox = "Ad failed. Make sure you are connected to the internet, and try again.";
	}

	/// <summary>
	/// Result screen for mode 0. It first fades in a full-screen box, raising GameOverAlpha by 0.3
	/// × deltaTime on each call while the title stays opaque. At full opacity it shows stats,
	/// records, coins, the double-coin and Back To Menu buttons, and the ad error box when one is
	/// set.
	/// </summary>
	public virtual void ReturnScreenArcade()
	{
		if (!(this.GameOverAlpha >= 1))
		{
			this.GameOverAlpha = this.GameOverAlpha + Time.deltaTime * 0.3f;
			Color c = GUI.color;
			Color fadeColor = GUI.color;
			fadeColor.a = GameOverAlpha;
			GUI.color = fadeColor;
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Box(new Rect(Screen.width * -0.05f, Screen.height * -0.05f, Screen.width * 1.1f, Screen.height * 1.1f), string.Empty);
			GUISkin gs = GUI.skin;
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			Color titleColor = GUI.color;
			titleColor.a = 1.0f;
			GUI.color = titleColor;
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.07f, Screen.width * 0.4f, Screen.height * 0.1f), "Times Up");
			GUI.skin = gs;
		}
		else
		{
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Box(new Rect(Screen.width * -0.05f, Screen.height * -0.05f, Screen.width * 1.1f, Screen.height * 1.1f), string.Empty);
			// An open message box disables everything drawn before GUI.enabled is set back to true
			// below, leaving only its own Okay button active.
			if (this.GameOverMessageBox != string.Empty)
				GUI.enabled = false;
			ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.035f);
			GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.05f, Screen.width * 0.4f, Screen.height * 0.1f), string.Empty);
			GUI.Box(new Rect(Screen.width * 0.05f, Screen.height * 0.18f, Screen.width * 0.4f, Screen.height * 0.6f), string.Empty);
			GUI.Box(new Rect(Screen.width * 0.55f, Screen.height * 0.18f, Screen.width * 0.4f, Screen.height * 0.6f), string.Empty);
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.07f, Screen.width * 0.4f, Screen.height * 0.1f), "Times Up");
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.height * 0.1f), "Stats");
			GUI.Label(new Rect(Screen.width * 0.6f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.height * 0.1f), "Records");
			GUI.Label(new Rect(Screen.width * 0.6f, Screen.height * 0.56f, Screen.width * 0.3f, Screen.height * 0.1f), "Rewards");
			ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.022f);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.3f, Screen.width * 0.28f, Screen.height * 0.08f), "Tricks Landed: ");
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.36f, Screen.width * 0.28f, Screen.height * 0.08f), "Tricks Bailed: ");
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.42f, Screen.width * 0.28f, Screen.height * 0.08f), "Highest Trick: ");
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.48f, Screen.width * 0.28f, Screen.height * 0.08f), "Longest Combo: ");
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.54f, Screen.width * 0.28f, Screen.height * 0.08f), "Longest Slide: ");
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.6f, Screen.width * 0.28f, Screen.height * 0.08f), "Longest Manual: ");
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.66f, Screen.width * 0.28f, Screen.height * 0.08f), "Longest Grab: ");
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.3f, Screen.width * 0.28f, Screen.height * 0.6f), "Total Score: ");
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.36f, Screen.width * 0.28f, Screen.height * 0.6f), "Highscore: ");
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.66f, Screen.width * 0.28f, Screen.height * 0.6f), "Coins Earned");
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.3f, Screen.width * 0.28f, Screen.height * 0.6f), LandedThisRound.ToString("n0"));
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.36f, Screen.width * 0.28f, Screen.height * 0.6f), FallenDownTimes.ToString("n0"));
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.42f, Screen.width * 0.28f, Screen.height * 0.6f), HighestTrick.ToString("n0"));
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.48f, Screen.width * 0.28f, Screen.height * 0.6f), BestTrickLine.ToString("n0"));
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.54f, Screen.width * 0.28f, Screen.height * 0.6f), LongestSlide.ToString("F1"));
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.6f, Screen.width * 0.28f, Screen.height * 0.6f), LongestManual.ToString("F1"));
			GUI.Label(new Rect(Screen.width * 0.11f, Screen.height * 0.66f, Screen.width * 0.28f, Screen.height * 0.6f), LongestGrab.ToString("F1"));
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.3f, Screen.width * 0.28f, Screen.height * 0.6f), PointsEarned.ToString("n0"));
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.36f, Screen.width * 0.28f, Screen.height * 0.6f), NewHighScore.ToString("n0"));
			string coinsstr = EarnedThisRound.ToString("n0");
			if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
				coinsstr = coinsstr + "<color=yellow> x2</color>";
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.66f, Screen.width * 0.28f, Screen.height * 0.6f), coinsstr);
			// Shown whenever this round's points equal NewHighScore, which also holds when the
			// round only ties the old best.
			if (NewHighScore == PointsEarned)
			{
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.42f, Screen.width * 0.28f, Screen.height * 0.08f), "<color=yellow>New Highscore!</color>");
			}
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			// Without the double button (state -1), Back To Menu moves to the centre, from 0.55 to
			// 0.4 of the width.
			if (this.DoubleCoinButtonState != -1)
			{
				if (DoubleCoinButtonState == -2)
					GUI.enabled = false;
				ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.03f);
				if (GUI.Button(new Rect(Screen.width*0.25f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.08f),string.Empty))
				{
					// The ad is requested only when money is not -9999. The state goes to 0, so
					// the button stays enabled until RewardAdSuccess sets -2.
					Time.timeScale = 1.0f;
					if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
					{
						NJAdscript2.Singleton.ShowRewardedAdDouble();
						this.DoubleCoinButtonState = 0;
					}
				}
				GUI.DrawTexture(new Rect(Screen.width*0.26f,Screen.height*0.85f,Screen.height*0.08f,Screen.height*0.08f), GUIScript.Singleton.RewardDoubleIcon);
				ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.023f);
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
				GUI.Label(new Rect(Screen.width*0.26f+Screen.height*0.08f,Screen.height*0.85f,Screen.width*0.2f-Screen.height*0.08f,Screen.height*0.08f), " <b>2x Coins</b>");
			}
			float backButtonX = Screen.width * 0.55f;
			if (DoubleCoinButtonState == -1)
				backButtonX = Screen.width * 0.4f;
			ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.03f);
			// Back To Menu shows an interstitial when money is not -9999, then sets Exitting and
			// IFinishedMap and loads scene 0. IFinishedMap is what OnGUI checks in scene 0 before
			// running BackToMenu.
			if (GUI.Button(new Rect(backButtonX, Screen.height * 0.85f, Screen.width * 0.2f, Screen.height * 0.08f), string.Empty))
			{
				Time.timeScale = 1.0f;
				if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
				{
					NJAdscript2.Singleton.ShowInterstitial();
				}
				this.Exitting = true;
				this.IFinishedMap = true;
				UnityEngine.SceneManagement.SceneManager.LoadScene(0);
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.023f);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(backButtonX, Screen.height * 0.85f, Screen.width * 0.2f, Screen.height * 0.08f), "<b>Back To Menu</b>");
			GUI.enabled = true;
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			if (this.GameOverMessageBox != string.Empty)
			{
				GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.31f, Screen.width * 0.4f, Screen.height * 0.4f), string.Empty);
				ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
				GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.32f, Screen.width * 0.4f, Screen.height * 0.1f), "Error");
				ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.022f);
				GUI.Label(new Rect(Screen.width * 0.32f, Screen.height * 0.4f, Screen.width * 0.36f, Screen.height * 0.2f), GameOverMessageBox);
				ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
				if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.08f), "Okay"))
					GameOverMessageBox = string.Empty;
			}
		}
	}

	/// <summary>
	/// Result screen for SKATE mode. It uses the arcade layout but lists bailed tricks with scroll
	/// arrows and shows scores out of 20. The title reads SKATE Complete only at the full 20
	/// points.
	/// </summary>
	public virtual void ReturnScreenSkate()
	{
		string Title = "Game Over";
		if (this.PointsEarned == 20)
		{
			Title = "SKATE Complete";
		}
		if (!(this.GameOverAlpha >= 1))
		{
			this.GameOverAlpha = this.GameOverAlpha + Time.deltaTime * 0.3f;
			Color BG2 = GUI.color;
			Color fadeColor = GUI.color;
			fadeColor.a = GameOverAlpha;
			GUI.color = fadeColor;
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Box(new Rect(Screen.width * -0.05f, Screen.height * -0.05f, Screen.width * 1.1f, Screen.height * 1.1f), string.Empty);
			GUISkin gs = GUI.skin;
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			Color titleColor = GUI.color;
			titleColor.a = 1.0f;
			GUI.color = titleColor;
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.07f, Screen.width * 0.4f, Screen.height * 0.1f), Title);
			GUI.skin = gs;
		}
		else
		{
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Box(new Rect(Screen.width * -0.05f, Screen.height * -0.05f, Screen.width * 1.1f, Screen.height * 1.1f), string.Empty);
			if (this.GameOverMessageBox != string.Empty)
				GUI.enabled = false;
			ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.035f);
			GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.05f, Screen.width * 0.4f, Screen.height * 0.1f), string.Empty);
			GUI.Box(new Rect(Screen.width * 0.05f, Screen.height * 0.18f, Screen.width * 0.4f, Screen.height * 0.6f), string.Empty);
			GUI.Box(new Rect(Screen.width * 0.55f, Screen.height * 0.18f, Screen.width * 0.4f, Screen.height * 0.6f), string.Empty);
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.07f, Screen.width * 0.4f, Screen.height * 0.1f), Title);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.height * 0.1f), "Bailed Tricks");
			GUI.Label(new Rect(Screen.width * 0.6f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.height * 0.1f), "Records");
			GUI.Label(new Rect(Screen.width * 0.6f, Screen.height * 0.56f, Screen.width * 0.3f, Screen.height * 0.1f), "Rewards");
			ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.022f);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.4f), this.SkateTricksFailedShow);
			// The arrows scroll the eight-piece window of bailed tricks one piece at a time
			// through NextSkateTrickFailedLine.
			if (GUI.Button(new Rect(Screen.width * 0.07f, Screen.height * 0.21f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.WhiteUp, GUIStyle.none))
			{
				this.NextSkateTrickFailedLine(-1);
			}
			if (GUI.Button(new Rect(Screen.width * 0.07f, Screen.height * 0.69f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.WhiteDown, GUIStyle.none))
			{
				this.NextSkateTrickFailedLine(1);
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.022f);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.3f, Screen.width * 0.28f, Screen.height * 0.6f), "Total Score: ");
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.36f, Screen.width * 0.28f, Screen.height * 0.6f), "Highscore: ");
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.66f, Screen.width * 0.28f, Screen.height * 0.6f), "Coins Earned");
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.3f, Screen.width * 0.28f, Screen.height * 0.6f), this.PointsEarned.ToString("n0") + "/20");
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.36f, Screen.width * 0.28f, Screen.height * 0.6f), this.NewHighScore.ToString("n0") + "/20");
			string coinsstr = this.EarnedThisRound.ToString("n0");
			if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
				coinsstr = coinsstr + "<color=yellow> x2</color>";
			GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.66f, Screen.width * 0.28f, Screen.height * 0.6f), coinsstr);
			if (this.NewHighScore == this.PointsEarned)
			{
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(Screen.width * 0.61f, Screen.height * 0.42f, Screen.width * 0.28f, Screen.height * 0.08f), "<color=yellow>New Highscore!</color>");
			}
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			if (this.DoubleCoinButtonState != -1)
			{
				if (DoubleCoinButtonState == -2)
					GUI.enabled = false;
				ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.03f);
				if (GUI.Button(new Rect(Screen.width*0.25f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.08f),string.Empty))
				{
					Time.timeScale = 1.0f;
					if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
					{
						NJAdscript2.Singleton.ShowRewardedAdDouble();
						this.DoubleCoinButtonState = 0;
					}
				}
				GUI.DrawTexture(new Rect(Screen.width*0.26f,Screen.height*0.85f,Screen.height*0.08f,Screen.height*0.08f), GUIScript.Singleton.RewardDoubleIcon);
				ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.023f);
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
				GUI.Label(new Rect(Screen.width*0.26f+Screen.height*0.08f,Screen.height*0.85f,Screen.width*0.2f-Screen.height*0.08f,Screen.height*0.08f), " <b>2x Coins</b>");
			}
			float backButtonX = Screen.width * 0.55f;
			if (DoubleCoinButtonState == -1)
				backButtonX = Screen.width * 0.4f;
			ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.03f);
			if (GUI.Button(new Rect(backButtonX, Screen.height * 0.85f, Screen.width * 0.2f, Screen.height * 0.08f), string.Empty))
			{
				Time.timeScale = 1.0f;
				if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
				{
					NJAdscript2.Singleton.ShowInterstitial();
				}
				this.Exitting = true;
				this.IFinishedMap = true;
				UnityEngine.SceneManagement.SceneManager.LoadScene(0);
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.023f);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(backButtonX, Screen.height * 0.85f, Screen.width * 0.2f, Screen.height * 0.08f), "<b>Back To Menu</b>");
			GUI.enabled = true;
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			if (this.GameOverMessageBox != string.Empty)
			{
				GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.31f, Screen.width * 0.4f, Screen.height * 0.4f), string.Empty);
				ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
				GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.32f, Screen.width * 0.4f, Screen.height * 0.1f), "Error");
				ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.022f);
				GUI.Label(new Rect(Screen.width * 0.32f, Screen.height * 0.4f, Screen.width * 0.36f, Screen.height * 0.2f), GameOverMessageBox);
				ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
				if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.08f), "Okay"))
					GameOverMessageBox = string.Empty;
			}
			GUI.enabled = true;
		}
	}

	/// <summary>
	/// Moves the bailed-trick window by dir pieces without passing either end. With 9 pieces, going
	/// down from 0 shows pieces 1 to 8, and a second press stops because 1 + 1 + 8 exceeds 9. The
	/// text is rebuilt and trimmed, and if it matches what was shown before, the window steps again
	/// in the same direction. Any exception ends the call silently.
	/// </summary>
	public virtual void NextSkateTrickFailedLine(int dir)
	{
		try
		{
			string[] array = this.SkateTricksFailed.Split(new char[]{"\r\n"[0]});
			if (this.SkateTricksShowLine + dir + 8 > this.SkateTricksFailedLength)
			{
				return;
			}
			if (this.SkateTricksShowLine + dir < 0)
			{
				return;
			}
			string shownBefore = this.SkateTricksFailedShow;
			this.SkateTricksFailedShow = string.Empty;
			this.SkateTricksShowLine = this.SkateTricksShowLine + dir;
			int i = this.SkateTricksShowLine;
			for (; i < this.SkateTricksShowLine + 8; i++)
			{
				this.SkateTricksFailedShow = RuntimeServices.op_Addition(this.SkateTricksFailedShow, array[i]);
			}
			this.SkateTricksFailedShow = this.SkateTricksFailedShow.Trim();
			if (this.SkateTricksFailedShow == shownBefore)
			{
				this.NextSkateTrickFailedLine(dir);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Pause menu and its confirmation dialog. With no confirmation open, it draws the music
	/// options, the trick list or the main pause panel. QuitTo values 1 to 3 then ask to confirm a
	/// return to the menu, setting the marker or going to it.
	/// </summary>
	public virtual void ShowQuitScreen()
	{
		if (this.ShowQuit && this.QuitTo == 0)
		{
			if (ShowMusicMenu)
			{
				ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
				GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.55f), string.Empty);
				GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.16f, Screen.width * 0.3f, Screen.height * 0.1f), "Music Options");
				GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.31f, Screen.width * 0.3f, Screen.height * 0.1f), "Music On/Off");
				GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.53f, Screen.width * 0.3f, Screen.height * 0.1f), "Music Volume");
				GUIScript.Singleton.MyGUISkin5.horizontalSliderThumb.fixedWidth = Screen.height * 0.02f;
				GUIScript.Singleton.MyGUISkin5.horizontalSliderThumb.fixedHeight = Screen.height * 0.04f;
				GUIScript.Singleton.MyGUISkin5.horizontalSlider.fixedHeight = Screen.height * 0.04f;
				// The volume slider is locked while music is off. Any change is saved and applied
				// at once.
				if (IsMusicOff)
					GUI.enabled = false;
				MusicVolume = GUI.HorizontalSlider(new Rect(Screen.width * 0.38f, Screen.height * 0.61f, Screen.width * 0.24f, Screen.height * 0.1f), MusicVolume, 0f, 1.0f);
				GUI.enabled = true;
				if (MusicVolume != WasMusicVolume)
				{
					WasMusicVolume = MusicVolume;
					PlayerPrefs.SetFloat("MusicVolume",MusicVolume);
					musicScript.SetVolume(MusicVolume);
				}
				// The button for the current state uses MyGUISkin2 and the other uses MyGUISkin3.
				// A press acts only when it changes the state.
				if (!IsMusicOff)
					ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
				else
					ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.38f, Screen.width * 0.135f, Screen.height * 0.08f), "On") && IsMusicOff)
				{
					IsMusicOff = false;
					PlayerPrefs.SetInt("IsMusicOff",0);
					DisableOrEnableMusicButtons(true);
					this.musicScript.MusicDisabled = false;
					// Turning music on picks a random song and pauses it at once, since the game
					// is still paused; BackButton resumes it when the menu closes.
					this.musicScript.PlayRandom();
					this.musicScript.PauseMusic();
				}
				if (IsMusicOff)
					ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
				else
					ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
				if (GUI.Button(new Rect(Screen.width * 0.505f, Screen.height * 0.38f, Screen.width * 0.135f, Screen.height * 0.08f), "Off") && !IsMusicOff)
				{
					IsMusicOff = true;
					PlayerPrefs.SetInt("IsMusicOff",1);
					DisableOrEnableMusicButtons(false);
					this.musicScript.MusicDisabled = true;
				}
				if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.13f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
				{
					ShowMusicMenu = false;
				}
				return;
			}
			if (ShowTrickList)
			{
				GUI.Box(new Rect(Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.width * 0.45f), string.Empty, GUIScript.Singleton.MyGUISkin5.box);
				if (!ShowGrindList)
					GUI.DrawTexture(new Rect(Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.width * 0.45f), TrickListTexture);
				else
					GUI.DrawTexture(new Rect(Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.width * 0.45f), GrindListTexture);
				string listButtonLabel = "Grind List";
				if (ShowGrindList)
					listButtonLabel = "Trick List";
				if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.89f, Screen.width * 0.2f, Screen.height * 0.1f), listButtonLabel))
					ShowGrindList = !ShowGrindList;
				if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.89f, Screen.width * 0.2f, Screen.height * 0.1f), "Back"))
				{
					ShowGrindList = false;
					ShowTrickList = false;
					TrickListTexture = null;
					GrindListTexture = null;
				}
				return;
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
			GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.75f), string.Empty);
			GUI.Label(new Rect(Screen.width * 0.36f, Screen.height * 0.16f, Screen.width * 0.28f, Screen.height * 0.1f), "Paused");
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			if (GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.25f, Screen.width * 0.28f, Screen.height * 0.08f), "Trick List"))
			{
				ShowTrickList = true;
				// Both list pictures are loaded on first open and dropped when the list closes.
				if (TrickListTexture == null)
				{
					TrickListTexture = Resources.Load("Textures/HowToTrickList") as Texture2D;
					GrindListTexture = Resources.Load("Textures/HowToGrindList") as Texture2D;
				}
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.4f, Screen.width * 0.28f, Screen.height * 0.08f), "Music Options"))
			{
				ShowMusicMenu = true;
			}
			// Set Marker can be pressed only while the rider is grounded.
			if (!((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).Grounded)
			{
				GUI.enabled = false;
			}
			if (GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.55f, Screen.width * 0.28f, Screen.height * 0.08f), "Set Marker"))
			{
				this.QuitTo = 2;
			}
			GUI.enabled = true;
			if (GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.65f, Screen.width * 0.28f, Screen.height * 0.08f), "Go to Marker"))
			{
				this.QuitTo = 3;
			}
			if (GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.8f, Screen.width * 0.28f, Screen.height * 0.08f), "Main Menu"))
			{
				this.QuitTo = 1;
			}
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.13f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
			{
				this.BackButton();
			}
		}
		if (this.QuitTo != 0)
		{
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.5f), string.Empty);
			GUI.Label(new Rect(Screen.width * 0.36f, Screen.height * 0.32f, Screen.width * 0.28f, Screen.height * 0.08f), "Confirm");
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
			string QName = "exit to the <color=#F4ED07FF>Main Menu</color>?";
			if (this.QuitTo == 2)
			{
				QName = "set the <color=#F4ED07FF>Marker</color> here?";
			}
			if (this.QuitTo == 3)
			{
				QName = "go to the <color=#F4ED07FF>Marker</color>?";
			}
			GUI.Label(new Rect(Screen.width * 0.36f, Screen.height * 0.44f, Screen.width * 0.28f, Screen.height * 0.3f), RuntimeServices.op_Addition("Are you sure you want to ", QName));
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
			if (GUI.Button(new Rect(Screen.width * 0.41f, Screen.height * 0.68f, Screen.width * 0.18f, Screen.height * 0.1f), "Yes"))
			{
				if (this.QuitTo == 1)
				{
					this.Exitting = true;
					this.QuitTo = 0;
					this.ShowQuit = false;
					Time.timeScale = 1.0f;
					((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = true;
					// A skippable ad is shown for sessions of 30 to 150 seconds, or for longer
					// ones more than 120 seconds after the last ad. Playing 45 seconds shows one;
					// playing 200 seconds with an ad 60 seconds ago does not.
					if (!(TimePlayed < 30) && TimePlayed < 150 || !(TimePlayed < 150) && !(TimeSinceLastAd < 120))
					{
						if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
						{
							NJAdscript2.Singleton.ShowSkipableInterstitial();
						}
					}
					this.TimeUp = false;
					this.IFinishedMap = true;
					// From the custom map, this object survives the load so Update can open the
					// custom screen. LoadScene takes effect later, so the check below still sees
					// the map scene and destroys this object on other maps.
					if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == LastLevel)
					{
						this.MoveToCustomOnReturn = true;
						UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
					}
					UnityEngine.SceneManagement.SceneManager.LoadScene(0);
					if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != LastLevel)
					{
						GameObject.Destroy(this.gameObject);
					}
				}
				
				// Moves SpawnPos to the rider and unpauses. Music resumes only when it is not
				// switched off and not muted.
				if (this.QuitTo == 2)
				{
					this.QuitTo = 0;
					Transform Spawn = GameObject.Find("SpawnPos").transform;
					Spawn.position = player.transform.position;
					Spawn.rotation = player.transform.rotation;
					this.ShowQuit = false;
					Time.timeScale = 1.0f;
					Sounds.GamePaused(false);
					if (!IsMusicOff && Mute == 0)
						musicScript.ResumeMusic();
					((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = true;
				}
				// Moves the rider to SpawnPos, starts PlayerScript.Fall(false), clears any
				// half-entered trick names and unpauses in the same way.
				if (this.QuitTo == 3)
				{
					this.QuitTo = 0;
					Transform Spawn = GameObject.Find("SpawnPos").transform;
					this.player.position = Spawn.position;
					this.player.rotation = Spawn.rotation;
					this.StartCoroutine(((PlayerScript) this.player.GetComponent(typeof(PlayerScript))).Fall(false));
					this.LastTricksText = string.Empty;
					this.ShowQuit = false;
					Time.timeScale = 1.0f;
					Sounds.GamePaused(false);
					if (!IsMusicOff && Mute == 0)
						musicScript.ResumeMusic();
					((Behaviour) (PlayerScript) this.player.GetComponent(typeof(PlayerScript))).enabled = true;
				}
			}
			// The close button backs out of the confirmation to the pause panel.
			if (GUI.Button(new Rect(Screen.width * 0.61f, Screen.height * 0.28f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
			{
				this.QuitTo = 0;
			}
		}
	}
}
