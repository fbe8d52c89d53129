// Stand-in for the Unity engine (UnityEngine): animation, physics, navigation, camera, audio,
// particles, quality settings and rendering state. Plain: nothing is drawn or heard; sounds,
// particles and quality changes are logged so that a run shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length;
		internal bool loop;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		/// <summary>Host API: a clip of this length that loops or plays once.</summary>
		public AnimationClip(string name, float length, bool loop)
		{
			this.name = name;
			this.length = length;
			this.loop = loop;
		}

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	[Serializable]
	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1;

		public float length { get { return clip.length; } }
		public float normalizedSpeed { get { return speed / clip.length; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> _states = new List<AnimationState>();
		AnimationState _current;
		string _queued;
		bool _autoPlayed;

		public void AddClip(AnimationClip clip, string newName)
		{
			_states.Add(new AnimationState { name = newName, clip = clip });
		}

		public IEnumerator GetEnumerator() { return _states.GetEnumerator(); }

		public AnimationState this[string name] { get { return _states.Find(s => s.name == name); } }

		public bool isPlaying { get { return _current != null; } }

		public bool IsPlaying(string name) { return _current != null && _current.name == name; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if(state == null)
				return false;
			_current = state;
			_queued = null;
			return true;
		}

		/// <summary>
		/// Both CrossFade forms switch to the clip at once, ignoring any fade length, unlike Unity,
		/// which blends over the fade time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		// Plays once the current clip has ended.
		public void CrossFadeQueued(string name)
		{
			if(_current == null)
				Play(name);
			else
				_queued = name;
		}

		internal override void Tick()
		{
			if(!_autoPlayed)
			{
				_autoPlayed = true;
				if(playAutomatically && _current == null)
					Play();
			}
			if(_current == null)
				return;
			AnimationState s = _current;
			float from = s.time;
			s.time += Time.deltaTime * s.speed;
			bool ended = !s.clip.loop && s.time >= s.clip.length;
			foreach(AnimationEvent e in s.clip.events)
				if(e.time > from && e.time <= s.time)
					gameObject.SendMessage(e.functionName);
			if(s.clip.loop && s.time >= s.clip.length)
				s.time %= s.clip.length;
			if(ended && _current == s)
			{
				s.time = 0;
				_current = null;
				if(_queued != null)
					Play(_queued);
			}
		}
	}

	/// <summary>
	/// Here Collider itself is a box aligned to the axes, with center and size, unlike Unity, where
	/// the base Collider has neither and BoxCollider holds them.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		// Distance along the ray to the box, or -1 where the ray misses it.
		internal float Intersect(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			Vector3 low = min, high = max;
			float[] lo = { low.x, low.y, low.z }, hi = { high.x, high.y, high.z };
			for(int i = 0; i < 3; i++)
			{
				if(Math.Abs(d[i]) < 1e-8f)
				{
					if(o[i] < lo[i] || o[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}

		internal bool Overlaps(Vector3 lo, Vector3 hi)
		{
			return lo.x <= max.x && hi.x >= min.x && lo.y <= max.y && hi.y >= min.y && lo.z <= max.z && hi.z >= min.z;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			RaycastHit[] hits = RaycastAll(ray);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every enabled collider on the ray, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach(Collider c in Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled))
			{
				float d = c.Intersect(ray);
				if(d >= 0)
					hits.Add(new RaycastHit { transform = c.transform, collider = c, distance = d, point = ray.GetPoint(d) });
			}
			// Sorting by distance belongs to this stub; Unity's RaycastAll returns hits in no set
			// order.
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public sealed class Collision
	{
		public GameObject gameObject;
	}

	public enum ForceMode { Force, Impulse }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		List<Collider> _touching = new List<Collider>();

		/// <summary>
		/// Mode and upward modifier are ignored, and inside the radius the full force goes straight
		/// into velocity. Unity instead weakens the push with distance and applies it through the
		/// given mode.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 away = transform.position - explosionPosition;
			if(away.magnitude <= explosionRadius)
				velocity += away.normalized * explosionForce;
		}

		// Moves with its velocity under gravity, and sends OnCollisionEnter on first contact with
		// another object's collider.
		internal override void Tick()
		{
			if(useGravity)
				velocity.y -= 9.81f * Time.deltaTime;
			// Contacts only send the message and bodies pass through each other, unlike Unity,
			// which pushes them apart.
			transform.position += velocity * Time.deltaTime;
			Collider own = collider;
			Vector3 lo = own != null ? own.min : transform.position, hi = own != null ? own.max : transform.position;
			foreach(Collider c in Engine.FindAll(typeof(Collider)).Cast<Collider>())
			{
				bool touching = c.enabled && c.gameObject != gameObject && c.Overlaps(lo, hi);
				if(touching && !_touching.Contains(c))
				{
					_touching.Add(c);
					Engine.Send(gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject }, false);
				}
				else if(!touching)
					_touching.Remove(c);
			}
		}
	}

	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;

		// Walks straight toward the destination, facing it.
		internal override void Tick()
		{
			Vector3 way = destination - transform.position;
			float stepLength = speed * Time.deltaTime;
			if(way.magnitude < 1e-4f)
				return;
			transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
			transform.position = way.magnitude <= stepLength ? destination : transform.position + way.normalized * stepLength;
		}
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		// Every point gives the ray along the camera's facing: the game aims at the centre alone.
		public Ray ViewportPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }

		/// <summary>
		/// The screen point is ignored here too, unlike Unity, which casts through that point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public sealed class AudioClip : Object
	{
		public float length;

		/// <summary>Host API: a clip of this name and length.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float _playingUntil = -1;

		public bool isPlaying { get { return clip != null && Time.time < _playingUntil; } }

		public void Play()
		{
			if(clip == null)
				return;
			_playingUntil = Time.time + clip.length;
			Log(clip);
		}

		public void PlayOneShot(AudioClip clip) { Log(clip); }

		void Log(AudioClip played) { Debug.Log("Sound: " + played.name + (volume == 0 ? " (volume 0)" : "")); }
	}

	public sealed class ParticleSystem : Component
	{
		public void Play() { Debug.Log("Particles: " + name + " play"); }
	}

	public static class QualitySettings
	{
		static int _level = 3;

		public static int GetQualityLevel() { return _level; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			_level = index;
			Debug.Log("Quality level: " + index);
		}
	}

	public sealed class Material : Object
	{
		Dictionary<string, float> _floats = new Dictionary<string, float>();

		/// <summary>Host API: a blank material.</summary>
		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			_floats = new Dictionary<string, float>(source._floats);
		}

		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials = new Material[0];

		/// <summary>
		/// Reading material returns the stored object itself, unlike Unity, which first copies a
		/// shared material for this renderer; here copies are made only when the object is cloned.
		/// </summary>
		public Material material { get { return _materials.FirstOrDefault(); } set { _materials = new[] { value }; } }
		public Material[] materials { get { return _materials; } set { _materials = value; } }

		// Each copy owns its materials.
		internal override void Cloned() { _materials = _materials.Select(m => new Material(m)).ToArray(); }
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[0];
		public float startWidth, endWidth;
		public Color startColor = Color.white, endColor = Color.white;

		public void SetVertexCount(int count) { Array.Resize(ref _positions, count); }
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
	}
}
