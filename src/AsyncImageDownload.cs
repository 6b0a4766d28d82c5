/*
 * Downloads a picture in a coroutine and puts it into the given UITexture, through one instance
 * that CreateSingleton makes once and that is kept across level loads. A failed download logs the
 * URL and the error and leaves the texture unchanged.
 */
using UnityEngine;
using System.Collections;

public class AsyncImageDownload : MonoBehaviour {
	
	public static AsyncImageDownload Instance;
	
	public static void CreateSingleton()
	{
		if(null == Instance){
			GameObject go = new GameObject("AsyncImageDownload");
			DontDestroyOnLoad(go);
			Instance = go.AddComponent<AsyncImageDownload>();
		}
	}
	
	public void SetAsyncImage(string url, UITexture texture)
	{
		StartCoroutine(DownloadImage(url, texture));
	}
	
	public void SetAsyncImage(string url, UITexture texture, int index, int count)
	{
		SetAsyncImage(url, texture);
	}
	
	IEnumerator DownloadImage(string url, UITexture texture)
	{
		WWW w = new WWW(url);
		yield return w;
		if (w.error == null) {
			texture.mainTexture = w.texture;
		}else{
			Debug.Log(url + " " + w.error);
		}
	}
}
