// The example host: builds the scenes Unity would load, runs the frame loop and hands on the
// player's touches, read as commands from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from text commands: Main seeds the random generator, loads a scene through
/// Start, then passes each line of standard input to Execute until input ends. Start registers the
/// scenes and installs the HTTP proxy only on its first call, so later calls just load another
/// scene and run a tenth of a second of frames. Execute splits a line into words, echoes it and
/// dispatches on the first word. Find resolves slash paths to objects for Send, Show and the other
/// commands. Input errors are printed instead of stopping the loop.
/// </summary>
public static class Host
{
	static bool _setUp;

	public static void Main(string[] args)
	{
		// A second argument fixes the seed so a run can be repeated; otherwise the tick count
		// makes each run differ.
		UnityEngine.Random.seed = args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount;
		PlayerPrefs.UseFile("playerprefs.txt");
		Start(args.Length > 0 ? args[0] : "MainMenu");
		for(string line = Console.ReadLine(); line != null; line = Console.ReadLine())
			Execute(line);
	}

	/// <summary>Registers the scenes, starts the licence-server stand-in, loads the scene and runs its first frames.</summary>
	public static void Start(string scene)
	{
		// Tests call Start once per test, so this guard keeps scenes from being registered twice
		// and the proxy from being replaced.
		if(!_setUp)
		{
			_setUp = true;
			Scenes.Register();
			// The activation address in the game's code stays as written: this process reaches it through
			// the licence-server stand-in, set as its HTTP proxy.
			HttpClient.DefaultProxy = new WebProxy(LicenceServer.Start());
		}
		Engine.LoadLevel(scene);
		Engine.Run(0.1f);
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns here without being echoed.
		if(words.Length == 0)
			return;
		Console.WriteLine("> " + line.Trim());
		try
		{
			switch(words[0])
			{
				case "wait":
					// The invariant culture makes "0.5" parse the same under any locale.
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "send":
					// Words after the message are joined back into one argument, so "send A Msg B
					// C" passes "B C".
					Send(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
					break;
				case "key":
					// "down" presses the key; any other third word releases it.
					Input.SetKey(Enum.Parse<KeyCode>(words[1], true), words[2] == "down");
					break;
				case "type":
					Find(words[1]).GetComponent<UILabel>().text = string.Join(" ", words.Skip(2));
					break;
				case "aim":
					Camera.main.transform.rotation = Quaternion.LookRotation(Find(words[1]).transform.position - Camera.main.transform.position);
					break;
				case "track":
					TrackableBehaviour target = (TrackableBehaviour)Object.FindObjectOfType(typeof(TrackableBehaviour));
					// "found" reports TRACKED; any other word reports NOT_FOUND.
					target.OnTrackerUpdate(words[1] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
					break;
				case "show":
					Show(words.Length > 1 ? Find(words[1]) : null);
					break;
				default:
					Console.WriteLine("Unknown command: " + words[0]);
					break;
			}
		}
		catch(Exception e) when(e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is PathException)
		{
			Console.WriteLine("Can't do \"" + line.Trim() + "\": " + e.Message);
		}
	}

	class PathException : Exception
	{
		public PathException(string path) : base("no object at " + path) { }
	}

	/// <summary>An object by name, or names joined by '/' where a number picks a child by its index.</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		var scene = Engine.SceneObjects();
		// An object at the root with that name wins; otherwise any object with the name is taken.
		GameObject go = scene.FirstOrDefault(g => g.name == parts[0] && g.transform.parent == null) ?? scene.FirstOrDefault(g => g.name == parts[0]);
		foreach(string part in parts.Skip(1))
		{
			int index;
			// A numeric part picks a child by index, so "UI/2" is the third child of UI; an
			// out-of-range index or missing name gives null, which then carries through the rest
			// of the path.
			Transform t = go == null ? null : int.TryParse(part, out index) ? (index < go.transform.childCount ? go.transform.GetChild(index) : null) : go.transform.FindChild(part);
			go = t == null ? null : t.gameObject;
		}
		if(go == null)
			throw new PathException(path);
		return go;
	}

	// As an NGUI touch or button message: a touch reaches only a shown object whose collider is on.
	static void Send(GameObject go, string message, string argument)
	{
		if((message == "OnClick" || message == "OnPress") && (!go.activeInHierarchy || go.collider == null || !go.collider.enabled))
		{
			Console.WriteLine(Path(go) + " can't be touched: " + (go.activeInHierarchy ? "its collider is off" : "it isn't shown"));
			return;
		}
		if(argument == null)
			go.SendMessage(message);
		else if(argument == "true" || argument == "false")
			go.SendMessage(message, argument == "true");
		else
		{
			// The argument is resolved as a path only when its first segment names a scene object;
			// otherwise it is sent as plain text.
			GameObject found = Engine.SceneObjects().Any(g => g.name == argument.Split('/')[0]) ? Find(argument) : null;
			go.SendMessage(message, found != null ? (object)found : argument);
		}
	}

	static string Path(GameObject go)
	{
		// For example, a Panel under HUD under UI gives "UI/HUD/Panel".
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}

	static void Show(GameObject root)
	{
		foreach(GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
		{
			if(root != null && !go.transform.Ancestors().Contains(root.transform))
				continue;
			string widgets = Widgets(go);
			// With a root, every shown object under it is listed with its position and playing
			// animation; without one, only objects that carry widgets are listed.
			if(root != null)
			{
				Animation animation = go.animation;
				AnimationState playing = animation == null ? null : animation.Cast<AnimationState>().FirstOrDefault(s => animation.IsPlaying(s.name));
				Console.WriteLine(Path(go) + " at " + go.transform.position + widgets + (playing != null ? " playing " + playing.name : ""));
			}
			else if(widgets.Length > 0)
				Console.WriteLine(Path(go) + widgets);
		}
	}

	static string Widgets(GameObject go)
	{
		string text = "";
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		if(label != null)
			text += " label \"" + label.text + "\"" + (label.enabled ? "" : " (hidden)");
		if(sprite != null)
			text += " sprite " + sprite.spriteName + " fill " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " " + sprite.color + (sprite.enabled ? "" : " (hidden)");
		return text;
	}
}
