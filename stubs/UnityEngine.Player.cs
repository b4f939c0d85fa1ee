// Stand-in for the Unity player loop (the native side of UnityEngine.dll): the host API that drives frames and
// scenes (Player), and the machinery behind it (Life): MonoBehaviour messages, end-of-frame destroys, scene
// loads, Instantiate's cloning and the blank fill of serialized references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// Stand-in for the Unity player: the host (start program, tests) drives frames and scenes through it.
	public static class Player
	{
		/// Called once per frame with (scaledDelta, unscaledDelta) after the Updates; DOTween subscribes to it.
		public static event Action<float, float> frameTick;
		/// Scene builders by scene name, used by SceneManager.LoadSceneAsync.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// One frame of dt seconds of unscaled time: pending Awake/Start, Update, frameTick, end-of-frame destroys.
		public static void Frame(float dt)
		{
			Life.LoadPendingScene();
			Time.Advance(dt);
			while (true)
			{
				var toStart = Life.behaviours.Where(b => b.running && !b.started).ToArray();
				if (toStart.Length == 0) break;
				foreach (var b in toStart)
					if (b.running && !b.started) { b.started = true; Life.Send(b, "Start"); }
			}
			foreach (var b in Life.behaviours.ToArray())
				if (b.running && b.started && !b.destroyed) Life.Send(b, "Update");
			frameTick?.Invoke(Time.deltaTime, dt);
			Life.FlushDestroys();
			Life.LoadPendingScene();
		}

		/// Runs frames of 1/30 s until `seconds` of unscaled time have passed (no real waiting).
		public static void Run(float seconds)
		{
			const double step = 1.0 / 30;
			for (double left = seconds; left > 1e-6; left -= step) Frame((float)Math.Min(step, left));
		}

		/// Fills the blank references of every behaviour under root now, without waking them, so the host can reach
		/// into a template's blank parts and set what a scene would hold there.
		public static void Fill(GameObject root)
		{
			foreach (var c in root.GetComponents<MonoBehaviour>()) Life.Fill(c);
			foreach (var child in root.transform.children.ToArray()) Fill(child.gameObject);
		}

		/// Marks an object as a prefab: an asset, not a live part of the scene, so it stays inactive while its copies
		/// made by Instantiate come out active, as Unity instantiates a prefab.
		public static void Prefab(GameObject go)
		{
			go.SetActive(false);
			go.prefab = true;
		}

		/// The phone sending the app to the background (true) or bringing it back (false): OnApplicationPause to every
		/// running behaviour, as the player sends it.
		public static void ApplicationPause(bool paused)
		{
			foreach (var b in Life.behaviours.ToArray())
				if (b.running) Life.Send(b, "OnApplicationPause", paused);
		}

		/// Every live GameObject (roots and children), in creation order.
		public static IEnumerable<GameObject> AllObjects() => Life.objects.ToArray();

		/// Simulated press of the primary mouse button around `tap`.
		public static void Press(Vector3 screenPosition, Action tap)
		{
			Input.pressed = true;
			Input.mousePosition = screenPosition;
			try { tap(); }
			finally { Input.pressed = false; }
		}

		/// Destroys every object (DontDestroyOnLoad too) at once and resets Time; for tests that start anew.
		public static void Reset()
		{
			foreach (var go in Life.objects.ToArray()) if (go.transform.parent == null) Life.DestroyNow(go);
			Life.destroyQueue.Clear();
			DG.Tweening.DOTween.KillAll();
			Life.pendingScene = null;
			Time.Reset();
			Random.Reset();
			PlayerPrefs.Forget();
			Input.pressed = false;
		}
	}

	internal static class Life
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string pendingScene;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static int fillDepth;
		const int MaxFillDepth = 12;

		// ---- messages and activation

		/// Calls a message method (any access, declared on the class or a base; the most derived one) if present.
		internal static void Send(MonoBehaviour m, string message, params object[] args)
		{
			var key = (m.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
			{
				for (var t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
				messages[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(m, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine("Exception in " + m.GetType().Name + "." + message + ": " + e.InnerException); }
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour m) behaviours.Add(m);
		}

		/// Brings a behaviour in line with its object's activity: Awake once active, OnEnable / OnDisable.
		internal static void Sync(MonoBehaviour m)
		{
			if (m.destroyed || m.dying) return;
			if (!m.awoken && m.gameObject.activeInHierarchy) { m.awoken = true; Fill(m); Send(m, "Awake"); }
			bool run = m.awoken && m.enabled && m.gameObject.activeInHierarchy && !m.dying && !m.destroyed;
			if (run == m.running) return;
			m.running = run;
			Send(m, run ? "OnEnable" : "OnDisable");
		}

		internal static void Refresh(GameObject go)
		{
			if (go.destroyed) return;
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour m) Sync(m);
			foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Reparent(Transform t, Transform newParent)
		{
			t.parentTransform?.children.Remove(t);
			t.parentTransform = newParent;
			newParent?.children.Add(t);
		}

		// ---- destroy and scenes

		internal static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed || o.dying) return;
			if (o is GameObject go)
			{
				go.dying = true;
				foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				Reparent(go.transform, null);
				objects.Remove(go);
				go.transform.destroyed = go.destroyed = true;
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				if (c is MonoBehaviour m)
				{
					if (m.running) { m.running = false; Send(m, "OnDisable"); }
					m.dying = true;
					if (m.awoken) Send(m, "OnDestroy");
					behaviours.Remove(m);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		internal static void LoadPendingScene()
		{
			if (pendingScene == null) return;
			string scene = pendingScene;
			pendingScene = null;
			if (!Player.scenes.TryGetValue(scene, out var build))
			{
				Debug.Log("Scene '" + scene + "' couldn't be loaded: no builder for it in Player.scenes");
				return;
			}
			foreach (var go in objects.ToArray()) if (go.transform.parent == null && !go.keep) DestroyNow(go);
			build();
		}

		// ---- serialized fields

		/// Fields Unity would serialize: public or [SerializeField], not [NonSerialized]/readonly/static, of a serializable type.
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fields)) return fields;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static Type ElementType(Type t) =>
			t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
			: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static bool Serializable(Type t, bool allowCollection)
		{
			var element = ElementType(t);
			if (element != null) return allowCollection && Serializable(element, false);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && !t.IsPointer) || PlainClass(t);
		}

		/// A [Serializable] class of the game or a library (not System's), which Unity stores by value.
		static bool PlainClass(Type t) =>
			t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
			&& !(t.Namespace ?? "").StartsWith("System");

		static object NewPlain(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		// ---- Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var result = CloneTree(source, null, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from)
					foreach (var f in SerializedFields(from.GetType()))
						f.SetValue(pair.Value, Copy(f.GetValue(from), f.FieldType, map, 0));
			result.name = source.name + "(Clone)";
			if (source.prefab) result.activeFlag = true;
			result.transform.position = position ?? source.transform.position;
			if (rotation.HasValue) result.transform.rotation = rotation.Value;
			Refresh(result);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { activeFlag = source.activeFlag };
			map[source] = go;
			if (parent != null) Reparent(go.transform, parent);
			foreach (var c in source.components)
			{
				if (c is Transform) { map[c] = go.transform; continue; }
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// A field value for the clone: references into the cloned tree are remapped, collections and plain classes copied.
		static object Copy(object value, Type type, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			var element = ElementType(type);
			if (element != null)
			{
				var items = ((IEnumerable)value).Cast<object>().Select(v => Copy(v, element, map, depth)).ToArray();
				if (type.IsArray)
				{
					var array = Array.CreateInstance(element, items.Length);
					for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
					return array;
				}
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in items) list.Add(item);
				return list;
			}
			if (!PlainClass(value.GetType()) || depth > 8) return value;
			var plain = NewPlain(value.GetType());
			foreach (var f in SerializedFields(value.GetType())) f.SetValue(plain, Copy(f.GetValue(value), f.FieldType, map, depth + 1));
			return plain;
		}

		// ---- blank scene fill

		/// Gives each unset serialized field what a scene with blank art would hold.
		internal static void Fill(Component c)
		{
			fillDepth++;
			try
			{
				// a field hidden from the Inspector can't be wired in a scene, so a scene leaves it unset
				foreach (var f in SerializedFields(c.GetType()))
					if (f.GetValue(c) == null && !f.IsDefined(typeof(HideInInspector), false)) f.SetValue(c, Blank(c, f.Name, f.FieldType));
			}
			finally { fillDepth--; }
		}

		static object Blank(Component owner, string fieldName, Type type)
		{
			if (type == typeof(string)) return "";
			if (ElementType(type) != null)
				return type.IsArray ? Array.CreateInstance(ElementType(type), 0) : Activator.CreateInstance(type);
			if (PlainClass(type)) return FillPlain(NewPlain(type), 0);
			if (type.IsAbstract) return null;
			if (type == typeof(GameObject)) return Child(owner, fieldName);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (!typeof(Transform).IsAssignableFrom(type))
				{
					// the object itself (and for the game's own types, its parents) may already carry one
					bool gameType = type.Assembly != typeof(Object).Assembly;
					for (var t = owner.transform; t != null; t = gameType ? t.parent : null)
					{
						var found = t.gameObject.Find(type);
						if (found != null) return found;
					}
				}
				if (fillDepth >= MaxFillDepth) return null;
				var child = Child(owner, fieldName);
				if (typeof(Transform).IsAssignableFrom(type)) return child.transform;
				var component = child.AddComponent(type);
				// a blank button comes with its label, as a new UI button does
				if (component is UI.Button) Child(component, "Text").AddComponent<UI.Text>();
				return component;
			}
			if (typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				var asset = (Object)Activator.CreateInstance(type);
				asset.name = fieldName;
				return asset;
			}
			return null;
		}

		static object FillPlain(object plain, int depth)
		{
			foreach (var f in SerializedFields(plain.GetType()))
			{
				if (f.GetValue(plain) != null) continue;
				var t = f.FieldType;
				if (t == typeof(string)) f.SetValue(plain, "");
				else if (ElementType(t) != null) f.SetValue(plain, t.IsArray ? Array.CreateInstance(ElementType(t), 0) : Activator.CreateInstance(t));
				else if (PlainClass(t) && depth < 6) f.SetValue(plain, FillPlain(NewPlain(t), depth + 1));
			}
			return plain;
		}

		static GameObject Child(Component owner, string name)
		{
			var go = new GameObject(name);
			if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) Player.Prefab(go);
			Reparent(go.transform, owner.transform);
			return go;
		}
	}
}
