// Stand-in for iTween: a small working replacement written from the calls in src/, not the library.
// Each tween is a component on its object that moves it a little every frame, over "time" (1 s
// unless given) or at "speed", after "delay", on scaled time unless "ignoretimescale"; "looptype"
// none, loop or pingpong; at the end "oncomplete" is sent to "oncompletetarget". Easing is linear.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each static call adds an iTween component holding the argument table; Update counts down the
/// delay, then Begin fixes the start, end and duration, and Apply sets the object to the fraction
/// reached. By-kinds add only the growth since the previous frame, tracked in done. At the end a
/// tween either removes itself and sends oncomplete, or resets and, for pingpong, swaps its ends.
/// Real iTween's default easing is easeOutExpo, so timed positions here follow a straight ratio
/// instead.
/// </summary>
public class iTween : MonoBehaviour
{
	enum Kind { MoveBy, MoveTo, RotateBy, RotateTo, ScaleTo, LookTo, FadeTo }

	Kind kind;
	Hashtable args;
	float delay, duration, elapsed, done;
	bool begun, stopped;
	Vector3 from, to;
	Quaternion rotFrom, rotTo;
	List<Renderer> renderers;

	/// <summary>Keys are matched without regard to case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, Kind.LookTo, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.FadeTo, args); }

	/// <summary>Ends every tween on the object, without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
		{
			t.stopped = true;
			Destroy(t);
		}
	}

	/// <summary>A full-screen overlay, clear until a fade uses it.</summary>
	public static GameObject CameraFadeAdd()
	{
		GameObject fade = GameObject.Find("iTween Camera Fade");
		if (fade == null)
		{
			fade = new GameObject("iTween Camera Fade");
			fade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		}
		return fade;
	}

	/// <summary>Sets the overlay to amount and fades it to clear over time.</summary>
	public static void CameraFadeFrom(float amount, float time)
	{
		GameObject fade = CameraFadeAdd();
		fade.GetComponent<Renderer>().material.color = new Color(0, 0, 0, amount);
		FadeTo(fade, Hash("alpha", 0, "time", time));
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.delay = Number("delay", args, 0);
	}

	static float Number(string key, Hashtable args, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Axes(Vector3 otherwise)
	{
		return new Vector3(Number("x", args, otherwise.x), Number("y", args, otherwise.y), Number("z", args, otherwise.z));
	}

	string LoopType { get { return args.Contains("looptype") ? args["looptype"].ToString().ToLowerInvariant() : "none"; } }

	/// <summary>Takes the start values when the delay is over.</summary>
	void Begin()
	{
		float distance = 0;
		switch (kind)
		{
		case Kind.MoveBy:
			to = Axes(Vector3.zero);
			distance = to.magnitude;
			break;
		case Kind.MoveTo:
			from = transform.position;
			to = Axes(from);
			distance = Vector3.Distance(from, to);
			break;
		case Kind.RotateBy:
			to = Axes(Vector3.zero) * 360;
			distance = to.magnitude;
			break;
		case Kind.ScaleTo:
			from = transform.localScale;
			to = args.Contains("scale") ? (Vector3)args["scale"] : Axes(from);
			distance = Vector3.Distance(from, to);
			break;
		case Kind.RotateTo:
		case Kind.LookTo:
			rotFrom = transform.rotation;
			if (kind == Kind.RotateTo) rotTo = Quaternion.Euler((Vector3)args["rotation"]);
			else
			{
				Transform t = args["looktarget"] as Transform;
				Vector3 point = t != null ? t.position : (Vector3)args["looktarget"];
				rotTo = Quaternion.LookRotation(point - transform.position);
			}
			distance = Quaternion.Angle(rotFrom, rotTo);
			break;
		case Kind.FadeTo:
			renderers = new List<Renderer>();
			Collect(transform);
			from = new Vector3(renderers.Count > 0 ? renderers[0].material.color.a : 1, 0, 0);
			to = new Vector3(Number("alpha", args, 0), 0, 0);
			distance = Math.Abs(to.x - from.x);
			break;
		}
		duration = args.Contains("speed") ? distance / Number("speed", args, 1) : Number("time", args, 1);
	}

	void Collect(Transform t)
	{
		Renderer r = t.GetComponent<Renderer>();
		if (r != null) renderers.Add(r);
		foreach (Transform c in t.children) Collect(c);
	}

	void Update()
	{
		if (stopped) return;
		float dt = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"] ? Engine.FrameTime : Time.deltaTime;
		if (!begun)
		{
			delay -= dt;
			if (delay > 0) return;
			begun = true;
			Begin();
		}
		elapsed += dt;
		Apply(duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1));
		if (elapsed < duration) return;
		string loop = LoopType;
		if (loop == "none")
		{
			Destroy(this);
			stopped = true;
			if (args.Contains("oncomplete"))
			{
				GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
				target.SendMessage(args["oncomplete"].ToString());
			}
			return;
		}
		elapsed = 0;
		done = 0;
		if (loop == "pingpong")
		{
			Vector3 v = from; from = to; to = v;
			Quaternion q = rotFrom; rotFrom = rotTo; rotTo = q;
			if (kind == Kind.MoveBy || kind == Kind.RotateBy) to = -from;
		}
	}

	void Apply(float p)
	{
		switch (kind)
		{
		case Kind.MoveBy: transform.Translate(to * (p - done), Space.Self); break;
		case Kind.RotateBy: transform.Rotate(to * (p - done), Space.Self); break;
		case Kind.MoveTo: transform.position = Vector3.Lerp(from, to, p); break;
		case Kind.ScaleTo: transform.localScale = Vector3.Lerp(from, to, p); break;
		case Kind.RotateTo:
		case Kind.LookTo: transform.rotation = Quaternion.Slerp(rotFrom, rotTo, p); break;
		case Kind.FadeTo:
			foreach (Renderer r in renderers)
				r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, Mathf.Lerp(from.x, to.x, p));
			break;
		}
		done = p;
	}
}
