using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: loads the scenes (optional first argument: the build index to load first, 0 by
/// default) and plays them on commands read one a line from standard input.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Scenes.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>Runs one command: wait S, click, press, release, touch, enter or show NAME, or back.</summary>
	public static void Do(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string verb = words[0], name = words.Length > 1 ? words[1].Trim() : "";
		if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			Host.Run(seconds);
			return;
		}
		if (verb == "back") {
			Host.Key(KeyCode.Escape);
			Host.Frame();
			return;
		}
		if (Array.IndexOf(new[] { "click", "press", "release", "touch", "enter", "show" }, verb) < 0) {
			Console.WriteLine("Not a command: " + line);
			return;
		}
		GameObject target = Find(name);
		if (target == null) {
			Console.WriteLine("Not in the scene: " + name);
			return;
		}
		Vector3 point = ScreenPoint(target);
		switch (verb) {
			case "click":
				Host.Mouse(point, true);
				Host.Frame();
				Host.Mouse(point, false);
				break;
			case "press":
			case "release":
				Host.Mouse(point, verb == "press");
				break;
			case "touch":
				Host.AddTouch(new Vector2(point.x, point.y), TouchPhase.Began);
				Host.Frame();
				Host.AddTouch(new Vector2(point.x, point.y), TouchPhase.Ended);
				break;
			case "enter":
				GameObject zone = Host.objects.Find(o => o.name == name && o.GetComponent<BoxCollider>() != null && o.GetComponent<BoxCollider>().enabled);
				if (zone == null) {
					Console.WriteLine("No zone " + name + " with its collider on");
					return;
				}
				GameObject.FindWithTag("Plane").transform.position = zone.transform.position;
				break;
			case "show":
				Show(target);
				return;
		}
		Host.Frame();
	}

	/// <summary>The active object of that name, else a hidden one.</summary>
	public static GameObject Find(string name) {
		return GameObject.Find(name) ?? Host.objects.Find(o => o.name == name);
	}

	/// <summary>Where the object stands on the screen of the UI camera, or in level selection of Camera.main.</summary>
	static Vector3 ScreenPoint(GameObject target) {
		GameObject ui = GameObject.FindWithTag("uicamera");
		Transform view = ui ? ui.transform : Camera.main.transform;
		Vector3 d = target.transform.position - view.position;
		return new Vector3(Vector3.Dot(d, view.rotation * Vector3.right), Vector3.Dot(d, view.rotation * Vector3.up), 0);
	}

	static void Show(GameObject o) {
		Vector3 f = o.transform.forward;
		double heading = (Math.Atan2(f.x, f.z) * 180 / Math.PI + 360) % 360;
		string line = o.name + ": " + (o.activeInHierarchy ? "shown" : "hidden") + " at " + o.transform.position + ", heading " + heading.ToString("F1", CultureInfo.InvariantCulture);
		TextMesh text = o.GetComponent<TextMesh>();
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
		BoxCollider box = o.GetComponent<BoxCollider>();
		PlaneControl plane = o.GetComponent<PlaneControl>();
		if (text) line += ", text \"" + text.text + "\"";
		if (sprite) line += ", sprite " + (sprite.sprite ? sprite.sprite.name : "none") + (sprite.enabled ? "" : " (not drawn)");
		if (box) line += ", collider " + (box.enabled ? "on" : "off");
		if (plane) line += ", speed " + plane.speed.ToString("F1", CultureInfo.InvariantCulture);
		Console.WriteLine(line);
	}
}
