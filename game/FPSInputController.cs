/*
 * Runs one touch-controlled shooting level from briefing to its end screen. Start resets the
 * shared static state, and Update ends the level when enemies, counter or health say so, then
 * sends touches to aiming and shooting. OnGUI draws the briefing, HUD, pause, game-over and
 * mission-complete screens on a 1024x768 virtual canvas. The static flags startGame, game_Over,
 * level_Complete and game_pause are shared with other scripts and gate most input and drawing.
 * Time.timeScale goes to 0 to freeze play and back to 1 with each scene load, and level progress
 * is kept in the PlayerPrefs keys "SelectLevel" and "Level_N".
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using Heyzap;
[RequireComponent(typeof (FPSController))]
public class FPSInputController : MonoBehaviour {
	/// <summary>
	/// Per-axis ratio of the real screen to the virtual canvas, recomputed every OnGUI; a 2048x1536
	/// screen gives (2, 2, 1).
	/// </summary>
	Vector3 scale;
	GunHanddle gunHanddle;
	FPSController FPSmotor;
	TouchScreenVal touchMove;
	TouchScreenVal touchAim;
	TouchScreenVal touchShoot;
	TouchScreenVal touchZoom;
	public GUIStyle startButton;
	/// <summary>
	/// Starts at 200 and is also the health bar's width in virtual pixels; dropping below 0 ends
	/// the game.
	/// </summary>
	public static float health;
	
	
	public Texture2D[] btn_Textures;
	public GUIStyle GunShoot_Textures;
	public GUITexture btn_GUITexture;
	public string btn_Name;
	public Texture2D health_Bar;
	public Texture2D bgHealth;
	public static int score;
	public static float position;
	/// <summary>
	/// Any value above 0 forces game over on the next Update.
	/// </summary>
	public static int counter =0;
	public static bool pause;
	public static bool game_Over;
	public static bool level_Complete;
	public static bool game_pause;
	/// <summary>
	/// Latch so the level-complete coroutine is started only once after enemies reach zero.
	/// </summary>
	private bool start;
	float originalWidth=1024f;
	float originalHeight=768f;
	public static bool startGame;
	public Font font;
	public GUIStyle labelTextStyle;
	public GUIStyle zoomButton;
	public GUIStyle menuButton, restartButton,resumeButton,nextButton,pauseButton;
	public Texture bgGameOver, gameOverTexture, missionTexture, bgPause;
	public GameObject enemyScript;
	public static bool enemiesStartAttack;
	public GUIStyle enemiesStyle;
	public Texture enemiesCountBackground;
	public AudioClip playerDeathSound;
	public GUIStyle textstyle;
	public static bool nextLevelOccur;
	/// <summary>
	/// Latch so the death sound plays once, even though PlayerDeathSound is called every frame
	/// during game over.
	/// </summary>
	bool DefeatSound;
	public Texture alertStyle;
	public GUIStyle labelTextStyle1;
	/// <summary>
	/// Limits each end screen to a single ad request.
	/// </summary>
	public bool isAdsShow;

	/// <summary>
	/// Static fields keep their values across scene loads, so each one is reset here; timeScale is
	/// set to 1 in case the last screen left the game frozen.
	/// </summary>
	void Start (){
		Advertisement.Initialize ("UNITY_ADS_GAME_ID", false);
		GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
		HeyzapAds.start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		isAdsShow = false;
		counter = 0;
		Time.timeScale = 1;
		nextLevelOccur = false;
		enemiesStartAttack = false;
		health = 200;
		pause = false;
		game_Over = false;
		level_Complete = false;
		game_pause = false;
		Application.targetFrameRate=60;
		score = 0;
		start = true;
		position = 3;
		startGame = false;
		counter = 0;
		
		// Drags on the left half of the screen feed aiming in Update.
		touchMove = new TouchScreenVal(new Rect(0,0,(Screen.width /2), Screen.height));
		touchAim = new TouchScreenVal(new Rect(Screen.width/2, 0, Screen.width,Screen.height));
		touchZoom=new TouchScreenVal(new Rect(Screen.width-400, Screen.height-200, 200,200));
	}
	
	/// <summary>
	/// Caches components before Start runs; RequireComponent guarantees FPSController, but not
	/// GunHanddle.
	/// </summary>
	void Awake (){
	
		FPSmotor = GetComponent<FPSController>();
		gunHanddle=GetComponent<GunHanddle>();
	}

	void Update (){
		
		// Coroutines started by name can be stopped by name, so StopCoroutine("Kill") stops a
		// "Kill" coroutine started that way on this behaviour.
		if((start)&& ((EnemyCounter.enemies)==0)){
			StopCoroutine("Kill");
			Debug.Log("Game_Complete");
			StartCoroutine("Game_Complete"); // Level Completed ...
			start = false;
		}
		
		if(counter > 0){
			game_Over = true;
			Time.timeScale = 0.0f;
		}
		
		// The !game_Over check makes this branch run only once.
		if(health < 0 && !game_Over){
			PlayerDeathSound ();
			game_Over = true;
			Time.timeScale = 0.0f;
		}
		
		if(game_Over){
			
			PlayerDeathSound ();
		}
		if(startGame){
		   Vector2 aimAxis = touchMove.OnDragDirection(true);	
			FPSmotor.Aim(aimAxis);
		}
		
		if (startGame && Input.touchCount>0){
					
			// A touch that begins on the button switches its texture and sets enemiesStartAttack.
			// Any touch that ends resets the texture. Shoot is called on every frame a touch is
			// over the button, whatever its phase.
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && btn_GUITexture.HitTest (touch.position)&&!game_Over&&!level_Complete&&!game_pause){
					btn_GUITexture.texture=btn_Textures[1];
					enemiesStartAttack = true;
				}
				
				if (touch.phase == TouchPhase.Ended&&!game_Over&&!level_Complete&&!game_pause){
					btn_GUITexture.texture=btn_Textures[0];
					
				}
				if (btn_GUITexture.HitTest (touch.position)&&!game_Over&&!level_Complete&&!game_pause){
					gunHanddle.Shoot();
				}
			} 
		}
	}

	void OnGUI() {
		scale.x= Screen.width / originalWidth;
		scale.y= Screen.height/ originalHeight;
		scale.z= 1;
		Matrix4x4 svMat =GUI.matrix;
		// The previous matrix is kept in svMat and restored at the end of OnGUI so other GUI code is
		// not scaled.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,scale);
		
		// Briefing text depends on SelectLevel 1 to 8; any other value shows only the panel and
		// the start button.
		if (!startGame) {
			GUI.DrawTexture(new Rect(190.0f,170,700,430),alertStyle);
			if(PlayerPrefs.GetInt("SelectLevel")==1){
				
				GUI.Label (new	Rect (240, 305,100,100), "Your Objective is to Kill all",labelTextStyle1);	
				GUI.Label (new	Rect (240, 345,100,100), "enemies before they move to the",labelTextStyle1);	
				GUI.Label (new	Rect (240, 385 ,100,100), "next sector!",labelTextStyle1);	
			}else if(PlayerPrefs.GetInt("SelectLevel")==2){
				
				GUI.Label (new	Rect (240, 315,100,100), "Clear out all enemies that ",labelTextStyle1);	
				GUI.Label (new	Rect (240, 365,100,100), "appear in this sector!",labelTextStyle1);	
			}else if(PlayerPrefs.GetInt("SelectLevel")==3){
				
				GUI.Label (new	Rect (240, 315,100,100), "Stop the Enemies from moving to",labelTextStyle1);	
				GUI.Label (new	Rect (240, 365,100,100), "the next sector!",labelTextStyle1);	
			}else if(PlayerPrefs.GetInt("SelectLevel")==4){
				
				GUI.Label (new	Rect (240, 315,100,100), "eliminate all hostiles before ",labelTextStyle1);	
				GUI.Label (new	Rect (240, 365,100,100), "they escape!",labelTextStyle1);	
			}else if(PlayerPrefs.GetInt("SelectLevel")==5){
				
				GUI.Label (new	Rect (240, 315,100,100), "eliminate the first have of the ",labelTextStyle1);	
				GUI.Label (new	Rect (240, 365,100,100), " enemy attack in all sector!",labelTextStyle1);	
			}else if(PlayerPrefs.GetInt("SelectLevel")==6){
				
				GUI.Label (new	Rect (240, 315,100,100), "Kill all the enemies that have",labelTextStyle1);	
				GUI.Label (new	Rect (240, 365,100,100), "returned to all sectors!",labelTextStyle1);	
			}else if(PlayerPrefs.GetInt("SelectLevel")==7){
				
				GUI.Label (new	Rect (240, 315,100,100), "Kill all the enemies that are",labelTextStyle1);	
				GUI.Label (new	Rect (240, 365,100,100), "attacking you from each sector!",labelTextStyle1);	
			}
			else if(PlayerPrefs.GetInt("SelectLevel")==8){
				
				GUI.Label (new	Rect (240, 315,100,100), "eliminate the final wave of ",labelTextStyle1);	
				GUI.Label (new	Rect (240, 365,100,100), "hostile from all sectors!",labelTextStyle1);	
			}
			// Setting startGame enables aiming, touch shooting and the HUD.
			if (GUI.Button(new Rect(700f,510f,140f,40f), string.Empty, startButton))
    		{
				startGame=true;
				GoogleMobileAdsDemoScript.instance.HideNativeExpressAdView();
	        }
		}
		
		if(startGame){
			
			// The result of this button is not used; firing comes from the GUITexture hit test in
			// Update.
			GUI.Button (new Rect(originalWidth-162,(originalHeight-190), 148, 167), string.Empty, GunShoot_Textures);
			
		if(!game_Over&&!level_Complete&&!game_pause){
				// While play is active, this puts the pressed texture back on the button on every
				// GUI pass.
				btn_GUITexture.texture=btn_Textures[1];
		if(GUI.Button(new Rect(18,585,144,160),string.Empty, zoomButton)){
				gunHanddle.Zoom();
				gunHanddle.ZoomAdjust(1);
				}
				
		}
		
		// The interstitial is shown once; the message depends on whether SelectLevel is at most 4.
		if(game_Over){
			if(!isAdsShow){
				
				isAdsShow=true;
				GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
			}
		GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bgGameOver);
		GUI.DrawTexture(new Rect(0, 140, originalWidth,512), gameOverTexture);
			if(PlayerPrefs.GetInt("SelectLevel")<=4){
			GUI.Label (new Rect (180,530,100,100), "Enemies Moved to Next Sector", labelTextStyle);
			GUI.Label (new Rect (230,580,100,100), "Stop them before they Escaped!",labelTextStyle);}
			else{
				
				GUI.Label (new Rect (180,400,100,100), "Mission Failed Due to Sniper Died", labelTextStyle);
			GUI.Label (new Rect (180,450,100,100), "Try to Kill them All ....",labelTextStyle);
				
				}
			
			if(GUI.Button(new Rect((500), 400, 204, 68), string.Empty, restartButton)){
				// Scene loads do not reset timeScale, so it is set back to 1 here.
				Application.LoadLevel(Application.loadedLevel);		
				Time.timeScale = 1;
			}
			if(GUI.Button(new Rect((210), 400, 204, 68), string.Empty, menuButton)){
					Application.LoadLevel("mainmenu");		
					Time.timeScale = 1;
			}
		}
		
		// The pause button freezes time and shows a Heyzap video if one is available, or a Unity
		// ad if not.
		if(!game_Over&&!level_Complete&&!game_pause){
    			if(GUI.Button(new Rect((originalWidth-90), 150, 80, 100), string.Empty, pauseButton)){
				Time.timeScale = 0;
				game_pause = true;
					if (HZVideoAd.isAvailable()) {
			        	HZVideoAd.show();
			    	}
			    	else {
					             			 Advertisement.Show();
					}
				
    			
				}
		}
		
		
		
		
		if(game_pause){
			
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bgGameOver);
			GUI.DrawTexture(new Rect(0, 140, originalWidth, 512), bgPause);
			
			if(GUI.Button(new Rect((150), 400, 199, 68), string.Empty, resumeButton)){
				Time.timeScale = 1;
				game_pause = false;
			}
			if(GUI.Button(new Rect((410), 400, 204, 68), string.Empty, restartButton)){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(new Rect((680), 400, 204, 68), string.Empty, menuButton)){
				Application.LoadLevel("mainmenu");		
				Time.timeScale = 1;
			}
			
		}
		
		
		
		
		// Unity Ads is shown once per completion, guarded by isAdsShow.
		if(level_Complete){
	    	
	    	if(!isAdsShow){
				
				isAdsShow=true;
				Advertisement.Show();
			}
			
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), bgGameOver);
			GUI.DrawTexture(new Rect(0, 150, originalWidth, 512), missionTexture);
		
			if(GUI.Button(new Rect((500), 400, 204, 68), string.Empty, restartButton)){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);		
				
			}
			// Only levels below 8 get a Next button; it moves the stored level forward, then
			// reloads the "Game" scene.
			if(PlayerPrefs.GetInt("SelectLevel")<8){
			if(GUI.Button(new Rect(originalWidth-238, 400, 204, 68), string.Empty, nextButton)){
				Time.timeScale = 1;
				Load_NextLevel();
				Application.LoadLevel("Game");
			}
			}
			
			// On level 8 there is no Next button, so the menu button moves to the bottom of the
			// screen.
			if(PlayerPrefs.GetInt("SelectLevel")==8){
				if(GUI.Button(new Rect((210), originalHeight-75, 204, 68), string.Empty, menuButton)){
					Application.LoadLevel("mainmenu");		
						Time.timeScale = 1;
				}
			}else{
				if(GUI.Button(new Rect((210), 400, 204, 68), string.Empty, menuButton)){
					Application.LoadLevel("mainmenu");		
						Time.timeScale = 1;
				}
			}
			
		
		}
	
		
		if(!game_pause && !level_Complete && !game_Over){
    			// The background is 205 wide; a full 200 fill starting at x=2 leaves a 3-pixel
    			// margin on the right.
    			GUI.DrawTexture (new Rect(0.0f, 120.5f, 200*1.025f, 20f), bgHealth);
    			GUI.DrawTexture (new Rect(2.0f, 120.5f, health, 20f), health_Bar);
		}
	}
	
	
		// Shows kills against the total as "Enemy:score/Totalenemies".
		if(startGame && !game_pause && !game_Over && !level_Complete){
			GUI.DrawTexture(new Rect(0, 150, 200, 80), enemiesCountBackground);
   			GUI.Label (new	Rect (8	, 173	,	100,100), "Enemy:"+ score + "/" + EnemyCounter.Totalenemies, enemiesStyle ) ;
			 
		}

		
		
	GUI.matrix = svMat;

	}
	
	
	
	/// <summary>
	/// WaitForSeconds runs on scaled time, so if the game is paused when this starts, completion
	/// waits until play resumes.
	/// </summary>
	IEnumerator Game_Complete(){
		
		yield return new WaitForSeconds(1f);
		level_Complete = true;
		Time.timeScale = 0.0f;
	}
	
	
	/// <summary>
	/// For example, SelectLevel 3 becomes 4 and sets Level_4 to 1. A value outside 1 to 8 leaves
	/// the prefs unchanged.
	/// </summary>
	void Load_NextLevel(){
		for(int i=1; i<=8 ; i++){
			if(PlayerPrefs.GetInt("SelectLevel")==i){
				PlayerPrefs.SetInt("SelectLevel", i+1);	
				Debug.Log("Yai Lo Hogaya.. Â§: Saved :"+(i+1));
				PlayerPrefs.SetInt("Level_"+(i+1), 1);
			break;
			}
		}
			
	}
	
	/// <summary>
	/// Plays only when the "Music" pref is 0 and the sound has not played yet.
	/// </summary>
	void PlayerDeathSound(){
		if(PlayerPrefs.GetInt("Music")==0 && !DefeatSound){
		DefeatSound = true;
		GetComponent<AudioSource>().PlayOneShot(playerDeathSound);
		}
	}
	
}
