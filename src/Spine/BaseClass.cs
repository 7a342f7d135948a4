using UnityEngine;

namespace Spine {
	// The base of every Spine component: shortcuts to its own object's parts (null where it has none)
	// and to the main camera.
	public class BaseClass : MonoBehaviour {
		public GameObject gc { get { return gameObject; } }
		public Transform tc { get { return transform; } }
		public ColorFollower cf { get { return GetComponent<ColorFollower>(); } }
		public SpriteRenderer sc { get { return GetComponent<SpriteRenderer>(); } }
		public TextMesh txt { get { return GetComponent<TextMesh>(); } }
		public Camera cam { get { return GetComponent<Camera>(); } }
		public ParticleSystem pc { get { return GetComponent<ParticleSystem>(); } }
		public Button btn { get { return GetComponent<Button>(); } }
		public Renderer rc { get { return GetComponent<Renderer>(); } }
		public Camera mc { get { return Camera.main; } }
		public Transform mct { get { return Camera.main.transform; } }
	}
}
