/*
 * Shares one GUIScript instance with all code through the static Singleton. The first instance to
 * wake claims it and is kept through scene loads, and any later copy destroys its own GameObject.
 */
using UnityEngine;

/// <summary>
/// The skins and textures the menus and maps draw with, kept across scenes.
/// </summary>
[System.Serializable]
public class GUIScript : MonoBehaviour
{
	/// <summary>
	/// The skins and textures are assigned in the Inspector; this class only holds them and never
	/// reads or changes them.
	/// </summary>
	public GUISkin MyGUISkin, MyGUISkin2, MyGUISkin3, MyGUISkin4, MyGUISkin5, MyGUISkin6;
	public Texture2D WhiteUp, WhiteDown, WhiteSmallerThan, WhiteBiggerThan, YellowSmallerThan, YellowBiggerThan;
	public Texture2D BlackClose, YellowClose, WhiteCheck, WhiteCheck2, YellowCheck, YellowCheck2, EmptyCheckBox, FilledCheckBox;
	public Texture2D BlackMoneyIcon, WhiteMoneyIcon, YellowMoneyIcon, RewardDoubleIcon, IAP;
	public Texture2D DollarSmall, DollarMedium, DollarBig, DollarTimesHalf, DollarUnlimited;
	public Texture2D RewAdButton, IAPButton, QuestionButton, TrophyButton, SettingsButton, ExitButton, IconChange, PauseIcon;
	public Texture2D GrayOverlay, DarkGray, WhiteLine, CirclePageGrey, CirclePageYellow, MapBackground, MapLocked, Exclamation;
	[System.NonSerialized]
	public static GUIScript Singleton;

	public virtual void Awake()
	{
		if (Singleton == null)
		{
			DontDestroyOnLoad(gameObject);
			Singleton = this;
		}
		else if (Singleton != this)
		{
			Destroy(gameObject);
		}
	}
}
