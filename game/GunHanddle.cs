using UnityEngine;
/// <summary>
/// The sniper rifle: fires at its fire rate and works the scope of the player's camera.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public float fireRate = 0.5f;
	public float hitAngle = 3f;
	public float zoomFieldOfView = 30f;
	public float zoomStep = 5f;
	public float minZoomFieldOfView = 10f;
	float normalFieldOfView;
	float nextFire;
	bool zoomed;
	Camera view;

	void Start (){
		view = GetComponent<Camera>();
		normalFieldOfView = view.fieldOfView;
	}

	/// <summary>
	/// Fires unless the last shot was less than fireRate seconds ago. The shot kills the first
	/// living enemy of the active stage within hitAngle degrees of the view's forward direction.
	/// </summary>
	public void Shoot (){
		if (Time.time < nextFire) {
			return;
		}
		nextFire = Time.time + fireRate;
		foreach (Enemy enemy in FindObjectsOfType(typeof(Enemy))) {
			if (Vector3.Angle(transform.forward, enemy.transform.position - transform.position) < hitAngle) {
				enemy.Die();
				return;
			}
		}
	}

	/// <summary>
	/// Toggles the scope: the zoomed field of view, or back to normal.
	/// </summary>
	public void Zoom (){
		zoomed = !zoomed;
		view.fieldOfView = zoomed ? zoomFieldOfView : normalFieldOfView;
	}

	/// <summary>
	/// Narrows the zoomed field of view by steps of zoomStep, no lower than minZoomFieldOfView.
	/// </summary>
	public void ZoomAdjust (int steps){
		zoomFieldOfView = Mathf.Clamp(zoomFieldOfView - steps * zoomStep, minZoomFieldOfView, normalFieldOfView);
		if (zoomed) {
			view.fieldOfView = zoomFieldOfView;
		}
	}
}
