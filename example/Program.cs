// The example: does the engine's part for one scene, from the command line
//   playscreen LEVEL[:UNLOCKED] steps... | jetski steps... | bicycle steps...
// Steps (shared/JOBS.md): seconds of frames, A.message[:N], enter:A:B, exit:A:B, hit:A:B,
// at:A:x,y,z, speed:N. After each step it prints one line of the scene's state.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static string scene;

	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int first = Open(args);
		if (first < 0)
		{
			Console.Error.WriteLine("usage: playscreen LEVEL[:UNLOCKED] steps... | jetski steps... | bicycle steps...");
			return 2;
		}
		foreach (string step in args.Skip(first))
		{
			Step(step);
			if (Application.loadedLevelName != null && Application.loadedLevelName != "playscreen")
			{
				Console.WriteLine("scene " + Application.loadedLevelName + " loaded: not in this project, the run ends");
				break;
			}
			Console.WriteLine(State());
		}
		return 0;
	}

	/// <summary>Builds the scene that args name; returns the index of the first step, or -1.</summary>
	public static int Open(string[] args)
	{
		scene = args.FirstOrDefault();
		if (scene == "jetski") Scenes.Jetski();
		else if (scene == "bicycle") Scenes.Bicycle();
		else if (scene != "playscreen" || args.Length < 2) return -1;
		else
		{
			string[] level = args[1].Split(':');
			PlayerPrefs.SetInt("levelConditions", int.Parse(level[0]));
			PlayerPrefs.SetInt("Level", int.Parse(level[level.Length - 1]));
			Scenes.Playscreen();
			return 2;
		}
		return 1;
	}

	/// <summary>One step, as the engine would: frames, a message, or a physics event.</summary>
	public static void Step(string step)
	{
		string[] p = step.Split(':');
		if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
		else if (p[0] == "enter" || p[0] == "exit") Touch(p[1], p[2], p[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", o => o.GetComponent<Collider>());
		else if (p[0] == "hit") Touch(p[1], p[2], "OnCollisionEnter", o => new Collision(o));
		else if (p[0] == "at")
		{
			float[] v = p[2].Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
			Scenes.Get(p[1]).transform.position = new Vector3(v[0], v[1], v[2]);
		}
		else if (p[0] == "speed") Scenes.Get("Bike").GetComponent<BikeControl>().speed = float.Parse(p[1], CultureInfo.InvariantCulture);
		else
		{
			int dot = p[0].IndexOf('.');
			Scenes.Get(p[0].Substring(0, dot)).SendMessage(p[0].Substring(dot + 1), p.Length > 1 ? int.Parse(p[1]) : null);
		}
	}

	// A's collider meets B's: the message goes to both, and not at all where one of them is inactive.
	static void Touch(string a, string b, string message, Func<GameObject, object> of)
	{
		GameObject x = Scenes.Get(a), y = Scenes.Get(b);
		if (!x.activeInHierarchy || !y.activeInHierarchy) return;
		y.SendMessage(message, of(x), SendMessageOptions.DontRequireReceiver);
		x.SendMessage(message, of(y), SendMessageOptions.DontRequireReceiver);
	}

	public static string State()
	{
		if (scene == "jetski")
		{
			prefs1 prefs = Scenes.Get("prefs").GetComponent<prefs1>();
			return string.Format("time scale {0} | JETSKI {1} | CameraX {2} | tiles {3} | Dome {4} | Prop {5} | Accessory {6} | jet skis locked {7} | world 2 locked {8}",
				Time.timeScale, Angles("JETSKI"), Scenes.Get("CameraX").activeSelf ? "on" : "off",
				string.Join(",", Enumerable.Range(1, 4).Select(i => Scenes.Get("Tile" + i).GetComponent<BoxCollider>().isTrigger ? "trigger" : "solid")),
				Scenes.Get("Dome").transform.position, Angles("Prop"), Angles("Accessory"),
				string.Join(",", Enumerable.Range(1, 5).Select(i => prefs.check_jetski_locked(i))), prefs.check_world2());
		}
		if (scene == "bicycle")
		{
			LoopRotate_X loop = Scenes.Get("Pedal").GetComponent<LoopRotate_X>();
			return string.Format("LoopRotate_X speed {0} | Pedal {1} | PedalFoot {2}", loop ? loop.speed.ToString() : "-", Angles("Pedal"), Angles("PedalFoot"));
		}
		CollisionScript truck = Scenes.Get("Truck").GetComponent<CollisionScript>();
		return string.Format("timer {0} | time scale {1} | camera follows {2} | screens in: {3} | Level {4} | levelConditions {5} | int_count {6} | last loaded {7}",
			Scenes.Get("Timer").GetComponent<tk2dTextMesh>().text, Time.timeScale, Scenes.Get("RCCCamera").GetComponent<RCCCarCamera>().playerCar?.name,
			string.Join(",", Scenes.Screens.Where(s => Math.Abs(Scenes.Get(s).transform.position.y) < 0.01f)),
			PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("levelConditions"), truck.int_count, Application.loadedLevelName ?? "-");
	}

	static Vector3 Angles(string name) { return Scenes.Get(name).transform.rotation.eulerAngles; }
}
