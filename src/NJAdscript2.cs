/*
 * Keeps one persistent object that initializes Unity Ads and shows interstitial, skippable and
 * rewarded video ads. The first instance survives scene loads and becomes Singleton, and any later
 * copy destroys its own GameObject. There are two rewarded-ad flows, and they differ only in whom
 * they tell about the outcome. ShowRewardedAd reports to the MenuScript on "Main Camera", and
 * ShowRewardedAdDouble reports to the MenuToMap on "MenuToMapPfb(Clone)"; both look up their
 * target by name. Each flow reports failure when the placement isn't ready or when an exception is
 * thrown.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.Advertisements;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

[Serializable]
public class NJAdscript2 : MonoBehaviour
{

	[NonSerialized]
	public static NJAdscript2 Singleton;

	/// <summary>
	/// Awake initializes with this Android ID.
	/// </summary>
	public String UnityAppIDAndroid = string.Empty;

	public String UnityAppIDIOS = string.Empty;

	String UsedID = string.Empty;

	public virtual void Awake()
	{
		if (Singleton == null)
		{
			DontDestroyOnLoad(gameObject);
			Singleton = this;
		}
		else if (Singleton != this)
		{
			// Nothing returns here, so a duplicate still runs the initialization below.
			Destroy(gameObject);
		}
		UsedID = UnityAppIDAndroid;
		// Exceptions from Initialize are ignored, so a failed start only leaves placements not
		// ready.
		try
		{
			Advertisement.Initialize(UsedID);
		}
		catch (Exception)
		{
		}
	}

	public virtual void ShowInterstitial()
	{
		// When the default placement isn't ready, this does nothing and tells no one.
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}

	public virtual bool InterstitialReady()
	{
		return Advertisement.IsReady();
	}

	public virtual void ShowSkipableInterstitial()
	{
		// Uses the default placement when "skipable" isn't ready.
		if (Advertisement.IsReady("skipable"))
		{
			Advertisement.Show("skipable");
		}
		else
		{
			ShowInterstitial();
		}
	}

	public virtual void ShowRewardedAd()
	{
		try
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				ShowOptions showOptions = new ShowOptions();
				// The SDK calls HandleShowResult with the outcome when the ad closes.
				showOptions.resultCallback = HandleShowResult;
				Advertisement.Show("rewardedVideo", showOptions);
			}
			else
			{
				((MenuScript)GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).RewardAdFailed();
			}
		}
		catch (Exception)
		{
			((MenuScript)GameObject.Find("Main Camera").GetComponent(typeof(MenuScript))).RewardAdFailed();
		}
	}

	public virtual void HandleShowResult(ShowResult result)
	{
		// This is declared outside the try block so the catch can check whether the lookup found
		// the object.
		GameObject mainCamera = null;
		try
		{
			mainCamera = GameObject.Find("Main Camera");
			if (result == ShowResult.Finished)
			{
				((MenuScript)mainCamera.GetComponent(typeof(MenuScript))).RewardAdSuccess();
			}
			else
			{
				if (result == ShowResult.Skipped)
				{
					((MenuScript)mainCamera.GetComponent(typeof(MenuScript))).RewardAdSkipped();
				}
				else
				{
					// Any result other than Finished, Skipped or Failed returns without telling
					// the menu.
					if (result != ShowResult.Failed)
					{
						return;
					}
					((MenuScript)mainCamera.GetComponent(typeof(MenuScript))).RewardAdFailed();
				}
			}
		}
		catch (Exception)
		{
			// With the menu gone there is no one left to tell.
			if (mainCamera)
				((MenuScript)mainCamera.GetComponent(typeof(MenuScript))).RewardAdFailed();
		}
	}

	public virtual bool IsRewardedReady()
	{
		return Advertisement.IsReady("rewardedVideo");
	}

	public virtual void ShowRewardedAdDouble()
	{
		try
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				ShowOptions showOptions = new ShowOptions();
				// The result goes to the MenuToMap handler instead of MenuScript.
				showOptions.resultCallback = HandleShowResultDouble;
				Advertisement.Show("rewardedVideo", showOptions);
			}
			else
			{
				((MenuToMap)GameObject.Find("MenuToMapPfb(Clone)").GetComponent(typeof(MenuToMap))).RewardAdFailed();
			}
		}
		catch (Exception)
		{
			((MenuToMap)GameObject.Find("MenuToMapPfb(Clone)").GetComponent(typeof(MenuToMap))).RewardAdFailed();
		}
	}

	public virtual void HandleShowResultDouble(ShowResult result)
	{
		GameObject menuToMap = null;
		try
		{
			menuToMap = GameObject.Find("MenuToMapPfb(Clone)");
			if (result == ShowResult.Finished)
			{
				((MenuToMap)menuToMap.GetComponent(typeof(MenuToMap))).RewardAdSuccess();
			}
			else
			{
				if (result == ShowResult.Skipped)
				{
					((MenuToMap)menuToMap.GetComponent(typeof(MenuToMap))).RewardAdSkipped();
				}
				else
				{
					if (result != ShowResult.Failed)
					{
						return;
					}
					((MenuToMap)menuToMap.GetComponent(typeof(MenuToMap))).RewardAdFailed();
				}
			}
		}
		catch (Exception)
		{
			// This mirrors HandleShowResult: on an exception, failure is reported only if the
			// object was found.
			if (menuToMap)
				((MenuToMap)menuToMap.GetComponent(typeof(MenuToMap))).RewardAdFailed();
		}
	}

	public virtual void Main()
	{
	}
}
