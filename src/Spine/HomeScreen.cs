/*
 * Home menu screen with a horizontal page scroller, chosen page on show, and quit confirmation.
 */
using UnityEngine;

namespace Spine {
	public class HomeScreen : Screen {
		public static HomeScreen instance;
		public PageScroller scroller;
		public MissionBox missionBox;

		void Awake () {
			instance = this;
			scroller.page = 0;
		}

		public override void Show () {
			base.Show();

			// The first-ever visit, or a return from the "HUD" screen, opens page 1; otherwise the
			// current page is kept.
			if(EncryptedPlayerPrefs.GetInt("first_time_home", 1) == 1) {
				scroller.page = 1;
				EncryptedPlayerPrefs.SetInt("first_time_home", 0);
			}
			else if(BackBone.instance.prevScreen == "HUD") {
				scroller.page = 1;
			}
			// Places the scroller directly at the page with no animation; page 1 sits at x =
			// -pageSize.
			scroller.position = -scroller.page * scroller.pageSize;
			scroller.tc.position = new Vector3(scroller.position, scroller.tc.position.y, scroller.tc.position.z);
		}

		void Exit () {
			DialogWrapper.Confirm("Warning", "Are you sure you want to quit?", "Yes", "No", delegate(int btn){
				// Button 0 is "Yes".
				if(btn == 0) {
					Application.Quit();
				}
			});
		}
	}
}
