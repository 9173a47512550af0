using Heyzap;
using UnityEngine;

/// <summary>
/// The game's sound controller: made once at start-up and kept across level loads, so the music
/// choice made in the menu holds in the race. It is found with FindObjectOfType and driven by
/// SendMessage.
/// </summary>
public class StartUpSoundController_Script : MonoBehaviour
{
    public AudioSource BGMusic;
    public AudioSource runningMusic;
    public AudioClip buttonSound;
    public AudioClip faultSound;

	void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}
    // The music switch turned on / off.
    void soundVolumeInc()
    {
        BGMusic.volume = 1;
    }
    void soundVolumeDec()
    {
        BGMusic.volume = 0;
    }
    void setGamePlayBGMusic()
    {
        BGMusic.Play();
    }
    void pauseGamePlayBGMusic()
    {
        BGMusic.Pause();
    }
    void setRunningMusic()
    {
        runningMusic.Play();
    }
    void setRunningMusicPause()
    {
        runningMusic.Pause();
    }
    void playButtonSound()
    {
        audio.PlayOneShot(buttonSound);
    }
    void playFaultSound()
    {
        audio.PlayOneShot(faultSound);
    }
    void show_interstitial()
    {
        HZInterstitialAd.Show();
    }
}
