// Stand-in for Unity's WWW, AssetBundle and textures (Unity can't be had). WWW downloads with HttpClient,
// so the http_proxy setting applies; error is null until done, as Unity's is. A bundle is text: its model's name,
// then the scripts the model carries; other data gives no bundle (null).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine;

public class WWW {
	static HttpClient client = new HttpClient();
	volatile bool done;
	byte[] bytes = new byte[0];
	AssetBundle bundle;
	string fault;
	public float progress;

	public WWW (string url) {
		Load(url);
	}

	public static WWW LoadFromCacheOrDownload (string url, int version) {
		return new WWW(url);
	}

	async void Load (string url) {
		try {
			if (Application.internetReachability == NetworkReachability.NotReachable)
				throw new HttpRequestException("no internet");
			var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
			if (!response.IsSuccessStatusCode)
				fault = (int)response.StatusCode + " " + response.ReasonPhrase;
			long length = response.Content.Headers.ContentLength ?? 0;
			var stream = await response.Content.ReadAsStreamAsync();
			var data = new MemoryStream();
			var buffer = new byte[4096];
			int n;
			while ((n = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0) {
				data.Write(buffer, 0, n);
				if (length > 0)
					progress = (float)data.Length / length;
			}
			bytes = data.ToArray();
		} catch (Exception e) {
			fault = e.Message;
		}
		progress = 1;
		done = true;
	}

	public bool isDone { get { return done; } }
	public string error { get { return done ? fault : null; } }
	public string text { get { return Encoding.UTF8.GetString(bytes); } }
	public Texture2D texture { get { return new Texture2D { data = bytes }; } }
	public AssetBundle assetBundle {
		get {
			try {
				return bundle ?? (bundle = new AssetBundle(text));
			} catch (Exception) {
				return null;
			}
		}
	}
}

public class Texture { }

public class Texture2D : Texture {
	public byte[] data;
}

public class AssetBundle {
	public Object mainAsset;

	internal AssetBundle (string text) {
		var lines = text.Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
		var model = new GameObject(lines[0]);
		GameObject.scene.Remove(model);
		foreach (var script in lines.Skip(1))
			model.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null));
		mainAsset = model;
	}

	public void Unload (bool unloadAllLoadedObjects) {
		mainAsset = null;
	}
}
