// Stand-in for the engine's sound and drawing components (UnityEngine: AudioSource, AudioClip,
// Renderer, Material, LineRenderer, TrailRenderer, Animation, Camera): no sound or picture is
// made; what played and what was set is kept so a run can tell.
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>Every clip this source played, in order.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip> ();
		public void Play () { isPlaying = true; Played.Add (clip); }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { Played.Add (clip); }
		public void PlayOneShot (AudioClip clip, float volumeScale) { Played.Add (clip); }
	}

	public class Material {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2 (1, 1);
		public void SetTextureOffset (string name, Vector2 offset) { mainTextureOffset = offset; }
		public void SetTextureScale (string name, Vector2 scale) { mainTextureScale = scale; }
		internal Material Copy () { return (Material)MemberwiseClone (); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		/// <summary>One material unless the host gives the object more.</summary>
		public Material[] materials = { new Material () };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class LineRenderer : Renderer {
		public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3> ();
		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
		public void SetWidth (float start, float end) { }
	}

	public class TrailRenderer : Renderer {
		public float time = 1f;
	}

	/// <summary>A clip's playback state; clips are art, so each is one second long.</summary>
	public class AnimationState {
		public float time, speed = 1f, length = 1f;
	}

	public class Animation : Behaviour {
		/// <summary>Clip names played, in order (clips are art: there is no motion).</summary>
		public readonly List<string> Played = new List<string> ();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public AnimationState this[string name] {
			get { return states.TryGetValue (name, out AnimationState s) ? s : states[name] = new AnimationState (); }
		}
		public bool Play (string animation) { Played.Add (animation); return true; }
	}

	/// <summary>Shows the world rectangle centred on its position, 2 x halfHeight high, at the screen's aspect.</summary>
	public class Camera : Behaviour {
		public float halfHeight = 100f;
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width * 2f - 1f) * halfWidth, c.y + (p.y / Screen.height * 2f - 1f) * halfHeight, p.z);
		}
	}
}
