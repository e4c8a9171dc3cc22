/*
 * Draws a mission-selection screen laid out on a fixed 1024x768 canvas that is stretched to the
 * real screen on each GUI pass. The static Main_Menu.missionNumber chooses which mission is shown.
 * Previous and Next change that number and reload a per-mission scene. The play button stores the
 * choice under PlayerPrefs key SelectLevel, calls Loader for an ad and a spinner, then loads scene
 * "Game". Mission 1 is always playable, missions 2 to 8 need PlayerPrefs "Level_n" equal to 1, and
 * 9 only shows the lock icon.
 */
using UnityEngine;
[System.Serializable]
public class Level_Selection : MonoBehaviour {
	
	private float originalWidth;
	private float originalHeight;
	/// <summary>
	/// Rebuilt at the start of every OnGUI, so screen size changes are picked up on the next frame.
	/// </summary>
	private Vector3 scale;
	private Sound sound;
	
	public Texture bgTexture;
	public Texture missionTexture;
	public Texture bgMapTexture;
	public GUIStyle unlockLevel;
	public GUIStyle lockLevel;
	public AudioClip buttonSound;
	public GUIStyle previous;
	public GUIStyle next;
	public GUIStyle backButton;
	public GUIStyle labelTextStyle;
	
	public Level_Selection()
	{
		// Every Rect in OnGUI is in these units, not pixels.
		originalWidth = 1024.0f;
		originalHeight = 768.0f;
	}	
	
	public virtual void Start()
    {
		// Play_FxSound is sent to the persistent Sound object, which the main menu brings.
		sound = Sound.GetInstance();
		// Requested on entry so an interstitial can be ready when Loader shows one. The scene
		// needs an object named Admob.
		GameObject.Find("Admob").SendMessage("RequestInterstitial", 0.5f);
	}
		
	public virtual void OnGUI() 
	{
		// x and y scale on their own, so a different aspect ratio stretches the layout. A
		// 1920x1080 screen gives 1.875 by 1.40625, so the map rect (220,240,600,270) covers
		// (412.5,337.5,1125,379.7) in pixels.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;	
		// The old matrix is put back at the end of OnGUI, so later GUI code on other scripts is
		// not drawn with this scale.
		Matrix4x4 originalMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.DrawTexture( new Rect(0, 0, originalWidth, originalHeight), bgTexture);
		GUI.DrawTexture( new Rect((originalWidth-277)/2, 110, 297, 55), missionTexture);
		GUI.DrawTexture( new Rect(220, 240, 600, 270), bgMapTexture);
		
		// Previous is hidden on mission 1, so the inner greater-than-0 test always passes here.
		// From mission 3, a click sets 2 and loads "Level2".
		if(Main_Menu.missionNumber > 1) {
			if(GUI.Button(new Rect(50, 370, 84, 104), string.Empty, previous)) {
				// GetInt gives 0 for a missing key, so click sounds play until FX is saved as
				// something other than 0.
				if(PlayerPrefs.GetInt("FX") == 0) {
					sound.SendMessage("Play_FxSound");
				}
				if(Main_Menu.missionNumber > 0) {
					Main_Menu.missionNumber --;
					Application.LoadLevel("Level" + Main_Menu.missionNumber);
				}
			}				
		}
		// Missions run 1 to 9. Next is offered below 9, and each click loads scene "Level" plus
		// the new number.
		if(Main_Menu.missionNumber < 9) {
			if(GUI.Button(new Rect(originalWidth-150, 370, 84, 104), string.Empty, next)) {
				if(PlayerPrefs.GetInt("FX") == 0) {
					sound.SendMessage("Play_FxSound");
				}
				// If missionNumber is 0 or below, Next is still drawn but a click only plays the
				// sound.
				if(Main_Menu.missionNumber > 0 && Main_Menu.missionNumber < 9) {						
					Main_Menu.missionNumber ++;
					Application.LoadLevel("Level" + Main_Menu.missionNumber);
				}
			}				
		}
		// Only 1 to 8 have cases. Any other value draws no play button, and 9 gets its lock icon
		// after the switch.
		switch(Main_Menu.missionNumber) {
		case 1:
			// GUI.color carries over to later controls in the same pass, so it is set before each
			// button.
			GUI.color= Color.white;
			// The unlocked play button is 150x45 at y 710 and the locked icon is 60x75 at y 685,
			// so both end at y 760.
			if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
			{
				// The mission index travels to scene "Game" through PlayerPrefs, not through the
				// static field.
				PlayerPrefs.SetInt("SelectLevel", 1);
				if(PlayerPrefs.GetInt("FX") == 0) {
					sound.SendMessage("Play_FxSound");
				}
				// Loader runs before the scene load, so the ad call and the spinner start before
				// "Game" begins loading.
				Loader();
				Application.LoadLevel("Game");
			}
			break;
        case 2:
			// Any stored value other than 1, including a missing key, counts as locked.
			if(PlayerPrefs.GetInt("Level_2") == 1) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
				{
					PlayerPrefs.SetInt("SelectLevel", 2);
					if(PlayerPrefs.GetInt("FX") == 0) {
						sound.SendMessage("Play_FxSound");
					}
					Loader();
					Application.LoadLevel("Game");
				}
			} else {
				GUI.color= Color.white;
				// The lock is a button only for its style. Its empty body makes a click do
				// nothing.
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
			}
			break;
        case 3:
			if(PlayerPrefs.GetInt("Level_3") == 1) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
				{
					PlayerPrefs.SetInt("SelectLevel", 3);
					if(PlayerPrefs.GetInt("FX") == 0) {
						sound.SendMessage("Play_FxSound");
					}
					Loader();
					Application.LoadLevel("Game");
				}
			} else {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
			}
			break;
        case 4:
			if(PlayerPrefs.GetInt("Level_4") == 1) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
				{
					PlayerPrefs.SetInt("SelectLevel", 4);
					if(PlayerPrefs.GetInt("FX") == 0) {
						sound.SendMessage("Play_FxSound");
					}
					Loader();
					Application.LoadLevel("Game");
				}
			} else {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
			}
			break;			
        case 5:
			if(PlayerPrefs.GetInt("Level_5") == 1) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
				{
					PlayerPrefs.SetInt("SelectLevel", 5);
					if(PlayerPrefs.GetInt("FX") == 0) {
						sound.SendMessage("Play_FxSound");
					}
					Loader();
					Application.LoadLevel("Game");
				}
			} else {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
			}
			break;			
        case 6:
			if(PlayerPrefs.GetInt("Level_6") == 1) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
				{
					PlayerPrefs.SetInt("SelectLevel", 6);
					if(PlayerPrefs.GetInt("FX") == 0) {
						sound.SendMessage("Play_FxSound");
					}
					Loader();
					Application.LoadLevel("Game");
				}
			} else {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
			}
			break;
        case 7:
			if(PlayerPrefs.GetInt("Level_7") == 1) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
				{
					PlayerPrefs.SetInt("SelectLevel", 7);
					if(PlayerPrefs.GetInt("FX") == 0) {
						sound.SendMessage("Play_FxSound");
					}
					Loader();
					Application.LoadLevel("Game");
				}
			} else {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
			}
			break;
        case 8:
			if(PlayerPrefs.GetInt("Level_8") == 1) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 710, 150, 45), string.Empty, unlockLevel))
				{
					PlayerPrefs.SetInt("SelectLevel", 8);
					if(PlayerPrefs.GetInt("FX") == 0) {
						sound.SendMessage("Play_FxSound");
					}
					Loader();
					Application.LoadLevel("Game");
				}
			} else {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
			}
			break;
		
		}		
		// The last mission never gets a play button.
		if(Main_Menu.missionNumber == 9) {
				GUI.color= Color.white;
				if(GUI.Button(new Rect(270, 685, 60, 75), string.Empty, lockLevel))
				{
				}
		}
		
		// Unlike the stage buttons, going back skips Loader, so no ad or spinner is shown.
		if(GUI.Button(new Rect(15, 710, 150, 45), string.Empty, backButton)) {
			if(PlayerPrefs.GetInt("FX") == 0) {
				sound.SendMessage("Play_FxSound");
			}
			Application.LoadLevel("mainmenu");
		}			
		
		// Every path through OnGUI reaches this line, since a scene load does not leave the method
		// early.
		GUI.matrix = originalMatrix;
	}
	
	/// <summary>
	/// Called by the play buttons of missions 1 to 8 right before they load "Game".
	/// </summary>
	public virtual void Loader()
	{
		// Shows the loaded ad and requests the next one straight away, so a later call has one
		// pending.
		GameObject.Find("Admob").SendMessage("ShowInterstitial", 0.5f);
		// Like Start, this needs an object named Admob in the scene, or Find returns null and the
		// call fails.
		GameObject.Find("Admob").SendMessage("RequestInterstitial", 0.5f);
		// The style is set before StartActivityIndicator, since the spinner uses the style that is
		// current when it starts.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
	
}
