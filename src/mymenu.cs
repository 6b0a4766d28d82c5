/*
 * Holds static state shared across scenes, with category_id read by the product list and model
 * read by the model loader, and switches scenes by index. On Android, Escape steps back: scenes 2
 * and 4 go to 1, scene 3 goes to 2, and scene 1 quits.
 */
using UnityEngine;

public class mymenu : MonoBehaviour {
	
	public static string modelURL = string.Empty;
	public static int modelId;
	public static ModelBeam model;
	
	public static int category_id;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if( Application.loadedLevel == 2 )
				{
					Application.LoadLevel(1);
				}else if(Application.loadedLevel == 3){
					Application.LoadLevel(2);
				}
				else if( Application.loadedLevel == 4 )
				{	
					Application.LoadLevel(1);
				}	
				else if( Application.loadedLevel == 1 )
				{	
					Application.Quit();
				}	
			}
		}
		
		
	}
	
	public void go2menu()
	{
		Application.LoadLevel(1);
	}
	
	public void go2categroy()
	{
		Application.LoadLevel(2);
	}
	
	public void go2categroyList()
	{
		Application.LoadLevel(3);
	}
	
	public void go2ar()
	{
		Application.LoadLevel(4);
	}
	
	public void go2spalsh()
	{
		Application.LoadLevel(0);
	}
	
	
}
