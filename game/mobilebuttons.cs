/*
 * Turns on multi-touch at start, and reads the current touches each frame when forMobile is set.
 */
using UnityEngine;

[System.Serializable]
public class mobilebuttons : MonoBehaviour {

	public bool forMobile;
	public GUITexture focus;
	public GUITexture shoot;
	public virtual void Start() {
		Input.multiTouchEnabled = true;
	}

	public virtual void Update () {
		if (forMobile) {
			Touch[] touches = Input.touches;
		}
	}
	
	public virtual void Main () {
	GUI.Box (new Rect(10,10,100,90), "Loader Menu");
	}
}
