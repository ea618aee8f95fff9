// Stand-in for Unity's engine: Time, PlayerPrefs, Application, Input, Screen, RenderSettings, Debug, Gizmos.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Time {
	public static float deltaTime { get; internal set; }
	public static float unscaledDeltaTime { get; internal set; }
	public static float timeScale { get; set; } = 1f;
	public static int frameCount { get; internal set; }
}

public static class PlayerPrefs {
	static readonly Dictionary<string, object> values = new Dictionary<string, object>();
	static string path;

	// The file the prefs live in; setting it loads it (empty if missing).
	public static string Path {
		get => path;
		set {
			path = value;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] f = line.Split('\t');
				if (f.Length != 3)
					continue;
				values[f[0]] = f[1] == "int" ? (object)int.Parse(f[2], CultureInfo.InvariantCulture) : float.Parse(f[2], CultureInfo.InvariantCulture);
			}
		}
	}

	public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
	public static void SetInt(string key, int value) => values[key] = value;
	public static void SetFloat(string key, float value) => values[key] = value;
	public static bool HasKey(string key) => values.ContainsKey(key);
	public static void DeleteKey(string key) => values.Remove(key);
	public static void DeleteAll() => values.Clear();
	// For the host: every key and its value.
	public static IEnumerable<KeyValuePair<string, object>> Entries => values;

	public static void Save() {
		if (path != null)
			File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t"
				+ ((System.IFormattable)kv.Value).ToString(null, CultureInfo.InvariantCulture)));
	}
}

public static class Application {
	public static void LoadLevel(int index) => Engine.LoadLevel(index);
}

public enum KeyCode {
	None = 0,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
}

public static class Input {
	public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
}

public static class Screen {
	public static int sleepTimeout = -2;
}

public static class RenderSettings {
	public static Material skybox;
	public static Color fogColor;
}

public static class Debug {
	public static void Log(object message) => System.Console.Out.WriteLine(message == null ? "Null" : message.ToString());
	/// <summary>
	/// Draws and keeps nothing here, unlike Unity, which shows the line in the Scene view.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

public static class Gizmos {
	public static Color color = Color.white;
	// Lines drawn since the host last cleared the list.
	public static readonly List<(Vector3 from, Vector3 to, Color color)> Lines = new List<(Vector3, Vector3, Color)>();

	public static void DrawLine(Vector3 from, Vector3 to) => Lines.Add((from, to, color));
}
