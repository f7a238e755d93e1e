// Stand-in for the Unity 4 engine (not Unity): audio, animation, navigation, physics, cameras,
// renderers, UnityEngine.UI.Text, UnityEngine.EventSystems and Social (a local sign-in stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// what plays is logged with the clip's name
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float minDistance = 1f;
		public bool isPlaying;

		/// <summary>
		/// Play only sets isPlaying and logs the clip, and isPlaying stays true until Stop. In
		/// Unity, isPlaying turns false once a non-looping clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound " + (clip ? clip.name : "none") + " at volume " + AudioListener.volume); }
	}

	public enum PlayMode { StopAll }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, normalizedTime, length;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }
		/// <summary>
		/// Switches to the clip at once, ignoring fadeLength and mode, unlike Unity, which blends
		/// over fadeLength.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { playing = this[animation]; }

		// the playing state runs to its end, then stops at 0
		internal override void tick()
		{
			if (playing == null) return;
			playing.normalizedTime += Time.deltaTime * playing.speed / playing.length;
			if (playing.normalizedTime < 1f) return;
			playing.normalizedTime = 0f;
			playing = null;
		}

		internal override Component copy()
		{
			var a = (Animation)base.copy();
			a.states = states.Select(s => new AnimationState { name = s.name, speed = s.speed, length = s.length }).ToList();
			a.playing = null;
			return a;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
	}

	// moves straight toward the destination, facing the way it moves
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		bool moving;

		/// <summary>
		/// Always accepts the target and returns true. Unity's agent follows a path on the NavMesh
		/// and returns false when it cannot request one.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			moving = true;
			return true;
		}

		public void Stop() { moving = false; }
		public void Resume() { moving = true; }

		internal override void tick()
		{
			float step = speed * Time.deltaTime;
			if (!enabled || !moving || step <= 0f) return;
			Vector3 way = destination - transform.position, flat = new Vector3(way.x, 0f, way.z);
			moving = way.magnitude > step;
			transform.position = moving ? transform.position + way.normalized * step : destination;
			if (flat.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// Moves by velocity alone, with no gravity or collisions, unlike Unity's Rigidbody, which
		/// falls under gravity by default.
		/// </summary>
		internal override void tick() { transform.position = transform.position + velocity * Time.deltaTime; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual float reach { get { return 0f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float reach { get { return radius; } }
	}

	// taken as the sphere around the capsule
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		internal override float reach { get { return Mathf.Max(radius, height / 2f); } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics
	{
		// the nearest enabled collider of an active object
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction), off = Vector3.Dot(to, to) - along * along, r = c.reach;
				// Each collider counts as a sphere of its reach around its object's position, with
				// no distance limit. Unity tests the collider's real shape.
				if (!c.enabled || off > r * r) continue;
				float d = along - Mathf.Sqrt(r * r - off);
				if (d >= 0f && d < hitInfo.distance) hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	// a perspective camera; screen points from the bottom left
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		float focal { get { return Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + l.x * focal / l.z, Screen.height / 2f + l.y * focal / l.z, l.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, focal));
		}
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	// signs the player in at once and logs each call with its values
	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Social.localUser.Authenticate");
			callback(true);
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social.ReportProgress " + achievementID + " " + progress);
			callback(localUser.authenticated);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social.ReportScore " + score + " " + board);
			callback(localUser.authenticated);
		}

		public static void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI"); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	// empty, so that the using compiles
	class EventSystem { }
}
