// Stand-in for the Unity engine's objects and player loop: scene objects with components, a
// parent/child hierarchy, Start/Update, coroutines, falling bodies, trigger colliders and touches.
// There is no renderer: art and animation are not drawn. Engine is what the host (example/) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// A missing or destroyed object is false, as in Unity.
		public static implicit operator bool (Object obj) => obj != null && !obj.destroyed;

		/// <summary>
		/// Puts an active clone of a GameObject into the scene, its components' state copied.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original;
			GameObject clone = new GameObject (from.name + "(Clone)") { tag = from.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in from.components.Where (k => !(k is Transform)))
				clone.components.Add (c.CloneTo (clone));
			return clone;
		}

		/// <summary>
		/// Takes a GameObject and its children out of the scene.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = (GameObject)obj;
			foreach (GameObject g in Engine.scene.Where (g => g.IsIn (go)).ToList ()) {
				g.destroyed = true;
				Engine.scene.Remove (g);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		/// <summary>
		/// A new object goes into the scene.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => active = value;

		/// <summary>
		/// A Transform subclass (RectTransform) replaces the object's Transform, as on a UI object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			if (c is Transform t) {
				components.Remove (transform);
				t.parent = transform?.parent;
				transform = t;
			}
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// This object and its children, active ones only.
		/// </summary>
		public T[] GetComponentsInChildren<T> () =>
			Engine.scene.Where (g => g.activeInHierarchy && g.IsIn (this)).SelectMany (g => g.components.OfType<T> ()).ToArray ();

		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();

		internal bool IsIn (GameObject root) {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject == root) return true;
			return false;
		}

		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();

		internal Component CloneTo (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			if (c is MonoBehaviour b) b.started = false;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield; `yield return null` resumes it next frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) Engine.coroutines.Add ((this, routine));
		}

		internal void Call (string method, params object[] args) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	/// <summary>
	/// The host's side of the engine: the scene, frames, touches and scene switches.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> scene = new List<GameObject> ();
		public static string sceneName;
		/// <summary>
		/// Builds the named scene's objects; the host sets it.
		/// </summary>
		public static Action<string> buildScene;

		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)> ();
		internal static AsyncOperation loading;
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		static Vector2? touch;

		/// <summary>
		/// A fresh start of the game: normal time, no touch, no sign-in, PlayerPrefs read from their file.
		/// </summary>
		public static void Reset () {
			Time.timeScale = 1;
			touch = null;
			Social.Active = null;
			PlayerPrefs.Load ();
		}

		public static void LoadScene (string name) {
			foreach (GameObject go in scene) go.destroyed = true;
			scene.Clear ();
			coroutines.Clear ();
			touching.Clear ();
			loading = null;
			sceneName = name;
			buildScene (name);
		}

		/// <summary>
		/// Touches the screen at a world point on the next frame.
		/// </summary>
		public static void Touch (float x, float y) => touch = new Vector2 (x, y);

		public static void Frame () {
			if (touch is Vector2 t && Camera.main is Camera camera) {
				Vector3 cam = camera.transform.position;
				Input.mousePosition = new Vector3 (t.x - cam.x, t.y - cam.y, 0f);
				Input.touched = true;
			}
			touch = null;

			List<MonoBehaviour> behaviours = scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call ("Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.gameObject.activeInHierarchy) b.Call ("Update");
			foreach (var c in coroutines.ToList ())
				if (!c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext ()) coroutines.Remove (c);

			Physics ();
			Input.touched = false;
			if (loading != null && loading.allowSceneActivation) LoadScene (loading.sceneName);
		}

		static void Physics () {
			List<GameObject> live = scene.Where (g => g.activeInHierarchy).ToList ();
			foreach (Rigidbody2D body in live.Select (g => g.GetComponent<Rigidbody2D> ()).Where (r => r != null)) {
				body.fallSpeed += 9.81f * body.gravityScale * Time.deltaTime;
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3 (p.x, p.y - body.fallSpeed * Time.deltaTime, p.z);
			}

			List<BoxCollider2D> colliders = live.Select (g => g.GetComponent<BoxCollider2D> ()).Where (c => c != null).ToList ();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			foreach (BoxCollider2D trigger in colliders.Where (c => c.isTrigger))
				foreach (BoxCollider2D other in colliders)
					if (other != trigger && trigger.Overlaps (other)) now.Add ((trigger, other));
			foreach (var (trigger, other) in now.Where (p => !touching.Contains (p)))
				foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour> ())
					b.Call ("OnTriggerEnter2D", other);
			touching = now;
		}
	}
}
