using UnityEngine;
using System.Collections;


public class test_webpic : MonoBehaviour {
	
	public  GameObject ui;
	
	public string pic_url = "http://203.0.113.10/data/attachment/2015-08/20150820175329g.jpg";
	// Use this for initialization
	void Start () {
	
		StartCoroutine("loadPic");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The texture is replaced only when the download completes without error.
	/// </summary>
	IEnumerator loadPic(){
		
		WWW w = new WWW(pic_url);
		yield return w;
		
		if (w.error == null && w.progress >= 1.0f) {
			
			ui.GetComponent<UITexture>().mainTexture = w.texture;
		}
	}
}
