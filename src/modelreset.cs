/*
 * Moves every GameObject tagged "model" to the position of the object named resetPoint; resetModel
 * searches the tags again on each call, so models instantiated after Start are included.
 */
using UnityEngine;
using System.Collections;

public class modelreset : MonoBehaviour {
	
	private GameObject point;
	private GameObject[] targets;
	
	// Use this for initialization
	void Start () {
	
		targets = GameObject.FindGameObjectsWithTag("model");
		
		point = GameObject.Find("resetPoint");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void resetModel()
	{
		targets = GameObject.FindGameObjectsWithTag("model");
		if(null != targets)
		{
			for(int i=0; i<targets.Length; i++)
			{
				targets[i].transform.position = point.transform.position;
			}
		}
	}
	
	IEnumerator WaitAndReset(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		resetModel();
	}	
}
