// Stand-in for the Unity engine: the built-in components the scripts use. They hold their values;
// hit tests and ray casts work on them, but nothing is simulated, drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The width and height are ignored, so this texture has no size, whereas Unity creates a
		/// texture of the given dimensions.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This is a plain field, so every read gives the same Material and a set stores the given
		/// object; Unity's renderer.material instead makes a copy of the material for the renderer
		/// the first time it is accessed.
		/// </summary>
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		internal Rect ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUILayer : Behaviour
	{
		// The frontmost active GUITexture under the screen point, or null.
		public GUIElement HitTest(Vector3 screenPosition)
		{
			GUITexture hit = null;
			foreach (GameObject go in Engine.sceneObjects)
			{
				if (!go.activeInHierarchy) continue;
				GUITexture g = go.GetComponent<GUITexture>();
				if (g != null && g.enabled && g.ScreenRect().Contains(screenPosition) && (hit == null || g.transform.position.z > hit.transform.position.z)) hit = g;
			}
			return hit;
		}
	}

	// Every camera maps screen pixels straight ahead, as an orthographic one whose view is
	// orthographicSize units from the centre to the top.
	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.sceneObjects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		private float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 offset = new Vector3((screen.x - Screen.width / 2f) * UnitsPerPixel, (screen.y - Screen.height / 2f) * UnitsPerPixel, 0f);
			return new Ray(transform.position + transform.rotation * offset, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// Boxes are hit as axis-aligned boxes of size times the object's scale.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		/// <summary>
		/// This is a settable field that keeps whatever it was last given, since no wheel turns
		/// here; Unity computes rpm from the simulation and lets scripts only read it.
		/// </summary>
		public float rpm;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
	}

	public class Terrain : Behaviour
	{
		public float detailObjectDistance = 80f;
		public float treeDistance = 5000f;
	}

	public class AnimationState
	{
		public string name;
		public float length;
		private bool playing;
		private float startTime;

		// A played state stays enabled until its length has run.
		public bool enabled
		{
			get { return playing && Time.time < startTime + length; }
			set { playing = value; startTime = Time.time; }
		}
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddState(string name, float length) { states[name] = new AnimationState { name = name, length = length }; }
		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public bool Play(string name)
		{
			if (!states.ContainsKey(name)) return false;
			foreach (AnimationState s in states.Values) s.enabled = false;
			states[name].enabled = true;
			return true;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		// The clips played as one-shots, oldest first.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		/// <summary>
		/// Once a clip is playing, isPlaying stays true until Stop is called, looping or not;
		/// Unity's isPlaying turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { oneShots.Add(oneShot); }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		// The nearest active box the ray meets within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (GameObject go in Engine.sceneObjects)
			{
				if (!go.activeInHierarchy) continue;
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled) continue;
				Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) / 2f;
				Vector3 c = box.transform.position + box.center;
				// A ray that starts inside a box hits that box at distance 0, because near starts
				// at 0; Unity's Raycast does not report a collider the ray begins inside.
				if (HitBox(origin, d, c - half, c + half, out float distance) && distance <= maxDistance && (!found || distance < hit.distance))
				{
					found = true;
					hit.distance = distance;
					hit.point = origin + d * distance;
					hit.collider = box;
				}
			}
			return found;
		}

		private static bool HitBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float distance)
		{
			float near = 0f, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				near = System.Math.Max(near, t1);
				far = System.Math.Min(far, t2);
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}
}
