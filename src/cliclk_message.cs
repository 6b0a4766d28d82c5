using UnityEngine;

public class cliclk_message : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Unity calls this only when the mouse is pressed over this object's collider.
	/// </summary>
	void OnMouseDown()
	{
		Debug.Log("show");
	}
	
}
