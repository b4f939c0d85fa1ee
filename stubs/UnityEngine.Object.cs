// Stand-in for Unity's engine core (UnityEngine.dll): objects, game objects, components, behaviours,
// the transform hierarchy and the serialization attributes. The life machinery is in UnityEngine.Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	/// Base of everything the engine owns. Like Unity, a destroyed object compares equal to null.
	public class Object
	{
		[NonSerialized] string objectName = "";
		[NonSerialized] internal bool destroyed, dying;

		public virtual string name { get => objectName; set => objectName = value ?? ""; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// Destroys the object (a GameObject with its components and children) at the end of the frame.
		public static void Destroy(Object obj) { if (obj) Life.destroyQueue.Add(obj); }
		/// Keeps the object's root GameObject through scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Life.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Life.Clone(original, position, rotation);
		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeFlag = true, keep, prefab;
		[NonSerialized] readonly Transform ownTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new RectTransform();
			Life.Attach(this, ownTransform);
			Life.objects.Add(this);
		}

		public Transform transform => ownTransform;
		public GameObject gameObject => this;
		public bool activeSelf => activeFlag;
		public bool activeInHierarchy => activeFlag && (ownTransform.parentTransform == null || ownTransform.parentTransform.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Life.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// Adds the component after the ones it requires, then, if the object is active, fills their blank
		/// references (a scene with blank art) and runs Awake/OnEnable; on an inactive object both wait for activation,
		/// so the host can set fields first, as a scene load would.
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return ownTransform;
			var added = new List<Component>();
			var c = AddBare(type, added);
			foreach (var a in added) if (a is MonoBehaviour m) Life.Sync(m);
			return c;
		}

		Component AddBare(Type type, List<Component> added)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && Find(r.m_Type0) == null) AddBare(r.m_Type0, added);
			var c = (Component)Activator.CreateInstance(type, true);
			Life.Attach(this, c);
			added.Add(c);
			return c;
		}

		internal Component Find(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)Find(typeof(T));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		/// Depth first from this object; inactive children are searched too.
		public T GetComponentInChildren<T>()
		{
			var c = Find(typeof(T));
			if (c != null) return (T)(object)c;
			foreach (var child in ownTransform.children.ToArray())
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour m && owner != null) Life.Sync(m); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, running, started;

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;
		[SerializeField] Quaternion m_Rotation = Quaternion.identity;
		[SerializeField] Vector3 m_EulerAngles;

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		/// World position: the parent's position plus the local one (no rotation or scale maths).
		public Vector3 position
		{
			get => parentTransform == null ? m_LocalPosition : parentTransform.position + m_LocalPosition;
			set => m_LocalPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Quaternion rotation { get => m_Rotation; set => m_Rotation = value; }
		/// Kept as given (for tweens); not tied to rotation.
		public Vector3 eulerAngles { get => m_EulerAngles; set => m_EulerAngles = value; }
		public Vector3 localEulerAngles { get => m_EulerAngles; set => m_EulerAngles = value; }

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		/// Moves under the new parent keeping the world position, like Unity.
		public void SetParent(Transform newParent)
		{
			if (newParent == parentTransform) return;
			for (var t = newParent; t != null; t = t.parentTransform) if (ReferenceEquals(t, this)) return;
			Vector3 world = position;
			Life.Reparent(this, newParent);
			position = world;
			Life.Refresh(gameObject);
		}

		/// A direct child by name, or a path of names separated by '/'.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		[SerializeField] Vector2 m_SizeDelta;

		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		/// The local x and y (there are no anchors).
		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
