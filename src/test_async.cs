using UnityEngine;

public class test_async : MonoBehaviour {
	
	public UITexture ui;	
	
	// Use this for initialization
	void Start () {
		// Must run before Instance is used.
		AsyncImageDownload.CreateSingleton();	
		
		AsyncImageDownload.Instance.SetAsyncImage("http://203.0.113.10/data/attachment/2015-08/20150820175329g.jpg", ui);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
