/*
 * Works like the music toggle but for sound effects: it keeps a GUITexture button and the shared
 * static is_Sound_On in step with the "sound" PlayerPrefs key, which other scripts read before
 * they play effects. Start sets up the key on first launch and shows the matching texture. A touch
 * that begins on the button (Update) or a desktop mouse release (OnMouseUp) flips the flag and
 * saves it. Unlike the music toggle, it sends no messages to a sound controller; the change takes
 * effect only through the saved key.
 */
using UnityEngine;

public class MenuSound : MonoBehaviour
{
    public GUITexture menuSound;

    public Texture2D[] Sound_tex_on;
    public Texture2D[] Sound_tex_off;

    public  static  bool is_Sound_On;
    public  AudioClip click;

    public static bool is_touch_on_btn;
     


	// Use this for initialization
	void Start ()
    {
        // An unset key reads as 0, so the first launch stores sound=1 and effects start enabled.
        if (PlayerPrefs.GetInt("is_first_sound") == 0)
        {
            PlayerPrefs.SetInt("is_first_sound", 1);
            PlayerPrefs.SetInt("sound", 1);
            is_Sound_On = true;           
        }
        if (PlayerPrefs.GetInt("sound") == 1)
           is_Sound_On = true;
        else
            is_Sound_On = false;

        if(is_Sound_On)
        {
            Debug.Log("sound on");
            menuSound.texture = Sound_tex_on[0];
        }
        else
        {
            Debug.Log("sound off");
            menuSound.texture = Sound_tex_off[0];
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                 
                    // HitTest compares the touch position, in screen pixels, with the button's
                    // on-screen rectangle.
                    if (menuSound.HitTest(touch.position))
                    {
                        if (is_Sound_On == true)
                        {
                            is_Sound_On = false;

                            if (is_Sound_On)
                            {
                                Debug.Log("sound on selector");
                                menuSound.texture = Sound_tex_on[0];
                            }
                            else
                            {
                                Debug.Log("sound off selector");
                                menuSound.texture = Sound_tex_off[0];
                            }
                            if (is_Sound_On) audio.PlayOneShot(click);
                            PlayerPrefs.SetInt("sound", 0);
                          
                        }
                        else
                        {
                            // Turning sound on from a touch saves 1 without playing a click.
                            is_Sound_On = true;
                           
                            if (is_Sound_On) menuSound.texture = Sound_tex_on[0];
                            else menuSound.texture = Sound_tex_off[0];
                            PlayerPrefs.SetInt("sound", 1);
                          
                        }
                    }
                  
                }
            }
        }

	}

    void OnMouseEnter()
    {
     
        if (is_Sound_On)
        {
            Debug.Log("sound on selector");
            menuSound.texture = Sound_tex_on[0];
        }
        else
        {
            Debug.Log("sound off selector");
            menuSound.texture = Sound_tex_off[0];
        }
        // Hovering plays the click whenever sound is on, without changing the state.
        if (is_Sound_On) audio.PlayOneShot(click);
    }
    /// <summary>
    /// Leaving the button only redraws the texture for the current state.
    /// </summary>
    void OnMouseExit()
    {

        if (is_Sound_On)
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
  
    /// <summary>
    /// This runs on desktop only, because mobile taps are handled in Update.
    /// </summary>
    public void OnMouseUp()
    {
        if (!IsMobile())
        {

            if (is_Sound_On)
            {
                is_Sound_On = false;
                menuSound.texture = Sound_tex_off[0];
                PlayerPrefs.SetInt("sound", 0);



            }
            else
            {
                is_Sound_On = true;
                menuSound.texture = Sound_tex_on[0];
                PlayerPrefs.SetInt("sound", 1);
                // The click plays only once the flag is on, so it confirms enabling and stays
                // silent on disabling.
                audio.PlayOneShot(click);
            }


        }

    }
    public bool IsMobile()
    {
        // True only for Android and the iPhone player; every other platform, including the editor,
        // takes the mouse path.
        bool ans = Application.platform == RuntimePlatform.Android;

        if (!ans)
        {
            ans = Application.platform == RuntimePlatform.IPhonePlayer;
        }

        return ans;
    }
}
