using UnityEngine;

namespace Spine {
	// PlayerPrefs whose values are stored through Encryption; a value that doesn't decrypt reads as
	// the default.
	public class EncryptedPlayerPrefs {
		public static int GetInt (string key, int defaultValue) {
			int value;
			return int.TryParse(Encryption.Decrypt(PlayerPrefs.GetString(key, string.Empty)), out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			PlayerPrefs.SetString(key, Encryption.Encrypt(value.ToString()));
		}
	}
}
