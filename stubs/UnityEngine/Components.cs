// Stand-in for the Unity engine: the built-in components, UI, physics queries and scene loading that
// the game's scripts use. Nothing here renders, plays sound or simulates physics.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header){} }
	public class SerializeField : Attribute {}
	public class HideInInspector : Attribute {}
	public struct LayerMask {}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>()) return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class AudioClip : Object {}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip, lastOneShot;
		public float volume = 1, time, pitch = 1;
		public bool loop, isPlaying;
		/// <summary>
		/// Play and Stop only set the flag, so nothing sounds, and isPlaying stays true after the
		/// clip would end, unlike Unity, which clears it when a clip that does not loop finishes.
		/// </summary>
		public void Play(){ isPlaying = true; }
		public void Stop(){ isPlaying = false; }
		public void PlayOneShot(AudioClip clip){ lastOneShot = clip; }
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value){ bools[name] = value; }
		public bool GetBool(string name){ return bools.TryGetValue(name, out bool v) && v; }
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public float speed = 1, time, length;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		float startTime, startedAt;
		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip(AnimationClip clip, string newName){ states[newName] = new AnimationState { length = clip.length }; }
		public void Play(string name){ playing = states[name]; startTime = playing.time; startedAt = Time.time; }
		public void Stop(){ playing = null; }
		public bool isPlaying { get { return playing != null && startTime + (Time.time - startedAt) * playing.speed < playing.length; } }
	}

	public class ParticleSystem : Component {
		public int emitted;
		public void Emit(int count){ emitted += count; }
	}

	public class Renderer : Behaviour {}
	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}

	public class Rigidbody : Component {
		/// <summary>
		/// Both force calls have empty bodies in this stub, unlike Unity, which pushes or spins the
		/// body in its own local frame.
		/// </summary>
		public void AddRelativeForce(Vector3 force){}
		public void AddRelativeTorque(Vector3 torque){}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	public class Collider : Behaviour {}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	// The ground is the plane y = 0.
	public class CharacterController : Collider {
		public bool isGrounded { get; private set; }
		/// <summary>
		/// Moves straight by the motion, with no collision except the ground plane, unlike Unity,
		/// which stops at other colliders.
		/// </summary>
		public void Move(Vector3 motion){
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		// Nearest active sphere collider on the ray, within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit { distance = maxDistance };
			direction = direction.normalized;
			foreach (GameObject go in Engine.objects) {
				SphereCollider s = go.GetComponent<SphereCollider>();
				if (!s || !s.enabled || !go.activeInHierarchy) continue;
				Vector3 toCenter = go.transform.position - origin;
				float along = Vector3.Dot(toCenter, direction);
				float inside = s.radius * s.radius - (toCenter.magnitude * toCenter.magnitude - along * along);
				if (inside < 0) continue;
				float distance = along - (float)Math.Sqrt(inside);
				if (distance < 0 || distance > hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance, collider = s };
			}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		float _fillAmount = 1;
		public Color color = new Color(1, 1, 1, 1);
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}

	public class Slider : Behaviour {
		public float value;
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static Scene active;
		static string pending;

		public static Scene GetActiveScene(){ return active; }

		// Takes effect at the end of the frame; at once when no frame runs.
		public static void LoadScene(string sceneName){
			pending = sceneName;
			if (!Engine.inFrame) Apply();
		}

		internal static void Apply(){
			if (pending == null) return;
			foreach (GameObject go in Engine.objects.ToArray())
				if (go && go.transform.parent == null && !go.kept) Object.Destroy(go);
			active.name = pending;
			pending = null;
			Engine.SceneBuilder(active.name);
		}
	}
}
