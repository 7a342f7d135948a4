/*
 * Keeps a single palette manager that survives scene loads. Each frame it eases the shared current
 * colour set toward the palette chosen by index, or by colorSelect when that delegate is set.
 * ColorFollower instances read current to colour their objects. Flash briefly sets every current
 * colour to the palette's flash colour, and the normal easing then brings them back.
 */
using UnityEngine;
using System.Collections;

namespace Spine {
	[ExecuteInEditMode]
	public class ColorManager : BaseClass {
		public delegate int ColorSelectDelegate();

		public static ColorManager instance;

		/// <summary>
		/// Cached in a nullable so the stored setting is read once; the default of 1 means flashes
		/// are on.
		/// </summary>
		static bool? _flashes;
		public static bool flashes
		{
			get{
				if(_flashes == null) {
					_flashes = EncryptedPlayerPrefs.GetInt("color_flashes", 1) == 1;
				}
				return (bool)_flashes;
			}
			set{
				EncryptedPlayerPrefs.SetInt("color_flashes", value ? 1 : 0);
				_flashes = value;
			}
		}
		
		[System.Serializable]
		public class Colors {
			public Color bg1 = Color.black;
			public Color bg2 = Color.black;
			public Color fg1 = Color.white;			// opacity: 50%
			public Color fg2 = Color.white;			// opacity: 25%
			public Color fg3 = Color.white;			// opacity: 10%
			public Color flash = Color.white;
		}

		public ColorSelectDelegate colorSelect;

		public int index;
		public Colors[] colors;

		public float speed = 5;
        
		public Colors current;

		public Colors defaultColor;

		void Awake () {
			if(instance == null) {
				instance = this;
				if(Application.isPlaying) {
					DontDestroyOnLoad(gc);
				}
				// Copies defaultColor field by field into a new object, so later easing does not
				// alter the defaultColor asset.
				current = new Colors();
				current.bg1 = defaultColor.bg1;
				current.bg2 = defaultColor.bg2;
				current.fg1 = defaultColor.fg1;			// opacity: 50%
				current.fg2 = defaultColor.fg2;			// opacity: 25%
				current.fg3 = defaultColor.fg3;			// opacity: 10%
				current.flash = defaultColor.flash;
			}
			else if(instance != this) {
				Destroy(gc);
			}
		}

		void Update () {
			if(colorSelect != null) {
				index = colorSelect();
			}

			// Wraps the index into the palette list; for example, 7 with 5 palettes becomes 2.
			index = index % colors.Length;
			current.flash = colors[index].flash;
			
			// In play mode the colours ease by deltaTime times speed; in the editor they snap, so
			// palette edits show at once.
			if(Application.isPlaying) {
				current.bg1 = Color.Lerp(current.bg1, colors[index].bg1, BackBone.deltaTime * speed);
				current.bg2 = Color.Lerp(current.bg2, colors[index].bg2, BackBone.deltaTime * speed);
				current.fg1 = Color.Lerp(current.fg1, colors[index].fg1, BackBone.deltaTime * speed);
				current.fg2 = Color.Lerp(current.fg2, colors[index].fg2, BackBone.deltaTime * speed);
				current.fg3 = Color.Lerp(current.fg3, colors[index].fg3, BackBone.deltaTime * speed);
			}
			else {
				current.bg1 = colors[index].bg1;
				current.bg2 = colors[index].bg2;
				current.fg1 = colors[index].fg1;			// opacity: 50%
				current.fg2 = colors[index].fg2;			// opacity: 25%
				current.fg3 = colors[index].fg3;			// opacity: 10%
			}
		}

		public void Flash () {
			if(flashes) StartCoroutine(CoFlash());
		}

		/// <summary>
		/// Waits two frames, then sets every current colour to the flash colour; the following
		/// Updates ease them back.
		/// </summary>
		IEnumerator CoFlash () {
			yield return 0;
			yield return 0;

			current.bg1 = current.flash;
			current.bg2 = current.flash;
			current.fg1 = current.flash;			// opacity: 50%
			current.fg2 = current.flash;			// opacity: 25%
			current.fg3 = current.flash;			// opacity: 10%
		}
	}
}
