// The jobs of ../shared/JOBS.md through the scripts, with the levels the start builds, against the catalog
// stand-in on a free loopback port behind the proxy setting, with data made here.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests drive one shared scene and the static Application, Input and PlayerPrefs state, hence
/// the assembly-wide switch that runs them one at a time.
/// </summary>
public class JobTests {
	/// <summary>
	/// Holds everything written to the console from the static constructor on, Debug.Log and Host's
	/// echoes included; each test starts with it empty.
	/// </summary>
	static StringWriter log = new StringWriter();
	static string data = Directory.CreateTempSubdirectory().FullName;

	static JobTests () {
		// Products 1 to 45, all in category 1 with empty model paths and picture p.jpg, so a
		// request for p.jpg finds the file written below.
		var products = Enumerable.Range(1, 45).Select(i => new { id = i + "", category = "1", name = "p" + i, number = "n" + i, picture = "p.jpg", Amodel = "", Imodel = "" });
		File.WriteAllText(Path.Combine(data, "products.json"), JsonSerializer.Serialize(products));
		Directory.CreateDirectory(Path.Combine(data, "data/attachment/2015-08"));
		foreach (var file in new[] { "p.jpg", "data/attachment/2015-08/20150820175329g.jpg" })
			File.WriteAllText(Path.Combine(data, file), "picture");
		foreach (var script in new[] { "test_drag", "tuo", "cliclk_message" })
			File.WriteAllText(Path.Combine(data, script), "Cube\n" + script);
		File.WriteAllText(Path.Combine(data, "android_Cube111.assetbundle"), "Cube111\ntuo");
		File.WriteAllText(Path.Combine(data, "empty"), "");
		// Port 0 lets the system pick a free port; Urls gives the real address once the server has
		// started.
		var server = CatalogServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--data", data });
		server.StartAsync().Wait();
		// With the server as the proxy, requests for any host reach it and are answered by path.
		HttpClient.DefaultProxy = new WebProxy(server.Urls.First());
		Console.SetOut(log);
		// Main never runs in tests, so the builder is registered here.
		Application.levelBuilder = Host.Build;
	}

	public JobTests () {
		Application.platform = RuntimePlatform.Android;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		log.GetStringBuilder().Clear();
	}

	/// <summary>
	/// One frame applies the pending load, which clears the old level, builds the new one and
	/// starts its scripts.
	/// </summary>
	static void Load (int level) {
		Application.LoadLevel(level);
		Host.Play(0.02f);
	}

	/// <summary>
	/// Runs up to 500 frames of 20 ms, about ten seconds, and returns the final check for the
	/// caller to assert.
	/// </summary>
	static bool Until (Func<bool> done) {
		for (int i = 0; i < 500 && !done(); i++)
			Host.Play(0.02f);
		return done();
	}

	static GameObject Named (string name) {
		return GameObject.scene.First(g => g.name == name);
	}

	static GameObject[] Items () {
		return GameObject.scene.Where(g => g.name == "item(Clone)").ToArray();
	}

	static GameObject Model () {
		return GameObject.FindGameObjectsWithTag("model").FirstOrDefault();
	}

	// Opens the model view on a bundle that carries that script, and waits until it stands on resetPoint.
	static GameObject LoadModel (string script) {
		mymenu.model = new ModelBeam { amodel = script };
		Load(4);
		Assert.True(Until(() => Model() != null && Model().transform.position.z == 5));
		return Model();
	}

	[Fact]
	public void MenuButtonsOpenTheirLevels () {
		// A button's index is the level it opens. Every level has the Menu, so each send works
		// from the level before.
		string[] buttons = { "go2spalsh", "go2menu", "go2categroy", "go2categroyList", "go2ar" };
		for (int level = 0; level < 5; level++) {
			Host.Command("send Menu " + buttons[level]);
			Host.Play(0.02f);
			Assert.Equal(level, Application.loadedLevel);
		}
	}

	[Fact]
	public void EscapeGoesBackAndQuitsOnAndroidOnly () {
		// Pairs of a start level and the level Escape leads to; one more Escape at level 1 ends
		// the game on Android.
		foreach (var step in new[] { new[] { 2, 1 }, new[] { 3, 2 }, new[] { 4, 1 } }) {
			Load(step[0]);
			Host.Command("key escape");
			Host.Play(0.02f);
			Assert.Equal(step[1], Application.loadedLevel);
		}
		Host.Command("key escape");
		Assert.False(Application.isPlaying);
		// isPlaying is static, so it is restored for the tests that follow.
		Application.isPlaying = true;
		Application.platform = RuntimePlatform.IPhonePlayer;
		Load(2);
		Host.Command("key escape");
		Host.Play(0.02f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ProductListShowsTwentyItemsWithTheirProductsAndPictures () {
		Host.Command("category 1");
		Host.Play(0.02f);
		Assert.True(Named("loading").activeSelf);
		Assert.True(Until(() => Items().Length == 20 && Items().All(i => i.GetComponent<UITexture>().mainTexture != null)));
		Assert.Equal(Enumerable.Range(1, 20), Items().Select(i => i.GetComponent<showMessage>().m.id));
	}

	[Fact]
	public void ListLoadsTwentyMoreOnlyWhenDraggedToItsEnd () {
		Host.Command("category 1");
		Until(() => Items().Length == 20);
		// "part" leaves the content 100 below the clip's edge and loads nothing. "end" then adds
		// 20 at once, and a second "end" adds the last 5 of the 45.
		Host.Command("scroll part");
		Host.Play(1.1f);
		Assert.Equal(20, Items().Length);
		Host.Command("scroll end");
		Assert.Equal(40, Items().Length);
		Host.Play(1.1f);
		Host.Command("scroll end");
		Assert.Equal(Enumerable.Range(1, 45), Items().Select(i => i.GetComponent<showMessage>().m.id));
	}

	[Fact]
	public void CategoryZeroFallsBackToCategoryOne () {
		Host.Command("category 0");
		Assert.True(Until(() => Items().Length == 20));
	}

	[Fact]
	public void OfflineShowsNoInternetAndLogsTheFailedDownload () {
		Host.Command("offline");
		Host.Command("category 1");
		Host.Play(0.1f);
		Assert.True(Named("no internet").activeSelf);
		Assert.False(Named("loading").activeSelf);
		Assert.Contains("no internet" + Environment.NewLine, log.ToString());
		Assert.Empty(Items());
	}

	[Fact]
	public void PickingAnItemStoresItsProductAndOpensTheModelView () {
		Host.Command("category 1");
		Until(() => Items().Length == 20);
		Items()[2].SendMessage("show");
		Host.Play(0.02f);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(3, mymenu.model.id);
	}

	[Fact]
	public void ModelViewLoadsTheBundleWithItsGesturesAndHelpOnlyTheFirstTime () {
		// PlayerPrefs is emptied so this counts as the first time; the second load in the same run
		// hides the help.
		PlayerPrefs.DeleteAll();
		var model = LoadModel("test_drag");
		Assert.True(Named("help").activeSelf);
		Assert.False(Named("ProgressBar").activeSelf);
		// The bundle's own script comes first, then the components the viewer adds to the model.
		Assert.Equal("test_drag ScreenRaycaster DragRecognizer DragRecognizer limit TapTutorial PinchRecognizer",
			string.Join(" ", model.GetComponents<Component>().Select(c => c.GetType().Name)));
		var drag = model.GetComponents<DragRecognizer>()[1];
		Assert.Equal(2, drag.RequiredFingerCount);
		Assert.Equal("OnDoubleDrag", drag.EventMessageName);
		LoadModel("tuo");
		Assert.False(Named("help").activeSelf);
	}

	[Fact]
	public void ModelUrlFollowsThePlatformAndNoModelLoadsNothing () {
		// On iPhone the empty imodel gives no URL, so no model appears even after half a second.
		mymenu.model = new ModelBeam { amodel = "tuo", imodel = "" };
		Application.platform = RuntimePlatform.IPhonePlayer;
		Load(4);
		Host.Play(0.5f);
		Assert.Null(Model());
		// A missing file, or data that is no bundle, is logged once the download is done and loads nothing.
		Application.platform = RuntimePlatform.Android;
		// "missing" gives a 404, while "empty" downloads fine but gives no bundle.
		foreach (var file in new[] { "missing", "empty" }) {
			mymenu.model = new ModelBeam { amodel = file };
			Load(4);
			Assert.True(Until(() => !Named("ProgressBar").activeSelf));
		}
		Assert.Contains("Error: 404", log.ToString());
		// Failures must arrive as logged messages, not as thrown exceptions that Call or Step
		// would log.
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Null(Model());
	}

	[Fact]
	public void SingleModelViewLoadsItsBundle () {
		Load(5);
		Assert.True(Until(() => Model() != null));
		Assert.Equal("Cube111(Clone)", Model().name);
		File.Delete(Path.Combine(data, "android_Cube111.assetbundle"));
		Load(5);
		Assert.True(Until(() => log.ToString().Contains("Error: 404")));
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void ResetPutsEveryModelOnTheResetPoint () {
		var model = LoadModel("tuo");
		var second = (GameObject)GameObject.Instantiate(model);
		model.transform.position = second.transform.position = new Vector3(7, 0, 7);
		Host.Command("send ModelResetTool resetModel");
		Assert.All(new[] { model, second }, m => Assert.Equal(new Vector3(0, 0, 5), m.transform.position));
	}

	[Fact]
	public void ScaleStaysWithinAQuarterAndFourTimes () {
		var model = LoadModel("tuo");
		// The command sets the scale directly; one frame later the scripts have clamped it.
		Host.Command("scale Cube(Clone) 10");
		Host.Play(0.02f);
		Assert.Equal(4, model.transform.localScale.x);
		Host.Command("scale Cube(Clone) 0.1");
		Host.Play(0.02f);
		Assert.Equal(0.25f, model.transform.localScale.x);
	}

	[Fact]
	public void DragThatStartsOnTheModelMovesItOnTheGround () {
		var model = LoadModel("test_drag");
		// "-" names no object, so the drag starts with no target and the model stays where it is.
		Host.Command("drag - 2 1");
		Assert.Equal(new Vector3(0, 0, 5), model.transform.position);
		Host.Command("drag Cube(Clone) 2 1");
		// camera to resetPoint is (0, -10, 10): dy goes along z at 0.5, dx at right angles along x at 0.3
		Assert.Equal(0.3f * 2 * 0.7071, model.transform.position.x, 3);
		Assert.Equal(5 + 0.5f * 1 * 0.7071, model.transform.position.z, 3);
	}

	[Fact]
	public void MouseDragPutsTheObjectUnderThePointer () {
		var model = LoadModel("tuo");
		// The pointer starts above (0, 0, 5) and moves (3, 2) on screen, which is x and z on the
		// ground, so the model ends at (3, 0, 7).
		Host.Command("drag Cube(Clone) 3 2");
		Assert.Equal(new Vector3(3, 0, 7), model.transform.position);
	}

	[Fact]
	public void ClickOnTheObjectLogsShow () {
		LoadModel("cliclk_message");
		Host.Command("drag Cube(Clone) 0 0");
		Assert.Contains("show" + Environment.NewLine, log.ToString());
	}

	[Fact]
	public void AsyncPictureGoesIntoItsTexture () {
		Load(6);
		Assert.True(Until(() => Named("AsyncPicture").GetComponent<UITexture>().mainTexture != null));
	}

	[Fact]
	public void WebPictureGoesIntoItsObjectsTexture () {
		Load(6);
		Assert.True(Until(() => Named("WebPicture").GetComponent<UITexture>().mainTexture != null));
	}

	[Fact]
	public void JsonListLogsEachProductOfTheCategory () {
		Load(7);
		Assert.True(Until(() => log.ToString().Contains("id:45 category:1 name:p45")));
	}
}
