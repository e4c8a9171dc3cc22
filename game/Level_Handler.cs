/*
 * In the Game scene, removes any object tagged "Sound", then activates only the Levels entry
 * matching the chosen "SelectLevel".
 */
using UnityEngine;

[System.Serializable]
public class Level_Handler : MonoBehaviour {

	public bool IsInstantiated;
	public GameObject[] Levels;
	
	private GameObject sound;
	
	public virtual void Start ()
	{
		this.IsInstantiated = false;
		this.sound = GameObject.FindGameObjectWithTag("Sound");
		if(sound) {
			Destroy(sound);
		}
		Handle_Levels();
	}
	
	public virtual void Handle_Levels()
	{
		// Needs at least eight Levels; a "SelectLevel" of 0 leaves every level inactive.
		for(int i=0;i<8;i++) {
			if((PlayerPrefs.GetInt("SelectLevel")-1) == i) {
				Levels[i].SetActive(true);
			} else {
				Levels[i].SetActive(false);
			}
		}
	}

}
