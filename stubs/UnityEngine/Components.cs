// Stand-in for the Unity engine: the rendering, audio, physics and camera components, and the assets, holding their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object { public int width = 64, height = 64; }
	public class Texture2D : Texture { }
	public class Sprite : Object { public Rect textureRect = new Rect(0, 0, 64, 64); }
	public class AudioClip : Object { public float length = 1f; }
	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		// Visible while it lies within the main camera's view.
		public bool isVisible {
			// Only the object's centre is tested, against the main camera's orthographic
			// half-height and half-width, so a sprite partly on screen counts as hidden; Unity
			// tests the renderer's bounds against every camera.
			get {
				Camera cam = Camera.main;
				if (!cam) return false;
				Vector3 d = transform.position - cam.transform.position;
				return System.Math.Abs(d.x) <= cam.orthographicSize * Screen.width / Screen.height && System.Math.Abs(d.y) <= cam.orthographicSize;
			}
		}
	}
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}
	public class MeshRenderer : Renderer { }
	public class TextMesh : Component {
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}
	public class Light : Behaviour { }
	public class Canvas : Behaviour { public Camera worldCamera; }
	public class CanvasGroup : Behaviour {
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;
	}
	public class Animator : Behaviour {
		public float speed = 1f;
		public string currentState = "";
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public void SetInteger(string name, int value) => integers[name] = value;
		/// <summary>
		/// Only the name is kept and no clip runs, unlike Unity, which animates the object by the
		/// state.
		/// </summary>
		public void Play(string stateName) => currentState = stateName;
		public void Play(string stateName, int layer, float normalizedTime) => currentState = stateName;
	}
	public class ParticleSystem : Component {
		public float emissionRate;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Behaviour {
		public float volume = 1f, pitch = 1f, time;
		public AudioClip clip;
		public bool loop, isPlaying;
		public AudioClip lastOneShot;
		/// <summary>
		/// isPlaying stays true until Stop, while Unity clears it when a clip that does not loop
		/// ends; PlayOneShot only records the clip, with no sound.
		/// </summary>
		public void Play() { isPlaying = true; time = 0; }
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
		public void PlayOneShot(AudioClip clip, float volumeScale) => lastOneShot = clip;
	}
	public class AudioListener : Behaviour { public static float volume = 1f; }

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	// A body that the physics moves: trigger messages are sent when one of its colliders meets another.
	public class Rigidbody : Component { }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class Rigidbody2D : Component {
		public float gravityScale = 1f, torque;
		public Vector2 force;
		/// <summary>
		/// Forces only add up in the field and nothing moves, unlike Unity's physics.
		/// </summary>
		public void AddForce(Vector2 f) => force = force + f;
		public void AddTorque(float t) => torque += t;
	}

	// The view is the world: a screen point is the world point under it.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public static Camera main => Object.FindObjectsOfType<Camera>().OrderBy(c => c.tag == "MainCamera" ? 0 : 1).FirstOrDefault();
		public Ray ScreenPointToRay(Vector3 position) => new Ray(position, new Vector3(0, 0, 1));
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}
	public static class RectTransformUtility {
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = rect != null ? new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y) : screenPoint;
			return true;
		}
	}
}
// (AudioMixer: the game imports UnityEngine.Audio but uses none of it.)
namespace UnityEngine.Audio { public class AudioMixer : Object { } }
