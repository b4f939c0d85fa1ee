// Stand-in for Unity's assets and renderers (UnityEngine.dll): Sprite, Material, TextAsset, Renderer,
// SpriteRenderer, MeshRenderer, TextMesh and Animator. Nothing is drawn; they keep the values the game sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// Blank art: only a name.
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class Renderer : Behaviour
	{
		[NonSerialized] Material own;
		[SerializeField] string m_SortingLayerName = "Default";

		/// This renderer's own material, made on first use.
		public Material material { get => own ?? (own = new Material { name = name + " (Instance)" }); set => own = value; }
		public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value; }
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] bool m_FlipX;
		[SerializeField] Color m_Color = Color.white;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public bool flipX { get => m_FlipX; set => m_FlipX = value; }
		public Color color { get => m_Color; set => m_Color = value; }
	}

	public class MeshRenderer : Renderer { }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		[SerializeField] string m_Text = "";

		public string text { get => m_Text; set => m_Text = value; }
	}

	public class Animator : Behaviour
	{
		/// Every trigger set, in order.
		[NonSerialized] public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) => triggers.Add(name);
	}
}
