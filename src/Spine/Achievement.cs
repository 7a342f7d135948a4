using System.Collections.Generic;

namespace Spine {
	public class Achievement : BaseClass {
		static List<Achievement> achievements = new List<Achievement>();
		public string id;
		public int missionsNeeded;

		void Awake () {
			achievements.Add(this);
		}

		// Remembered only once the game services took it, so a check while signed out is retried later.
		public static void CheckAll () {
			foreach(Achievement a in achievements) {
				if(EncryptedPlayerPrefs.GetInt("achievement_" + a.id, 0) == 0 && Mission.doneCount >= a.missionsNeeded && GameServicesWrapper.UnlockAchievement(a.id)) {
					EncryptedPlayerPrefs.SetInt("achievement_" + a.id, 1);
				}
			}
		}
	}
}
