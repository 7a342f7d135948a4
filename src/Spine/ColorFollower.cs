/*
 * Maps palette weights to concrete colours and pushes them, in LateUpdate, into whichever
 * renderer, text, button, camera or particle system the object has. Colours are derived from
 * ColorManager.instance.current, so they follow that manager's palette transitions every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Spine {
	[ExecuteInEditMode]
	public class ColorFollower : BaseClass {
		[System.Serializable]
		public class ColorInfo {
			/// <summary>
			/// Builds the colour by starting from black and lerping in turn toward bg1, bg2, fg1,
			/// fg2 and fg3, so later weights override earlier ones. For example, bg1 = 1 with fg1 =
			/// 0.5 gives the midpoint of bg1 and fg1. White and black are then applied on top, and
			/// alpha replaces the result's alpha outright.
			/// </summary>
			public Color color
			{
				get{
					if(ColorManager.instance == null) {
						ColorManager.instance = GameObject.Find("ColorManager").GetComponent<ColorManager>();
					}
					Color mainColor = Color.black;
					
					mainColor = Color.Lerp(mainColor, ColorManager.instance.current.bg1, bg1);
					mainColor = Color.Lerp(mainColor, ColorManager.instance.current.bg2, bg2);
					mainColor = Color.Lerp(mainColor, ColorManager.instance.current.fg1, fg1);
					mainColor = Color.Lerp(mainColor, ColorManager.instance.current.fg2, fg2);
					mainColor = Color.Lerp(mainColor, ColorManager.instance.current.fg3, fg3);
					// Averages the colour with its own square, which darkens mid-tones while
					// leaving 0 and 1 unchanged.
					if(multiplySelf) {
						mainColor = Color.Lerp(mainColor * mainColor, mainColor, .5f);
					}
					mainColor = Color.Lerp(mainColor, Color.white, white);
					mainColor = Color.Lerp(mainColor, Color.black, black);
					mainColor.a = alpha;
					return mainColor;
				}
			}
			public float bg1;
			public float bg2;
			public float fg1;
			public float fg2;
			public float fg3;
			public float white;
			public float black;
			public float alpha = 1;
			public bool multiplySelf;

			/// <summary>
			/// Moves this instance a fraction of the way toward target. Called each frame, it gives
			/// an exponential ease; multiplySelf is left as is.
			/// </summary>
			public void Lerp(ColorInfo target, float time) {
				bg1 = Mathf.Lerp(bg1, target.bg1, time);
				bg2 = Mathf.Lerp(bg2, target.bg2, time);
				fg1 = Mathf.Lerp(fg1, target.fg1, time);
				fg2 = Mathf.Lerp(fg2, target.fg2, time);
				fg3 = Mathf.Lerp(fg3, target.fg3, time);
				white = Mathf.Lerp(white, target.white, time);
				black = Mathf.Lerp(black, target.black, time);
				alpha = Mathf.Lerp(alpha, target.alpha, time);
			}

			/// <summary>
			/// Overwrites every weight with the interpolation between src and target, so the result
			/// does not depend on this instance's previous values.
			/// </summary>
			public void Lerp(ColorInfo src, ColorInfo target, float time) {
				bg1 = Mathf.Lerp(src.bg1, target.bg1, time);
				bg2 = Mathf.Lerp(src.bg2, target.bg2, time);
				fg1 = Mathf.Lerp(src.fg1, target.fg1, time);
				fg2 = Mathf.Lerp(src.fg2, target.fg2, time);
				fg3 = Mathf.Lerp(src.fg3, target.fg3, time);
				white = Mathf.Lerp(src.white, target.white, time);
				black = Mathf.Lerp(src.black, target.black, time);
				alpha = Mathf.Lerp(src.alpha, target.alpha, time);
			}
		}

		public bool changeParticleMaterial;

		public ColorInfo color;
		public ColorInfo colorOver;

		/// <summary>
		/// Skips the refresh when no manager exists yet, since the colour getter would otherwise
		/// search the scene by name.
		/// </summary>
		public void OnEnable () {
			if(ColorManager.instance != null) {
				LateUpdate();
			}
		}

		public void Start () {
			LateUpdate();
		}

		void LateUpdate () {
			if(color == null) return;

			// With a button, the hover colour is used while the pointer is over it; otherwise the
			// sprite gets the normal colour.
			if(btn != null) {
				btn.normalColor = color.color;
				btn.overColor = colorOver.color;
				if(btn.isOver) {
					sc.color = colorOver.color;
				}
				else {
					sc.color = color.color;
				}
			}
			else if(sc != null) {
				sc.color = color.color;
			}
			if(txt != null) {
				txt.color = color.color;
			}
			if(cam != null) {
				cam.backgroundColor = color.color;
			}
			if(pc != null) {
				if(changeParticleMaterial) {
                    pc.GetComponent<Renderer>().sharedMaterial.color = color.color;
				}
				else {
					pc.startColor = color.color;
				}
			}
		}
	}
}
