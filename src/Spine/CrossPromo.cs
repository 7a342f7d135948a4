using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System.Collections;

namespace Spine {
	public class CrossPromo : BaseClass {
		public BaseClass loading;
		private bool ready;
		private static string id;

		private static Sprite sprite;

		public ColorFader fader;
		public BaseClass spriteContainer;
		bool getting;

		IEnumerator Start () {
			bool show = true;
			if(sprite != null) {
				spriteContainer.sc.sprite = sprite;
				spriteContainer.tc.localScale = new Vector3(1024f / sprite.texture.width, 640f / sprite.texture.height, 1);
				loading.gc.SetActive(false);
				ready = true;
				fader.fadeAlphaTo = 1;
				show = false;
				yield break;
			}
			if(show) {
				string s = PlayerPrefs.GetString("cross_promo", string.Empty);
				if(s != string.Empty) {
					StartCoroutine(Show(s));
					yield return 0;
					show = false;
				}
				else {
					show = true;
				}
			}

			string platform;

			#if UNITY_ANDROID
				platform = "android";
			#elif UNITY_IPHONE
				platform = "ios";
			#elif UNITY_STANDALONE_WIN
				platform = "windows";
			#else
				platform = "mac";
			#endif

			string url = "http://promo.example/games/cross.php?platform=" + platform + "&game=" + BackBone.settings.bundle;
			if(VarManager.lookup["games"].totalValue == 0 && PlayerPrefs.GetInt("cp.track", 1) == 1) {
				url += "&track_install=1";
				PlayerPrefs.SetInt("cp.track", 0);
			}
			WWW www = new WWW(url);
			if(Application.isEditor) {
				Debug.LogWarning(www.url);
			}
			www.threadPriority = ThreadPriority.Low;
			yield return www;
			if(string.IsNullOrEmpty(www.error)) {
				StartCoroutine(GetData(www.text));
			}
			// wait for last cross promo to download
			while(getting) yield return 0;

			if(show && string.IsNullOrEmpty(www.error)) {
				StartCoroutine(Show(www.text));
			}
		}

		IEnumerator GetData (string s) {
			getting = true;

			bool ok = false;
			string id = null;
			try {
				Dictionary<string, object> o = (Dictionary<string, object>) Json.Deserialize(s);
				id = (string)o["id"];
				ok = true;
			}
			catch (System.Exception e) {
				Debug.LogWarning(s);
				Debug.LogError("Error in cross promo " + e.ToString());
			}

			if(ok) {
				string extension = ".jpg";
				if(UnityEngine.Screen.width < 1024) {
					extension = "-half.jpg";
				}
				WWW www = new WWW("http://promo.example/games/cross/" + id + extension);
				if(Application.isEditor) {
					Debug.Log(www.url);
				}
				www.threadPriority = ThreadPriority.Low;
				yield return www;
				if(string.IsNullOrEmpty(www.error) && www.texture != null) {
					if(File.Exists(Application.persistentDataPath + "/crosspromo.png")) {
						File.Delete(Application.persistentDataPath + "/crosspromo.png");
					}
					File.WriteAllBytes(Application.persistentDataPath + "/crosspromo.png", www.texture.EncodeToPNG());
					PlayerPrefs.SetString("cross_promo", s);
				}
			}
			getting = false;		// free
		}
		
		IEnumerator Show (string s) {
			Dictionary<string, object> o = (Dictionary<string, object>) Json.Deserialize(s);
			Debug.Log(s);
			#if UNITY_ANDROID
				id = (string)o["android-id"];
			#elif UNITY_IPHONE
				id = (string)o["ios-id"];
			#elif UNITY_STANDALONE_WIN
				id = (string)o["win-id"];
			#else
				id = (string)o["osx-id"];
			#endif
			WWW www = new WWW("file:" + Application.persistentDataPath + "/crosspromo.png");
			yield return www;
			if(string.IsNullOrEmpty(www.error) && www.texture != null) {
				spriteContainer.sc.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(.5f, .5f));
				sprite = spriteContainer.sc.sprite;
				spriteContainer.tc.localScale = new Vector3(1024f / www.texture.width, 640f / www.texture.height, 1);
				loading.gc.SetActive(false);
				ready = true;
				fader.fadeAlphaTo = 1;
			}
		}

		public void Click () {
			if(ready) {
				#if UNITY_ANDROID
					Application.OpenURL("https://play.google.com/store/apps/details?id=" + id);
				#elif UNITY_IPHONE
					Application.OpenURL("https://itunes.apple.com/app/id" + id);
				#elif UNITY_STANDALONE_WIN
					Application.OpenURL("http://www.windowsphone.com/en-US/store/app/" + id);
				#else
					Application.OpenURL(id);
				#endif
			}
		}
	}
}
