/*
 * Draws the title menu on a 1024x768 layout that is scaled to the real screen, with a background
 * strip, a logo and two image buttons. Each frame, Update advances a chain of offsets, and OnGUI
 * subtracts them from the buttons' y positions so the buttons rise into view one after another.
 * Start resets global time, fixes the mission and level counts, and fetches the shared Sound
 * object, which both buttons use through SendMessage for their click sound. The play button loads
 * Level1 and messages the object named "Admob".
 */
using UnityEngine;

[System.Serializable]
public class Main_Menu : MonoBehaviour {
	
	private float originalWidth = 1024.0f;
	private float originalHeight = 768.0f;
	private Vector3 scale;
	
	private Sound sound;
		
	public Texture2D bgStyle;
	public GUIStyle playStyle;
	public GUIStyle musicOnStyle;
	public GUIStyle musicOffStyle;
	public GUIStyle soundOnStyle;
	public GUIStyle soundOffStyle;	
	public GUIStyle rateStyle;
	public GUIStyle moreStyle;
	public Texture2D logo;
	
	public static int missionNumber;
	public static int TOTAL_LEVELS;
	public int setPref;
	
	private int playAnim;
	private int soundAnim;
	private int musicAnim;
	private int rateAnim;
	private int moreAnim;
	
	public virtual void Start () {
		GameObject.Find("Admob").SendMessage("RequestInterstitial",0.5f);
		// Time.timeScale is global, so a value lower than 1 left by another scene would slow or
		// stop the deltaTime-driven button animation.
		Time.timeScale = 1;
		missionNumber = 1;
		TOTAL_LEVELS = 5;
		
		// Takes the persistent Sound object, which carries over between scenes, and not a copy that
		// this scene brings and Sound.Awake has only marked for destruction.
		sound = Sound.GetInstance();
		
	}
	
	public virtual void Update(){
		ButtonsAnimation();
	}
	
	public virtual void OnGUI() {
		
		// On a 2048x1536 screen, scale is (2, 2), so the 1024-wide background strip fills the
		// whole width.
		scale.x = Screen.width/originalWidth; // calculate hor scale
        scale.y = Screen.height/originalHeight; // calculate vert scale
        scale.z = 1;
        Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
				
		//BG
		GUI.DrawTexture (new Rect (0, originalHeight - 135, originalWidth, 135), bgStyle);	
		//Logo
		GUI.DrawTexture (new Rect (0, 70, 500, 164), logo);
		
		// Buttons
		if (GUI.Button (new Rect (20, 860-playAnim, 230, 80), "", playStyle)) {
			sound.SendMessage("Play_FxSound");
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
            Handheld.StartActivityIndicator();
			Application.LoadLevel("Level1");
			GameObject.Find("Admob").SendMessage("ShowInterstitial",0.5f);
			GameObject.Find("Admob").SendMessage("RequestInterstitial",0.5f);
		}
		
		// Once moreAnim reaches 250, this button sits at y 550, above the play button, which ends
		// at y 660.
		if (GUI.Button (new Rect (30, 800-moreAnim, 185, 41), "", moreStyle)) {
			sound.SendMessage("Play_FxSound");
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Publisher&hl=en");
		}
				
		// Restoring the matrix keeps later OnGUI calls from other scripts from inheriting this
		// scale.
		GUI.matrix = svMat;

	}
	
	/// <summary>
	/// The parameter hides the field of the same name, so the field is left unchanged; seven keys,
	/// Level_2 to Level_8, all get the same value.
	/// </summary>
	public virtual void SetPreferences(int setPref) {
		for (int i = 2; i <= 8; i++) {
			PlayerPrefs.SetInt("Level_"+i, setPref);
		}
	}
			
	public virtual void ButtonsAnimation() {	
		// The int cast drops the fraction, so at 60 fps each step is 6 and not 6.67; overshooting
		// to 204 is clamped back to 200 on the next frame.
		if (playAnim < 200) playAnim = (int)(playAnim + 400 * Time.deltaTime);
		else playAnim = 200;
		
		// Each offset starts only once the previous one sits exactly at its cap, which is why the
		// clamps assign the exact value.
		if (playAnim == 200) {
			if (moreAnim < 250) moreAnim = (int)(moreAnim + 600 * Time.deltaTime);
			else moreAnim = 250;
		}
		
		if (moreAnim == 250) {
			if (rateAnim < 250) rateAnim = (int)(rateAnim + 600 * Time.deltaTime);
			else rateAnim = 250;
		}
				
		if (rateAnim == 250) {
			if (musicAnim < 250) musicAnim = (int)(musicAnim + 600 * Time.deltaTime);
			else musicAnim = 250;
		} 
		
		if (musicAnim == 250) {
			if (soundAnim < 250) soundAnim = (int)(soundAnim + 600 * Time.deltaTime);
			else soundAnim = 250;
		} 
		
	}
}
