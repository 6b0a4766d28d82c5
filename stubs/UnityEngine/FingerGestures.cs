// Stand-in for FingerGestures (it can't be had): a DragRecognizer turns the host's pointer drag into
// DragGesture messages to its object; ScreenRaycaster, PinchRecognizer and TapTutorial are placeholders.
using UnityEngine;

public enum ContinuousGesturePhase { Started, Updated, Ended }

public class DragGesture {
	public ContinuousGesturePhase Phase;
	public GameObject Selection;
	public Vector2 DeltaMove;
}

public class DragRecognizer : MonoBehaviour {
	public bool IsExclusive;
	public int RequiredFingerCount = 1;
	public string EventMessageName = "OnDrag";
	DragGesture gesture;
	Vector3 last;

	void Update () {
		if (Input.touchCount == RequiredFingerCount) {
			if (gesture == null)
				gesture = new DragGesture { Phase = ContinuousGesturePhase.Started, Selection = Input.target };
			else
				gesture = new DragGesture { Phase = ContinuousGesturePhase.Updated, Selection = gesture.Selection, DeltaMove = Input.mousePosition - last };
			last = Input.mousePosition;
			gameObject.SendMessage(EventMessageName, gesture);
		} else if (gesture != null) {
			gesture.Phase = ContinuousGesturePhase.Ended;
			gameObject.SendMessage(EventMessageName, gesture);
			gesture = null;
		}
	}
}

public class ScreenRaycaster : MonoBehaviour { }

public class PinchRecognizer : MonoBehaviour { }

public class TapTutorial : MonoBehaviour { }
