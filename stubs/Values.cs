// Stands in for the Unity engine: values, time, renderers, sound, UI text, saving and scene loading, plainly, for BRIX.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}
	}

	// holds its Euler angles, which is all the scripts ask of a rotation
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static readonly Quaternion identity = new Quaternion();
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
		public static int RoundToInt (float f) {
			return (int)Math.Round(f);
		}
		public static float Abs (float f) {
			return Math.Abs(f);
		}
		public static float Sign (float f) {
			return f < 0f ? -1f : 1f;
		}
		public static float Clamp (float f, float min, float max) {
			return Math.Clamp(f, min, max);
		}
		public static float Sqrt (float f) {
			return (float)Math.Sqrt(f);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range (float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	// the host advances it each frame
	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Application {
		static string path;
		// a folder under the user's home; a test may point it elsewhere
		public static string persistentDataPath {
			get { return path ?? (path = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".brix")).FullName); }
			set { path = value; }
		}
	}

	public static class JsonUtility {
		static JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson (object obj) {
			// System.Text.Json also writes public properties, unlike Unity's JsonUtility, which
			// takes only public or serialized fields.
			return JsonSerializer.Serialize(obj, obj.GetType(), fields);
		}
		// text that is not JSON throws ArgumentException, as Unity's does
		public static T FromJson<T> (string json) {
			try {
				return JsonSerializer.Deserialize<T>(json, fields);
			}
			catch (JsonException e) {
				throw new ArgumentException(e.Message);
			}
		}
	}

	public class Material {
		public Color color;
	}

	public class Sprite : Object {
	}

	public class Renderer : Behaviour {
		Material own;
		public Material material {
			get { return own ?? (own = new Material()); }
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color;
		public Sprite sprite;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer {
	}

	// there is no sound device here
	public class AudioSource : Behaviour {
		public void Play () {
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Transform rectTransform {
			get { return transform; }
		}
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Additive }

	public static class SceneManager {
		// the host registers each scene's builder under its build index
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static void LoadSceneAsync (int sceneBuildIndex, LoadSceneMode mode) {
			// Builds the scene at once, inside the call, and returns nothing, unlike Unity, which
			// loads it over later frames and returns an AsyncOperation.
			scenes[sceneBuildIndex]();
		}
	}
}
