/*
 * Drives the game from standard input. Open resets Engine, points PlayerPrefs at a file, sets the
 * three scene builders from Scenes as the scene list and loads scene 0. Each input line then goes
 * through Command to Run, which turns its first word into a player action or a printout. Actions
 * that change the world then advance it by Frame, one fixed 0.02-second step, and wait runs as
 * many steps as its seconds need. Objects named in commands are found by Find among
 * Engine.Objects. A bad command prints its CommandError message instead of ending the loop, and
 * PlayerPrefs are saved at end of input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the part of the Unity player. It opens scene 0 and takes the player's actions
/// as typed commands, one a line.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per simulated frame, and wait turns seconds into frames with it: "wait 1" runs 1 /
	/// 0.02 = 50 frames.
	/// </summary>
	const float Step = 0.02f;

	/// <summary>
	/// With no argument the prefs file is player.prefs. The loop ends only at end of input, so a
	/// piped file of commands runs from start to finish.
	/// </summary>
	public static void Main(string[] args)
	{
		Open(args.Length > 0 ? args[0] : "player.prefs");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
		// The player writes PlayerPrefs to disk when it quits.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Starts the player on that PlayerPrefs file, at scene 0.
	/// </summary>
	public static void Open(string prefsFile)
	{
		// Setting the invariant culture for new threads and the current one keeps a '.' decimal
		// point in number parsing and printing, in the scripts and in this output, whatever the
		// machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Engine is cleared before the scene list is set and scene 0 is built, so calling Open
		// again restarts from a fresh state.
		Engine.Reset();
		PlayerPrefs.Path = prefsFile;
		Engine.Scenes = new List<Action> { Scenes.Menu, Scenes.Picker, Scenes.Game };
		Application.LoadLevel(0);
	}

	public static void Command(string line)
	{
		// Runs of spaces give no empty words. A blank line, or one whose first word starts with #,
		// is skipped. Only CommandError is caught below, so any other exception leaves Command
		// and, from Main, ends the loop.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
		{
			return;
		}
		try
		{
			Run(w);
		}
		catch (CommandError e)
		{
			Console.WriteLine(e.Message);
		}
	}

	class CommandError : Exception
	{
		public CommandError(string message) : base(message) { }
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "click":
				// Word counts include the command word, so "click NAME METHOD [ARG]" takes 3 or 4
				// words.
				Args(w, 3, 4);
				Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
				break;
			case "wait":
				Args(w, 2, 2);
				// Rounds to the nearest whole frame count: "wait 0.5" gives 0.5 / 0.02 = 25
				// frames.
				int frames = (int)Math.Round(Number(w[1]) / Step);
				for (int i = 0; i < frames; i++)
				{
					Frame();
				}
				break;
			case "key":
				Args(w, 2, 2);
				// Enum.TryParse is case-sensitive here, so the name must match a KeyCode exactly.
				// Press only queues the key, and it counts as down during the one Frame that
				// follows.
				if (!Enum.TryParse(w[1], out KeyCode key))
				{
					throw new CommandError("no key " + w[1]);
				}
				Engine.Press(key);
				Frame();
				break;
			case "enter":
			case "leave":
				Args(w, 3, 3);
				// Both objects need a Collider. Each side gets the message with the other side's
				// collider as its argument, and then one frame runs.
				Collider a = Need<Collider>(Find(w[1])), b = Need<Collider>(Find(w[2]));
				string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
				a.gameObject.SendMessage(message, b);
				b.gameObject.SendMessage(message, a);
				Frame();
				break;
			case "hit":
				Args(w, 3, 3);
				// The collision carries only a relative velocity along x, taken from the given
				// number.
				Find(w[1]).SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(Number(w[2]), 0, 0) });
				Frame();
				break;
			case "move":
				Args(w, 5, 5);
				Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				Frame();
				break;
			case "speed":
				Args(w, 3, 3);
				// Writes the controller's speed field directly, and the following Frame lets
				// scripts read it.
				Need<RCCCarControllerV2>(Find(w[1])).speed = Number(w[2]);
				Frame();
				break;
			case "slide":
				Args(w, 3, 3);
				Slider slider = Need<Slider>(Find(w[1]));
				slider.value = Number(w[2]);
				// Runs the handler that Scenes recorded for this slider in place of its
				// onValueChanged. A slider with no entry only changes its value.
				if (Scenes.SliderCalls.TryGetValue(slider, out Action call))
				{
					call();
				}
				Frame();
				break;
			case "look":
				// look checks no argument count, so extra words are ignored.
				GameObject canvas = GameObject.Find("Canvas");
				if (canvas == null)
				{
					throw new CommandError("no Canvas in this scene");
				}
				Look(canvas.transform, "");
				break;
			case "inspect":
				Args(w, 2, 2);
				Inspect(Find(w[1]));
				break;
			case "prefs":
				// Ordinal sorting lists the keys in the same order on every run and in every
				// culture.
				foreach (KeyValuePair<string, object> p in PlayerPrefs.Entries.OrderBy(p => p.Key, StringComparer.Ordinal))
				{
					Console.WriteLine(p.Key + " = " + Show(p.Value));
				}
				break;
			case "render":
				Console.WriteLine("fogColor = " + RenderSettings.fogColor);
				break;
			case "gizmos":
				// Lines from an earlier gizmos command are dropped first. Every scene object then
				// gets OnDrawGizmos, and the lines the scripts drew are printed.
				Gizmos.Lines.Clear();
				foreach (GameObject go in Engine.Objects.ToList())
				{
					go.SendMessage("OnDrawGizmos", null);
				}
				foreach (var l in Gizmos.Lines)
				{
					Console.WriteLine("line " + l.from + " -> " + l.to + " " + l.color);
				}
				break;
			default:
				throw new CommandError("no command " + w[0] + " (click, wait, key, enter, leave, hit, move, speed, slide, look, inspect, prefs, render, gizmos)");
		}
	}

	static void Frame()
	{
		Engine.Frame(Step);
	}

	static void Args(string[] w, int min, int max)
	{
		if (w.Length < min || w.Length > max)
		{
			throw new CommandError(w[0] + ": wrong number of arguments");
		}
	}

	/// <summary>
	/// NumberStyles.Float with the invariant culture accepts forms such as -3, 0.5 or 1e3. A comma
	/// is not taken as a decimal point.
	/// </summary>
	static float Number(string s)
	{
		if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
		{
			throw new CommandError("not a number: " + s);
		}
		return f;
	}

	/// <summary>
	/// Fails with a CommandError naming the object and the type instead of returning null, so
	/// callers can use the result directly.
	/// </summary>
	static T Need<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		if (c == null)
		{
			throw new CommandError(go.name + " has no " + typeof(T).Name);
		}
		return c;
	}

	/// <summary>
	/// An object by name, or by path (Parent/Child) where a name repeats; an active one first.
	/// </summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		// The last path part is the object's name, and Matches checks that each earlier part names
		// the next ancestor up. For example, Place0/Star1 needs a Star1 whose parent is Place0.
		// Ancestors above the given parts are not checked, so a bare name matches at any depth.
		List<GameObject> found = Engine.Objects.Where(g => g.name == parts[parts.Length - 1] && Matches(g.transform.parent, parts, parts.Length - 2)).ToList();
		// The first active match wins; if none is active, the first inactive match is used, so
		// hidden objects can still be targeted.
		GameObject go = found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
		if (go == null)
		{
			throw new CommandError("no object " + path);
		}
		return go;
	}

	static bool Matches(Transform t, string[] parts, int i)
	{
		// Walks up from t while i counts down through the parts. Running out of ancestors first
		// fails the match, and with i at -1 (a bare name) the loop passes at once.
		for (; i >= 0; i--, t = t.parent)
		{
			if (t == null || t.name != parts[i])
			{
				return false;
			}
		}
		return true;
	}

	static void Click(GameObject go, string method, string arg)
	{
		// Scripts are tried in component order. The first one with a public instance method of
		// that name, taking one parameter if an argument was given and none if not, is called, and
		// inherited public methods count too. An exception from that method is printed rather than
		// rethrown, and one frame still runs.
		foreach (MonoBehaviour script in Engine.Scripts(go))
		{
			MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null)
			{
				continue;
			}
			// The text argument is converted to the parameter's type (for example "2" to an int).
			// A failed conversion becomes a CommandError before anything is called.
			object[] values = arg == null ? new object[0] : new[] { Parse(arg, m.GetParameters()[0].ParameterType) };
			try
			{
				m.Invoke(script, values);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
			Frame();
			return;
		}
		throw new CommandError(go.name + " has no public method " + method + (arg == null ? " without an argument" : " with one argument"));
	}

	static object Parse(string arg, Type type)
	{
		try
		{
			return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			throw new CommandError("not a " + type.Name + ": " + arg);
		}
	}

	static void Look(Transform t, string indent)
	{
		// Only children active by themselves are listed. More than one such child, all leaves
		// without a Text, print together on one line, as the ten level images L1 to L10 do.
		List<Transform> shown = t.Cast<Transform>().Where(c => c.gameObject.activeSelf).ToList();
		// A row of plain images (such as level marks) is shown on one line.
		if (shown.Count > 1 && shown.All(c => c.Cast<Transform>().Count() == 0 && c.GetComponent<Text>() == null))
		{
			Console.WriteLine(indent + string.Join(", ", shown.Select(Describe)));
			return;
		}
		foreach (Transform child in shown)
		{
			Console.WriteLine(indent + Describe(child));
			Look(child, indent + "  ");
		}
	}

	/// <summary>
	/// For example, an enabled Image at fill 0 with no sprite reads "MissionProgress [fill 0.00]".
	/// A disabled image shows [image off] with no fill or sprite, and a disabled Text shows no
	/// text.
	/// </summary>
	static string Describe(Transform t)
	{
		string line = t.name;
		Text text = t.GetComponent<Text>();
		Image image = t.GetComponent<Image>();
		if (text != null && text.enabled)
		{
			line += ": " + text.text.Replace("\n", "\\n");
		}
		if (image != null && !image.enabled)
		{
			line += " [image off]";
		}
		else if (image != null && image.fillAmount < 1)
		{
			line += " [fill " + image.fillAmount.ToString("0.00") + "]";
		}
		if (image != null && image.enabled && image.sprite != null)
		{
			line += " [" + image.sprite.name + "]";
		}
		return line;
	}

	/// <summary>
	/// Transform is left out of the component list. Fields print through Show at depth 2, so
	/// structs expand up to two levels deep.
	/// </summary>
	static void Inspect(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + go.transform.position + " euler " + go.transform.eulerAngles);
		foreach (Component c in Engine.Components(go))
		{
			string enabled = c is Behaviour b && !b.enabled ? " (disabled)" : "";
			Console.WriteLine("  " + c.GetType().Name + enabled);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Console.WriteLine("    " + f.Name + " = " + Show(f.GetValue(c), 2));
			}
		}
	}

	/// <summary>
	/// Material is tested before the general UnityEngine.Object case. An Object that tests false
	/// prints "null". string is tested before IEnumerable; floats show up to three decimals (0.375
	/// stays as it is, and 1/3 gives 0.333). Value structs outside the UnityEngine namespace expand
	/// into their fields while depth is above 0, and each list level uses up one depth. Anything
	/// else prints through Convert.ToString.
	/// </summary>
	static string Show(object v, int depth = 1)
	{
		if (v is Material m && m)
		{
			return m.name + " {" + string.Join(", ", m.Colors.Select(c => c.Key + " = " + c.Value)) + "}";
		}
		if (v is UnityEngine.Object o)
		{
			return o ? o.name : "null";
		}
		if (v == null)
		{
			return "null";
		}
		if (v is string s)
		{
			return "\"" + s.Replace("\n", "\\n") + "\"";
		}
		if (v is float f)
		{
			return f.ToString("0.###", CultureInfo.InvariantCulture);
		}
		if (v is IEnumerable list)
		{
			return "[" + string.Join(", ", list.Cast<object>().Select(x => Show(x, depth - 1))) + "]";
		}
		Type t = v.GetType();
		if (depth > 0 && t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace != "UnityEngine")
		{
			return "{" + string.Join(", ", t.GetFields().Select(x => x.Name + " = " + Show(x.GetValue(v), depth - 1))) + "}";
		}
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
