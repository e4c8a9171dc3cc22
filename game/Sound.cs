/*
 * Keeps a single audio object alive across scene loads. The first Awake claims the static
 * instance, and later copies destroy themselves. Start then adds one AudioSource for looping music
 * and one for button clicks. Both are gated by PlayerPrefs flags, where 0 means on.
 */
using UnityEngine;

[System.Serializable]
public class Sound : MonoBehaviour {

	private static Sound instance;
	public static Sound GetInstance() { return instance; }

	private float originalWidth = 1024.0f;
	private float originalHeight = 768.0f;
	private Vector3 scale;
	
	public AudioClip backGround_Music;
	public AudioClip button_Sound;
	private AudioSource backGround;
	private AudioSource button;
		
	public virtual void Awake(){ 
		// A copy brought by a newly loaded scene destroys its own GameObject, so the surviving
		// instance keeps its AudioSources.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
		} 
		else {
			instance = this; 
			DontDestroyOnLoad(this.gameObject);
		} 
	} 
	
	public virtual void Start () {
		Set_BackGround();
		Set_Audio();
	}
	
	public virtual void Update () {
		
	}
	
	public virtual void Set_BackGround() {
		// GetInt returns 0 for a missing key, so music is on by default. When "Music" is nonzero,
		// no source is created at all.
		if (PlayerPrefs.GetInt("Music")==0) {
			backGround = this.gameObject.AddComponent<AudioSource>();
			backGround.loop = true;
			backGround.clip = backGround_Music;
			backGround.volume  = 1;
			// With "BackSound" nonzero, the music source is set up but stays silent.
			if (PlayerPrefs.GetInt("BackSound")==0)	backGround.Play();
		}
	}
	
	public virtual void OnGUI () {
		scale.x = Screen.width/originalWidth; // calculate hor scale
        scale.y = Screen.height/originalHeight; // calculate vert scale
        scale.z = 1;
        Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);		
        GUI.matrix = svMat; // restore matrix
	}
	
	public virtual void Play_BackGround(){
		backGround.Play();
	}
	public virtual void Stop_Background(){
		backGround.Stop();
	}
	
	public virtual void Set_Audio() {
		button = this.gameObject.AddComponent<AudioSource>();
		button.loop = false;
		button.clip = button_Sound;
		button.volume = 0.5f;
	}
	public virtual void Play_FxSound(){
		// The click source plays at half volume; a nonzero "FX" mutes it.
		if (PlayerPrefs.GetInt("FX")==0) button.Play();
	}

}
