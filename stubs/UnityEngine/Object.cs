// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours and transforms.
// It renders nothing; Host runs the frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object obj, float t = 0f) {
			// Even with t of 0, the object is removed at the coroutine pass of the next Frame,
			// after that frame's Updates, whereas Unity destroys it at the end of the current
			// frame.
			Host.Schedule(null, DestroyLater(obj, t));
		}

		static IEnumerator DestroyLater(Object obj, float t) {
			yield return new WaitForSeconds(t);
			obj.Remove();
		}

		internal virtual void Remove() {
			destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessageUpwards(string methodName) {
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour && Host.Call(c, methodName)) received = true;
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			// This matches the whole name, whereas Unity's GameObject.Find also reads a name
			// containing / as a path through the hierarchy.
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) {
			return Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		internal override void Remove() {
			base.Remove();
			foreach (Component c in components) c.destroyed = true;
			Host.objects.Remove(this);
			foreach (GameObject child in Host.objects.FindAll(o => o.transform.parent == transform)) child.Remove();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public void SendMessageUpwards(string methodName) {
			gameObject.SendMessageUpwards(methodName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Host.Flags).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine) {
			Host.Schedule(this, routine);
		}

		public void Invoke(string methodName, float time) {
			StartCoroutine(InvokeLater(methodName, time));
		}

		IEnumerator InvokeLater(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Host.Call(this, methodName);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			// The parent's localScale is not applied here, whereas Unity scales a child's offset
			// by it.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
