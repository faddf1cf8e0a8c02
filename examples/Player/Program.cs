// The start: does the Unity player's part. It builds the scenes, runs the frames and reads commands,
// one a line, from standard input (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The invariant culture makes float.Parse read "0.5" and printed numbers use a point, whatever the
// machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.SceneBuilder = Scenes.Build;
SceneManager.LoadScene("MenuScene");
string line;
// Runs until standard input ends; blank lines are skipped, and a failing command only prints its
// error and the loop goes on.
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) {
		continue;
	}
	try {
		Run(words);
	} catch (Exception e) {
		// Reflection's Invoke wraps a called method's exception in an outer one, so the inner
		// message is the one printed.
		Console.WriteLine("error: " + (e.InnerException ?? e).Message);
	}
}

void Run(string[] w){
	switch (w[0]) {
	case "wait":
		// wait SECONDS runs SECONDS × 30 frames of 1/30 s, rounded: "wait 0.5" gives 15 frames,
		// "wait 0.01" none.
		for (int i = (int)Math.Round(float.Parse(w[1]) * 30); i > 0; i--) {
			Engine.Frame(1 / 30f);
		}
		return;
	case "key":
		Input.Press(w[1]);
		return;
	case "mouse":
		Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
		return;
	case "load":
		// load SCENE [LEVEL]: the level is set before the load; without one it stays as it was.
		StaticVariables.iCurrentLevel = w.Length > 2 ? int.Parse(w[2]) : StaticVariables.iCurrentLevel;
		SceneManager.LoadScene(w[1]);
		return;
	case "show":
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
		foreach (GameObject go in Engine.objects.ToArray()) {
			if (go.transform.parent == null) {
				Show(go, "");
			}
		}
		return;
	}
	// After set the object name is the second word, otherwise the first; Targets gives null after
	// printing why.
	object[] targets = Targets(w[w[0] == "set" ? 1 : 0]);
	if (targets == null) {
		return;
	}
	if (w[0] == "set") {
		// set OBJECT MEMBER VALUE: the first target with a public field or a writable property of
		// that name takes the value, a field before a property.
		foreach (object target in targets) {
			FieldInfo field = target.GetType().GetField(w[2]);
			PropertyInfo property = target.GetType().GetProperty(w[2]);
			if (field != null) {
				field.SetValue(target, Parse(w[3], field.FieldType));
				return;
			} else if (property != null && property.CanWrite) {
				property.SetValue(target, Parse(w[3], property.PropertyType));
				return;
			}
		}
		Console.WriteLine("no member " + w[2] + " on " + w[1]);
		return;
	}
	// Otherwise OBJECT METHOD [ARG]: the first public method of that name taking as many
	// parameters as words follow, zero or one, is called, e.g. "UIHandler OnButtonClick Next".
	foreach (object target in targets) {
		foreach (MethodInfo method in target.GetType().GetMethods()) {
			ParameterInfo[] parameters = method.GetParameters();
			if (w.Length > 1 && method.Name == w[1] && parameters.Length == w.Length - 2 && parameters.Length < 2) {
				method.Invoke(target, parameters.Length == 0 ? null : new object[] { Parse(w[2], parameters[0].ParameterType) });
				return;
			}
		}
	}
	Console.WriteLine("no method " + (w.Length > 1 ? w[1] : "") + " on " + w[0]);
}

// The named object and its components.
object[] Targets(string name){
	GameObject go = Scenes.Find(name);
	if (!go) {
		Console.WriteLine("no object " + name);
		return null;
	}
	// The object comes first, so set and method calls try it before any of its components.
	return [go, .. go.GetComponents<Component>()];
}

object Parse(string value, Type type){
	if (type.IsEnum) {
		return Enum.Parse(type, value);
	}
	return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
}

void Show(GameObject go, string indent){
	// An inactive object is left out along with all its children.
	if (!go.activeSelf) {
		return;
	}
	string s = indent + go.name;
	Text text = go.GetComponent<Text>();
	Image image = go.GetComponent<Image>();
	CanvasGroup group = go.GetComponent<CanvasGroup>();
	Slider slider = go.GetComponent<Slider>();
	if (text) {
		s += " \"" + text.text + "\"";
	}
	if (image) {
		s += " fill " + image.fillAmount + (image.color.a < 1 ? " alpha " + image.color.a : "") + (image.enabled ? "" : " (hidden)");
	}
	if (group) {
		s += " alpha " + group.alpha;
	}
	if (slider) {
		s += " value " + slider.value;
	}
	Console.WriteLine(s);
	foreach (Transform child in go.transform) {
		Show(child.gameObject, indent + "  ");
	}
}
