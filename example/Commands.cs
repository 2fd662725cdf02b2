// The typed commands of the start (see README), kept apart from the console so the tests can
// drive the game with the same words. Paced, `wait` runs its frames at 60 a second of wall-clock
// time; unpaced, as fast as they go.
using System;
using Object = UnityEngine.Object;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Commands {
	readonly bool paced;

	/// <summary>Loads scene 0, the main menu, as the player does at launch.</summary>
	public Commands(bool paced) {
		this.paced = paced;
		Application.LoadLevel(0);
		Step();
	}

	/// <summary>Runs one frame, and one more after each that loaded a scene, so its Start calls ran.</summary>
	static void Step() {
		while (Host.Frame()) { }
	}

	public string Run(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "click":
				Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg && Clickable(b));
				if (button == null) return "No button '" + arg + "' to click here";
				button.onClick.Invoke();
				break;
			case "toggle":
				Toggle toggle = Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => t.name == arg && Clickable(t));
				if (toggle == null) return "No toggle '" + arg + "' here";
				toggle.isOn = !toggle.isOn;
				break;
			case "press":
			case "release":
				if (!(words[0] == "press" ? Input.Press(arg) : Input.Release(arg))) return "No key or button '" + arg + "'";
				break;
			case "axis":
				string[] axis = arg.Split(' ');
				if (axis.Length != 2 || !float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) return "Usage: axis NAME VALUE";
				if (!Input.SetAxis(axis[0], value)) return "No axis '" + axis[0] + "'";
				break;
			case "wait":
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "Usage: wait SECONDS";
				var clock = Stopwatch.StartNew();
				for (int frame = 1; frame <= seconds * 60 && !Host.quit; frame++) {
					Host.Frame();
					if (paced && clock.Elapsed.TotalSeconds < frame / 60.0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(frame / 60.0) - clock.Elapsed);
				}
				return "";
			case "show":
				return Show();
			case "inspect":
				return Inspect(arg);
			case "quit":
				Host.quit = true;
				return "";
			default:
				return "Unknown command '" + words[0] + "'; try click, toggle, press, release, axis, wait, show, inspect, quit";
		}
		Step();
		return "";
	}

	static bool Clickable(Behaviour b) => b.enabled && CanvasOf(b.transform)?.enabled != false;
	static Canvas CanvasOf(Transform t) => t == null ? null : t.GetComponent<Canvas>() ?? CanvasOf(t.parent);

	/// <summary>The enabled canvases with their enabled buttons, toggles and texts, the visible
	/// GUITexts, then time, volume and mixer snapshot.</summary>
	static string Show() {
		var lines = new System.Collections.Generic.List<string>();
		foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>().Where(c => c.enabled)) {
			lines.Add("[" + canvas.name + "]");
			lines.AddRange(canvas.GetComponentsInChildren<Button>().Where(b => b.enabled).Select(b => "  (" + b.name + ")"));
			lines.AddRange(canvas.GetComponentsInChildren<Toggle>().Select(t => "  [" + (t.isOn ? "x" : " ") + "] " + t.name));
			lines.AddRange(canvas.GetComponentsInChildren<Text>().Where(t => t.text != "").Select(t => "  " + t.text));
		}
		lines.AddRange(Object.FindObjectsOfType<GUIText>().Where(g => g.enabled && g.text != "").Select(g => g.text));
		lines.Add(FormattableString.Invariant($"time scale {Time.timeScale}, volume {AudioListener.volume}, snapshot {AudioMixerSnapshot.current?.name ?? "none"}"));
		return string.Join(Environment.NewLine, lines);
	}

	/// <summary>An object's pose and the public fields and properties, static ones included, of
	/// its components.</summary>
	static string Inspect(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) return "No object '" + name + "'";
		string text = go.name + " at " + go.transform.position + ", rotation " + go.transform.eulerAngles + (go.tag != "Untagged" ? ", tag " + go.tag : "");
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform))) {
			MemberInfo[] members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
				.Where(m => (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0) && m.DeclaringType.IsSubclassOf(typeof(Component))
					&& m.DeclaringType != typeof(MonoBehaviour) && m.DeclaringType != typeof(Photon.MonoBehaviour)).ToArray();
			text += Environment.NewLine + "  " + c.GetType().Name + ": " + string.Join(", ", members.Select(m => m.Name + " " + Format(m, c)));
		}
		return text;
	}

	static string Format(MemberInfo member, object target) {
		object value;
		try { value = member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target); }
		catch (TargetInvocationException) { return "?"; }
		return value switch {
			null => "null",
			Object o => o.name,
			float f => f.ToString("0.##", CultureInfo.InvariantCulture),
			string s => "\"" + s + "\"",
			IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(i => i is Object o ? o.name : i)) + "]",
			_ => value.ToString(),
		};
	}
}
