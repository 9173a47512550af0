/*
 * Keeps the menu's music toggle button in step with a saved on/off preference and with the scene's
 * StartUpSoundController_Script. Start sets up the "music" preference on first launch, reads it
 * into the shared static is_Music_On, tells the controller to raise or lower the volume by
 * message, and picks the button texture. After that, a touch that begins on the button (Update) or
 * a mouse release on desktop (OnMouseUp) flips the flag, rewrites the preference, sends the
 * matching volume message and swaps the texture. The mouse enter and mouse down handlers only
 * redraw the current state.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour
{
    public GUITexture menuSound;

    public Texture2D[] Sound_tex_on;
    public Texture2D[] Sound_tex_off;

    /// <summary>
    /// Static, so every instance and other scripts share one music state for the whole run; Start
    /// overwrites it from PlayerPrefs.
    /// </summary>
    public  static  bool is_Music_On;
    public   AudioClip click;

    public static bool is_touch_on_btn;
     
    public StartUpSoundController_Script startUpSoundController;
    
    
	// Use this for initialization
	void Start ()
    {
        // The controller is looked up once here and is sent messages from Start and from both
        // toggle paths, so the scene must contain one by the time Start runs.
        startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
        // GetInt returns 0 for an unset key, so only the first launch enters here; it stores
        // music=1, which makes music on by default.
        if (PlayerPrefs.GetInt("is_first_music") == 0)
        {
            PlayerPrefs.SetInt("is_first_music",1);
            PlayerPrefs.SetInt("music",1);
            is_Music_On = true;            
        }
        if (PlayerPrefs.GetInt("music") == 1)
        {
            is_Music_On = true;
            startUpSoundController.SendMessage("soundVolumeInc");
        }
        else
        {
            is_Music_On = false;
            startUpSoundController.SendMessage("soundVolumeDec");
        }

        if(is_Music_On)
        {
            Debug.Log("music on");
            // Only element 0 of each texture array is ever shown.
            menuSound.texture = Sound_tex_on[0];
        }
        else
        {
            Debug.Log("music off");
            menuSound.texture = Sound_tex_off[0];
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            // Each touch that begins on the button toggles once, so two touches that start on it
            // in the same frame cancel each other out.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                 
                    if (menuSound.HitTest(touch.position))
                    {
                        if (is_Music_On == true)
                        {
                            is_Music_On = false;
                            startUpSoundController.SendMessage("soundVolumeDec");
                            if (is_Music_On)
                            {
                                Debug.Log("sound on selector");
                                menuSound.texture = Sound_tex_on[0];
                            }
                            else
                            {
                                Debug.Log("sound off selector");
                                menuSound.texture = Sound_tex_off[0];
                            }
                            if (is_Music_On) audio.PlayOneShot(click);
                            PlayerPrefs.SetInt("music", 0);
                          
                        }
                        else
                        {
                            is_Music_On = true;
                           
                            if (is_Music_On) menuSound.texture = Sound_tex_on[0];
                            else menuSound.texture = Sound_tex_off[0];
                            PlayerPrefs.SetInt("music", 1);
                            startUpSoundController.SendMessage("soundVolumeInc");
                          
                        }
                    }
                  
                }
            }
        }

	}

    void OnMouseEnter()
    {
     
        if (is_Music_On)
        {
            Debug.Log("sound on selector");
            menuSound.texture = Sound_tex_on[0];
        }
        else
        {
            Debug.Log("sound off selector");
            menuSound.texture = Sound_tex_off[0];
        }
       
    }
    void OnMouseDown()
    {
      
        if (is_Music_On)
        {
            Debug.Log("sound on selector");
            menuSound.texture = Sound_tex_on[0];
        }
        else
        {
            Debug.Log("sound off selector");
            menuSound.texture = Sound_tex_off[0];
        }
    }
    public void OnMouseUp()
    {
        // Android and iPhone players skip this path and rely on the touch handling in Update.
        if (!IsMobile())
        {

            if (is_Music_On)
            {
                is_Music_On = false;
                startUpSoundController.SendMessage("soundVolumeDec");
                menuSound.texture = Sound_tex_off[0];
                PlayerPrefs.SetInt("music", 0);
                


            }
            else
            {
                is_Music_On = true;
                menuSound.texture = Sound_tex_on[0];
                PlayerPrefs.SetInt("music", 1);
                startUpSoundController.SendMessage("soundVolumeInc");
                // Only switching music on plays the click.
                audio.PlayOneShot(click);

            }


        }

    }
    public bool IsMobile()
    {
        // Any platform other than Android or the iPhone player, the editor included, counts as
        // desktop.
        bool ans = Application.platform == RuntimePlatform.Android;

        if (!ans)
        {
            ans = Application.platform == RuntimePlatform.IPhonePlayer;
        }

        return ans;
    }
}
