// Stand-in for the Unity engine's components and services that the scripts call: Transform,
// Camera, renderers, audio, 2D physics, Time, Application, Screen, Input, PlayerPrefs, Debug, WWW.
// Plain, but each does its real work; drawing and sound output are left out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; } = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				SetParentLocal(value);
				position = world;
				EngineHost.Activated(gameObject);
			}
		}

		internal void SetParentLocal(Transform newParent) {
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public Vector3 position {
			// World position here is the parent's position plus localPosition; unlike Unity, a
			// parent's rotation and scale neither turn nor scale its children.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Rotate(Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public bool orthographic = true;

		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whereas Unity reports the pixel size of the camera's
		/// viewport.
		/// </summary>
		public int pixelWidth {
			get { return 1280; }
		}

		public int pixelHeight {
			get { return 720; }
		}

		float UnitsPerPixel() {
			return 2f * orthographicSize / pixelHeight;
		}

		/// <summary>
		/// Works as an unrotated orthographic camera whatever orthographic holds; Unity also
		/// handles perspective and rotated cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen) {
			Vector3 center = transform.position;
			return new Vector3(center.x + (screen.x - pixelWidth / 2f) * UnitsPerPixel(), center.y + (screen.y - pixelHeight / 2f) * UnitsPerPixel(), screen.z + center.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world) {
			Vector3 center = transform.position;
			return new Vector3((world.x - center.x) / UnitsPerPixel() + pixelWidth / 2f, (world.y - center.y) / UnitsPerPixel() + pixelHeight / 2f, world.z - center.z);
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;

		public Material() {
		}

		public Material(Material source) {
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component {
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material sharedMaterial = new Material();
		Material ownMaterial;

		/// <summary>As in Unity, the first use gives this renderer its own copy of the shared material.</summary>
		public Material material {
			get {
				if (ownMaterial == null)
					ownMaterial = new Material(sharedMaterial);
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer {
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying { get; private set; }
		// How many times each clip, by its name, was played as a one-shot.
		public readonly Dictionary<string, int> oneShotsPlayed = new Dictionary<string, int>();

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot) {
			oneShotsPlayed.TryGetValue(oneShot.name, out int played);
			oneShotsPlayed[oneShot.name] = played + 1;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public enum ForceMode2D {
		Force,
		Impulse
	}

	public class Rigidbody2D : Component {
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		public Vector2 velocity;
		Vector2 force;

		public void AddForce(Vector2 addedForce, ForceMode2D mode) {
			if (mode == ForceMode2D.Impulse)
				velocity += addedForce / mass;
			else
				force += addedForce;
		}

		/// <summary>
		/// No gravity and no contacts are applied here, while Unity pulls non-kinematic bodies with
		/// Physics2D gravity and resolves collisions.
		/// </summary>
		internal void Step(float dt) {
			if (!isKinematic && gameObject.activeInHierarchy) {
				velocity += force / mass * dt;
				velocity *= 1f / (1f + drag * dt);
				transform.position = transform.position + (Vector3)(velocity * dt);
			}
			force = Vector2.zero;
		}
	}

	public static class Physics2D {
		/// <summary>Every active circle collider whose circle meets the given circle.</summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) {
			// Only circle colliders are found and no layer mask is taken; Unity's version returns
			// any kind of overlapping 2D collider.
			return EngineHost.components.OfType<CircleCollider2D>()
				.Where(c => ((Vector2)c.transform.position - point).magnitude <= radius + c.radius && c.gameObject.activeInHierarchy).ToArray<Collider2D>();
		}
	}

	public static class LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>
		/// Unknown names get new numbers from 8 upward here, while Unity returns -1 for a layer
		/// name that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName) {
			if (!layers.ContainsKey(layerName))
				layers[layerName] = 8 + layers.Count;
			return layers[layerName];
		}
	}

	public static class Time {
		public static float timeScale = 1f;

		public static float time {
			get { return (float)EngineHost.time; }
		}

		public static float deltaTime {
			get { return EngineHost.deltaTime; }
		}
	}

	public static class Application {
		public static int targetFrameRate;

		/// <summary>Opens the scene at the end of this frame.</summary>
		public static void LoadLevel(string sceneName) {
			EngineHost.levelToLoad = sceneName;
		}

		public static void Quit() {
			EngineHost.quitRequested = true;
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum KeyCode {
		None,
		Escape
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		static KeyCode keyUp;
		static Touch[] touches = new Touch[0];

		/// <summary>Host API: the key released and the touches of the next frame.</summary>
		public static void SetFrame(KeyCode keyUpRec, params Touch[] touchesRec) {
			keyUp = keyUpRec;
			touches = touchesRec;
		}

		internal static void Clear() {
			SetFrame(KeyCode.None);
		}

		public static bool GetKeyUp(KeyCode key) {
			return key != KeyCode.None && key == keyUp;
		}

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		/// <summary>Host API: the file the values are saved in.</summary>
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Values() {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(path)) {
					foreach (string line in File.ReadAllLines(path)) {
						int split = line.IndexOf('=');
						if (split > 0)
							values[line.Substring(0, split)] = line.Substring(split + 1);
					}
				}
			}
			return values;
		}

		/// <summary>Host API: forgets the loaded values, so the next read comes from the file at path.</summary>
		public static void Reload() {
			values = null;
		}

		public static int GetInt(string key) {
			string value;
			return Values().TryGetValue(key, out value) ? (int)float.Parse(value, CultureInfo.InvariantCulture) : 0;
		}

		public static float GetFloat(string key) {
			string value;
			return Values().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
		}

		public static void SetInt(string key, int value) {
			Values()[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) {
			Values()[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static void Save() {
			File.WriteAllLines(path, Values().Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}

	/// <summary>There is no stats server here: a request logs the address the game built and sends nothing.</summary>
	public class WWW {
		public WWW(string url) {
			Debug.Log("WWW " + url);
		}

		public static string EscapeURL(string s) {
			return Uri.EscapeDataString(s);
		}
	}
}
