// Stand-in for the Prime31 Android plug-ins (Etcetera dialogs, Google in-app billing, Google Play
// game services). Dialogs and toasts print what a person would see; the managers' events are
// raised by a call standing for the person's tap or the store's answer. Billing answers unpaid: a
// purchase fails and the inventory holds nothing, unless a test's own call gives the player a
// product. Signing in succeeds unless a test's own call sets signInFails.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public class EtceteraAndroid {
		public static void setAlertDialogTheme(int theme) { Console.WriteLine("Dialog theme: " + theme); }

		public static void showAlert(string title, string message, string positiveButton) {
			Console.WriteLine("Dialog: " + title + ": " + message + " [" + positiveButton + "]");
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
			Console.WriteLine("Dialog: " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
		}

		public static void askForReviewNow(string title, string message, bool isAmazonAppStore) {
			Console.WriteLine("Review dialog: " + title + ": " + message);
		}

		public static void showToast(string text, bool useShortDuration) { Console.WriteLine("Toast: " + text); }
	}

	public class EtceteraAndroidManager {
		public static Action<string> alertButtonClickedEvent;
		public static Action askForReviewDontAskAgainEvent;
		public static Action askForReviewWillOpenMarketEvent;
	}

	public class GooglePurchase {
		public string productId;
	}

	public class GoogleSkuInfo { }

	public class GoogleIAB {
		static List<string> owned = new List<string>();

		// A test's own call: the player has paid for this product.
		public static void giveProduct(string sku) { owned.Add(sku); }

		public static void init(string publicKey) {
			Engine.Post(() => GoogleIABManager.billingSupportedEvent?.Invoke());
		}

		public static void queryInventory(string[] skus) {
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			foreach(string sku in skus) {
				if(owned.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku });
			}
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct(string sku) {
			if(owned.Contains(sku)) GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
			else GoogleIABManager.purchaseFailedEvent?.Invoke("Payment declined", 6);
		}
	}

	public class GoogleIABManager {
		public static Action billingSupportedEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	}

	public enum GPGToastPlacement { TOP }

	public class PlayGameServices {
		static bool signedIn;
		public static bool signInFails;

		public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset) { }

		public static void authenticate() {
			signedIn = !signInFails;
			Console.WriteLine("Game services: " + (signedIn ? "signed in" : "sign-in failed"));
			(signedIn ? GPGManager.authenticationSucceededEvent : GPGManager.authenticationFailedEvent)?.Invoke("player");
		}

		public static bool isSignedIn() { return signedIn; }
		public static void showLeaderboard(string leaderboardId) { Console.WriteLine("Game services: leaderboard " + leaderboardId); }
		public static void showLeaderboards() { Console.WriteLine("Game services: leaderboards"); }
		public static void showAchievements() { Console.WriteLine("Game services: achievements"); }

		public static void submitScore(string leaderboardId, long score, string tag) {
			Console.WriteLine("Game services: score " + score + " to " + leaderboardId);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
			Console.WriteLine("Game services: achievement unlocked " + achievementId);
		}
	}

	public class GPGManager {
		public static Action<string> authenticationSucceededEvent;
		public static Action<string> authenticationFailedEvent;
	}
}
