using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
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

	public Sandbox ()
	{
		string prefs = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".txt");
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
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
