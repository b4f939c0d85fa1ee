// The start's commands: taps, waits, the screen dump and the phone's pause (see Program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>Runs one command line; false once the line is quit.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		// Runs of spaces give no empty words, so a blank or all-space line does nothing and keeps
		// the loop going.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				// Seconds are parsed with the invariant culture, so "0.5" reads the same on any
				// locale.
				Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(output);
				break;
			case "pause":
				Player.ApplicationPause(bool.Parse(words[1]));
				break;
			case "tap":
				try
				{
					Tap(words[1], words.Skip(2).ToArray());
				}
				catch (Exception e)
				{
					// As in the player, a failing handler is reported and the game goes on.
					output.WriteLine("tap: " + e.GetType().Name + ": " + e.Message);
				}
				// This runs whether or not the tap threw.
				Player.Frame(0);
				break;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
		}
		return true;
	}

	/// <summary>Calls Type.Member on the active component that the selector names.</summary>
	public static void Tap(string target, params string[] args)
	{
		// The last dot splits the target, so "Button#Play.onClick" gives the selector
		// "Button#Play" and the member "onClick".
		int dot = target.LastIndexOf('.');
		if (dot < 0)
		{
			throw new ArgumentException("expected Type.Member: " + target);
		}
		Component component = Find(target.Substring(0, dot));
		string member = target.Substring(dot + 1);
		// The first method with that name and exactly as many parameters as words wins; Methods
		// lists the component's own type before its bases.
		MethodInfo method = Methods(component.GetType()).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length);
		if (method != null)
		{
			// Each word is converted to its parameter's type, and the call goes through
			// Player.Press at the component's screen position.
			object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			Player.Press(Camera.main.WorldToScreenPoint(component.transform.position), () => Invoke(method, component, values));
			return;
		}
		// With no such method, a field of Button type (or a subclass) with that name is tried,
		// then the component itself when the member is onClick.
		FieldInfo field = Fields(component.GetType()).FirstOrDefault(f => f.Name == member && typeof(Button).IsAssignableFrom(f.FieldType));
		// the onClick of a Button field, or a Button's own
		Button button = field != null ? (Button)field.GetValue(component) : member == "onClick" ? component as Button : null;
		if (button == null)
		{
			throw new ArgumentException("no method or button " + member + " on " + component.GetType().Name);
		}
		// Like a real tap, a hidden or disabled button is refused instead of clicked.
		if (!button.gameObject.activeInHierarchy || !button.interactable)
		{
			throw new InvalidOperationException(member + " is not active or not interactable");
		}
		button.onClick.Invoke();
	}

	/// <summary>
	/// Type, Type#N (the N-th one, from 0) or Type#objectName: an active one, else one hidden inside the current
	/// screen, as a wired button reaches a hidden panel (never the screen templates).
	/// </summary>
	public static Component Find(string selector)
	{
		string[] parts = selector.Split('#');
		// Active objects are searched first; only when none match is the current screen's whole
		// tree searched, inactive parts included.
		List<Component> found = Matching(Player.AllObjects().Where(o => o.activeInHierarchy), parts);
		GameScreen screen = GameManager.Instance == null ? null : GameManager.Instance.GetCurrentScreen<GameScreen>();
		if (found.Count == 0 && screen != null)
		{
			found = Matching(Tree(screen.transform), parts);
		}
		if (found.Count == 0)
		{
			throw new ArgumentException("nothing active or in the current screen matches " + selector);
		}
		return found[0];
	}

	static List<Component> Matching(IEnumerable<GameObject> objects, string[] parts)
	{
		// TypeNames includes base classes, so a selector naming a base type matches every
		// component derived from it.
		List<Component> found = objects.SelectMany(o => o.GetComponents<Component>())
			.Where(c => TypeNames(c.GetType()).Contains(parts[0])).ToList();
		if (parts.Length > 1)
		{
			// A numeric second part is an index among the matches ("Text#2" is the third), so an
			// object whose name is all digits can only be reached by index.
			found = int.TryParse(parts[1], out int index)
				? found.Skip(index).Take(1).ToList()
				: found.Where(c => c.gameObject.name == parts[1]).ToList();
		}
		return found;
	}

	/// <summary>An object and everything under it.</summary>
	static IEnumerable<GameObject> Tree(Transform root)
	{
		// Depth first, each object before its children.
		return root.Cast<Transform>().SelectMany(Tree).Prepend(root.gameObject);
	}

	/// <summary>Prints each active screen and the texts of its active Text components.</summary>
	public static void Show(TextWriter output)
	{
		foreach (GameScreen screen in Player.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<GameScreen>()))
		{
			output.WriteLine("screen: " + screen.GetType().Name);
			ShowTexts(screen.transform, "", output);
		}
	}

	static void ShowTexts(Transform parent, string path, TextWriter output)
	{
		foreach (Transform child in parent)
		{
			// An inactive child is skipped with everything under it.
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			// Paths join object names with "/", such as "Panel/Title", starting below the screen.
			string childPath = path + child.gameObject.name;
			Text text = child.GetComponent<Text>();
			if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
			{
				output.WriteLine("  " + childPath + ": " + text.text);
			}
			ShowTexts(child, childPath + "/", output);
		}
	}

	static void Invoke(MethodInfo method, object target, object[] values)
	{
		try
		{
			method.Invoke(target, values);
		}
		catch (TargetInvocationException e)
		{
			// The handler's own exception is rethrown, so the tap error names it instead of
			// TargetInvocationException.
			throw e.InnerException;
		}
	}

	static IEnumerable<string> TypeNames(Type type)
	{
		for (; type != null; type = type.BaseType)
		{
			yield return type.Name;
		}
	}

	static IEnumerable<MethodInfo> Methods(Type type)
	{
		for (; type != null; type = type.BaseType)
		{
			// DeclaredOnly at each level lists every method once under the type that declares it,
			// and picks up base classes' private methods too.
			foreach (MethodInfo method in type.GetMethods(Members | BindingFlags.DeclaredOnly))
			{
				yield return method;
			}
		}
	}

	static IEnumerable<FieldInfo> Fields(Type type)
	{
		for (; type != null; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(Members | BindingFlags.DeclaredOnly))
			{
				yield return field;
			}
		}
	}

	static object Convert(string value, Type type)
	{
		// Enum parameters take a member name; other types go through ChangeType with the invariant
		// culture.
		return type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
