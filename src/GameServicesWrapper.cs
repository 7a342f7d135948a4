/*
 * Connects to Google Play Games for leaderboards, achievements and scores. Init registers the
 * sign-in listeners once and starts sign-in. When a show call finds no signed-in player, it stores
 * a one-shot OnConnected retry and signs in again.
 */
using System;
using Prime31;
using UnityEngine;

public class GameServicesWrapper
{
	/// <summary>
	/// Holds at most one pending action. A later request that is not signed in replaces an earlier
	/// one.
	/// </summary>
	private static Action<bool> OnConnected;
  private static bool gameCircleConnected = false;
  static bool initialized = false;

	public static void Init()
	{
    if (initialized)
      return;

    initialized = true;

		PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.TOP, 0);

		GPGManager.authenticationSucceededEvent += (playerId) =>
		{
			if (OnConnected != null)
			{
				OnConnected.Invoke(true);
			}
		};

		GPGManager.authenticationFailedEvent += (error) =>
		{
			if (OnConnected != null)
			{
				OnConnected.Invoke(false);
			}
		};
		
		PlayGameServices.authenticate();
	}

	public static void ShowLeaderboard(string id)
	{
		if (PlayGameServices.isSignedIn())
			PlayGameServices.showLeaderboard(id);
		else
		{
			// On success the same call is made again, now signed in. The action then clears
			// itself, so it runs at most once.
			OnConnected = (success) => {
				if (success)
					ShowLeaderboard(id);
				OnConnected = null;
			};

			PlayGameServices.authenticate();
		}

	}

	public static void ShowLeaderboards()
	{
		if (PlayGameServices.isSignedIn())			
			PlayGameServices.showLeaderboards();
		else
		{
			OnConnected = (success) => {
				if (success)
					ShowLeaderboards();
				OnConnected = null;
			};

			PlayGameServices.authenticate();
		}
	}

	public static void ShowAchievements()
	{
		if (PlayGameServices.isSignedIn())			
			PlayGameServices.showAchievements();
		else
		{
			OnConnected = (success) => {
				if (success)
					ShowAchievements();
				OnConnected = null;
			};

			PlayGameServices.authenticate();
		}
	}

	public static void ReportScore(string id, int score)
	{
		// When no player is signed in, the score is dropped without being sent.
		if (PlayGameServices.isSignedIn())			
			PlayGameServices.submitScore(id, score, string.Empty);
	}

	/// <summary>
	/// Returns whether the unlock was sent, which needs a signed-in player.
	/// </summary>
	public static bool UnlockAchievement(string id)
	{
      if (PlayGameServices.isSignedIn())
      {
        PlayGameServices.unlockAchievement(id, true);
        return true;
      }

      return false;
	}

}
