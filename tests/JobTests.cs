using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/JOBS.md, each built through the example's scene code and driven by the
/// frame loop and SendMessage, as the example does.
/// </summary>
public class JobTests : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	public JobTests()
	{
		Time.timeScale = 1f;
		AudioListener.pause = false;
		PlayerPrefs.DeleteAll();
		GameManager.Instance.FadeProcess = false;
		Console.SetOut(log);
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>Builds the scene of args[0] and runs the steps after it.</summary>
	static void Run(params string[] args)
	{
		foreach (string step in args.Skip(Program.Open(args))) Program.Step(step);
	}

	static void Steps(params string[] steps) { foreach (string step in steps) Program.Step(step); }

	static GameObject O(string name) { return Scenes.Get(name); }
	static CollisionScript Truck { get { return O("Truck").GetComponent<CollisionScript>(); } }
	static bool In(string screen) { return Math.Abs(O(screen).transform.position.y) < 0.01f; }
	static string Follows { get { return O("RCCCamera").GetComponent<RCCCarCamera>().playerCar.name; } }
	static bool ControlsShown { get { return O("Gas").GetComponent<Image>().color.a == 1f; } }

	[Fact]
	public void Job12_LetStartHandsControlBackToTheTruckTwoSecondsLater()
	{
		Run("playscreen", "1", "1", "Truck.letStart", "1");
		Assert.False(ControlsShown);
		Assert.False(O("RCCCamera").activeSelf);
		Steps("2");
		Assert.True(ControlsShown);
		Assert.True(O("map").activeSelf);
		Assert.True(O("RCCCamera").activeSelf);
		Assert.False(AudioListener.pause);
		Assert.DoesNotContain("couldn't be called", log.ToString());
	}
}
