using UnityEngine;
/// <summary>
/// Sits on each stage's root object, which holds the stage's enemies. Only the stage that
/// Level_Handler keeps active starts, so the counts are those of the stage being played.
/// </summary>
public class EnemyCounter : MonoBehaviour {
	public static int enemies;
	public static int Totalenemies;

	void Start (){
		Totalenemies = transform.childCount;
		enemies = Totalenemies;
	}
}
