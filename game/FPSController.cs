using UnityEngine;
/// <summary>
/// Turns the sniper's view: yaw and pitch of the player's transform.
/// </summary>
public class FPSController : MonoBehaviour {
	public float sensitivity = 0.25f;
	public float pitchLimit = 60f;

	/// <summary>
	/// A drag to the right turns right and a drag up looks up, sensitivity degrees a pixel.
	/// </summary>
	public void Aim (Vector2 direction){
		Vector3 angles = transform.eulerAngles;
		angles.y += direction.x * sensitivity;
		angles.x = Mathf.Clamp(angles.x - direction.y * sensitivity, -pitchLimit, pitchLimit);
		transform.eulerAngles = angles;
	}
}
