/*
 * Awake indexes the inspector's vars by name in a static lookup, a later duplicate name replacing
 * the earlier. Each Var keeps its last, highest and total values under the separate encrypted keys
 * var_<name>_last, _highest and _total, each reading 0 until written.
 */
using System.Collections.Generic;

namespace Spine {
	public class VarManager : BaseClass {
		[System.Serializable]
		public class Var {
			public string name;

			public int lastValue {
				get { return EncryptedPlayerPrefs.GetInt("var_" + name + "_last", 0); }
				set { EncryptedPlayerPrefs.SetInt("var_" + name + "_last", value); }
			}

			public int highestValue {
				get { return EncryptedPlayerPrefs.GetInt("var_" + name + "_highest", 0); }
				set { EncryptedPlayerPrefs.SetInt("var_" + name + "_highest", value); }
			}

			public int totalValue {
				get { return EncryptedPlayerPrefs.GetInt("var_" + name + "_total", 0); }
				set { EncryptedPlayerPrefs.SetInt("var_" + name + "_total", value); }
			}
		}

		public static Dictionary<string, Var> lookup = new Dictionary<string, Var>();
		public Var[] vars;

		void Awake () {
			foreach(Var v in vars) {
				lookup[v.name] = v;
			}
		}
	}
}
