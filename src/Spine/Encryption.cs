using System;
using System.Text;

namespace Spine {
	public class Encryption {
		static string Xor (string s) {
			string key = "ENCRYPTION_KEY_PLACEHOLDER";

			string dest = string.Empty;
			int i = 0;
			while(i < s.Length) {
				// Character i is combined with key[i % key.Length], and applying the same XOR
				// again restores the input.
				for(int j=0; j<key.Length && i < s.Length; j++, i++) {
					dest += (char)(s[i] ^ key[j]);
				}
			}
			return dest;
		}

		public static string Decrypt (string s) {
			if(s == string.Empty) return string.Empty;
			try {
				byte[] bytesToDecode = Convert.FromBase64String(s); 
				return Xor(Encoding.UTF8.GetString(bytesToDecode));
			}
			catch {
				return string.Empty;
			}
		}

		public static string Encrypt (string s) {
			if(s == string.Empty) return string.Empty;
			byte[] bytesEncode = Encoding.UTF8.GetBytes(Xor(s));
			return Convert.ToBase64String(bytesEncode);
		}
	}
}
