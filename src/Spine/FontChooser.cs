/*
 * Chooses, from a named font set, the bitmap font size that matches the text's on-screen pixel
 * size. It then rescales characterSize so the visible size is kept, and can snap the text to whole
 * screen pixels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Spine {
	public class FontChooser : BaseClass {
		public string setName;
		public bool numOnly;
		public bool move;
		public bool useDoubleSizedFonts;
		public bool pointFiltering;

		void Start () {
			// The text's current visual size in font units; for example, fontSize 32 with
			// characterSize 0.1 gives 32.
			float characterSizeTarget = txt.font.fontSize * txt.characterSize * 10;

			// The local-space width of one screen pixel, turned into pixels per local unit and
			// divided by 100.
			float fontSizeTarget = 1 / mct.InverseTransformPoint(mc.ScreenToWorldPoint(new Vector2(UnityEngine.Screen.width / 2f + 1, UnityEngine.Screen.height / 2f + 1))).x / 100;

			float characterSize = characterSizeTarget / txt.font.fontSize / fontSizeTarget / 10;

			float wantedSize = Mathf.Round(characterSizeTarget * fontSizeTarget * 100) / 100;
			
			BackBone.FontSet.FontDefinition[] fd = BackBone.fontSetDictionary[setName].fonts;
			float diff = float.MaxValue;
			int index = 0;
			for(int i=0; i<fd.Length; i++) {
				// Among fonts whose size, divided by the scale factor, is at least the wanted
				// size, keeps the one closest above it. If none qualifies, index stays 0.
				if(fd[i].size / ((useDoubleSizedFonts ? 2f : 1f) * BackBone.instance.fontScale) >= wantedSize) {
					float sizeDiff = fd[i].size - wantedSize;
					if(sizeDiff < diff) {
						diff = sizeDiff;
						index = i;
					}
				}
			}

			// Keeps the rendered size. For example, a target of 32 with a chosen size of 64 gives
			// 0.05.
			characterSize = (.1f * (characterSizeTarget / fd[index].size));		// exact stuff

			if(numOnly && fd[index].fontNumOnly != null) {
				txt.font = fd[index].fontNumOnly;
			}
			else {
				txt.font = fd[index].font;
			}
			txt.characterSize = characterSize;
			rc.material = txt.font.material;
			
			
			if(pointFiltering) {
				// Changes the font's material texture, so every text using that font gets point
				// filtering.
				txt.font.material.mainTexture.filterMode = FilterMode.Point;
			}

			// Rounds the position to whole screen pixels once, keeping z, to avoid blurry glyphs.
			if(move) {
				Vector3 snap = mc.WorldToScreenPoint(tc.position);
				snap.x = Mathf.Round(snap.x);
				snap.y = Mathf.Round(snap.y);
				snap = mc.ScreenToWorldPoint(snap);
				snap.z = tc.position.z;
				tc.position = snap;
		
				move = false;
			}
		}

		void Update () {

		}
	}
}
