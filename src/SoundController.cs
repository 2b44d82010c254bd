/*
 * Gives the rest of the game a static sg for playing clips by index, either on the main source or
 * on sourceForLong. The toggle being on means muted: SoundOn sets the global listener volume to 0
 * or 1 and saves it under "Sound", and Awake restores the toggle from that value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour 
{
	public AudioSource source;
	public AudioSource sourceForLong;
	public AudioClip[] audioclip;
	public static SoundController sg;
	bool IsFromStart;
	public Toggle soundTG;
	// Use this for initialization
	void Awake () 
	{
		sg = this;
		if (PlayerPrefs.HasKey ("Sound")) {
			// A saved volume of 1.0 means sound was on, so the toggle is shown off; any other
			// saved value shows it on.
			if (PlayerPrefs.GetFloat ("Sound") == 1.0f) {
				soundTG.isOn = false;

			} else {
				soundTG.isOn = true;
			}
		}
	}
	void Start()
	{
		// Replaces any source assigned in the inspector with the AudioSource on this GameObject.
		source = GetComponent<AudioSource> ();
	}
	
	public void PlaySound(int i)
	{
		source.PlayOneShot (audioclip [i]);
	}

	public void PlayFromOther(int i )
	{
		sourceForLong.PlayOneShot (audioclip [i]);
	}

	public void SoundOn()
	{
		if (soundTG.isOn) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
		PlayerPrefs.SetFloat ("Sound", AudioListener.volume);

		
	}
}
