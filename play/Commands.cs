// The typed commands of the start: tap, call, type, axis, key, wait, show, scene, quit. They act as a player's taps,
// and as the calls that buttons wired in the editor make.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// Runs typed command lines against the live scene, one line at a time, and writes every result
	/// or error to the given writer. Run takes the first word as the command and hands the rest of
	/// the line to a handler. Tap, type and call find their targets among EngineHost.SceneObjects
	/// by object name or by component type name, and prefer active objects. Any exception is caught
	/// in Run, so a bad line prints a message and the next line still runs.
	/// </summary>
	public class Commands
	{
		readonly TextWriter output;

		public Commands(TextWriter output)
		{
			this.output = output;
		}

		public void Run(string line)
		{
			// The line splits into at most two parts, so "type Name hello world" keeps "hello
			// world" whole for Type.
			string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts[0].StartsWith("#"))
			{
				return;
			}
			string rest = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (parts[0])
				{
					case "tap":
						Tap(rest);
						break;
					case "call":
						Call(rest);
						break;
					case "type":
						Type(rest);
						break;
					case "axis":
						string[] axis = rest.Split(' ');
						// A missing value makes axis[1] throw, and the catch below prints that
						// error.
						EngineHost.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
						break;
					case "key":
						// The key name is parsed ignoring case, so "space" becomes KeyCode.Space.
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
						EngineHost.SetKey(key, true);
						// One frame runs between the press and the release, so the game sees the
						// key as down for exactly that step.
						EngineHost.Step();
						EngineHost.SetKey(key, false);
						break;
					case "wait":
						EngineHost.Advance(float.Parse(rest, CultureInfo.InvariantCulture));
						break;
					case "show":
						Show(rest);
						break;
					case "scene":
						output.WriteLine("scene " + EngineHost.ActiveScene);
						foreach (GameObject root in EngineHost.SceneObjects().Where(g => g.transform.parent == null))
						{
							output.WriteLine("  " + Describe(root));
						}
						break;
					case "quit":
						Application.Quit();
						break;
					default:
						output.WriteLine("unknown command: " + parts[0] + " (tap, call, type, axis, key, wait, show, scene, quit)");
						break;
				}
			}
			catch (Exception e)
			{
				// Reflection wraps the invoked method's exception in a TargetInvocationException,
				// so the inner exception is printed to show the game's own error.
				output.WriteLine("[" + parts[0] + "] " + (e is TargetInvocationException t ? t.InnerException : e));
			}
		}

		/// <summary>
		/// An active object with the name wins; otherwise a hidden one with that name is returned.
		/// </summary>
		public static GameObject Find(string name) =>
			EngineHost.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? EngineHost.SceneObjects().FirstOrDefault(g => g.name == name);

		/// <summary>
		/// Components match by short class name only, and a null object gives null.
		/// </summary>
		static Component ComponentOf(GameObject go, string typeName) => go?.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName);

		// tap NAME#N: the Nth (from 0) shown object of that name, as a list's tiles are named alike.
		void Tap(string name)
		{
			int hash = name.LastIndexOf('#');
			// With "tile#2", hash is 4 and n is 2, so the third active "tile" is chosen. A
			// non-numeric suffix, or a '#' at index 0, falls back to Find on the whole name.
			GameObject go = hash > 0 && int.TryParse(name.Substring(hash + 1), out int n)
				? EngineHost.SceneObjects().Where(g => g.name == name.Substring(0, hash) && g.activeInHierarchy).ElementAtOrDefault(n) : Find(name);
			dynamic button = ComponentOf(go, "Button");
			dynamic toggle = ComponentOf(go, "Toggle");
			if (go == null || (button == null && toggle == null))
			{
				output.WriteLine("[tap] no button named " + name);
			}
			else if (!((dynamic)(button ?? toggle)).IsInteractable())
			{
				output.WriteLine("[tap] " + name + " can't be tapped now");
			}
			else if (button != null)
			{
				button.onClick.Invoke();
			}
			else
			{
				toggle.isOn = !toggle.isOn;
			}
		}

		void Type(string rest)
		{
			string[] parts = rest.Split(new[] { ' ' }, 2);
			dynamic field = ComponentOf(Find(parts[0]), "InputField");
			if (field == null)
			{
				output.WriteLine("[type] no input field named " + parts[0]);
				return;
			}
			string text = parts.Length > 1 ? parts[1] : "";
			field.text = text;
			// The text is set first, then onEndEdit fires with it, as if the player had finished
			// typing.
			field.onEndEdit.Invoke(text);
		}

		// call TYPE.METHOD [ARGS]: the first live component of that type (or the type's static method).
		void Call(string rest)
		{
			string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int dot = parts[0].LastIndexOf('.');
			// If there is no dot, dot is -1 and Substring throws, which the catch prints.
			string typeName = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1);
			// Only the assembly that defines GameObject is searched, and the first type whose
			// short or full name matches is used.
			System.Type type = typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
			if (type == null)
			{
				output.WriteLine("[call] no type " + typeName);
				return;
			}
			string[] args = parts.Skip(1).ToArray();
			MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null)
			{
				output.WriteLine("[call] no method " + methodName + " with " + args.Length + " argument(s) on " + typeName);
				return;
			}
			object target = null;
			if (!method.IsStatic)
			{
				// Active components are preferred; an inactive one is used only if no active one
				// exists.
				target = EngineHost.SceneObjects().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy)
					?? EngineHost.SceneObjects().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => type.IsInstanceOfType(c));
				if (target == null)
				{
					output.WriteLine("[call] no live " + typeName);
					return;
				}
			}
			ParameterInfo[] ps = method.GetParameters();
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				System.Type p = ps[i].ParameterType;
				// Enum arguments are parsed ignoring case, strings pass as they are, and other
				// values convert with invariant culture, so "3" for an int parameter becomes 3.
				values[i] = p.IsEnum ? Enum.Parse(p, args[i], true) : p == typeof(string) ? args[i] : Convert.ChangeType(args[i], p, CultureInfo.InvariantCulture);
			}
			object result = method.Invoke(target, values);
			// Invoking an iterator method only creates the enumerator, so it is started as a
			// coroutine on the target. A static method's enumerator is not started.
			if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb)
			{
				mb.StartCoroutine(routine);
			}
		}

		void Show(string what)
		{
			var matches = EngineHost.SceneObjects().Where(g => g.name == what || ComponentOf(g, what) != null).ToList();
			if (matches.Count == 0)
			{
				output.WriteLine("[show] nothing named " + what);
			}
			// Matches that sit under another match are skipped, so each subtree prints only once.
			foreach (GameObject go in matches.Where(g => !matches.Any(m => m != g && g.transform.IsChildOf(m.transform))))
			{
				Print(go, 0);
			}
		}

		void Print(GameObject go, int depth)
		{
			output.WriteLine(new string(' ', depth * 2) + Describe(go));
			// A hidden object prints its own line, but its children are not printed.
			if (go.activeSelf)
			{
				foreach (Transform child in go.transform)
				{
					Print(child.gameObject, depth + 1);
				}
			}
		}

		// A line for one object: its name, whether it is shown, and what its texts, images, toggles and fields hold.
		static string Describe(GameObject go)
		{
			string line = go.name + (go.activeSelf ? "" : " [hidden]");
			foreach (Component c in go.GetComponents<Component>())
			{
				dynamic d = c;
				switch (c.GetType().Name)
				{
					case "Text":
						line += " text=\"" + d.text + "\"";
						break;
					case "InputField":
						line += " input=\"" + d.text + "\"";
						break;
					case "Image":
						// The fill amount is added only when it is below 1.
						line += " image=" + (d.sprite == null ? "none" : d.sprite.name) + (d.fillAmount < 1f ? " fill=" + d.fillAmount : "");
						break;
					case "Toggle":
						line += " on=" + d.isOn;
						break;
					case "Slider":
						line += " value=" + d.value;
						break;
					case "Button":
						line += d.interactable ? " [button]" : " [button, off]";
						break;
					// Transforms are left out of the line.
					case "RectTransform":
					case "Transform":
						break;
					default:
						line += " <" + c.GetType().Name + ">";
						break;
				}
			}
			return line;
		}
	}
}
