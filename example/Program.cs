/*
 * Drives the game from standard input. Main starts a scene through Scenes.Start, then reads one
 * command a line: it runs frames with Engine.Frame, queues a touch with Engine.Touch, calls a
 * script method through Press, or prints the visible state through Show. A touch from "tap" is
 * only used when a later "frames" runs Engine.Frame, so "tap 1 2" alone changes nothing yet.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: opens a scene, runs frames and turns typed lines into what a player does.
/// </summary>
public static class Program {
	const string Usage = "commands: frames N | tap X Y | press OBJECT METHOD [INT] | show | quit";

	public static void Main (string[] args) {
		// Invariant culture makes float.Parse of "tap" arguments and every number Show prints use
		// a dot as decimal mark, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// With no argument the game opens at GameScene; passing LoadingScene starts it at the
		// loading bar instead.
		Scenes.Start (args.Length > 0 ? args[0] : "GameScene");
		Console.WriteLine (Usage);
		string line;
		// Ends at end of input or at a line that trims to exactly "quit"; "quit now" falls through
		// to the usage line.
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			// RemoveEmptyEntries keeps repeated spaces from making empty words, so a blank line
			// gives no words and is skipped.
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (w.Length == 0) continue;
				else if (w[0] == "frames") for (int n = int.Parse (w[1]); n > 0; n--) Engine.Frame ();
				else if (w[0] == "tap") Engine.Touch (float.Parse (w[1]), float.Parse (w[2]));
				else if (w[0] == "press") Press (w[1], w[2], w.Skip (3).Select (a => (object)int.Parse (a)).ToArray ());
				else if (w[0] == "show") Show ();
				else Console.WriteLine (Usage);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				// A missing argument, as in "frames" alone, throws IndexOutOfRangeException, and a
				// word that is not a number throws FormatException; both print the usage and the
				// loop goes on, while any other exception leaves Main.
				Console.WriteLine (Usage);
			}
		}
	}

	/// <summary>
	/// What a button's On Click does: calls a public method on the script of the active object so named.
	/// </summary>
	public static void Press (string objectName, string method, params object[] args) {
		GameObject go = GameObject.Find (objectName);
		MonoBehaviour script = go ? go.GetComponent<MonoBehaviour> () : null;
		// GetMethod matches public methods whose parameter types equal the argument types exactly;
		// every argument is a parsed int, so "press ShopManager M 3" finds only an M taking one
		// int. Only the first MonoBehaviour on the object is searched.
		MethodInfo m = script?.GetType ().GetMethod (method, args.Select (a => a.GetType ()).ToArray ());
		// Null here means no active object, no script or no matching method; DoNotWrapExceptions
		// lets an exception from the called method surface as itself.
		if (m == null) Console.WriteLine ("no " + objectName + " with " + method + " to press");
		else m.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	/// <summary>
	/// Prints what a player would see and what is saved.
	/// </summary>
	public static void Show () {
		GameObject menu = GameObject.Find ("MenuManager");
		// MenuManager is absent in LoadingScene, and then onGame is left out.
		Console.WriteLine ("scene " + Engine.sceneName + (menu ? ", onGame " + menu.GetComponent<MenuManager> ().onGame : ""));
		foreach (GameObject go in Engine.scene.Where (g => g.activeInHierarchy)) {
			// PathOf tells apart same-named objects, such as the fifteen shop buttons, e.g.
			// "ShopPanel/BuyPanel3/Button".
			if (go.GetComponent<Text> () is Text text) Console.WriteLine ("text " + PathOf (go) + ": " + text.text);
			if (go.GetComponent<Button> () is Button button)
				Console.WriteLine ("button " + PathOf (go) + ": " + go.GetComponent<Image> ().sprite?.name + ", pressed " + button.spriteState.pressedSprite?.name);
		}
		// A fill of 0.5 prints as "0.5"; a bar that is missing or inactive is skipped.
		foreach (string bar in new[] { "LoadingBar", "InvasionBar", "Heart1", "Heart2", "Heart3" })
			if (GameObject.Find (bar) is GameObject go) Console.WriteLine ("fill " + bar + ": " + go.GetComponent<Image> ().fillAmount.ToString ("0.###"));
		if (GameObject.Find ("Quad") is GameObject quad) {
			Color[] colors = quad.GetComponent<MeshFilter> ().mesh.colors;
			// A mesh with no colours prints "none"; otherwise its first two colours are shown as
			// top and bottom.
			Console.WriteLine ("background: " + (colors == null ? "none" : "top " + colors[0] + ", bottom " + colors[1]));
		}
		if (GameObject.Find ("MainAudio") is GameObject music)
			Console.WriteLine ("music: " + music.GetComponent<AudioSource> ().clip?.name + ", volume " + music.GetComponent<AudioSource> ().volume);
		// The fly prefabs are out of Engine.scene, so only clones placed in the scene are listed.
		foreach (GameObject fly in GameObject.FindGameObjectsWithTag ("Fly")) {
			FlyScript f = fly.GetComponent<FlyScript> ();
			Console.WriteLine ("fly at " + At (fly.transform.position) + ": " + (f.alive ? "alive" : "slapped") + (f.coins ? ", coin fly" : "")
				+ (fly.GetComponent<AudioSource> ().isPlaying ? ", flying" : ", resting"));
		}
		// eulerAngles.x is the slap angle, from 0 upright to 90 when the slap lands.
		if (GameObject.Find ("SwatterObject") is GameObject swatter)
			Console.WriteLine ("swatter at " + At (swatter.transform.position) + ", turned " + swatter.transform.rotation.eulerAngles.x
				+ ", sprite " + swatter.GetComponentInChildren<SpriteRenderer> ().sprite?.name);
		// Each saved line is key, type and value separated by tabs, printed with spaces.
		if (File.Exists ("PlayerPrefs.txt"))
			foreach (string pref in File.ReadAllLines ("PlayerPrefs.txt")) Console.WriteLine ("pref " + pref.Replace ('\t', ' '));
	}

	static string At (Vector3 p) => p.x.ToString ("0.00") + " " + p.y.ToString ("0.00");

	/// <summary>
	/// Walks up the parents, e.g. "MenuPanel/LastScoreField/LastScoreText".
	/// </summary>
	static string PathOf (GameObject go) => go.transform.parent == null ? go.name : PathOf (go.transform.parent.gameObject) + "/" + go.name;
}
