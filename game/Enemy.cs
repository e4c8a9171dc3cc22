using UnityEngine;
/// <summary>
/// An enemy of a stage. Once the game has started it heads for the next sector and gets there
/// after escapeTime seconds; once the sniper's fire has alerted the enemies it shoots back,
/// damage health a second.
/// </summary>
public class Enemy : MonoBehaviour {
	public float escapeTime = 30f;
	public float damage = 2f;
	float elapsed;

	void Update (){
		if (FPSInputController.enemiesStartAttack) {
			FPSInputController.health -= damage * Time.deltaTime;
		}
		if (FPSInputController.startGame && elapsed < escapeTime) {
			elapsed += Time.deltaTime;
			if (elapsed >= escapeTime) {
				FPSInputController.counter++;
			}
		}
	}

	/// <summary>
	/// Shot: it is gone, one enemy fewer is left and the score rises.
	/// </summary>
	public void Die (){
		EnemyCounter.enemies--;
		FPSInputController.score++;
		Destroy(gameObject);
	}
}
