/*
 * Keeps one scene-wide hub. Awake records the instance and indexes font sets by name, Start shows
 * the first listed screen and starts billing and game services, and Update sends Exit to the shown
 * screen when Escape is released. ShowScreen hides the current screen and keeps its name in
 * prevScreen before showing the one whose name matches. Flags such as ads_disabled and rated
 * persist through EncryptedPlayerPrefs as 1 or 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	// The scene's central object: settings, fonts, screens, and what the game keeps between starts.
	public class BackBone : BaseClass {
		[Serializable]
		public class Settings {
			public string androidApiKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			public string removeAds = "YOUR_REMOVE_ADS_PRODUCT_ID";
			public string bundle = "YOUR_BUNDLE_ID";
			public string rateTitle = "YOUR_RATE_TITLE";
			public string rateDescription = "YOUR_RATE_DESCRIPTION";
		}

		[Serializable]
		public class FontSet {
			[Serializable]
			public class FontDefinition {
				public float size;
				public Font font;
				public Font fontNumOnly;
			}

			public string name;
			public FontDefinition[] fonts;
		}

		public static BackBone instance;
		public static Settings settings = new Settings();
		public static Dictionary<string, FontSet> fontSetDictionary = new Dictionary<string, FontSet>();

		public float fontScale = 1;
		public FontSet[] fontSets;
		public Screen[] screens;
		public string prevScreen;
		Screen currentScreen;

		/// <summary>
		/// Setting true also hides the banner when an AdManager exists; setting false only stores
		/// 0.
		/// </summary>
		public static bool adsDisabled {
			get { return EncryptedPlayerPrefs.GetInt("ads_disabled", 0) == 1; }
			set {
				EncryptedPlayerPrefs.SetInt("ads_disabled", value ? 1 : 0);
				if(value && AdManager.instance != null) {
					AdManager.instance.HideBanner();
				}
			}
		}

		public static bool rated {
			get { return EncryptedPlayerPrefs.GetInt("rated", 0) == 1; }
			set { EncryptedPlayerPrefs.SetInt("rated", value ? 1 : 0); }
		}

		public static float deltaTime {
			get { return Time.deltaTime; }
		}

		public static void RateApp () {
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + settings.bundle);
			rated = true;
		}

		/// <summary>
		/// Needs instance, so only works after Awake has run; the action runs once the given
		/// seconds of game time have passed, through a coroutine on BackBone.
		/// </summary>
		public static void Delay (float seconds, Action action) {
			instance.StartCoroutine(DoDelay(seconds, action));
		}

		static IEnumerator DoDelay (float seconds, Action action) {
			yield return new WaitForSeconds(seconds);
			action();
		}

		void Awake () {
			instance = this;
			foreach(FontSet set in fontSets) {
				// A later set with the same name replaces an earlier one.
				fontSetDictionary[set.name] = set;
			}
		}

		void Start () {
			ShowScreen(screens[0].name);
			BillingWrapper.Init();
			GameServicesWrapper.Init();
		}

		void Update () {
			if(Input.GetKeyUp(KeyCode.Escape)) {
				currentScreen.gc.SendMessage("Exit");
			}
		}

		public void ShowScreen (string name) {
			if(currentScreen != null) {
				prevScreen = currentScreen.name;
				currentScreen.gc.SetActive(false);
			}
			currentScreen = Array.Find(screens, s => s.name == name);
			currentScreen.Show();
		}
	}
}
