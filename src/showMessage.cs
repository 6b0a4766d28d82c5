using UnityEngine;

public class showMessage : MonoBehaviour {
	public ModelBeam m = new ModelBeam();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Stores the chosen model for the AR scene, loaded as scene 4.
	/// </summary>
	public void show(){
		if(null!=m){
			Debug.Log(m.ToString());
			mymenu.model = m;
			Application.LoadLevel(4);
		}else{
			Debug.Log("model null");
		}
		
		
	}
	
	
}
