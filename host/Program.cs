using System;

// Starts the game at level 0 and reads one command a line until quit or the end of input.
public static class Program
{
	public static void Main ()
	{
		Runner runner = new Runner ();
		Console.Write (runner.Screen ());
		string line;
		while (!runner.Done && (line = Console.ReadLine ()) != null)
			Console.Write (runner.Run (line));
	}
}
