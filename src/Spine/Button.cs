/*
 * Turns a completed tap into an action. OnMouseUpAsButton either sends Click to its own object, or
 * splits action at '/' into a type found in the assembly of the button's type and a public static
 * method. That method runs with this button and parameter only when it carries ActionAttribute;
 * isOver tracks the pointer.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Spine {
	public class Button : BaseClass {
		[AttributeUsage(AttributeTargets.Method)]
		public class ActionAttribute : Attribute { }

		// "Type/Method" of a static [Button.Action] method; with none, a tap sends Click to this object.
		public string action;
		public string parameter;
		public Color normalColor;
		public Color overColor;
		public bool isOver;

		void OnMouseEnter () {
			isOver = true;
		}

		void OnMouseExit () {
			isOver = false;
		}

		void OnMouseUpAsButton () {
			if(string.IsNullOrEmpty(action)) {
				gc.SendMessage("Click");
				return;
			}
			string[] a = action.Split('/');
			MethodInfo method = GetType().Assembly.GetType(a[0]).GetMethod(a[1], BindingFlags.Public | BindingFlags.Static);
			if(method.IsDefined(typeof(ActionAttribute), false)) {
				method.Invoke(null, new object[] { this, parameter });
			}
		}
	}
}
