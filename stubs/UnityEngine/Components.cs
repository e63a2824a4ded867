// A plain stand-in of the Unity engine: the built-in components the scripts use, as state only
// (no renderer, sound or window). Physics and colliders work in x and y alone.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Rigidbody2D : Component
	{
		internal bool sleeping;
		internal GameObject support;

		public bool IsSleeping() { return sleeping; }
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collision2D(GameObject other) { gameObject = other; }
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>
	/// A box or a disc in x and y around the object's position plus center.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		protected float halfX, halfY, round;

		internal bool Contains(float x, float y)
		{
			return Overlaps(transform.position.x + center.x - x, transform.position.y + center.y - y, halfX, halfY, round, true);
		}

		internal bool Overlaps(Collider other)
		{
			return Overlaps(transform.position.x + center.x - other.transform.position.x - other.center.x,
				transform.position.y + center.y - other.transform.position.y - other.center.y,
				halfX + other.halfX, halfY + other.halfY, round + other.round, false);
		}

		static bool Overlaps(float dx, float dy, float hx, float hy, float r, bool edge)
		{
			float ox = Mathf.Max(Mathf.Abs(dx) - hx, 0), oy = Mathf.Max(Mathf.Abs(dy) - hy, 0);
			if (r == 0)
				return edge ? ox == 0 && oy == 0 : Mathf.Abs(dx) < hx && Mathf.Abs(dy) < hy;
			return edge ? ox * ox + oy * oy <= r * r : ox * ox + oy * oy < r * r;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size
		{
			get { return new Vector3(halfX * 2, halfY * 2, 0); }
			set { halfX = value.x / 2; halfY = value.y / 2; }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius { get { return round; } set { round = value; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		/// <summary>Screen x and y are world x and y; z is the camera's z plus the given z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x, position.y, transform.position.z + position.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float time;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.GetValueOrDefault(name); } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
		public void Play() { isPlaying = true; }
	}

	/// <summary>
	/// Plays on awake and stays alive for a second of game time after it starts, or until stopped.
	/// </summary>
	public class ParticleSystem : Component
	{
		float started;
		bool stopped;

		void Awake() { Play(); }
		public void Play() { started = Time.time; stopped = false; }
		public void Stop() { stopped = true; }
		public bool IsAlive() { return !stopped && Time.time - started < 1f; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>A named blank placeholder.</summary>
	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}
}
