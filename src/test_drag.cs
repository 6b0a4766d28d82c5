/*
 * Moves this object over the horizontal plane while a drag that began on it updates. Vertical
 * finger motion pushes it along the camera-to-resetPoint direction and horizontal motion along the
 * perpendicular, leaving y unchanged.
 */
using UnityEngine;


public class test_drag : MonoBehaviour {
	
	private GameObject tPos;
	private GameObject cPos;
	private Vector3 directionOfTravel;
	private Vector3 x_direction;
	private bool canMove;
	
	private float directionSpeed = 0.5f;
	private float x_directionSpeed = 0.3f;

	// Use this for initialization
	void Start () {
		tPos = GameObject.Find("resetPoint");
		cPos = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnDrag(DragGesture gesture)
	{
		if (gesture.Phase == ContinuousGesturePhase.Started){
			// Only a drag that starts on this object sets canMove, which stays set until the Ended
			// phase.
			if(gesture.Selection != this.gameObject){
				return;
			}
			
			canMove = true;
		}
		else if (gesture.Phase == ContinuousGesturePhase.Updated)
		{
			if(canMove)
			{
				directionOfTravel = tPos.transform.position - cPos.transform.position;
				
				// Normalising includes the y component, so the x/z step is smaller when the camera
				// sits above or below resetPoint.
				directionOfTravel.Normalize();
				
				transform.Translate(directionOfTravel.x*gesture.DeltaMove.y*directionSpeed,
				                    0,
				                    directionOfTravel.z*gesture.DeltaMove.y*directionSpeed,
				                    Space.World);
				                    
				                    
				// Rotating 90° about world up gives the sideways axis: a direction of (0,0,1)
				// becomes (1,0,0).
				x_direction = Quaternion.AngleAxis(90, Vector3.up) * directionOfTravel;
				
				
				transform.Translate(x_direction.x*gesture.DeltaMove.x*x_directionSpeed,
				                    0,
				                    x_direction.z*gesture.DeltaMove.x*x_directionSpeed,
				                    Space.World);
			}
			
		}else if(gesture.Phase == ContinuousGesturePhase.Ended){
			canMove = false;
		}
	}
}
