/*
 * Follows the same loading flow as loadModels, but downloads from the inspector-settable PathURL
 * with a plain WWW request instead of the asset bundle cache: help on first launch, progress in
 * Update, then the bundle's main asset instantiated as a gesture-enabled "model" and repositioned
 * after a second.
 */
using UnityEngine;
using System.Collections;

public class loadsinglemodel : MonoBehaviour {
	
	public string PathURL = "http://cdn-b.example/android_Cube111.assetbundle";
	
	private float loadProgress;
	private WWW bundle;
	
	public GameObject ProgressBar;
	public GameObject help;
	private string myModelPath;
	
	public GameObject ModelResetTool;
	private Component cps;
	
	// Use this for initialization
	void Start () {
	
		// The isFirstTime key is shared with loadModels, so help shows only once across both
		// loaders.
		if (PlayerPrefs.GetInt("isFirstTime") == 0)
		{
			PlayerPrefs.SetInt("isFirstTime",1);
			help.SetActive(true);
			
			Debug.Log( PlayerPrefs.GetInt("isFirstTime"));
		}
		else
		{
			help.SetActive(false);
			Debug.Log( PlayerPrefs.GetInt("isFirstTime"));
		}
		
		StartCoroutine(LoadMainGameObject(PathURL));
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(null != bundle && !bundle.isDone){
			ProgressBar.GetComponent<UISlider>().value = bundle.progress;
			Debug.Log("Downloading"+bundle.progress);
		}
		
		if(null != bundle && bundle.isDone)
		{
			ProgressBar.SetActive(false);
		}
	}
	
	IEnumerator LoadMainGameObject(string path){
		
		bundle = new WWW (path);
		
		//put bundle Finish check in update function		
		yield return bundle;
		
		// A failed request or a response without a bundle is logged and stops the coroutine;
		// Update still hides the progress bar because the request is done.
		if (bundle.error != null || bundle.assetBundle == null)
		{
			Debug.LogError(bundle.error);
			yield break;
		}
		
		GameObject refSphere = bundle.assetBundle.mainAsset as GameObject;		
		GameObject newmodel = Instantiate(refSphere) as GameObject;
		
		
		newmodel.tag = "model";
		newmodel.AddComponent<ScreenRaycaster>();
		
		var dreg = newmodel.AddComponent<DragRecognizer>();
		dreg.IsExclusive = true;
		
		var dreg2 = newmodel.AddComponent<DragRecognizer>();
		
		dreg2.RequiredFingerCount = 2;
		dreg2.IsExclusive = true;
		dreg2.EventMessageName = "OnDoubleDrag";
		
		newmodel.AddComponent<limit>();
		
		newmodel.AddComponent<TapTutorial>();
		
		newmodel.AddComponent<PinchRecognizer>();
		
		
		bundle.assetBundle.Unload(false);
		
		if(null != ModelResetTool)
		{
			yield return new WaitForSeconds(1f);
			// SendMessage calls resetModel on ModelResetTool, which moves every "model"-tagged
			// object to resetPoint.
			ModelResetTool.SendMessage("resetModel");
		}
		
		
	}
		
}
