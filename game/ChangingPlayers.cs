/*
 * Lets the player switch between four characters during play. OnGUI draws a bottom bar of four
 * buttons laid out on a 1024x768 canvas scaled to the screen, unlocking more buttons as the stored
 * "SelectLevel" value rises, and a click writes the chosen number into the static ActivePlayer.
 * Update then reads ActivePlayer each frame and enables only the matching entry of players,
 * disabling the rest.
 */
using UnityEngine;

public class ChangingPlayers : MonoBehaviour
{
	Vector3 scale;
	float originalWidth = 1024f;
	float originalHeight = 768f;

	float buttonWidth = 140f;
	float buttonHeight = 85f;

	public Texture2D bgBottomBar;

	/// <summary>
	/// Must hold at least four entries, because Update indexes 0 to 3 and maps ActivePlayer 1..4
	/// onto them.
	/// </summary>
	public GameObject[] players;
	public GUIStyle playOneStyle;
	public GUIStyle playTwoStyle;
	public GUIStyle playThreeStyle;
	public GUIStyle playFourStyle;
	public GUIStyle playerLockStyle;
	/// <summary>
	/// Static 1-based selection that OnGUI writes and Update reads; 0 or any value outside 1..4
	/// leaves every player disabled.
	/// </summary>
	public static int ActivePlayer = 0;

	// Use this for initialization
	void Start ()
	{

		ActivePlayer = 1;
	}

	// Update is called once per frame
	void Update ()
	{
		// With ActivePlayer 2, index 1 is enabled and indices 0, 2 and 3 are disabled.
		for (int i = 0; i < 4; i++) {
			if (ActivePlayer - 1 == i) {
				players [i].SetActive (true);
			} else {
				players [i].SetActive (false);
			}
		}
		
	}

	void OnGUI ()
	{
		// A 2048x1536 screen gives scale (2, 2), so the button at x 227 is drawn at 454 and every
		// hard-coded rect stays proportional.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight; 
		scale.z = 1;	
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);


		//===============PLAYER BAR=============
		if (FPSInputController.startGame == true && FPSInputController.game_Over == false &
		    FPSInputController.level_Complete == false && FPSInputController.game_pause == false) {		
			GUI.color = new Color32 (255, 255, 255, 100);
			// The bar starts at 768 - 250 = 518 in design units, so it ends exactly at the canvas
			// bottom.
			GUI.DrawTexture (new Rect (0, originalHeight - 250, originalWidth, 250), bgBottomBar);	

		//======SELECT PLAYER  1 =======
		if (PlayerPrefs.GetInt ("SelectLevel") == 1) {
		
			if (GUI.Button (new Rect (227, 675, buttonWidth, buttonHeight), string.Empty, playOneStyle)) {
				ActivePlayer = 1;	
			} 


			if (GUI.Button (new Rect (367, 675, buttonWidth, buttonHeight), string.Empty, playerLockStyle)) {
				
			} 
			if (GUI.Button (new Rect (507, 675, buttonWidth, buttonHeight), string.Empty, playerLockStyle)) {
				
			} 
			if (GUI.Button (new Rect (647, 675, buttonWidth, buttonHeight), string.Empty, playerLockStyle)) {
				
			} 
		
		
		}

		//======SELECT PLAYER  2 =======
		if (PlayerPrefs.GetInt ("SelectLevel") == 2) {			
			if (GUI.Button (new Rect (227, 675, buttonWidth, buttonHeight), string.Empty, playOneStyle)) {
				ActivePlayer = 1;	
			} 
			if (GUI.Button (new Rect (367, 675, buttonWidth, buttonHeight), string.Empty, playTwoStyle)) {
				ActivePlayer = 2;
			} 
			if (GUI.Button (new Rect (507, 675, buttonWidth, buttonHeight), string.Empty, playerLockStyle)) {			
			} 
			if (GUI.Button (new Rect (647, 675, buttonWidth, buttonHeight), string.Empty, playerLockStyle)) {			
			} 
		}	
		//======SELECT PLAYER  3 =======
		if (PlayerPrefs.GetInt ("SelectLevel") == 3) {			
			if (GUI.Button (new Rect (227, 675, buttonWidth, buttonHeight), string.Empty, playOneStyle)) {
				ActivePlayer = 1;	
			} 
			if (GUI.Button (new Rect (367, 675, buttonWidth, buttonHeight), string.Empty, playTwoStyle)) {
				ActivePlayer = 2;
			} 
			if (GUI.Button (new Rect (507, 675, buttonWidth, buttonHeight), string.Empty, playThreeStyle)) {			
				ActivePlayer = 3;
			} 
			if (GUI.Button (new Rect (647, 675, buttonWidth, buttonHeight), string.Empty, playerLockStyle)) {			
			} 
		}

		//======SELECT PLAYER  4 or more =======
		if (PlayerPrefs.GetInt ("SelectLevel") >= 4) {			
			if (GUI.Button (new Rect (227, 675, buttonWidth, buttonHeight), string.Empty, playOneStyle)) {
				ActivePlayer = 1;	
			} 
			if (GUI.Button (new Rect (367, 675, buttonWidth, buttonHeight), string.Empty, playTwoStyle)) {
				ActivePlayer = 2;
			} 
			if (GUI.Button (new Rect (507, 675, buttonWidth, buttonHeight), string.Empty, playThreeStyle)) {			
				ActivePlayer = 3;
			} 
			if (GUI.Button (new Rect (647, 675, buttonWidth, buttonHeight), string.Empty, playFourStyle)) {			
				ActivePlayer = 4;
			} 
		
		}

		}
		// restore matrix before returning
		GUI.matrix = svMat;
		

	}
}
