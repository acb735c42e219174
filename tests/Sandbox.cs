using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Loads the game, the engine stand-in and the host afresh, with an empty PlayerPrefs file, so that no
// static state passes from one test to the next: each test is a new start of the program.
public class Sandbox
{
	class Context : AssemblyLoadContext
	{
		protected override Assembly Load (AssemblyName name)
		{
			string path = Path.Combine (AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name == "Game" || name.Name == "Stubs" || name.Name == "Host" ? LoadFromAssemblyPath (path) : null;
		}
	}

	readonly Context context = new Context ();
	readonly string prefs;
	public dynamic host;

	// A first run, or with a previous sandbox the next run of the same install.
	public Sandbox (Sandbox previous = null)
	{
		prefs = previous != null ? previous.prefs : Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".txt");
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
	}

	// Starts the host at level 0 and returns its first screen.
	public string Start ()
	{
		host = Activator.CreateInstance (Type ("Runner"));
		return host.Screen ();
	}

	// Types the commands; returns what the host printed.
	public string Run (params string[] commands)
	{
		string printed = "";
		foreach (string command in commands)
			printed += host.Run (command);
		return printed;
	}

	// What a widget shows on the last screen printed, by name (within the panel when one is named), or
	// null when it is not shown.
	public static string Value (string screen, string name, string panel = "")
	{
		Match m = Regex.Match (screen, "^" + panel + ".*?[: ]" + name + "=(\\S*)", RegexOptions.Multiline | RegexOptions.RightToLeft);
		return m.Success ? m.Groups [1].Value : null;
	}

	public static bool Shows (string screen, string name)
	{
		return Regex.IsMatch (screen, "(^|[: ])" + name + "(\\s|$)", RegexOptions.Multiline);
	}

	// From the main menu (started if it is not yet) to a race with car 1, clicked through as a player
	// does, to the end of the countdown.
	public string Race ()
	{
		if (host == null)
			Start ();
		return Run ("click OnMainStartClick", "click OnPlayBuyClick", "click OnPlayClick", "click OnPlayClick", "wait 4");
	}

	// A number on the car's line of the last screen, after the given word.
	public static float Car (string screen, string word)
	{
		Match m = Regex.Match (screen, "^car:.* " + word + " (\\S+)", RegexOptions.Multiline | RegexOptions.RightToLeft);
		return float.Parse (m.Groups [1].Value, CultureInfo.InvariantCulture);
	}

	// Exceptions the scripts threw so far.
	public int Errors {
		get { return (int)Type ("UnityEngine.Engine").GetProperty ("Errors").GetValue (null); }
	}

	public dynamic Find (string name)
	{
		return Type ("UnityEngine.GameObject").GetMethod ("Find").Invoke (null, new object[] { name });
	}

	public dynamic[] Tagged (string tag)
	{
		object[] found = (object[])Type ("UnityEngine.GameObject").GetMethod ("FindGameObjectsWithTag").Invoke (null, new object[] { tag });
		return Array.ConvertAll (found, o => (dynamic)o);
	}

	// Whether a traffic car is in the lane (1 to 5) between from and to ahead of z.
	public bool Traffic (int lane, float z, float from, float to)
	{
		foreach (dynamic car in Tagged ("Enemy")) {
			float ahead = car.transform.position.z - z;
			if (Math.Abs (car.transform.position.x - (lane - 3) * 2.1f) < 1.2f && ahead > from && ahead < to)
				return true;
		}
		return false;
	}

	public dynamic Player {
		get { return Find ("Player"); }
	}

	public int Track {
		get { return Get ("Controller", "self").track; }
	}

	// The lane (1 to 5) an object is in.
	public static int Lane (dynamic g)
	{
		return (int)Math.Round (g.transform.position.x / 2.1f) + 3;
	}

	// Drives on until the time is up or the condition holds, moving a lane over, as a player would,
	// whenever a car is close ahead in the car's lane. Says whether the condition came to hold.
	public bool Drive (float seconds, Func<bool> until = null)
	{
		for (float t = 0; t < seconds; t += 0.1f) {
			if (until != null && until ())
				return true;
			float z = Player.transform.position.z;
			if (Traffic (Track, z, 0, 25))
				Tap (Track < 5 && !Traffic (Track + 1, z, -5, 30) || Track == 1 ? 1 : -1);
			Run ("wait 0.1");
		}
		return until != null && until ();
	}

	// Changes one lane to the right (1) or the left (-1).
	public void Tap (int side)
	{
		string key = side > 0 ? "D" : "A";
		Run ("press " + key, "wait 0.1", "release " + key, "wait 0.3");
	}

	public void Steer (int lane)
	{
		for (int i = 0; i < 6 && Track != lane; i++)
			Tap (lane - Track);
	}

	// The scripts of that type in the scene.
	public dynamic[] Scripts (string type)
	{
		MethodInfo find = Type ("UnityEngine.Object").GetMethod ("FindObjectsOfType").MakeGenericMethod (Type (type));
		return Array.ConvertAll ((object[])find.Invoke (null, null), o => (dynamic)o);
	}

	public dynamic Script (string type)
	{
		return Scripts (type) [0];
	}

	// Lays one of ItemManager's pickups in the lane, ahead of the car, as ItemManager lays them.
	public void Place (string item, int lane, float ahead)
	{
		object position = Activator.CreateInstance (Type ("UnityEngine.Vector3"), (lane - 3) * 2.1f, item == "MiddleJiasu" ? 0f : 1f, (float)Player.transform.position.z + ahead);
		object rotation = Type ("UnityEngine.Quaternion").GetProperty ("identity").GetValue (null);
		Type ("UnityEngine.Object").GetMethod ("Instantiate", new[] { Type ("UnityEngine.Object"), position.GetType (), rotation.GetType () })
			.Invoke (null, new object[] { Type ("ItemManager").GetField (item).GetValue (Script ("ItemManager")), position, rotation });
	}

	// Writes a saved value, as a previous run would have.
	public void Save (string key, object value)
	{
		Type ("UnityEngine.PlayerPrefs").GetMethod (value is int ? "SetInt" : "SetString").Invoke (null, new[] { key, value });
	}

	public Type Type (string name)
	{
		foreach (string assembly in new[] { "Game", "Stubs", "Host" }) {
			Type t = context.LoadFromAssemblyName (new AssemblyName (assembly)).GetType (name);
			if (t != null)
				return t;
		}
		throw new ArgumentException (name);
	}

	public dynamic Get (string type, string field)
	{
		return Type (type).GetField (field).GetValue (null);
	}

	public void Set (string type, string field, object value)
	{
		Type (type).GetField (field).SetValue (null, value);
	}

	// A new scene object carrying the named script, woken as the engine wakes it.
	public dynamic Add (string script)
	{
		object go = Activator.CreateInstance (Type ("UnityEngine.GameObject"), script);
		return go.GetType ().GetMethod ("AddComponent").MakeGenericMethod (Type (script)).Invoke (go, null);
	}
}
