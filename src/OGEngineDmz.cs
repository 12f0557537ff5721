using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;



/// <summary>
/// This is the main interaction point for _Project, and is intended to be the only point of
/// interaction for _Project. 
/// </summary>
public class OGEngineDmz : Singleton<OGEngineDmz>
{
    /// <summary>
    /// Set this false for daily development. Enablne it when testing the ogengine features.
    /// </summary>
	public static bool EnableSampleProject
	{
		// Always false here, so code that checks this flag keeps sample-project behaviour switched
		// off.
		get
		{
			return false;
		}
	}

	private GameMgr gameMgr;


	/// <summary>
	/// This is here as a handly place to put the first things you would want to do when the game starts. 
	/// As the project grows, you probably want to put your init logic where it makes sense.
	/// </summary>
	public void GameInit()
	{
		// Running the sample scene with this class stops here, leaving gameMgr unset;
		// GoToPauseGame would then throw on it.
		if (SceneManager.GetActiveScene().name == "_Project (Sample)" )
		{
			Debug.LogError("Enable ENABLE_SAMPLE_PROJECT flag in OGEngineDmz before running _Project.");
			return;
		}
		
		// Assumes a GameMgr exists in the active scene; otherwise the Init call throws.
		gameMgr = FindObjectOfType<GameMgr>();
		gameMgr.Init();
	}



	/// <summary>
	/// Example raised by OG Engine. Stop all user interaction.
	/// </summary>
	public void DisableAllGameTouches()
	{
		// Engine requests to stop all user interactions. Example, when full screen ad is presented.
	}

	/// <summary>
	/// Example raised by OG Engine. Resume user interaction. Stopped earlier with DisableAllGameTouches().
	/// </summary>
	public void EnableAllGameTouches()
	{
		// Either the full screen ad has just closed, OR video ad has just closed without completing. 
	}

	/// <summary>
	/// Example raised by OG Engine. Pause your game. This is similar to OS saying "You exited the game".
	/// </summary>
	public void GoToPauseGame()
	{
        // Depends on GameInit having run first to assign gameMgr.
        gameMgr.PauseGameIfActive();
	}



	/// <summary>
	/// This is useful for showing some feedback on every edit + Build And Run, by populating something 
	/// instant to the Backdoor. This allows instant feedback on every code and asset editing.
	/// </summary>
	public void PopulateGameHackToBackdoor()
	{
		// Assets/_Project/Game/Scripts/Core/GameHack.cs
	}


    public void HomeScene_OnShow()
    {
		// Make sure there is no UI overlapping this AdMgr banner. Usually in HomeScene and GameOver.

		OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
		OG.CrossSell.ShowFullAdIfConditionsAndTimingOk();
	}



	public void GameMgr_GameOverAfterSetScore()
	{
		// Refreshes the banner before either full-screen prompt below gets its turn.
		OG.AdMgr.RefreshBannerIfNeeded();

		// Weakest show first

		if (OGRateUs_ShowRateUsAlertWithConditions())
		{
		}
		else if (OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk())
		{
		}
	}


	public void GameScene_GameStart()
	{
		OG.Engine.GameScene_GameStart();
	}

	public void GameScene_OnGameEnd()
	{
		OG.Engine.GameScene_OnGameEnd();
	}


	public void SettingScene_OnShow()
	{
		OG.Backdoor.ShowKnob();
	}

	public void SettingScene_OnClose()
	{
		OG.Backdoor.HideKnob();
	}


	public void OGAnalytics_Result_AfterRewardedCharacter(string characterName)
	{
		OG.Engine.OGAnalytics_Result_AfterRewardedCharacter(characterName);
	}

	public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, string characterName)
	{
		OG.Engine.OGAnalytics_CharShop_AfterBuyingCharacter(coinSpent, characterName);
	}



	private bool OGRateUs_ShowRateUsAlertWithConditions()
	{
		// Both conditions must hold. With a percent of 0.8 and highscore 125, lastScore must be at
		// least CeilToInt(100.0) = 100.
		if (OG.Datastore.GameDb.lastHighscore >= OG.Remote.Config.OGRateUsIncentPromptMinimumHighscore && 
			OG.Datastore.GameDb.lastScore >= Mathf.CeilToInt(OG.Datastore.GameDb.highscore * OG.Remote.Config.OGRateUsIncentPromptMinimumHighScorePercent))
		{
			return OGRateUs.Instance.ShowIncentRateUsIfConditionsAndTimingOk();
		}
		else
		{
			// Returning false lets the caller fall through to the interstitial.
			return false;
		}
	}

	public void OnRateUs_WillRewardIncentive()
	{
		// Implement your game incentive on rating. Good to do here, after OGRateUsIncent Pre and Submit.

		OG.Datastore.GameDb.totalCoinsEarned += OG.Remote.Config.OGRateUsIncentCoins;

		// Saved right away so the granted coins persist even if the app closes before the next
		// save.
		OG.Datastore.SaveGameDbToDisk();
	}


	public void OGAdMgr_OnVideoComplete()
	{
		// Coins are added to the lifetime total on every completed video, so totals reported to
		// analytics include rewards.
		OG.Datastore.GameDb.totalCoinsEarned += OG.Remote.Config.OGAdMgrVideoAdIncentCoins;

		OG.Datastore.SaveGameDbToDisk();
	}


	/// <summary>
	/// Returns a fresh, empty list on each call, so no products are offered.
	/// </summary>
	public List<OGIapProductData> OGIap_ProductDataList()
	{
		var productDataList = new List<OGIapProductData>();

		return productDataList;
	}

	public void OGIap_OnPurchaseProductComplete(string productId, bool isSuccess)
	{
        if (isSuccess)
        {
        }
	}

	public void OGIap_OnRestoreProductComplete(string productId, bool isSuccess)
	{
		if (isSuccess)
		{
		}
	}


	public void OGAnalytics_OnEveryMinute(int appTimeInMinute)
	{
		// Fires only on minutes listed in the tuning intervals; other minutes send nothing.
		if (OGKeyTech.OGAnalyticsTuningIntervalsInMinutes.Contains(appTimeInMinute))
		{
			// The minute is zero-padded to five digits so labels sort in order, e.g. minute 30
			// gives "AfterMin00030".
			string extra = "AfterMin" + OGUtil.PadZero(appTimeInMinute, 5);

			OG.GoogleAnalytics.BasicEvent(extra, "Character", "TotalCharactersBuy", OG.Datastore.GameDb.totalCharactersBuy);
			OG.GoogleAnalytics.BasicEvent(extra, "Character", "TotalCharactersReward", OG.Datastore.GameDb.totalCharactersRewarded);
			OG.GoogleAnalytics.BasicEvent(extra, "Coin", "TotalCoinsEarn", OG.Datastore.GameDb.totalCoinsEarned);
			OG.GoogleAnalytics.BasicEvent(extra, "Coin", "TotalCoinsSpent", OG.Datastore.GameDb.totalCoinsSpent);
			OG.GoogleAnalytics.BasicEvent(extra, "Score", "HighscoreReach", OG.Datastore.GameDb.highscore);
		}
	}

	public void InitGameDb()
	{
		// New users get the latest schema version directly, so none of the patch steps run for
		// them.
		if (OG.Datastore.GameDb.isVirginDb)
		{
			InitValuesForNewUsers();

			// Bump up GameDbSchemaVersion to take new code in PatchValuesForOldUsers effect.
			OG.Datastore.GameDb.gameDbSchemaVersion = GameDb.LatestGameDbSchemaVersion;
		}

		else
		{
			// Existing users are stepped forward one schema version at a time until they reach the
			// latest.
			PatchValuesForOldUsers();
		}


		PopulateReadOnlyData();


		// Cleared only after init or patching so a crash before the save repeats the same path on
		// the next launch.
		OG.Datastore.GameDb.isVirginDb = false;
		OG.Datastore.SaveGameDbToDisk();
	}

	private void InitValuesForNewUsers()
	{
	}

	private void PatchValuesForOldUsers()
	{
		// Each pass applies the patch for the current version and then bumps it, so a user on 1
		// runs cases 1, 2, 3 in order. A version at or above the latest skips the loop.
		while (OG.Datastore.GameDb.gameDbSchemaVersion < GameDb.LatestGameDbSchemaVersion)
		{
			switch (OG.Datastore.GameDb.gameDbSchemaVersion)
			{
				case 1:
					// GameDb schema == 1 is the first release.
					break;


				case 2:
					break;



				case 3:
					break;
			}

			// The increment sits outside the switch so versions with no case still advance and the
			// loop ends.
			OG.Datastore.GameDb.gameDbSchemaVersion++;
		}
	}


	private void PopulateReadOnlyData()
	{
	}
}
