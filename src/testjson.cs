/*
 * Fetches product JSON from fixed endpoints and maps it into ModelBeam objects that are only
 * logged. Start runs parseJsonArray, which reads an array of products from categroy_path into
 * models; parseJson reads a single product object from path into modelbeam.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using LitJson; 

public class testjson : MonoBehaviour {
	public string domain = "http://203.0.113.10/";
	public string path = "http://203.0.113.10/api/product.php?id=1";
	
	public string categroy_path = "http://203.0.113.10/api/product.php?category_id=1";
	
	string pic_url;
	string model_url;
	
	WWW w;
	ModelBeam modelbeam;
	
	List<ModelBeam> models;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine("parseJsonArray");
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator parseJson(){
		modelbeam = new ModelBeam();
		
		
		w = new WWW(path);
		yield return w;
		if (w.error == null && w.progress >= 1.0f) {
			
			JsonData jd = JsonMapper.ToObject(w.text);
			
			// id and category are expected as JSON strings and parsed to int; non-numeric text
			// makes int.Parse throw, ending the coroutine.
			modelbeam.id = int.Parse((string)jd["id"]);
			modelbeam.category = int.Parse((string)jd["category"]);
			modelbeam.name = (string)jd["name"];
			modelbeam.number = (string)jd["number"];
			modelbeam.picture = (string)jd["picture"];
			modelbeam.amodel = (string)jd["Amodel"];
			modelbeam.imodel = (string)jd["Imodel"];
			
			Debug.Log(modelbeam.GetFullPictureUrl(domain));
			Debug.Log(modelbeam.ToString());
		}
		else{
			Debug.Log(w.error.ToString());
			
		}		
	}
	
	IEnumerator parseJsonArray(){
		models = new List<ModelBeam>();
		
		
		w = new WWW(categroy_path);
		yield return w;
		if (w.error == null && w.progress >= 1.0f) {			
			JsonData jd = JsonMapper.ToObject(w.text);
			
			
			
			// Each array element becomes one ModelBeam, appended in order; an empty array leaves
			// models empty.
			for (int i=0; i < jd.Count ; i++) {
				ModelBeam mb = new ModelBeam();
				mb.id = int.Parse((string)jd[i]["id"]);
				mb.category = int.Parse((string)jd[i]["category"]);
				mb.name = (string)jd[i]["name"];
				mb.number = (string)jd[i]["number"];
				mb.picture = (string)jd[i]["picture"];
				mb.amodel = (string)jd[i]["Amodel"];
				mb.imodel = (string)jd[i]["Imodel"];
				Debug.Log(mb.ToString());
				models.Add(mb);
				
				
			}
		
			
			
			
		}
		else{
			Debug.Log(w.error.ToString());	
			
		}		
	}
	
}
