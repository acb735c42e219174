using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

// Does Unity's part for the game: registers a builder for each level, loads level 0, and turns each
// command into taps, keys and frames. After a load and on "show" it prints the screen.
public class Runner
{
	bool loaded;

	public bool Done { get; private set; }

	public Runner ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Register (0, Scenes.Menu);
		Register (1, Scenes.SelectCar);
		Register (5, Scenes.Upgrades);
		Register (2, Scenes.Shop);
		Register (3, Scenes.Race);
		Register (4, Scenes.TopScores);
		Engine.Load (0);
		Engine.Frame ();
	}

	void Register (int level, Action build)
	{
		Engine.Register (level, () => {
			loaded = true;
			build ();
		});
	}

	// click MESSAGE, press KEY, release KEY, wait SECONDS, show, quit. A new level is shown after its
	// first frame.
	public string Run (string line)
	{
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words [0] : "", argument = words.Length > 1 ? words [1] : "";
		KeyCode key;
		float seconds;
		loaded = false;
		if (command == "click") {
			Engine.Send (argument);
			Engine.Frame ();
		} else if ((command == "press" || command == "release") && Enum.TryParse (argument, true, out key)) {
			if (command == "press")
				Engine.Press (key);
			else
				Engine.Release (key);
			Engine.Frame ();
		} else if (command == "wait" && float.TryParse (argument, out seconds)) {
			float end = Time.time + seconds;
			while (Time.time + 0.0001f < end && !Engine.Quitting)
				Engine.Frame ();
		} else if (command == "show") {
			return Screen ();
		} else if (command == "quit") {
			Done = true;
			return "";
		} else if (command != "") {
			return "commands: click MESSAGE, press A|D|J, release A|D|J, wait SECONDS, show, quit\n";
		}
		if (Engine.Quitting) {
			Done = true;
			return "the game quit\n";
		}
		if (!loaded)
			return "";
		Engine.Frame ();
		return Screen ();
	}

	// The level; each active panel of the UI with its active widgets (a label's text, a filled sprite's
	// amount, a moved object's place); the music; what was heard and what the ad SDK was asked since
	// the last screen; in a race the car; the messages the scene's scripts answer.
	public string Screen ()
	{
		StringBuilder s = new StringBuilder ("level " + Application.loadedLevel + "\n");
		GameObject ui = GameObject.Find ("UI Root");
		for (int i = 0; ui != null && i < ui.transform.childCount; i++) {
			Transform panel = ui.transform.GetChild (i);
			if (panel.gameObject.activeSelf) {
				s.Append (panel.name + ":");
				Widgets (panel, s);
				s.Append ("\n");
			}
		}
		if (SoundsManager.self != null) {
			AudioSource audio = SoundsManager.self.audio;
			s.Append ("music: " + (audio.isPlaying ? audio.clip.name : "none") + " volume " + audio.volume + "\n");
			List<string> heard = audio.heard.ConvertAll (clip => clip.name);
			if (heard.Count > 0)
				s.Append ("sounds: " + string.Join (" ", heard) + "\n");
			audio.heard.Clear ();
		}
		if (Adunion4Unity.Instance.calls.Count > 0)
			s.Append ("ads: " + string.Join (" ", Adunion4Unity.Instance.calls) + "\n");
		Adunion4Unity.Instance.calls.Clear ();
		if (Application.loadedLevel == 3 && Player.self != null) {
			Vector3 p = Player.self.transform.position;
			string[] states = { "Pause", "Normal", "Gameover", "Ready" };
			s.Append ("car: track " + Controller.self.track + " x " + p.x.ToString ("0.00") + " y " + p.y.ToString ("0.00")
				+ " z " + p.z.ToString ("0.0") + " speed " + Mathf.Round (Player.self.GetRatio () * 100) + " fuel "
				+ Player.life.ToString ("0.0") + " state " + states [Player.gameState] + "\n");
		}
		List<string> messages = new List<string> ();
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ())
			if (b.GetType ().Assembly == typeof (Player).Assembly)
				foreach (MethodInfo m in b.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name.StartsWith ("On", StringComparison.OrdinalIgnoreCase) && m.Name != "OnEnable" && m.GetParameters ().Length == 0 && !messages.Contains (m.Name))
						messages.Add (m.Name);
		s.Append ("messages: " + string.Join (" ", messages) + "\n");
		return s.ToString ();
	}

	static void Widgets (Transform parent, StringBuilder s)
	{
		for (int i = 0; i < parent.childCount; i++) {
			Transform t = parent.GetChild (i);
			if (!t.gameObject.activeSelf)
				continue;
			UILabel label = t.GetComponent<UILabel> ();
			UIFilledSprite fill = t.GetComponent<UIFilledSprite> ();
			s.Append (" " + t.name);
			if (label != null)
				s.Append ("=" + label.text);
			else if (fill != null)
				s.Append ("=" + fill.fillAmount.ToString ("0.##"));
			else if (t.localPosition.x != 0 || t.localPosition.y != 0)
				s.Append ("@" + t.localPosition.x.ToString ("0.#") + "," + t.localPosition.y.ToString ("0.#"));
			Widgets (t, s);
		}
	}
}
