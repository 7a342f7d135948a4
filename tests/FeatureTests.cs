/*
 * Drives the game's features through the GameTest base: each test builds the game with Start,
 * advances it with frames, taps and dialog answers, and reads back the printed output through
 * Said. The checks cover ad timing and removal, purchases, rewarded videos skipping missions,
 * dialogs and the rate prompt, game services sign-in, and the home screen's pages and back key.
 * Said clears the output, so a call whose result is unused just discards earlier text and the next
 * check sees only what follows.
 */
using System;
using Heyzap;
using Prime31;
using Spine;
using UnityEngine;
using Xunit;

public class FeatureTests : GameTest {
	[Fact]
	public void BannerAtStartEverySixthShowAdAnInterstitialAndALateBannerHiddenAgain() {
		Start();
		Assert.Contains("Heyzap: banner at top", Said());
		// The first five calls show nothing and the sixth returns true with an interstitial.
		for(int i = 0; i < 5; i++) Assert.False(AdManager.instance.ShowAd());
		Assert.True(AdManager.instance.ShowAd());
		Assert.Contains("Heyzap: interstitial ad", Said());
		AdManager.instance.HideBanner();
		Said();
		// A banner that finishes loading after HideBanner must still be removed.
		HZBannerAd.Send("loaded");
		Assert.Contains("Heyzap: banner removed", Said());
	}

	[Fact]
	public void OwnedRemoveAdsRestoredAtStartTurnsAdsOff() {
		// The product is granted before Start, so it is already owned when the game starts.
		GoogleIAB.giveProduct(BackBone.settings.removeAds);
		Start();
		Frames(1);
		Assert.True(BackBone.adsDisabled);
		Assert.Contains("Heyzap: banner removed", Said());
		for(int i = 0; i < 6; i++) Assert.False(AdManager.instance.ShowAd());
		Assert.DoesNotContain("Heyzap", Said());
	}

	[Fact]
	public void PurchaseFailsUnpaidAndSucceedsOnceThePlayerPaid() {
		Start();
		Frames(1);
		string product = "none";
		bool success = true;
		BillingWrapper.Purchase("coins", true, (p, ok) => { product = p; success = ok; });
		// The start values "none" and true must be overwritten: unpaid, the callback gets false
		// and a null product.
		Assert.False(success);
		Assert.Null(product);
		GoogleIAB.giveProduct("coins");
		BillingWrapper.Purchase("coins", true, (p, ok) => { product = p; success = ok; });
		Assert.True(success);
		Assert.Equal("coins", product);
		// A successful purchase is also recorded in the encrypted prefs under purchased_ followed
		// by the product id, with the value 1.
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("purchased_coins", 0));
	}

	[Fact]
	public void RewardedTapAnsweredYesSkipsTheMission() {
		Start();
		Tap("Rewarded");
		Assert.Contains("Skip Mission", Said());
		Answer("Yes");
		Frames(6);
		Assert.Contains("Heyzap: rewarded video", Said());
		// After the skip, the current mission and the home screen's mission box both show the next
		// mission, and the Blue palette is unlocked.
		Assert.Equal("Play 5 games", Mission.current.description);
		Assert.Equal("Play 5 games", HomeScreen.instance.missionBox.txt.text);
		Assert.True(Find<Unlockable>("Blue palette").unlocked);
	}

	[Fact]
	public void NoVideoOrOneWithinThreeMinutesGivesSorryAndAFailedFetchIsRetried() {
		Start();
		HZIncentivizedAd.Send("fetch_failed");
		Tap("Rewarded");
		Answer("Yes");
		Assert.Contains("Sorry", Said());
		// Within 300 frames the failed fetch is retried and a video is available again.
		Engine.Frame(300);
		Assert.True(HZIncentivizedAd.IsAvailable());

		// A rewarded video two minutes ago falls inside the three-minute limit, so the answer is
		// Sorry and the mission stays at Score 10 points.
		AdManager.lastRewarded = DateTime.Now.AddMinutes(-2);
		Tap("Rewarded");
		Answer("Yes");
		Frames(6);
		Assert.Contains("Sorry", Said());
		Assert.Equal("Score 10 points", Mission.current.description);
	}

	[Fact]
	public void DialogHandlersGetTheIndexOfTheButtonTapped() {
		int tapped = -1;
		DialogWrapper.Confirm("Title", "Message", "Yes", "No", b => tapped = b);
		Answer("No");
		// Buttons are numbered from 0 in the order given, so No in a Yes/No confirm is 1.
		Assert.Equal(1, tapped);
		DialogWrapper.Alert("Title", "Message", "Ok", b => tapped = b);
		Answer("Ok");
		Assert.Equal(0, tapped);
	}

	[Fact]
	public void RatePopupPromptsOnTheFifteenthCallOfADayAfterFiftyAndResetsAtFiveHundred() {
		// Calls 1 to 63 give no prompt, and call 64 does.
		for(int i = 1; i < 64; i++) Assert.False(DialogWrapper.RatePopup());
		Assert.True(DialogWrapper.RatePopup());
		Assert.Contains("Review dialog", Said());
		// At 499 the next call prompts and resets rateCount to 0.
		DialogWrapper.rateCount = 499;
		Assert.True(DialogWrapper.RatePopup());
		Assert.Equal(0, DialogWrapper.rateCount);

		EtceteraAndroidManager.askForReviewWillOpenMarketEvent();
		Assert.True(BackBone.rated);
		BackBone.rated = false;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent();
		DialogWrapper.rateCount = 499;
		// After don't ask again, even the reset point gives no prompt.
		Assert.False(DialogWrapper.RatePopup());
	}

	[Fact]
	public void ShowLeaderboardSignsInFirstAndShowsTheBoardOnce() {
		PlayGameServices.signInFails = true;
		Start();
		GameServicesWrapper.ReportScore("board", 10);
		Assert.DoesNotContain("score", Said());
		PlayGameServices.signInFails = false;
		GameServicesWrapper.ShowLeaderboard("board");
		PlayGameServices.authenticate();
		// ShowLeaderboard signs in and then shows the board, and the later authenticate only signs
		// in again without a second board.
		Assert.Equal("Game services: signed in\nGame services: leaderboard board\nGame services: signed in\n", Said());
	}

	[Fact]
	public void AchievementRefusedWhileSignedOutIsUnlockedOnALaterCheck() {
		PlayGameServices.signInFails = true;
		Start();
		Mission.current.Skip();
		Achievement.CheckAll();
		Assert.DoesNotContain("achievement", Said());
		PlayGameServices.signInFails = false;
		PlayGameServices.authenticate();
		Achievement.CheckAll();
		Achievement.CheckAll();
		// Only one unlock line follows the sign-in, though CheckAll runs twice.
		Assert.EndsWith("signed in\nGame services: achievement unlocked YOUR_ACHIEVEMENT_ID\n", Said());
	}

	[Fact]
	public void HomeOpensPageOneFirstAndAfterHudAndTheBackKeysYesQuits() {
		Start();
		HomeScreen home = HomeScreen.instance;
		Assert.Equal(1, home.scroller.page);
		Assert.Equal(-12.8f, home.scroller.tc.position.x);
		home.scroller.page = 0;
		BackBone.instance.ShowScreen("HUD");
		Assert.False(home.gc.activeSelf);
		BackBone.instance.ShowScreen("Home");
		Assert.Equal(1, home.scroller.page);

		Said();
		Input.keyUp = KeyCode.Escape;
		Engine.Frame();
		Answer("Yes");
		// Escape opens the quit confirm, and Yes reports the back press and then quits.
		Assert.Equal("Dialog: Warning: Are you sure you want to quit? [Yes] [No]\nHeyzap: back pressed\nApplication: quit\n", Said());
	}
}
