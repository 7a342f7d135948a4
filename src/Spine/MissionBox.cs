/*
 * Shows the first unfinished mission's description on every enable, else empty.
 */
namespace Spine {
	public class MissionBox : BaseClass {
		void OnEnable () {
			txt.text = Mission.current != null ? Mission.current.description : string.Empty;
		}
	}
}
