// Stand-in for NGUI's widgets (NGUI can't be had): only what the scripts in src/ call.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
	public delegate void OnDragNotification ();
	public OnDragNotification onDragFinished;
	public UIPanel panel;
	public Bounds bounds;
}

public class UIPanel : MonoBehaviour {
	public Bounds clip;

	// The offset that brings min..max inside the clip area.
	public Vector3 CalculateConstrainOffset (Vector2 min, Vector2 max) {
		return new Vector3(Offset(min.x, max.x, clip.min.x, clip.max.x), Offset(min.y, max.y, clip.min.y, clip.max.y), 0);
	}

	static float Offset (float min, float max, float areaMin, float areaMax) {
		return min < areaMin ? areaMin - min : max > areaMax ? areaMax - max : 0;
	}
}

public class UITexture : MonoBehaviour {
	public int depth;
	public Texture mainTexture;
}

public class UIGrid : MonoBehaviour {
	public bool repositionNow;
}

public class UISlider : MonoBehaviour {
	public float value;
}
