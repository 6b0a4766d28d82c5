/*
 * Drags this object with the mouse across a horizontal plane through its position, placing it
 * where the cursor ray meets that plane.
 */
using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
public class tuo : MonoBehaviour {
	
	
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	
	void OnMouseDown()
	{
	}
	
	void OnMouseDrag()
	{
		Plane objPlane = new Plane(Vector3.up, this.transform.position);
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		float rayDistance = 0;
		
		if (objPlane.Raycast (ray, out rayDistance)) 
		{
			Vector3 point = ray.GetPoint(rayDistance);
			transform.position = point;
		}
	}
	
}
