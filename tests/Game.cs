using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's commands on a PlayerPrefs file of its own, reading what
/// they print.
/// </summary>
public abstract class Game : IDisposable
{
	readonly string file = Path.GetTempFileName();
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected Game()
	{
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(file);
	}

	/// <summary>
	/// Opens scene 0 on a save holding these key, value pairs (past the first launch), or on none.
	/// </summary>
	protected void Open(params object[] saved)
	{
		PlayerPrefs.Path = file;
		PlayerPrefs.DeleteAll();
		if (saved.Length > 0)
		{
			PlayerPrefs.SetInt("FirstLuch", 1);
		}
		for (int i = 0; i < saved.Length; i += 2)
		{
			if (saved[i + 1] is float f)
			{
				PlayerPrefs.SetFloat((string)saved[i], f);
			}
			else
			{
				PlayerPrefs.SetInt((string)saved[i], (int)saved[i + 1]);
			}
		}
		PlayerPrefs.Save();
		Program.Open(file);
	}

	/// <summary>
	/// From the menu into the game at that location and difficulty, and Play.
	/// </summary>
	protected void Play(int place = 0, int difficulty = 0, params object[] saved)
	{
		Open(saved);
		Run("click Menu START", "click Places Plasepicking " + place, "click Places DifficultyChoose " + difficulty, "click GameControler PauseUnpause 1");
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	protected string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string c in commands)
		{
			Program.Command(c);
		}
		return output.ToString();
	}

	/// <summary>
	/// Asks for that cargo and drives the loader to the pickup city shown; returns the city.
	/// </summary>
	protected Transform Take(int mission)
	{
		Run(Gc + "missionSearch " + mission);
		Transform city = Tm().misCube.Single(c => c.gameObject.activeSelf);
		Run("move Loader " + At(city));
		return city;
	}

	protected string Disk => File.ReadAllText(file);
	protected static GameObject Obj(string path) => Program.Find(path);
	protected static bool On(string path) => Obj(path).activeInHierarchy;
	protected static bool[] Ons(params string[] paths) => paths.Select(On).ToArray();
	protected static string[] Texts(params string[] paths) => paths.Select(Text).ToArray();
	protected static bool Flash(string path) => Obj(path).GetComponent<flashBar>().needFlash;
	protected static string Text(string path) => Obj(path).GetComponent<Text>().text;
	protected static float Fill(string path) => Obj(path).GetComponent<Image>().fillAmount;
	protected static string Sprite(string path) => Obj(path).GetComponent<Image>().sprite?.name;
	protected static int Int(string key) => PlayerPrefs.GetInt(key, -99);
	protected static GControler G => Obj("GameControler").GetComponent<GControler>();
	protected const string Gc = "click GameControler ";
	protected static TruckManager.TruckInfo Tc(string vehicle = "Loader") => Tm(vehicle).truckContainer;
	protected static TruckManager Tm(string vehicle = "Loader") => Obj(vehicle).GetComponent<TruckManager>();
	protected static RCCCarControllerV2 Rcc(string vehicle) => Obj(vehicle).GetComponent<RCCCarControllerV2>();
	protected static string At(Transform t, float up = 0) => t.position.x + " " + (t.position.y + up) + " " + t.position.z;

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}
}
