// Stand-in for the rest of the Unity engine that the game's scripts call: time, touch input, the
// camera, logging, PlayerPrefs (kept in the file PlayerPrefs.txt in the working directory), Random,
// maths, Social, and the components that hold sound, sprites, meshes and 2D physics. Nothing is
// drawn or heard: a sprite, clip or animation is only its name and state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime => timeScale / 60f;
	}

	/// <summary>
	/// One screen unit is one world unit, centred on the camera.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		internal static bool touched;

		public static bool GetMouseButtonDown (int button) => button == 0 && touched;
	}

	public class Camera : Component {
		public static Camera main => Engine.scene.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

		public Vector3 ScreenToWorldPoint (Vector3 position) =>
			new Vector3 (position.x + transform.position.x, position.y + transform.position.y, position.z + transform.position.z);
	}

	public static class Debug {
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class Application {
		// There is no browser: the address is printed.
		public static void OpenURL (string url) => Console.WriteLine ("Open URL: " + url);
	}

	public static class Resources {
		// There is no art: a blank placeholder named after the path.
		public static T Load<T> (string path) where T : Object, new() => new T { name = path };
	}

	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static PlayerPrefs () => Load ();

		internal static void Load () {
			prefs = new Dictionary<string, object> ();
			if (!File.Exists (FileName)) return;
			foreach (string[] f in File.ReadAllLines (FileName).Select (l => l.Split ('\t')))
				prefs[f[0]] = f[1] == "int" ? int.Parse (f[2]) : (object)float.Parse (f[2], CultureInfo.InvariantCulture);
		}

		static void Save () => File.WriteAllLines (FileName, prefs.Select (p =>
			p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));

		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0f) => prefs.TryGetValue (key, out object v) && v is float f ? f : defaultValue;

		public static void SetInt (string key, int value) {
			prefs[key] = value;
			Save ();
		}

		public static void SetFloat (string key, float value) {
			prefs[key] = value;
			Save ();
		}

		public static void DeleteAll () {
			prefs.Clear ();
			Save ();
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) => random = new System.Random (seed);

		// The int form excludes max; the float form includes it.
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (max - min) * (random.Next (1 << 24) / (float)((1 << 24) - 1));
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;

		public static float Pow (float f, float p) => (float)Math.Pow (f, p);
		public static float Abs (float f) => Math.Abs (f);
		public static float Atan (float f) => (float)Math.Atan (f);

		public static float MoveTowards (float current, float target, float maxDelta) =>
			Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
	}

	public record struct Vector2 (float x, float y) {
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public static float Distance (Vector2 a, Vector2 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) => Vector3.MoveTowards (current, target, maxDistanceDelta);
	}

	public record struct Vector3 (float x, float y, float z) {
		/// <summary>
		/// Lands exactly on the target once it is within one step.
		/// </summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float dist = (float)Math.Sqrt (dx * dx + dy * dy + dz * dz);
			if (dist <= maxDistanceDelta || dist == 0f) return target;
			return new Vector3 (current.x + dx / dist * maxDistanceDelta, current.y + dy / dist * maxDistanceDelta, current.z + dz / dist * maxDistanceDelta);
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color white => new Color (1f, 1f, 1f, 1f);
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	// No animation runs here.
	public class Animator : Component {
		public void Play (string stateName) { }
		public void SetInteger (string name, int value) { }
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public Color[] colors;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	/// <summary>
	/// Falls under gravity times gravityScale.
	/// </summary>
	public class Rigidbody2D : Component {
		public float gravityScale = 1f;
		internal float fallSpeed;
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	/// <summary>
	/// A box of size centred on the object's position.
	/// </summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1f, 1f);

		internal bool Overlaps (BoxCollider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs (a.x - b.x) * 2 < size.x + other.size.x && Math.Abs (a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	/// <summary>
	/// A scene load: progress is 0.9 once loaded; the switch comes at the end of the frame in which
	/// allowSceneActivation is true.
	/// </summary>
	public class AsyncOperation {
		public float progress;
		public bool allowSceneActivation = true;
		internal string sceneName;
	}

	/// <summary>
	/// Forwards to the active platform, which Play Games' Activate sets.
	/// </summary>
	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) => Active.ReportProgress (achievementID, progress, callback);
		public static void ShowLeaderboardUI () => Active.ShowLeaderboardUI ();
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI ();
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI ();
		void ShowAchievementsUI ();
	}
}
