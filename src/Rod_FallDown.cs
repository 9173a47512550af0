/*
 * Knocks the rod over when something collides with it: plays its animation, sets the shared static
 * isFaultCollide, and plays the fault sound if the sound preference is on.
 */
using System.Collections;
using UnityEngine;

public class  Rod_FallDown : MonoBehaviour
{
    public static bool isFaultCollide;
    public StartUpSoundController_Script startUpSoundController;
    public bool isMusic;
    public bool isCollison;
	// Use this for initialization
	void Start ()
    {
        isFaultCollide = false;

        startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
        isMusic = false;
        isCollison = false;
	}
    // Update is called once per frame
	void Update ()
    {

    }
    void OnCollisionEnter(Collision col)
    {
        if (!isCollison)
        {
            gameObject.animation.Play();
            // isMusic is never reset, so the fault sound plays at most once per rod.
            if (!isMusic)
            {
                isMusic = true;
                if (PlayerPrefs.GetInt("sound") == 1)
                    startUpSoundController.SendMessage("playFaultSound");
              

            }
            isFaultCollide = true;
            isCollison = true;
            // isCollison blocks further hits for one second, after which the coroutine clears it.
            StartCoroutine(DoWaitAftercollide());
        }
    }
    IEnumerator DoWaitAftercollide()
    {
        yield return new WaitForSeconds(1);
        isCollison = false;
    }
   
}
