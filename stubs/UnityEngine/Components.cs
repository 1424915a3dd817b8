// Stand-in for the Unity engine (UnityEngine): plain components and assets. Nothing is drawn or
// played; a Sprite or AudioClip is only a name, and a sound played prints a line.
namespace UnityEngine {
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool enabled = true;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Animator : Behaviour {
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) {
			Debug.Log("Sound: " + clip.name);
		}
	}
}
