/*
 * Binds a draggable on/off switch to a public static bool property found by reflection, named in
 * the form "TypeName/PropertyName". A press starts tracking; while held, the knob follows the
 * pointer's horizontal movement, and on release a tap or a long enough swipe decides the new
 * state. When not held, the knob eases toward its on or off end. Each frame, both the knob's and
 * the track's colour weights are blended from the knob's position.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Spine {
	public class CheckSlider : BaseClass {
		Vector3 startPos;
		Vector3 lastPos;
		bool isDown;

		public AudioSource clickSound;
		public bool reverse;
		public BaseClass knob;
		public ColorFollower.ColorInfo colorOn;
		public ColorFollower.ColorInfo colorOff;
		public ColorFollower.ColorInfo colorKnobOn;
		public ColorFollower.ColorInfo colorKnobOff;

		/// <summary>
		/// Expected as two parts split by '/'; any other count leaves propertyInfo null.
		/// </summary>
		public string property;
		PropertyInfo propertyInfo;

		public bool isChecked
		{
			get{
				return reverse ? !(bool)propertyInfo.GetValue(null, null) : (bool)propertyInfo.GetValue(null, null);
			}

			// Plays the click and writes only on a real change; with reverse set, the stored value
			// is the inverse of the shown state.
			set{
				if(value != isChecked) {
					if(clickSound != null) {
						clickSound.Play();
					}
					if(reverse) {
						propertyInfo.SetValue(null, !value, null);
					}
					else {
						propertyInfo.SetValue(null, value, null);
					}
				}
			}
		}

		/// <summary>
		/// The type is looked up only in this component's own assembly.
		/// </summary>
		void Awake() {
			string[] a = property.Split('/');
			if(a.Length != 2) return;
			Assembly assembly = GetType().Assembly;

			Type type = assembly.GetType(a[0]);
			propertyInfo = type.GetProperty(a[1], BindingFlags.Public | BindingFlags.Static);
		}

        [AttributeUsage(AttributeTargets.Property)]
        public class PropertyAttribute : Attribute { }

        void OnMouseDown() {
			isDown = true;
			startPos = lastPos = mc.ScreenToWorldPoint(Input.mousePosition);
		}

		void OnDisable() {
			isDown = false;
		}

		/// <summary>
		/// On release, a horizontal move under 0.3 world units counts as a tap and toggles. A swipe
		/// past 0.5 only moves toward the opposite state, so a 0.4 move changes nothing.
		/// </summary>
		void Update() {
			if(isDown && Input.GetMouseButtonUp(0)) {
				isDown = false;
				Vector3 pos = mc.ScreenToWorldPoint(Input.mousePosition);
				float diff = pos.x - startPos.x;
				if(Mathf.Abs(diff) < .3f) {
					isChecked = !isChecked;
				}
				else if(isChecked && diff < -.5f) {
					isChecked = false;
				}
				else if(!isChecked && diff > .5f) {
					isChecked = true;
				}
			}
			
			// Uses the delta since the previous frame, not since the press, so the knob moves by
			// the pointer's own motion and stays within ±0.59.
			if(isDown) {
				Vector3 pos = mc.ScreenToWorldPoint(Input.mousePosition);
				float diff = pos.x - lastPos.x;
				Vector3 knobPos = knob.tc.localPosition;
				knobPos.x += diff;
				if(knobPos.x < -.59f) knobPos.x = -.59f;
				if(knobPos.x > .59f) knobPos.x = .59f;
				knob.tc.localPosition = knobPos;
				lastPos = mc.ScreenToWorldPoint(Input.mousePosition);
			}
			else {
				// An exponential ease of about ten times deltaTime per frame toward +0.59 (on) or
				// -0.59 (off).
				knob.tc.localPosition = Vector3.Lerp(knob.tc.localPosition, new Vector3(isChecked ? .59f : -.59f, 0, 0), BackBone.deltaTime * 10);
			}

			// Maps the knob's x from the range -0.59..0.59 to 0..1. For example, x = 0 gives 0.5,
			// half way between the off and on colours.
			knob.cf.color.Lerp(colorKnobOff, colorKnobOn, (knob.tc.localPosition.x + .59f) / 1.18f);
			cf.color.Lerp(colorOff, colorOn, (knob.tc.localPosition.x + .59f) / 1.18f);
		}
	}
}
