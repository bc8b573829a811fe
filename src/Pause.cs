/*
 * Drives the in-game pause menu from touch input: a touch that begins on a button swaps in its
 * pressed texture and plays a click when the Sound preference is 0, and a touch that ends on it
 * performs the action. Pausing runs the PauseMenu coroutine, which shows the window, asks a scene
 * object by name to show ads, then nearly freezes time after a short wait. Resume, quit and replay
 * restore normal time, clear the static isPaused flag and hide the window before anything else
 * happens. Every ended touch that gets past the pause check puts all four buttons back to their
 * normal textures.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Pause : MonoBehaviour {

    /// <summary>
    /// Each button uses index 0 of its selector array as the normal texture and index 1 as the
    /// pressed one.
    /// </summary>
    public GUITexture pause, resume, quit, rePlay;

    public Texture2D[] pauseSelectors,resumeSelectors,quitSelectors,replaySelectors;

    /// <summary>
    /// Shown by moving it to viewport y 0.5 (screen centre) and hidden by moving it to y 1.5, above
    /// the screen, as well as by toggling it inactive.
    /// </summary>
    public GameObject pasuseWindow;

    [System.NonSerializedAttribute]
    public static bool isPaused;

    public AudioClip button_click;

    // Use this for initialization
    void Start()
    {
        pasuseWindow.active = false;
        pasuseWindow.transform.position = new Vector3(0.5f, 1.5f, 0);
        isPaused = false;
    }


    // Update is called once per frame
    void Update()
    {

        if(Input.touchCount > 0)
        {

            for(int i = 0; i < Input.touches.Length; i++)
            {

                if (Input.touches[i].phase == TouchPhase.Began)
                {

                    if (pause.HitTest(Input.touches[i].position))
                    {

                        if (PlayerPrefs.GetInt("Sound") == 0)
                            audio.PlayOneShot(button_click);
                        pause.texture = pauseSelectors[1];
                    }
                    
                    else if (resume.HitTest(Input.touches[i].position))
                    {
                        if (PlayerPrefs.GetInt("Sound") == 0)
                            audio.PlayOneShot(button_click);
                        resume.texture = resumeSelectors[1];
                    }

                    else if (quit.HitTest(Input.touches[i].position))
                    {
                        if (PlayerPrefs.GetInt("Sound") == 0)
                            audio.PlayOneShot(button_click);
                        quit.texture = quitSelectors[1];
                    }

                    else if (rePlay.HitTest(Input.touches[i].position))
                    {
                        
                        if (PlayerPrefs.GetInt("Sound") == 0)
                            audio.PlayOneShot(button_click);
                        rePlay.texture = replaySelectors[1];
                    }
                }

                else if (Input.touches[i].phase == TouchPhase.Ended)
                {

                    if (pause.HitTest(Input.touches[i].position))
                    {
                        if (!GameManager.is_game_over)
                        {
                            // Returns from Update entirely, so this frame also skips the remaining
                            // touches and the texture reset below.
                            if (isPaused) return;

                            StartCoroutine(PauseMenu());
                        }
                    }

                    else if (resume.HitTest(Input.touches[i].position))
                    {
                        // Time.timeScale is global and persists across scene loads, so each exit
                        // path restores it to 1 before loading or continuing.
                        Time.timeScale = 1;
                        isPaused = false;
                        pasuseWindow.active = false;
                        pasuseWindow.transform.position = new Vector3(0.5f, 1.5f, 0);
                    }

                    else if (quit.HitTest(Input.touches[i].position))
                    {

                        Time.timeScale = 1;
                        isPaused = false;
                        pasuseWindow.active = false;
                        pasuseWindow.transform.position = new Vector3(0.5f, 1.5f, 0);
                        Application.LoadLevel("MainMenu");

                    }

                    else if (rePlay.HitTest(Input.touches[i].position))
                    {

                        Time.timeScale = 1;
                        isPaused = false;
                        pasuseWindow.active = false;
                        pasuseWindow.transform.position = new Vector3(0.5f, 1.5f, 0);
                        Application.LoadLevel(Application.loadedLevel);
                    }
                    pause.texture = pauseSelectors[0];
                    resume.texture = resumeSelectors[0];
                    quit.texture = quitSelectors[0];
                    rePlay.texture = replaySelectors[0];
                }

            }
        }



    }

    IEnumerator PauseMenu()
    {
        pasuseWindow.active = true;

        GameObject.Find("HeyzapAds").SendMessage("showads");

        pasuseWindow.transform.position = new Vector3(0.5f, 0.5f, 0);


        // Waits on scaled time, which is still 1 at this point, so the window appears at once and
        // the slowdown follows 0.2 s later.
        yield return new WaitForSeconds(0.2f);
        // Resume may have closed the window during the wait.
        if (!pasuseWindow.active) yield break;

        // A time scale of 0.001 nearly stops the game: one real second advances game time by only
        // a millisecond.
        Time.timeScale = 0.001f;
        isPaused = true;
        ShowAds.ShowHeyzapp();

        Debug.Log("Time" + isPaused);

    }
}
