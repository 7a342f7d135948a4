/*
 * Fades the alpha of both the normal and hover colour weights from fadeAlphaFrom toward
 * fadeAlphaTo after an optional delay in seconds. A mouse press can cut the delay short when
 * activateOnTouch is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Spine {
	public class ColorFader : BaseClass {
		public float fadeAlphaFrom = 0f;
		public float fadeAlphaTo = 1f;
		public float original = 1f;
		public float speed = 5;
		public bool resetOnEnable;
		public bool activateOnTouch;

		public float delay;
		private float delayActual;

		void Awake () {
			original = cf.color.alpha;
			// Both the normal and hover alphas start at the "from" value, so the first frame does
			// not flash the full colour.
			cf.color.alpha = cf.colorOver.alpha = fadeAlphaFrom;
			delayActual = delay;
		}

		void OnEnable () {
			if(resetOnEnable) {
				delayActual = delay;
				cf.color.alpha = cf.colorOver.alpha = fadeAlphaFrom;
			}
		}

		void Update () {
			// if touched, skip delay
			if(activateOnTouch && Input.GetMouseButton(0)) {
				delayActual = 0;
			}

			// delay
			if(delayActual > 0) {
				delayActual -= BackBone.deltaTime;
				return;
			}

			// An exponential ease, so the alpha nears fadeAlphaTo without ever reaching it
			// exactly.
			cf.color.alpha = Mathf.Lerp(cf.color.alpha, fadeAlphaTo, BackBone.deltaTime * speed);
			cf.colorOver.alpha = Mathf.Lerp(cf.colorOver.alpha, fadeAlphaTo, BackBone.deltaTime * speed);
		}
	}
}
