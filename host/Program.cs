// The start: a console program doing the engine's part. It builds the scenes from plain data (Scenes),
// runs the frame loop and reads one typed command a line, printing what the screen shows after each.
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const string Help = "commands: frames N | click TEXT | tap X Y | touch X Y FRAMES | key NAME FRAMES | tilt X | drag X1 Y1 X2 Y2 | screen | quit";

	public static void Main(string[] args)
	{
		EngineLoop.DataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bmx-host");
		EngineLoop.EchoLog = false;
		Scenes.Register();
		EngineLoop.Boot(0);
		Run(1);
		var host = new Host();
		Console.WriteLine(Help);
		Console.Write(host.Screen());
		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Console.WriteLine("> " + line);
			Console.Write(host.Do(line));
		}
	}

	public static void Run(int frames) { for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++) EngineLoop.Frame(); }
}

/// <summary>Turns typed commands into taps, clicks and keys, and prints the screen.</summary>
public class Host
{
	int logShown = EngineLoop.Log.Count;

	public string Do(string line)
	{
		var w = line.Trim().Split(' ', 2);
		var a = w.Length > 1 ? w[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
		float F(int i) => float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "frames": Program.Run(int.Parse(a[0])); break;
			case "click": if (!Click(w[1])) return "nothing to click named " + w[1] + "\n"; break;
			case "tap": GUI.ClickAt(F(0), F(1)); Touch(F(0), F(1), 1); break;
			case "touch": Touch(F(0), F(1), int.Parse(a[2])); break;
			case "key":
				var key = Enum.Parse<KeyCode>(a[0], true);
				Input.SetKey(key, true); Program.Run(a.Length > 1 ? int.Parse(a[1]) : 1);
				Input.SetKey(key, false); Program.Run(1);
				break;
			case "tilt": Input.acceleration = new Vector3(F(0), 0, 0); break;
			case "drag":
				Input.SetMousePosition(new Vector3(F(0), UnityEngine.Screen.height - F(1)));
				Input.SetMouseButton(0, true); Program.Run(2);
				for (int i = 1; i <= 10; i++) { Input.SetMousePosition(new Vector3(F(0) + (F(2) - F(0)) * i / 10, UnityEngine.Screen.height - (F(1) + (F(3) - F(1)) * i / 10))); Program.Run(1); }
				Input.SetMouseButton(0, false); Program.Run(2);
				break;
			case "screen": break;
			default: return Program.Help + "\n";
		}
		return Screen();
	}

	/// <summary>A click by a control's text or texture name in the last OnGUI pass, else by a uGUI button's object name.</summary>
	public bool Click(string name)
	{
		var hit = GUI.Records.FirstOrDefault(d => d.Enabled && (string.Equals(d.Text, name, StringComparison.OrdinalIgnoreCase) || d.Texture == name) && d.Kind != "Label" && d.Kind != "Texture" && d.Kind != "Box");
		if (hit != null)
		{
			if (hit.Texture == name) GUI.ClickTexture(name); else GUI.ClickText(name);
			Program.Run(2);
			return true;
		}
		if (!Button.Click(name)) return false;
		Program.Run(2);
		return true;
	}

	/// <summary>A finger held at a screen point (y from the top, as printed) for some frames, then lifted.</summary>
	public static void Touch(float x, float y, int frames)
	{
		Input.SetTouches(new[] { new UnityEngine.Touch { fingerId = 0, position = new Vector2(x, UnityEngine.Screen.height - y) } });
		Program.Run(frames);
		Input.SetTouches(new UnityEngine.Touch[0]);
		Program.Run(2);
	}

	public string Screen()
	{
		var s = new System.Text.StringBuilder();
		s.AppendLine("-- scene " + EngineLoop.ActiveScene + ", time " + Time.time.ToString("0.00") + " --");
		foreach (var d in GUI.Records) s.AppendLine(d.ToString());
		// The renderer's part: where the main camera stands and looks, and on a map where the rider is.
		if (Camera.main) s.AppendLine("Camera " + Point(Camera.main.transform.position) + " looking " + Point(Camera.main.transform.forward));
		var rider = EngineLoop.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<PlayerScript>()).FirstOrDefault(p => p);
		if (rider) s.AppendLine("Rider " + Point(rider.transform.position));
		foreach (var g in EngineLoop.Objects.Where(g => g.activeInHierarchy))
		{
			foreach (var t in g.GetComponents<Text>()) if (t.enabled && !string.IsNullOrEmpty(t.text)) s.AppendLine("Text \"" + t.text + "\" on " + g.name);
			foreach (var b in g.GetComponents<Button>()) if (b.enabled) s.AppendLine("UIButton " + g.name);
			foreach (var t in g.GetComponents<GUIText>()) if (t.enabled && !string.IsNullOrEmpty(t.text)) s.AppendLine("GUIText \"" + t.text + "\" on " + g.name);
		}
		foreach (var l in EngineLoop.Log.Skip(logShown)) s.AppendLine(l);
		logShown = EngineLoop.Log.Count;
		return s.ToString();
	}

	// Rounded to two decimals, a rounded -0 shown as 0.
	static string Point(Vector3 v) => "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(f => (Math.Round(f, 2) + 0).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))) + ")";
}
