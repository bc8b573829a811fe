/*
 * Runs the win screen. Start plays the music according to the Sound preference, waits one second,
 * then slows time to 0.001 so the scene behind the screen nearly freezes. Update ignores all input
 * until GameManager.is_game_over is set. After that, a touch that begins on a button shows its
 * pressed texture and plays a click, and a touch that ends on it acts: replay reloads the current
 * scene, and next opens level selection. Both set the time scale back to 1 before loading, because
 * the time scale carries over to the next scene. Every ended touch then puts both buttons back to
 * their normal textures.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Win1 : MonoBehaviour {

    public GUITexture rePlay, next;

    public Texture2D[] rePlaySelectors, nextSelectors;



    public AudioClip button_click;

	// Use this for initialization
    IEnumerator Start()
    {

        if (PlayerPrefs.GetInt("Sound") == 0)
            audio.Play();

        else if (PlayerPrefs.GetInt("Sound") == 1)
            audio.Stop();


        // The wait is in scaled time, and the scale is still normal at this point, so the freeze
        // comes about one real second after the screen starts.
        yield return new WaitForSeconds(1);

            Time.timeScale = 0.001f;

    }

    // Update is called once per frame
    void Update()
    {

        if (!GameManager.is_game_over)
            return;

        if (Input.touchCount > 0)
        {

            for (int i = 0; i < Input.touches.Length; i++)
            {

                if (Input.touches[i].phase == TouchPhase.Began)
                {

                   if (rePlay.HitTest(Input.touches[i].position))
                    {

                        if (PlayerPrefs.GetInt("Sound") == 0)
                            audio.PlayOneShot(button_click);

                        rePlay.texture = rePlaySelectors[1];
                    }

                    else if (next.HitTest(Input.touches[i].position))
                    {
                        if (PlayerPrefs.GetInt("Sound") == 0)
                            audio.PlayOneShot(button_click);
                        next.texture = nextSelectors[1];
                    }


                }

                else if (Input.touches[i].phase == TouchPhase.Ended)
                {

                    if (rePlay.HitTest(Input.touches[i].position))
                    {
                        Time.timeScale = 1;

                        Application.LoadLevel(Application.loadedLevel);
                    }

                    else if (next.HitTest(Input.touches[i].position))
                    {

                        Time.timeScale = 1;

                       Application.LoadLevel("LevelSelection");

                    }

                    rePlay.texture = rePlaySelectors[0];
                    next.texture = nextSelectors[0];

                }

            }

        }

    }

}
