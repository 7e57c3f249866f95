/*
 * Keeps one audio manager alive across scenes. Awake keeps the first instance and destroys any
 * later copy. The surviving instance starts the background music and turns it on or off from the
 * sound button.
 */
using UnityEngine;

public class Soundmanager : MonoBehaviour {

	private static Soundmanager instance = null;

	public AudioSource[] Audios; // 0: Capture Sound 1: Background Sound

	public GameObject soundBtn;
	public Sprite soundOn;
	public Sprite soundOff;
	public bool isMusicOn = true;
	
    public static Soundmanager Instance {
        get { return instance; }
    }
 
	void Start()
	{
		PlaybackgroundSound();
	}
	
    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        } else {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

	/// <summary>
	/// The length checks let a shorter Audios array skip a missing sound instead of throwing.
	/// isMusicOn changes only when the background source exists.
	/// </summary>
	public void PlayCaptureSound(){
		if(Audios.Length > 0)
		{
			Audios[0].Play();
		}
	}

	public void PlaybackgroundSound(){
		if(Audios.Length > 1)
		{
			Audios[1].Play();
			isMusicOn = true;
		}
	}

	public void StopSound(){
		if(Audios.Length > 1)
		{
			Audios[1].Stop();
			isMusicOn = false;
		}
	}

	/// <summary>
	/// Toggles the music based on isMusicOn and swaps the button sprite to match the new state.
	/// </summary>
	private void soundAction()
	{
		if(isMusicOn)
		{
			StopSound();
			soundBtn.GetComponent<SpriteRenderer>().sprite = soundOff;
		}
		else{
			PlaybackgroundSound();
			soundBtn.GetComponent<SpriteRenderer>().sprite = soundOn;
		}
	}
}
