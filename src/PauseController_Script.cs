/*
 * Draws the in-race pause button and the pause menu with immediate-mode GUI, scaled from a
 * 1024x768 layout to the real screen. While the static paused flag is set, it freezes time, shows
 * Resume, Restart and Home buttons, and acts on whichever one was pressed in the same pass.
 * Otherwise, during a live race as reported by Horse_Run's static flags, it shows the pause button
 * and the race labels. Music changes go to the StartUpSoundController_Script by message, and
 * leaving the scene covers the screen with a loading texture.
 */
using UnityEngine;
public class PauseController_Script : MonoBehaviour
{
    /// <summary>
    /// This is the reference resolution: every Rect below is in these units and is stretched by
    /// scale.
    /// </summary>
    float originalWidth = 1024;
    float originalHeight = 768;
    Vector3 scale;
    public GUISkin skin;
    public GUISkin skin2;
    public  static bool paused;

    public bool resumed;
    public bool restarted;
    public bool called_mainMenu;


    public Texture LoadingTexture;
    public bool isTrueGUI;
  
    /// <summary>
    /// Makes the pause-music and resume-music messages go out once per change rather than on every
    /// OnGUI call.
    /// </summary>
    public bool PauseGameplayMusic;
    public bool isSHowlabel;

    public GUITexture TimerLableTexture;
    public GUITexture HurdelLableTexture;
    public GUITexture FaultLableTexture;


    public bool hzFlag;
    public StartUpSoundController_Script startUpSoundController;
    public HeyzapAdding heyzappController;
    void Start()
    {
        startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
        heyzappController = (HeyzapAdding)FindObjectOfType(typeof(HeyzapAdding));

        isSHowlabel = false;
     
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    void OnGUI()
    {

        // On a 2048x1536 screen scale is (2, 2), so the Resume button at (420, 260) lands at (840,
        // 520) in pixels.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        var svMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin.button.fontSize = 30;



        if (paused) // pause game
        {
            GUI.skin = skin;
            // OnGUI still runs with timeScale 0, so the menu stays usable while gameplay is
            // frozen.
            Time.timeScale = 0;
            GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty);

            if (GUI.Button(new Rect(420, 260, 275, 76), string.Empty, GUI.skin.GetStyle("Resume")))
                resumed = true;
            if (GUI.Button(new Rect(420, 460, 275, 76), string.Empty, GUI.skin.GetStyle("Restart")))
                restarted = true;
            if (GUI.Button(new Rect(420, 360, 275, 76), string.Empty, GUI.skin.GetStyle("Home")))
                called_mainMenu = true;

            // Flags set by the buttons above are handled in this same call; the resume path resets
            // isSHowlabel so the race labels are enabled again.
            if (resumed)
            {
                Time.timeScale = 1;
                isSHowlabel = false;
                if (PlayerPrefs.GetInt("sound") == 1)
                    startUpSoundController.SendMessage("setRunningMusic");
                if (PlayerPrefs.GetInt("sound") == 1)
                    startUpSoundController.SendMessage("playButtonSound");
                resumed = false;
                paused = false;
              
              
            }
            if (restarted)
            {
                Time.timeScale = 1;
                if (PlayerPrefs.GetInt("sound") == 1)
                    startUpSoundController.SendMessage("playButtonSound");
                restarted = false;
                   heyzappController.SendMessage("showads");
                Application.LoadLevel("LoadingScene");
                paused = false;
                isTrueGUI = true;
              
            }
           if (called_mainMenu)
            {
               
                Time.timeScale = 1;
                if (PlayerPrefs.GetInt("sound") == 1)
                    startUpSoundController.SendMessage("playButtonSound");
                   startUpSoundController.SendMessage("show_interstitial");
                
                Application.LoadLevel("MainMenu_3D_Scene");
                paused = false;
                isTrueGUI = true;
                
            }
            if (!PauseGameplayMusic)
            {
                startUpSoundController.SendMessage("pauseGamePlayBGMusic");
                PauseGameplayMusic = true;
            }
           
        }
        else if (Horse_Run.gameStart && !Horse_Run.IsGameOver && !Horse_Run.IsCongrulations && !Horse_Run.GameOverGUI)
        {
            
            
            
            GUI.skin = skin2;
            // scale.x and scale.y are added in reference units, so with scale 2 the button's x is
            // 2+1024-70=956 before the matrix scales it.
            if (GUI.Button(new Rect(scale.x + originalWidth - 70, scale.y + 68, 67, 75), string.Empty))
            {
                paused = true;

            
                if (PlayerPrefs.GetInt("sound") == 1)
                    startUpSoundController.SendMessage("playButtonSound");

                startUpSoundController.SendMessage("setRunningMusicPause");

              


            }

            // Enables the three label textures once per return to the race; the block below hides
            // them again whenever the game is paused or the race has ended.
            if (!isSHowlabel)
            {
                isSHowlabel = true;
                TimerLableTexture.enabled = true;
                HurdelLableTexture.enabled = true;
                FaultLableTexture.enabled = true;
               
            }
            if (PauseGameplayMusic)
            {
                startUpSoundController.SendMessage("setGamePlayBGMusic");
                startUpSoundController.SendMessage("setRunningMusic");
                PauseGameplayMusic = false;
            }
        }

        if (paused || Horse_Run.IsGameOver || Horse_Run.IsCongrulations)
        {

            TimerLableTexture.enabled = false;
            HurdelLableTexture.enabled = false;
            FaultLableTexture.enabled = false;
        }

        if (isTrueGUI)
        {
            // Setting Horse_Run.GameOverGUI here makes the race branch's condition false, so the
            // pause button stops drawing while the loading texture covers the screen.
            GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), LoadingTexture);
            
           if (!Horse_Run.GameOverGUI)
               Horse_Run.GameOverGUI = true;
            
        }

        // GUI.matrix is global, so restoring it keeps the scaling from carrying over to GUI drawn
        // after this.
        GUI.matrix = svMat;

    }
   
 
}
