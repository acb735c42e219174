using System;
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
		return Regex.IsMatch (screen, "[: ]" + name + "(\\s|$)");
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

	public object Get (string type, string field)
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
