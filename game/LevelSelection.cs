/*
 * Draws a mission's level-select screen with immediate-mode GUI, laid out on a fixed 1024x768
 * canvas that is stretched to the real screen. The static Main_Menu.missionNumber picks which
 * mission's four slots, texts and arrows appear. The arrows change that number and load a scene
 * named "Level" plus the number. PlayerPrefs carries the rest of the state: "Level_N" keys pick
 * unlocked or locked art for each slot, "FX" gates click sounds, and "SelectLevel" hands the
 * chosen level to the Game scene.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelection : MonoBehaviour {
	
	private float originalWidth;
	private float originalHeight;
	private Vector3 scale;
	private Sound sound;
	
	public Texture bgTexture;
	public Texture mission01Texture;
	public Texture mission02Texture;
	public Texture bgMap01Texture;
	public Texture bgMap02Texture;
	public GUIStyle unlockLevel1;
	public GUIStyle unlockLevel2;
	public GUIStyle unlockLevel3;
	public GUIStyle unlockLevel4;
	public GUIStyle unlockLevel5;
	public GUIStyle unlockLevel6;
	public GUIStyle unlockLevel7;
	public GUIStyle unlockLevel8;	
	public GUIStyle lockLevel1;
	public GUIStyle lockLevel2;
	public GUIStyle lockLevel3;
	public GUIStyle lockLevel4;
	public GUIStyle lockLevel5;
	public GUIStyle lockLevel6;
	public GUIStyle lockLevel7;
	public GUIStyle lockLevel8;
	public AudioClip buttonSound;
	public GUIStyle previous;
	public GUIStyle next;
	public GUIStyle backButton;
	public GUIStyle textstyle;
	public GUIStyle labelTextStyle;
	
	/// <summary>
	/// Fixes the design resolution; every Rect below is in these canvas units, and OnGUI stretches
	/// them to the actual screen.
	/// </summary>
	public LevelSelection()
	{
		originalWidth = 1024.0f;
		originalHeight = 768.0f;
	}	
	
	public virtual void Start()
    {
		// Clears any earlier pick each time this screen starts, so "SelectLevel" is only non-zero
		// after a level button has been pressed here.
		PlayerPrefs.SetInt("SelectLevel", 0);
	}
		
	public virtual void OnGUI() 
	{
		// Per-axis stretch factors: a 2048x1536 screen gives 2 by 2, while 1280x720 gives 1.25 by
		// 0.9375, so the aspect ratio is not preserved.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;	
		// Saved so it can be restored at the end of OnGUI; without that, the scale would carry
		// over into later GUI drawing in the same frame.
		Matrix4x4 originalMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.DrawTexture( new Rect(0, 0, originalWidth, originalHeight), bgTexture);
		// The previous arrow appears only from mission 2 up; pressing it on mission 2 drops the
		// number to 1 and loads the scene "Level1".
		if(Main_Menu.missionNumber > 1) {
			if(GUI.Button(new Rect(50, 310, 84, 104), string.Empty, previous)) {
				// A stored "FX" of 0, which is also what GetInt returns for a missing key, means
				// sound effects are on.
				if(PlayerPrefs.GetInt("FX") == 0) {
					GetComponent<AudioSource>().PlayOneShot(buttonSound);
				}
				if(Main_Menu.missionNumber > 0) {
					Loader();
					Main_Menu.missionNumber --;
					Application.LoadLevel("Level" + Main_Menu.missionNumber);
				}
			}				
		}
		
		// The next arrow appears only below mission 3; from mission 2 it loads "Level3", where the
		// mission texts give way to a "Coming Soon!" label.
		if(Main_Menu.missionNumber < 3) {
			if(GUI.Button(new Rect(originalWidth-150, 310, 84, 104), string.Empty, next)) {
				if(PlayerPrefs.GetInt("FX") == 0) {
					GetComponent<AudioSource>().PlayOneShot(buttonSound);
				}
				if(Main_Menu.missionNumber > 0 && Main_Menu.missionNumber < 3) {		
					Loader();					
					Main_Menu.missionNumber ++;
					Application.LoadLevel("Level" + Main_Menu.missionNumber);
				}
			}				
		}
		
		if(Main_Menu.missionNumber == 1) {
			// Centred horizontally: (1024 - 277) / 2 = 373.5 canvas units from the left edge.
			GUI.DrawTexture( new Rect((originalWidth-277)/2, 60, 277, 76), mission01Texture);
			GUI.DrawTexture( new Rect((originalWidth-696)/2, (originalHeight-496)/2, 696, 496), bgMap01Texture);
			
			// Level 1 has no unlock key, so its button is always drawn. The four slots sit 120
			// units apart, with tops at y 144, 264, 384 and 504.
			if(GUI.Button(new Rect((originalWidth-680)/2, 144, 680, 120), string.Empty, unlockLevel1))
			{
				// Must be set before "Game" loads, because that scene reads this key to decide
				// which level to activate.
				PlayerPrefs.SetInt("SelectLevel", 1);
				if(PlayerPrefs.GetInt("FX") == 0) {
					GetComponent<AudioSource>().PlayOneShot(buttonSound);
				}
				Loader();
				Application.LoadLevel("Game");
			}			
			// A slot shows its unlocked button only when its key is exactly 1. The locked passes
			// below handle a value of exactly 0, so any other value draws neither button.
			if(PlayerPrefs.GetInt("Level_2") == 1) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 264, 680, 120), string.Empty, unlockLevel2))
				{
					PlayerPrefs.SetInt("SelectLevel", 2);
					if(PlayerPrefs.GetInt("FX") == 0) {
						GetComponent<AudioSource>().PlayOneShot(buttonSound);
					}
					Loader();
					Application.LoadLevel("Game");
				}			
			}	
			
			if(PlayerPrefs.GetInt("Level_3") == 1) {
				if(GUI.Button(new Rect((originalWidth-678)/2, 384, 680, 120), string.Empty, unlockLevel3))
				{
					PlayerPrefs.SetInt("SelectLevel", 3);
					if(PlayerPrefs.GetInt("FX") == 0) {
						GetComponent<AudioSource>().PlayOneShot(buttonSound);
					}
					Loader();
					Application.LoadLevel("Game");
				}				
			}		

			if(PlayerPrefs.GetInt("Level_4") == 1) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 504, 680, 120), string.Empty, unlockLevel4))
				{
					PlayerPrefs.SetInt("SelectLevel", 4);
					if(PlayerPrefs.GetInt("FX") == 0) {
						GetComponent<AudioSource>().PlayOneShot(buttonSound);
					}
					Loader();
					Application.LoadLevel("Game");
				}
			}			
		}
		// Mission 2 maps its four slots to levels 5 to 8, each gated by its own key, and reuses
		// the positions from mission 1.
		if(Main_Menu.missionNumber == 2) {
			GUI.DrawTexture( new Rect((originalWidth-277)/2, 60, 277, 76), mission02Texture);
			GUI.DrawTexture( new Rect((originalWidth-696)/2, (originalHeight-496)/2, 696, 496), bgMap02Texture);
			if(PlayerPrefs.GetInt("Level_5") == 1) {
				if(GUI.Button(new Rect((originalWidth-680)/2, 144, 680, 120), string.Empty, unlockLevel5))
				{
					PlayerPrefs.SetInt("SelectLevel", 5);
					if(PlayerPrefs.GetInt("FX") == 0) {
						GetComponent<AudioSource>().PlayOneShot(buttonSound);
					}
					Loader();
					Application.LoadLevel("Game");
				}			
			}	
			
			if(PlayerPrefs.GetInt("Level_6") == 1) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 264, 680, 120), string.Empty, unlockLevel6))
				{
					PlayerPrefs.SetInt("SelectLevel", 6);
					if(PlayerPrefs.GetInt("FX") == 0) {
						GetComponent<AudioSource>().PlayOneShot(buttonSound);
					}
					Loader();
					Application.LoadLevel("Game");
				}			
			}	
			
			if(PlayerPrefs.GetInt("Level_7") == 1) {
				if(GUI.Button(new Rect((originalWidth-678)/2, 384, 680, 120), string.Empty, unlockLevel7))
				{
					PlayerPrefs.SetInt("SelectLevel", 7);
					if(PlayerPrefs.GetInt("FX") == 0) {
						GetComponent<AudioSource>().PlayOneShot(buttonSound);
					}
					Loader();
					Application.LoadLevel("Game");
				}				
			}		
			if(PlayerPrefs.GetInt("Level_8") == 1) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 504, 680, 120), string.Empty, unlockLevel8))
				{
					PlayerPrefs.SetInt("SelectLevel", 8);
					if(PlayerPrefs.GetInt("FX") == 0) {
						GetComponent<AudioSource>().PlayOneShot(buttonSound);
					}
					Loader();
					Application.LoadLevel("Game");
				}
			}			
		}
		
		// Locked buttons sit in the same rectangles as their unlocked counterparts but have empty
		// handlers, so pressing one does nothing.
		if(Main_Menu.missionNumber == 1) {
			if(PlayerPrefs.GetInt("Level_2") == 0) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 264, 680, 120), string.Empty, lockLevel2))
				{
				}			
			}	
			
			if(PlayerPrefs.GetInt("Level_3") == 0) {
				if(GUI.Button(new Rect((originalWidth-678)/2, 384, 680, 120), string.Empty, lockLevel3))
				{
				}				
			}		
			if(PlayerPrefs.GetInt("Level_4") == 0) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 504, 680, 120), string.Empty, lockLevel4))
				{
				}
			}			
		}
		if(Main_Menu.missionNumber == 2) {
			if(PlayerPrefs.GetInt("Level_5") == 0) {
				if(GUI.Button(new Rect((originalWidth-680)/2, 144, 680, 120), string.Empty, lockLevel5))
				{
				}			
			}	
			
			if(PlayerPrefs.GetInt("Level_6") == 0) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 264, 680, 120), string.Empty, lockLevel6))
				{
				}			
			}	
			
			if(PlayerPrefs.GetInt("Level_7") == 0) {
				if(GUI.Button(new Rect((originalWidth-678)/2, 384, 680, 120), string.Empty, lockLevel7))
				{
				}				
			}		
			if(PlayerPrefs.GetInt("Level_8") == 0) {
				if(GUI.Button(new Rect((originalWidth-682)/2, 504, 680, 120), string.Empty, lockLevel8))
				{
				}
			}			
		}	
		// Slot descriptions; each label's y is 56 units below its slot's top, for example 200
		// against 144.
		if(Main_Menu.missionNumber == 1) {
			GUI.Label(new Rect(180, 200, 100, 100), "Stop Enemies to entry into 2nd Sniper\nArea!", labelTextStyle);
			GUI.Label(new Rect(180, 320, 100, 100), "Don't Let them go toward 3rd Region\nOf City!", labelTextStyle);
			GUI.Label(new Rect(230, 440, 100, 100), "Kill them All Before they Move to \n4th Region ...", labelTextStyle);
			GUI.Label(new Rect(180, 560, 100, 100), "Enemies Are Progessing toward next\nTown of your City Shoot them Out!", labelTextStyle);
		}
		if(Main_Menu.missionNumber == 2) {
			GUI.Label(new Rect(180, 200, 100, 100), "Stop Enemies to entry into 2nd Sniper\nArea!", labelTextStyle);
			GUI.Label(new Rect(180, 320, 100, 100), "Don't Let them go toward 3rd Region\nOf City!", labelTextStyle);
			GUI.Label(new Rect(230, 440, 100, 100), "Kill them All Before they Move to \n4th Region ...", labelTextStyle);
			GUI.Label(new Rect(180, 560, 100, 100), "Enemies Are Progessing toward next\nTown of your City Shoot them Out!", labelTextStyle);
		}	
		if(Main_Menu.missionNumber == 3) {
			GUI.Label(new Rect((originalWidth-300)/2, (originalHeight-120)/2, 100, 100), "Coming Soon!", textstyle);			
		}
		
		
		// The back button in the bottom-left corner is drawn for every mission and returns to the
		// "mainmenu" scene.
		if(GUI.Button(new Rect(15, 695, 146, 67), string.Empty, backButton)) {
			if(PlayerPrefs.GetInt("FX") == 0) {
				GetComponent<AudioSource>().PlayOneShot(buttonSound);
			}
			Loader();
			Application.LoadLevel("mainmenu");
		}			
		
		GUI.matrix = originalMatrix;
	}
	
	/// <summary>
	/// Shows the large activity indicator just before each scene load; nothing in this class stops
	/// it.
	/// </summary>
	public virtual void Loader()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
}
