// Stand-in for Unity UI (uGUI: UnityEngine.UI) and UnityEngine.Events: UnityEvent and UnityAction, Graphic, Image,
// Text, Button, InputField, and the scroll and layout components as plain components (there is no layout here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// Listeners added at run time; like Unity's, they are not copied by Instantiate.
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] protected readonly List<Delegate> listeners = new List<Delegate>();

		public void RemoveAllListeners() => listeners.Clear();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public Color color { get => m_Color; set => m_Color = value; }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp(value, 0f, 1f); }
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";

		public string text { get => m_Text; set => m_Text = value; }
	}

	public class Selectable : Behaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }

		[SerializeField] string m_Text = "";
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();

		public string text { get => m_Text; set => m_Text = value ?? ""; }
		public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
	}

	public class ScrollRect : Behaviour { }
	public class GridLayoutGroup : Behaviour { }
	public class ContentSizeFitter : Behaviour { }

	public static class LayoutRebuilder
	{
		/// Nothing to do: sizes here are only what the game sets.
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}
}
