// A small replacement for the iTween plug-in: the calls the game's scripts make, each one a component
// on its target that tweens for "time" seconds after "delay" and then removes itself.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeOutBack, easeOutElastic }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float elapsed;
	bool begun, local;

	public static Hashtable Hash(params object[] args){
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args){ Add(target, "value", args); }
	public static void ScaleTo(GameObject target, Hashtable args){ Add(target, "scale", args); }
	public static void MoveTo(GameObject target, Hashtable args){ Add(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args){ Add(target, "rotate", args); }

	static void Add(GameObject target, string kind, Hashtable args){
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Get(string key, float value){
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : value;
	}

	void Begin(){
		begun = true;
		if (kind == "value") {
			from.x = Get("from", 0);
			to.x = Get("to", 0);
		} else if (kind == "scale") {
			from = transform.localScale;
			to = (Vector3)args["scale"];
		} else if (kind == "rotate") {
			from = transform.eulerAngles;
			to = (Vector3)args["rotation"];
		} else {
			local = args.Contains("islocal") && (bool)args["islocal"];
			from = local ? transform.localPosition : transform.position;
			// Only the x, y and z keys set the goal, so a position argument is ignored, unlike
			// iTween, which accepts one.
			to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		}
	}

	void Update(){
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0), time = Get("time", 1);
		if (elapsed < delay) {
			return;
		}
		if (!begun) {
			Begin();
		}
		float t = time > 0 ? Mathf.Min((elapsed - delay) / time, 1) : 1;
		Vector3 now = from + (to - from) * Ease(t);
		if (kind == "value") {
			GameObject receiver = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
			object value = args["from"] is int ? (object)(int)System.Math.Round(now.x) : now.x;
			if (args.Contains("onupdate")) {
				receiver.SendMessage((string)args["onupdate"], value);
			}
		} else if (kind == "scale") {
			transform.localScale = now;
		} else if (kind == "rotate") {
			transform.eulerAngles = now;
		} else if (local) {
			transform.localPosition = now;
		} else {
			transform.position = now;
		}
		if (t >= 1) {
			Destroy(this);
		}
	}

	float Ease(float t){
		// An absent easetype gives linear here, unlike iTween, whose default is easeOutExpo.
		EaseType ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		if (ease == EaseType.easeOutBack) {
			float s = 1.70158f;
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		}
		if (ease == EaseType.easeOutElastic && t > 0 && t < 1) {
			float p = 0.3f;
			return (float)(System.Math.Pow(2, -10 * t) * System.Math.Sin((t - p / 4) * 2 * System.Math.PI / p)) + 1;
		}
		return t;
	}
}
