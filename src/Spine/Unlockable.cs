/*
 * Each unlockable registers itself in Awake. CheckAll stores unlocked_<name> as 1 for each one
 * whose missionsNeeded is at most the finished-mission count, and never sets it back to 0.
 */
using System.Collections.Generic;

namespace Spine {
	public class Unlockable : BaseClass {
		static List<Unlockable> unlockables = new List<Unlockable>();
		public int missionsNeeded;

		public bool unlocked {
			get { return EncryptedPlayerPrefs.GetInt("unlocked_" + name, 0) == 1; }
		}

		void Awake () {
			unlockables.Add(this);
		}

		public static void CheckAll () {
			foreach(Unlockable u in unlockables) {
				if(Mission.doneCount >= u.missionsNeeded) {
					EncryptedPlayerPrefs.SetInt("unlocked_" + u.name, 1);
				}
			}
		}
	}
}
