// Stand-in for the Unity engine: objects, components, the life cycle and the frame loop, as far as
// the game's scripts use them. Nothing is rendered; the host (examples/Player) drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name = "";
		internal bool destroyed;

		static bool Alive(Object o){ return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o){ return Alive(o); }
		public static bool operator ==(Object a, Object b){ return Alive(a) ? (object)a == (object)b : !Alive(b); }
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override bool Equals(object o){ return base.Equals(o); }
		public override int GetHashCode(){ return base.GetHashCode(); }

		/// <summary>
		/// Destruction takes effect at once and OnDestroy is never called, unlike Unity, which
		/// calls OnDestroy and removes the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object o){
			if (!Alive(o)) return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy && ((Behaviour)c).enabled) ((MonoBehaviour)c).Call("OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (go.activeInHierarchy) Engine.Disable(go);
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			go.transform.parent = null;
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			Engine.objects.Remove(go);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			// Only a GameObject can be copied: any other Object makes Clone throw on null, unlike
			// Unity, which clones a component together with its game object and returns the copied
			// component.
			GameObject copy = Clone(original as GameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeSelf) Engine.Enable(copy);
			return copy as T;
		}

		static GameObject Clone(GameObject original, Transform parent){
			GameObject copy = new GameObject(original.name + (parent ? "" : "(Clone)"));
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			if (original.transform is RectTransform) copy.SetTransform(new RectTransform());
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				Component d = c.Copy();
				d.gameObject = copy;
				if (d is MonoBehaviour) ((MonoBehaviour)d).awoken = ((MonoBehaviour)d).started = false;
				copy.components.Add(d);
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		public static void DontDestroyOnLoad(Object o){
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.parent = null;
			go.kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }
		public string tag = "Untagged";
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name = "New Game Object", params Type[] types){
			this.name = name;
			activeSelf = true;
			SetTransform(new Transform());
			Engine.objects.Add(this);
			foreach (Type t in types) {
				if (t == typeof(RectTransform)) SetTransform(new RectTransform());
				else AddComponent(t);
			}
		}

		internal void SetTransform(Transform t){
			if (transform != null) components.Remove(transform);
			t.gameObject = this;
			components.Insert(0, t);
			transform = t;
		}

		public void SetActive(bool value){
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Engine.Enable(this);
			else if (was && !activeInHierarchy) Engine.Disable(this);
		}

		public Component AddComponent(Type type){
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour) Engine.Wake((MonoBehaviour)c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }
		public Component GetComponent(Type type){
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				foreach (Component c in components) if (c is T) found.Add((T)c);
				foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>
		/// The options argument is ignored, so a message that no script receives passes silently,
		/// whereas Unity logs an error under RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver){
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).Call(methodName, value);
		}
		public void SendMessage(string methodName, SendMessageOptions options){ SendMessage(methodName, null, options); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options){ gameObject.SendMessage(methodName, options); }
		internal Component Copy(){ return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal bool Call(string method, object value = null){
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return true;
		}

		public void Invoke(string methodName, float time){ Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time }); }
		public void CancelInvoke(string methodName){ Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }

		/// <summary>
		/// Only WaitForSeconds sets a delay. A yielded IEnumerator is never run and the routine
		/// resumes as after yield null, unlike Unity, which waits for the nested routine to finish.
		/// </summary>
		public void StartCoroutine(IEnumerator routine){ Engine.Step(new Engine.Pending { owner = this, routine = routine }); }

		public static void print(object message){ Debug.Log(message); }
	}

	// The host's side: what the Unity player does around the scripts.
	public static class Engine {
		public class Pending { public MonoBehaviour owner; public string method; public IEnumerator routine; public float due; }
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>(), routines = new List<Pending>();
		internal static bool inFrame;
		// Builds a scene by name, as the scene file would.
		public static Action<string> SceneBuilder;

		internal static void Wake(MonoBehaviour m){
			if (!m.awoken) { m.awoken = true; m.Call("Awake"); }
			if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) m.Call("OnEnable");
		}

		internal static void Enable(GameObject go){
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && go.activeInHierarchy) Wake((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Enable(child.gameObject);
		}

		internal static void Disable(GameObject go){
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) ((MonoBehaviour)c).Call("OnDisable");
			foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Disable(child.gameObject);
			invokes.RemoveAll(p => !p.owner.gameObject.activeInHierarchy);
			routines.RemoveAll(p => !p.owner.gameObject.activeInHierarchy);
		}

		static void Each(Action<MonoBehaviour> action){
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).enabled && go.activeInHierarchy) action((MonoBehaviour)c);
		}

		internal static void Step(Pending p){
			if (!p.owner || !p.owner.gameObject.activeInHierarchy) return;
			if (!p.routine.MoveNext()) return;
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			p.due = Time.time + (wait != null ? wait.seconds : 0);
			routines.Add(p);
		}

		// Runs one frame of the given length in seconds.
		public static void Frame(float seconds){
			inFrame = true;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Each(m => { if (!m.started) { m.started = true; m.Call("Start"); } });
			// FixedUpdate runs exactly once per frame with the frame's own deltaTime, unlike
			// Unity, which runs it on a fixed time step, zero or several times per frame.
			Each(m => { if (m.started) m.Call("FixedUpdate"); });
			Each(m => { if (m.started) m.Call("Update"); });
			foreach (Pending p in invokes.ToArray()) {
				if (p.due > Time.time || !invokes.Remove(p)) continue;
				if (p.owner && p.owner.gameObject.activeInHierarchy) p.owner.Call(p.method);
			}
			foreach (Pending p in routines.ToArray()) if (p.due <= Time.time && routines.Remove(p)) Step(p);
			Each(m => { if (m.started) m.Call("LateUpdate"); });
			Input.EndFrame();
			inFrame = false;
			SceneManagement.SceneManager.Apply();
		}
	}
}
