using System;
using System.Text;

namespace Spine {
	public class Encryption {
		static string Xor (string s) {
			string key = "ENCRYPTION_KEY_PLACEHOLDER";

			string src = s;
			string dest = string.Empty;
			int i = 0;
			while(i < src.Length) {
				for(int j=0; j<key.Length && i < src.Length; j++, i++) {
					dest += (char)(src[i] ^ key[j]);
				}
			}
			return dest;
		}

		public static string Decrypt (string s) {
			if(s == string.Empty) return string.Empty;
			try {
				byte[] bytesToDecode = Convert.FromBase64String(s); 
				string returnValue = System.Text.Encoding.UTF8.GetString(bytesToDecode);
				return Xor(returnValue);
			}
			catch {
				return string.Empty;
			}
		}

		public static string Encrypt (string s) {
			if(s == string.Empty) return string.Empty;
			string v2 = Xor(s);
			byte[] bytesEncode = Encoding.UTF8.GetBytes(v2);
			return Convert.ToBase64String(bytesEncode);
		}
	}
}
