// Stands in for Unity's uGUI pieces the scripts touch (UnityEvent/UnityAction, Graphic, Text, Button); nothing is drawn, and the host clicks a Button by its object's name.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[System.Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Button : Behaviour
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		/// <summary>Host side: clicks the first active, enabled Button on an object of this name; false when there is none.</summary>
		public static bool Click(string objectName)
		{
			foreach (GameObject go in EngineLoop.Objects)
			{
				if (go.name != objectName) continue;
				Button b = go.GetComponent<Button>();
				if (b != null && b.isActiveAndEnabled) { b.onClick.Invoke(); return true; }
			}
			return false;
		}
	}
}
