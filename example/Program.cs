// The start: plays Unity's part for the scripts in src/. It builds each level's objects as its scene holds
// them, runs the frame loop and turns the commands read from standard input into the user's input (README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Objects the builder has made for the level being built. Build clears it first and activates
	/// every entry at its end, the list prefab included.
	/// </summary>
	static List<GameObject> made = new List<GameObject>();

	/// <summary>
	/// Level 0 is only requested here, and the first Play applies it in its first frame. After that
	/// each input line runs as a command followed by 0.1 s of frames, until Quit clears isPlaying
	/// or the input ends.
	/// </summary>
	public static void Main () {
		Application.platform = RuntimePlatform.Android;
		Application.levelBuilder = Build;
		Application.LoadLevel(0);
		Play(0.1f);
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null) {
			Command(line);
			Play(0.1f);
		}
	}

	// Runs frames for that long on the engine's clock, at about the real pace, so downloads can finish.
	public static void Play (float seconds) {
		// Each pass is one 20 ms frame, so Play(0.02f) runs exactly one frame and 0.1 s runs about
		// five.
		for (float t = 0; t < seconds; t += 0.02f) {
			Thread.Sleep(20);
			Application.Frame(0.02f);
		}
	}

	static GameObject Make (string name, params Type[] scripts) {
		var go = new GameObject(name);
		// Made inactive so the components added next get no OnEnable yet; Build fills their fields
		// first and then activates them.
		go.SetActive(false);
		foreach (var t in scripts)
			go.AddComponent(t);
		made.Add(go);
		return go;
	}

	// The level builder: each level's objects, built inactive, filled, then activated.
	public static void Build (int level) {
		made.Clear();
		Make("Menu", typeof(mymenu));
		if (level == 3) {
			var list = Make("List", typeof(inital_ui)).GetComponent<inital_ui>();
			list.prefab = Make("item", typeof(UITexture), typeof(showMessage));
			// Taken out of the scene so the prefab acts as an asset: Find, ls and the frame loop
			// skip it, while its clones join the scene.
			GameObject.scene.Remove(list.prefab);
			list.GG = Make("Grid", typeof(UIGrid));
			list.text_loading = Make("loading");
			list.text_no_internet = Make("no internet");
			list.scrollView = Make("ScrollView", typeof(UIPanel), typeof(UIScrollView)).GetComponent<UIScrollView>();
			list.scrollView.panel = list.scrollView.gameObject.GetComponent<UIPanel>();
		}
		if (level == 4 || level == 5) {
			// dynamic lets the same field assignments reach loadModels or loadsinglemodel by name
			// at run time.
			dynamic viewer = Make("Viewer", level == 4 ? typeof(loadModels) : typeof(loadsinglemodel)).GetComponents<MonoBehaviour>()[0];
			viewer.ProgressBar = Make("ProgressBar", typeof(UISlider));
			viewer.help = Make("help");
			viewer.ModelResetTool = Make("ModelResetTool", typeof(modelreset));
			Make("resetPoint").transform.position = new Vector3(0, 0, 5);
			Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 10, -5);
		}
		if (level == 6) {
			var async = Make("AsyncPicture", typeof(UITexture), typeof(test_async));
			async.GetComponent<test_async>().ui = async.GetComponent<UITexture>();
			var web = Make("WebPicture", typeof(UITexture), typeof(test_webpic));
			web.GetComponent<test_webpic>().ui = web;
		}
		if (level == 7)
			Make("Json", typeof(testjson));
		foreach (var go in made)
			go.SetActive(true);
	}

	// An object by its number in `ls` or by its name; null when there is none.
	static GameObject Find (string key) {
		int i;
		// A key that parses as a number below the scene's count is an index, as ls prints it; any
		// other key is an active object's name, so "-" gives null.
		return int.TryParse(key, out i) && i < GameObject.scene.Count ? GameObject.scene[i] : GameObject.Find(key);
	}

	public static void Command (string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		Console.WriteLine("> " + line);
		// A missing word, a failed parse or an object not found throws here, the message is
		// printed, and the loop carries on.
		try {
			Run(w);
		} catch (Exception e) {
			Console.WriteLine(e.Message);
		}
	}

	static void Run (string[] w) {
		switch (w[0]) {
		case "level":
			Application.LoadLevel(int.Parse(w[1]));
			break;
		case "send":
			Find(w[1]).SendMessage(w[2]);
			break;
		case "category":
			mymenu.category_id = int.Parse(w[1]);
			Application.LoadLevel(3);
			break;
		case "key":
			// The word after key is not read. Frame clears keyDown at the end of the one frame
			// played, so GetKeyDown sees it only there.
			Input.keyDown = KeyCode.Escape;
			Play(0.02f);
			break;
		case "drag":
			var target = Find(w[1]);
			var camera = Camera.main;
			// Puts the pointer straight above the target. For a model at (0, 0, 5) and the camera
			// at (0, 10, -5) the offset is (0, -10, 10) and the pointer is (0, 10), so
			// ScreenPointToRay casts down from (0, 10, 5).
			var from = target != null && camera != null ? target.transform.position - camera.transform.position : new Vector3();
			Input.target = target;
			Input.mousePosition = new Vector3(from.x, from.z, 0);
			// Three frames follow: the first sends OnMouseDown and starts the drag, the second
			// sends OnMouseDrag after the move, and the third ends the drag.
			Input.touchCount = 1;
			Play(0.02f);
			Input.mousePosition = Input.mousePosition + new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
			Play(0.02f);
			Input.touchCount = 0;
			Play(0.02f);
			Input.target = null;
			break;
		case "scroll":
			var view = GameObject.scene.Select(g => g.GetComponent<UIScrollView>()).First(v => v != null);
			// "end" puts the content's bottom on the clip's bottom edge, and any other word puts
			// it 100 below; onDragFinished is then called directly, as after a drag.
			view.bounds.min.y = view.panel.clip.min.y - (w[1] == "end" ? 0 : 100);
			view.onDragFinished();
			break;
		case "scale":
			Find(w[1]).transform.localScale = Vector3.one * float.Parse(w[2]);
			break;
		case "offline":
			Application.internetReachability = NetworkReachability.NotReachable;
			break;
		case "wait":
			Play(float.Parse(w[1]));
			break;
		case "ls":
			for (int i = 0; i < GameObject.scene.Count; i++) {
				var g = GameObject.scene[i];
				var texture = g.GetComponent<UITexture>();
				var slider = g.GetComponent<UISlider>();
				Console.WriteLine("{0} {1} active={2} tag={3} position={4} scale={5} [{6}]{7}{8}", i, g.name, g.activeSelf, g.tag,
					g.transform.position, g.transform.localScale, string.Join(" ", g.GetComponents<Component>().Select(c => c.GetType().Name)),
					texture != null && texture.mainTexture != null ? " picture=" + ((Texture2D)texture.mainTexture).data.Length + " bytes" : "",
					slider != null ? " value=" + slider.value : "");
			}
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("unknown command");
			break;
		}
	}
}
