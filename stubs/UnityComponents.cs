// Stand-in for UnityEngine's engine components and physics (Camera, Physics, colliders, Rigidbody,
// audio, animation, particles, renderers, TextMesh): a plain stand-in of the engine that keeps their
// state for the host to show. Physics is boxes along their world axes and rays; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	/// <summary>An axis-aligned box: center and size scaled by the object's scale, rotation ignored.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(s, center);
			Vector3 h = Vector3.Scale(s, size) / 2;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h;
			max = c + h;
			return true;
		}
	}

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public CollisionDetectionMode collisionDetectionMode;
		public bool freezeRotation;
		public Vector3 velocity;
		internal Vector3? lastPosition;
		internal List<Collider> touching = new List<Collider>();
		internal override Object CloneFor(GameObject owner)
		{
			Rigidbody r = (Rigidbody)MemberwiseClone();
			r.lastPosition = null;
			r.touching = new List<Collider>();
			return r;
		}
	}

	public class ConstantForce : Component
	{
		public Vector3 relativeForce;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled) yield return (Collider)c;
		}

		/// <summary>Where the segment from o along d (0..1 of d) enters the box; inside at the start is 0.</summary>
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
				lo = Math.Max(lo, Math.Min(a, b));
				hi = Math.Min(hi, Math.Max(a, b));
			}
			if (hi < lo || hi < 0) return false;
			t = lo;
			return true;
		}

		/// <summary>The nearest collider of an active object along the ray; a ray that starts inside a box passes it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				float t;
				if (c.Bounds(out min, out max) && Enter(origin, d, min, max, out t) && t >= 0 && t <= best)
				{
					best = t;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.point = origin + d * t;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		/// <summary>
		/// One fixed step: constant forces push their bodies, then each body with a collider is swept
		/// from its last position, and a new contact with a trigger calls OnTriggerEnter on both.
		/// </summary>
		internal static void Step()
		{
			// Only the last position and the touched colliders are kept per body. No mass or drag
			// is applied here; Unity applies both.
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.inScene && go.activeInHierarchy && go.GetComponent<Rigidbody>() != null) bodies.Add(go.GetComponent<Rigidbody>());
			// Gravity is never added in this stub. A Rigidbody in Unity falls under gravity by
			// default unless useGravity is turned off.
			foreach (Rigidbody rb in bodies)
			{
				ConstantForce f = rb.GetComponent<ConstantForce>();
				if (f != null) rb.velocity += rb.transform.TransformDirection(f.relativeForce) * Engine.FixedStep;
				rb.transform.position += rb.velocity * Engine.FixedStep;
			}
			foreach (Rigidbody rb in bodies)
			{
				Vector3 now = rb.transform.position;
				Vector3 from = rb.lastPosition ?? now;
				rb.lastPosition = now;
				Collider own = rb.GetComponent<Collider>();
				if (own == null || !own.enabled || rb.destroyed) continue;
				Vector3 offset = Vector3.zero;
				BoxCollider box = own as BoxCollider;
				if (box != null) offset = Vector3.Scale(rb.transform.lossyScale, box.center);
				List<KeyValuePair<float, Collider>> hits = new List<KeyValuePair<float, Collider>>();
				foreach (Collider c in Colliders())
				{
					Vector3 min, max;
					float t;
					// Only pairs where at least one side is a trigger are found, and nothing stops
					// a body. In Unity, two solid colliders block each other and get
					// OnCollisionEnter.
					if (c.gameObject != rb.gameObject && (c.isTrigger || own.isTrigger) && c.Bounds(out min, out max)
						&& Enter(from + offset, now - from, min, max, out t) && t <= 1)
						hits.Add(new KeyValuePair<float, Collider>(Math.Max(t, 0), c));
				}
				hits.Sort((a, b) => a.Key.CompareTo(b.Key));
				List<Collider> touching = new List<Collider>();
				foreach (KeyValuePair<float, Collider> h in hits)
				{
					touching.Add(h.Value);
					if (rb.touching.Contains(h.Value)) continue;
					// Only OnTriggerEnter is sent, and only for a new contact. Unity also sends
					// OnTriggerStay while the contact lasts and OnTriggerExit when it ends.
					rb.gameObject.SendMessage("OnTriggerEnter", h.Value);
					h.Value.gameObject.SendMessage("OnTriggerEnter", own);
				}
				rb.touching = touching;
			}
		}
	}

	/// <summary>A perspective camera; fieldOfView is vertical, the aspect is the screen's.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.inScene && go.activeInHierarchy && go.GetComponent<Camera>() != null && go.GetComponent<Camera>().enabled)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return Screen.width / (float)Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * Tan * Aspect;
			float y = (position.y / Screen.height * 2 - 1) * Tan;
			// The ray starts at the camera's position here. Unity starts it on the camera's near
			// clip plane.
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			// A point behind the camera gives x and y of 0 here. Unity still projects it and
			// returns nonzero x and y with the negative depth.
			if (l.z <= 0) return new Vector3(0, 0, l.z);
			return new Vector3((l.x / (l.z * Tan * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * Tan) + 1) / 2 * Screen.height, l.z);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing; it keeps what plays and prints it for the host.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float playing = -1;
		public bool isPlaying { get { return playing >= 0 && (loop || clip != null && Time.realtimeSinceStartup < playing + clip.length); } }

		public void Play()
		{
			playing = Time.realtimeSinceStartup;
			Engine.Print("Sound: " + name + " plays");
		}
		public void Stop()
		{
			if (isPlaying) Engine.Print("Sound: " + name + " stops");
			playing = -1;
		}
		/// <summary>
		/// isPlaying stays unchanged by this call. In Unity, isPlaying is true while a one-shot
		/// clip sounds.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Engine.Print("Sound: " + name + " plays " + clip.name); }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip that plays now.</summary>
		public string playing;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		/// <summary>
		/// This gives true for any name, known or not. Unity returns false when the animation has
		/// no clip of that name.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		/// <summary>
		/// The fade length is ignored and the clip switches at once. Unity blends the two clips
		/// over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f) { playing = animation; }
		internal override Object CloneFor(GameObject owner) { Animation a = new Animation(); a.isEnabled = isEnabled; return a; }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		internal override Object CloneFor(GameObject owner) { Animator a = new Animator(); a.isEnabled = isEnabled; return a; }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// This flag is only stored; nothing starts the burst when the object wakes. Unity plays
		/// the system on awake when it is set.
		/// </summary>
		public bool playOnAwake;
		float played = -1;
		/// <summary>A burst shows for a second.</summary>
		public bool isPlaying { get { return played >= 0 && Time.realtimeSinceStartup < played + 1; } }
		public void Play() { played = Time.realtimeSinceStartup; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override Object CloneFor(GameObject owner)
		{
			Renderer r = (Renderer)MemberwiseClone();
			r.material = new Material { color = material.color };
			return r;
		}
	}
}
