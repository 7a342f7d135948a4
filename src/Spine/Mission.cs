using System.Collections.Generic;

namespace Spine {
	public class Mission : BaseClass {
		static List<Mission> missions = new List<Mission>();
		public string description;

		// The first mission not done, in the order they were loaded; null when all are done.
		public static Mission current {
			get { return missions.Find(m => !m.done); }
		}

		public static int doneCount {
			get { return missions.FindAll(m => m.done).Count; }
		}

		bool done {
			get { return EncryptedPlayerPrefs.GetInt("mission_" + missions.IndexOf(this), 0) == 1; }
		}

		void Awake () {
			missions.Add(this);
		}

		public void Skip () {
			EncryptedPlayerPrefs.SetInt("mission_" + missions.IndexOf(this), 1);
		}
	}
}
