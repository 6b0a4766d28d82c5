/*
 * Clamps the object's uniform scale between a quarter and four times its starting x scale, so a
 * start of 2 allows 0.5 to 8; only x is checked, and a clamp sets all three axes.
 */
using UnityEngine;

public class limit : MonoBehaviour {
	
	private float maxSize;
	private float minSize;
	private float initSize;
	private float limitFactor =4.0f;
	
	// Use this for initialization
	void Start () {
	
		if(null != gameObject)
		{
			initSize = gameObject.transform.localScale.x;
			minSize = initSize / limitFactor;
			maxSize = initSize * limitFactor;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(gameObject.transform.localScale.x >= maxSize)
		{
			gameObject.transform.localScale = new Vector3(maxSize,maxSize,maxSize);
		}
		
		if(gameObject.transform.localScale.x <= minSize)
		{
			gameObject.transform.localScale = new Vector3(minSize,minSize,minSize);
		}
		
		
	}
}
