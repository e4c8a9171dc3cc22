using UnityEngine;
/// <summary>
/// A touch area in screen pixels. Follows the touch that began inside it and reports how far that
/// touch moved.
/// </summary>
public class TouchScreenVal {
	Rect touchArea;
	int fingerId = -1;

	public TouchScreenVal (Rect area){
		touchArea = area;
	}

	/// <summary>
	/// How far the followed touch moved in this frame; zero when there is none, or when active is false.
	/// </summary>
	public Vector2 OnDragDirection (bool active){
		Vector2 direction = Vector2.zero;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began && touchArea.Contains(touch.position)){
				fingerId = touch.fingerId;
			}
			else if (touch.fingerId == fingerId){
				if (touch.phase == TouchPhase.Moved && active){
					direction = touch.deltaPosition;
				}
				if (touch.phase == TouchPhase.Ended){
					fingerId = -1;
				}
			}
		}
		return direction;
	}
}
