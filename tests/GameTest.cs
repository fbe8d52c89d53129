using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared preferences and the game's statics, builds its scene with the
/// example's builders and drives it with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter _log = new StringWriter();
	readonly TextWriter _console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(_log);
		PlayerPrefs.DeleteAll();
		Global.isPaused = false;
		Global.stage = 1;
		Global.stageTotalKills = 0;
		Global.currentPoints = 0;
		UnityEngine.Random.seed = 1;
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		Assert.DoesNotContain("Exception", Log);
	}

	protected string Log { get { return _log.ToString(); } }

	protected void Run(params string[] commands)
	{
		foreach(string command in commands)
			Host.Execute(command);
	}

	protected static GameObject Find(string path) { return Host.Find(path); }

	protected static T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }

	protected static string Text(string path) { return Get<UILabel>(path).text; }

	/// <summary>The basic game, started and tracked, with its barricades placed and the HUD shown.</summary>
	protected void StartBasicGame(float seconds = 10)
	{
		Host.Start("Game");
		Run("track found", "send PlayBasic OnClick", "wait " + seconds);
	}

	/// <summary>Runs frames until the condition holds, for at most the given seconds of game time.</summary>
	protected static bool WaitUntil(Func<bool> condition, float seconds)
	{
		for(float t = 0; t < seconds && !condition(); t += Engine.step)
			Engine.Frame();
		return condition();
	}

	protected static Barricade[] Barricades()
	{
		return GameManager.instance.barricadeSlots.Select(s => s.myBarricade).ToArray();
	}

	protected static Zombie[] Zombies() { return GameManager.instance.zombiesParent.GetComponentsInChildren<Zombie>(); }

	protected const string Menu = "UI/HUD/Panel/SpecialButton/Menu/";
	protected const string Panel = "UI/HUD/Panel/";
}
