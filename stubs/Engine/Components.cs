// Stand-in for the engine's built-in components and assets: colliders, character controller, camera,
// audio, animation, rendering state and text. They keep their state; nothing is simulated, heard or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		/// <summary>The box the collider fills, around the object's position.</summary>
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal bool Hit(Ray ray, out float distance)
		{
			Vector3 c = transform.position + center;
			float tmin = float.MinValue, tmax = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			distance = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < Math.Max(tmin, 0)) return false;
			distance = Math.Max(tmin, 0);
			return true;
		}
	}

	public class BoxCollider : Collider { }

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>Moves its object as asked and grounds it on the plane y = 0.</summary>
	public class CharacterController : Collider
	{
		public float height = 2;
		public float radius = 0.5f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			// This stub passes through every collider and stops only at the plane y 0, where it
			// counts as grounded. Unity's controller collides with the scene's colliders instead.
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			velocity = Time.deltaTime > 0 ? (p - transform.position) / Time.deltaTime : Vector3.zero;
			transform.position = p;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest collider box of an active object on the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.All()) {
				if (!go.activeInHierarchy) continue;
				Collider c = go.GetComponent<Collider>();
				float d;
				if (c != null && c.enabled && c.Hit(ray, out d) && d <= best) {
					best = d;
					found = true;
					hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
				}
			}
			return found;
		}
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	/// <summary>A plain orthographic camera: screen x, y are world x, y.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera") ?? GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		/// <summary>
		/// The ray always starts at z -10000 and runs along +z, ignoring the camera's transform and
		/// projection, unlike Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -10000), Vector3.forward); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x, p.y, p.z - transform.position.z); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Font : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader here, whereas Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
		}
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; textures.TryGetValue(propertyName, out t); return t; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material(Shader.Find("Diffuse"));
	}

	public static class Graphics
	{
		/// <summary>The last image effect pass (source, target, material), kept for the start to read.</summary>
		public static Material LastBlitMaterial { get; private set; }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { LastBlitMaterial = mat; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		public bool isPlaying { get; private set; }
		/// <summary>Clips played once through PlayOneShot, for the start to read.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// isPlaying stays true until Pause or Stop because clips never end here, while in Unity a
		/// non-looping clip stops at its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public int layer;
		public float speed = 1;
		public float weight;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip last played or faded in.</summary>
		public string current { get; private set; }
		public WrapMode wrapMode;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return current != null; } }
		/// <summary>
		/// Plays nothing here and only reports whether a clip is current, whereas Unity plays the
		/// default clip.
		/// </summary>
		public bool Play() { return current != null; }
		public bool Play(string name) { current = name; this[name].weight = 1; return true; }
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// The fade length is ignored and the clip switches at once, while Unity fades over that
		/// time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Blend(string name, float targetWeight, float fadeLength) { this[name].weight = targetWeight; }
		public void SyncLayer(int layer) { }
		public bool IsPlaying(string name) { return current == name; }
		public void Stop() { current = null; }
	}
}
