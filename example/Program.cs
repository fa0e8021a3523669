// Starts the game on the engine stand-in: loads MainMenu and reads one command a line until the
// input ends or the game quits. Commands: tap NAME, drag DX DY, key Escape, wait SECONDS,
// load NAME, gui TEXT, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Scenes must be registered first, because loading a name that has no builder only logs an
	/// error.
	/// </summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene("MainMenu");
	}

	/// <summary>
	/// Gives the world centre of the object's BoxCollider, or its position when it has none. The
	/// collider centre is scaled by lossyScale but not rotated. For example, the soldier at (0, 0,
	/// 60) with centre (0, 1, 0) gives (0, 1, 60).
	/// </summary>
	public static Vector3 Center(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		return box == null ? go.transform.position : go.transform.position + Vector3.Scale(go.transform.lossyScale, box.center);
	}

	/// <summary>
	/// Cameras come in SceneObjects order, which is the creation order of active objects, so in a
	/// level the Main Camera is tried before the HUD Camera.
	/// </summary>
	static List<Camera> Cameras()
	{
		List<Camera> cameras = new List<Camera>();
		foreach (GameObject go in Engine.SceneObjects())
			if (go.GetComponent<Camera>() != null) cameras.Add(go.GetComponent<Camera>());
		return cameras;
	}

	/// <summary>Where the named active object appears, through the first camera that sees it.</summary>
	public static Vector2? ScreenPoint(string name)
	{
		// GameObject.Find gives null for a name that is absent or inactive, and that null is
		// passed straight back.
		GameObject go = GameObject.Find(name);
		return go == null ? null : ScreenPoint(go);
	}

	/// <summary>
	/// Returns the point from the first camera that has the centre in front of it (z &gt; 0) and
	/// inside the screen, edges included. Returns null when no camera sees it.
	/// </summary>
	static Vector2? ScreenPoint(GameObject go)
	{
		foreach (Camera c in Cameras())
		{
			Vector3 p = c.WorldToScreenPoint(Center(go));
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return new Vector2(p.x, p.y);
		}
		return null;
	}

	/// <summary>
	/// A hit taps the point with a Began frame followed by an Ended frame; false means nothing was
	/// tapped.
	/// </summary>
	public static bool Tap(string name)
	{
		Vector2? p = ScreenPoint(name);
		if (p.HasValue) Engine.Tap(p.Value);
		return p.HasValue;
	}

	/// <summary>
	/// Returns false when a ray from any camera through p hits a collider that belongs to a
	/// registered button.
	/// </summary>
	static bool Free(Vector2 p)
	{
		RaycastHit hit;
		foreach (Camera c in Cameras())
			if (Physics.Raycast(c.ScreenPointToRay(p), out hit) && Scenes.Buttons.Contains(hit.collider.gameObject)) return false;
		return true;
	}

	/// <summary>One finger moved by dx, dy pixels, from a point where no button is.</summary>
	public static void Drag(float dx, float dy)
	{
		// The four start points are tried in order, and the first one whose start and end both
		// miss every button is used. For drag 100 0, the first try runs from (480, 150) to (580,
		// 150). When none fits, the first point is used anyway.
		Vector2[] starts = { new Vector2(480, 150), new Vector2(300, 320), new Vector2(480, 500), new Vector2(650, 320) };
		foreach (Vector2 s in starts)
			if (Free(s) && Free(new Vector2(s.x + dx, s.y + dy)))
			{
				Engine.Drag(s, dx, dy);
				return;
			}
		Engine.Drag(starts[0], dx, dy);
	}

	/// <summary>
	/// Yaw is 0 along +z and grows toward +x, so (1, 0, 1) gives 45. Pitch is the elevation above
	/// the horizontal plane.
	/// </summary>
	static float Yaw(Vector3 v) { return Mathf.Rad2Deg * (float)Math.Atan2(v.x, v.z); }
	static float Pitch(Vector3 v) { return Mathf.Rad2Deg * (float)Math.Atan2(v.y, Math.Sqrt(v.x * v.x + v.z * v.z)); }
	/// <summary>
	/// C# % keeps the sign, so −270 stays −270 until the wrap turns it into 90, and 350 becomes
	/// −10. Results lie within −180 to 180.
	/// </summary>
	static float Turn(float a) { a %= 360; return a > 180 ? a - 360 : a < -180 ? a + 360 : a; }
	/// <summary>
	/// Invariant culture keeps the decimal separator a dot.
	/// </summary>
	static string F(float f) { return f.ToString("0.0", CultureInfo.InvariantCulture); }

	/// <summary>Degrees right (x) and up (y) from the main camera's aim to the point.</summary>
	public static Vector2 Angles(Vector3 point)
	{
		Transform aim = Camera.main.transform;
		Vector3 d = point - aim.position;
		// The yaw difference is wrapped: with the aim at yaw 170 and the point at −170, the raw
		// −340 reads as 20 right. Pitch needs no wrap, since both pitches lie within ±90.
		return new Vector2(Turn(Yaw(d) - Yaw(aim.forward)), Pitch(d) - Pitch(aim.forward));
	}

	static string Bearing(Vector3 point)
	{
		Vector2 a = Angles(point);
		// The bearing adds the distance from the main camera to the two angles.
		return "right " + F(a.x) + " up " + F(a.y) + " at " + F(Vector3.Distance(point, Camera.main.transform.position));
	}

	/// <summary>What the screen shows, then the PlayerPrefs.</summary>
	public static string Show()
	{
		// The report follows a fixed order: scene and time scale, visible texts, tappable buttons
		// and OnGUI lines come first. Player, barrels, cars, enemies and soldiers follow only when
		// a GameController and a main camera exist. Effects, moving objects and PlayerPrefs come
		// last.
		StringBuilder s = new StringBuilder();
		s.AppendLine("Scene: " + Application.loadedLevelName + ", time scale " + F(Time.timeScale));
		List<string> texts = new List<string>(), buttons = new List<string>(), effects = new List<string>(), moving = new List<string>();
		List<GameObject> objects = Engine.SceneObjects();
		foreach (GameObject go in objects)
		{
			Renderer shade = go.GetComponent<Renderer>();
			TextMesh text = go.GetComponent<TextMesh>();
			// A text counts only when it is non-empty, seen by some camera and, if it has a
			// Renderer, drawn with material alpha above 0.05.
			if (text != null && text.text != "" && ScreenPoint(go).HasValue && (shade == null || shade.material.color.a > 0.05f)) texts.Add("\"" + text.text + "\"");
			// A button needs a collider and must be on screen. Level entries on the select screen
			// have no collider, so they are reported through their Lock child instead.
			if (Scenes.Buttons.Contains(go) && go.GetComponent<Collider>() != null && ScreenPoint(go).HasValue) buttons.Add(go.name);
			if (go.name == "Lock" && ScreenPoint(go).HasValue) buttons.Add(go.transform.parent.name + " (locked)");
			ParticleSystem ps = go.GetComponent<ParticleSystem>();
			ParticleEmitter pe = go.GetComponent<ParticleEmitter>();
			if ((ps != null && ps.isPlaying) || (pe != null && pe.emit)) effects.Add(go.name);
			// Buttons are left out of the moving list even when they carry iTween.
			if ((go.GetComponent<iTween>() != null || go.GetComponent<SmoothTouchMovement>() != null) && !Scenes.Buttons.Contains(go))
			{
				moving.Add(go.name + " at " + go.transform.position + " turned " + go.transform.eulerAngles + " scale " + F(go.transform.localScale.x) + (shade != null ? " alpha " + F(shade.material.color.a) : ""));
			}
		}
		s.AppendLine("Texts: " + string.Join(" ", texts));
		s.AppendLine("Buttons: " + string.Join(", ", buttons));
		if (Engine.Gui.Count > 0) s.AppendLine("GUI: " + string.Join(" ", Engine.Gui));
		GameObject controller = GameObject.Find("GameController");
		if (controller != null && Camera.main != null)
		{
			GameController game = controller.GetComponent<GameController>();
			Transform aim = Camera.main.transform;
			// This line expects an active object named Gun, which the level builder makes.
			s.AppendLine("Player: " + game.playerState + ", health " + F(game.playerHealth) + ", bullets " + game.sniperBulletsCount
				+ "; aim yaw " + F(Yaw(aim.forward)) + " pitch " + F(Pitch(aim.forward)) + ", field of view " + F(Camera.main.fieldOfView)
				+ ", gun tilt " + F(Turn(GameObject.Find("Gun").transform.localEulerAngles.y))
				+ ", gun shown: " + (GameObject.Find("SniperModel") != null ? "Sniper" : GameObject.Find("AK47") != null ? "AK47" : "none"));
			foreach (GameObject go in objects)
			{
				if (go.tag == "Barrel" || go.tag == "Car") s.AppendLine(go.tag + " " + go.name + ": " + Bearing(Center(go)));
				if (go.tag == "Enemy")
				{
					string line = "Enemy " + go.name + ": " + Bearing(Center(go));
					foreach (BoxCollider b in go.GetComponentsInChildren<BoxCollider>())
						if (b.tag == "Head") line += ", head " + Bearing(Center(b.gameObject));
					// Each Enemy-tagged object needs an Animation component here.
					s.AppendLine(line + ", " + go.GetComponent<Animation>().playing);
				}
				Animator a = go.GetComponent<Animator>();
				if (a != null)
				{
					List<string> state = new List<string>();
					// Only true bools and non-zero floats of the Animator are listed.
					foreach (KeyValuePair<string, bool> b in a.bools) if (b.Value) state.Add(b.Key);
					foreach (KeyValuePair<string, float> f in a.floats) if (f.Value != 0) state.Add(f.Key + "=" + F(f.Value));
					s.AppendLine("Soldier " + go.name + ": " + Bearing(Center(go)) + ", " + go.GetComponent<EnemySoldierScript>().enemyCurrentState + " " + string.Join(" ", state));
				}
			}
		}
		if (effects.Count > 0) s.AppendLine("Effects: " + string.Join(", ", effects));
		foreach (string m in moving) s.AppendLine("Moving: " + m);
		List<string> prefs = new List<string>();
		foreach (KeyValuePair<string, object> p in PlayerPrefs.All()) prefs.Add(p.Key + "=" + p.Value);
		s.Append("PlayerPrefs: " + string.Join(" ", prefs));
		return s.ToString();
	}

	/// <summary>Runs one typed command; false when it isn't one.</summary>
	public static bool Run(string line)
	{
		// Splitting into at most two parts keeps spaces inside the argument, so tap Sound On taps
		// the object named Sound On.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		float a, b;
		switch (words[0])
		{
		case "tap":
			// A missing object is reported, but the line still counts as a known command.
			if (!Tap(rest)) Console.WriteLine("No active object " + rest + " on screen");
			return true;
		case "drag":
			string[] d = rest.Split(' ');
			// The drag needs exactly two numbers in invariant culture. A double space yields an
			// empty part, which fails to parse.
			if (d.Length != 2 || !float.TryParse(d[0], NumberStyles.Float, CultureInfo.InvariantCulture, out a) || !float.TryParse(d[1], NumberStyles.Float, CultureInfo.InvariantCulture, out b)) return false;
			Drag(a, b);
			return true;
		case "key":
			if (rest != "Escape") return false;
			Engine.Key(KeyCode.Escape);
			return true;
		case "wait":
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out a)) return false;
			// wait 0.5 runs 30 frames of 1/60 s each.
			Engine.Wait(a);
			return true;
		case "load":
			// An unregistered name logs an error and leaves the current scene loaded.
			Engine.LoadScene(rest);
			return true;
		case "gui":
			Engine.ClickGui(rest);
			return true;
		case "show":
			Console.WriteLine(Show());
			return true;
		}
		// Returning false makes Main print Unknown command.
		return false;
	}
}

public static class Program
{
	public static void Main()
	{
		// Subscribing before Start lets the first Scene loaded line reach the console.
		Engine.Printed += Console.WriteLine;
		Host.Start();
		Console.WriteLine("Commands: tap NAME, drag DX DY, key Escape, wait SECONDS, load NAME, gui TEXT, show");
		string line;
		// Quit is checked before each read, so a quit ends the loop without waiting for more
		// input.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Blank lines are skipped silently.
			if (line.Trim().Length > 0 && !Host.Run(line)) Console.WriteLine("Unknown command: " + line);
		}
	}
}
