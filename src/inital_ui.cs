/*
 * Downloads a JSON array of products for the category in mymenu.category_id, turns each entry into
 * a ModelBeam, and shows them as prefab items under GG's UIGrid, with each texture fetched through
 * AsyncImageDownload. Items appear in pages of item_size: initUI builds the first page once the
 * download finishes, and each drag that ends with the scroll view at its bottom calls updateUI for
 * the next page. isUpdating blocks overlapping page loads until delayUpdating clears it a second
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson; 

public class inital_ui : MonoBehaviour
{
	public GameObject prefab;
	public GameObject GG;
	public GameObject  text_loading;
	public GameObject  text_no_internet;
	public UIScrollView scrollView;
	WWW w;
	List<ModelBeam> models;
	bool isUpdating;
	
	string category_path = "http://api.catalog.example/api/product.php?category_id=";
	
	
	/// <summary>
	/// Page size; item_num is the count of full pages and current_page the last page shown,
	/// starting at 0.
	/// </summary>
	private int item_size = 20;
	private int item_num;
	private int current_page;
	
	void OnEnable()
	{
		scrollView.onDragFinished += OnDragFinished;
	}
	
	/// <summary>
	/// Raises the disable event.
	/// Unregister from the drag finished delegate
	/// </summary>
	void OnDisable()
	{
		scrollView.onDragFinished -= OnDragFinished;
	} 
	
	/// <summary>
	/// Raises the drag finished event.
	/// A UI Scrollview triggered the drag finished delegate
	/// </summary>
	void OnDragFinished()
	{
		
		// The scroll view's vertical constrain offset at its lower bound; a y of 1 or less is
		// taken as the list having reached its end.
		Vector3 constraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);
		
		if (constraint.y <= 1f)
		{
			Debug.Log("scrollview end");
			// isUpdating stays true until delayUpdating resets it, so several drags ending at the
			// bottom within that second load only one page.
			if(!isUpdating){
				isUpdating = true;
				if(current_page <item_num){
					updateUI();
				}
			}
		}
	}
	
	
	// Use this for initialization
	void Start ()
	{
		// Reachability only switches the status labels; the download below starts either way.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			text_no_internet.SetActive(true);
			text_loading.SetActive(false);
			
		}else{
			
			text_loading.SetActive(true);
			text_no_internet.SetActive(false);
		}
		// A category_id of 0, the static field's default, falls back to a fixed URL for category
		// 1.
		if(mymenu.category_id!=0 ){
			category_path+=mymenu.category_id.ToString();	
			Debug.Log("category_path:"+category_path);
			StartCoroutine("parseJsonArray");
		}else{
			Debug.Log("category_path error:"+category_path);
			category_path = "http://203.0.113.10/api/product.php?category_id=1";
			StartCoroutine("parseJsonArray");
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator parseJsonArray(){
		models = new List<ModelBeam>();
		
		
		w = new WWW(category_path);
		yield return w;
		// Parsing happens only on a finished download without error; otherwise the error is logged
		// and no items are built.
		if (w.error == null && w.progress >= 1.0f) {			
			JsonData jd = JsonMapper.ToObject(w.text);
			
			
			
			for (int i=0; i < jd.Count ; i++) {
				ModelBeam mb = new ModelBeam();
				// id and category arrive as JSON strings and are parsed; non-numeric text makes
				// int.Parse throw, which ends the coroutine before initUI.
				mb.id = int.Parse((string)jd[i]["id"]);
				mb.category = int.Parse((string)jd[i]["category"]);
				mb.name = (string)jd[i]["name"];
				mb.number = (string)jd[i]["number"];
				mb.picture = (string)jd[i]["picture"];
				mb.amodel = (string)jd[i]["Amodel"];
				mb.imodel = (string)jd[i]["Imodel"];
				models.Add(mb);				
			}
			// Counts whole pages only: 45 products give 2, with the 5 left over shown later by
			// updateUI as a partial page; fewer than 20 products give 0.
			item_num = jd.Count/item_size;
			initUI();
		}
		else{
			//error
			Debug.Log(w.error.ToString());	
		}		
	}
	
	private void initUI(){
		if(item_num==0){
			List<GameObject> goList = new List<GameObject>();
			for (int i=0; i < models.Count ; i++) {
				GameObject go = (GameObject) Instantiate(prefab);
				
				// goList keeps the same order as models, so goList[i] receives models[i]'s picture
				// in the second loop.
				go.transform.parent = GG.transform;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UITexture>().depth = 5;
				go.GetComponent<showMessage>().m = models[i];	
				goList.Add(go);
			}
			GG.GetComponent<UIGrid>().repositionNow=true;
			AsyncImageDownload.CreateSingleton();
			for (int i=0; i < models.Count ; i++) {						
				AsyncImageDownload.Instance.SetAsyncImage(models[i].GetFullPictureUrl(MyValues.domain), goList[i].GetComponent<UITexture>(),i,models.Count);
			}
		}else if(item_num>0){
			List<GameObject> goList = new List<GameObject>();
			for (int i=0; i < item_size ; i++) {
				GameObject go = (GameObject) Instantiate(prefab);
				
				go.transform.parent = GG.transform;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UITexture>().depth = 5;
				go.GetComponent<showMessage>().m = models[i];	
				goList.Add(go);
			}
			GG.GetComponent<UIGrid>().repositionNow=true;
			AsyncImageDownload.CreateSingleton();
			for (int i=0; i < item_size ; i++) {					
				AsyncImageDownload.Instance.SetAsyncImage(models[i].GetFullPictureUrl(MyValues.domain), goList[i].GetComponent<UITexture>(),i,item_size);
			}
		}
		else{
			
		}
		
	}
	
	private void updateUI()
	{
		// Advances first, so the first call shows page 1; with 45 products, page 1 uses models 20
		// to 39.
		current_page++;
		Debug.Log("current_page:"+current_page);
		if (current_page < item_num) {
			List<GameObject> goList = new List<GameObject>();
			for (int i=0; i < item_size; i++) {
				GameObject go = (GameObject) Instantiate(prefab);
				
				go.transform.parent = GG.transform;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UITexture>().depth = 5;
				go.GetComponent<showMessage>().m = models[current_page*item_size+i];	
				goList.Add(go);
			}
			GG.GetComponent<UIGrid>().repositionNow=true;
			AsyncImageDownload.CreateSingleton();
			for (int i=0; i < item_size ; i++) {						
				AsyncImageDownload.Instance.SetAsyncImage(models[current_page*item_size+i].GetFullPictureUrl(MyValues.domain), goList[i].GetComponent<UITexture>(),i,item_size);
			}
			
			// Releases the isUpdating gate a second later so another drag can request the
			// following page.
			StartCoroutine(delayUpdating());
		} else if(current_page == item_num ){
			List<GameObject> goList = new List<GameObject>();
			int n = models.Count % item_size;
			for (int i=0; i < n; i++) {
				GameObject go = (GameObject) Instantiate(prefab);
				
				go.transform.parent = GG.transform;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UITexture>().depth = 5;
				go.GetComponent<showMessage>().m = models[current_page*item_size+i];	
				goList.Add(go);
			}
			GG.GetComponent<UIGrid>().repositionNow=true;
			AsyncImageDownload.CreateSingleton();
			for (int i=0; i < n ; i++) {						
				AsyncImageDownload.Instance.SetAsyncImage(models[current_page*item_size+i].GetFullPictureUrl(MyValues.domain), goList[i].GetComponent<UITexture>(),i,n);
			}
			
			StartCoroutine(delayUpdating());
		}
	}
	
	
	
	
	IEnumerator delayUpdating()
	{
		
		yield return new WaitForSeconds(1f);
		isUpdating = false;
		Debug.Log("isUpdating:"+isUpdating);
	}
	
	
}
