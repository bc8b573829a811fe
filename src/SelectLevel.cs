/*
 * Runs the level selection screen, where levels from index 0 up to the MissionClear preference are
 * shown as unlocked on every frame. Touch handling works like the other menus: a touch that begins
 * on a button shows its pressed texture and plays a click, and a touch that ends on it acts.
 * Ending a touch on a level stores its index under "level", and the city scene is loaded only when
 * that level is unlocked. Back, either on screen or with the Android Escape key, returns to the
 * main menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectLevel : MonoBehaviour {

    public GUITexture back,laoding;

    public GameObject[] lockedImg;

    public GUITexture[] levels;

    /// <summary>
    /// normalTexutre and levelSecelctor are indexed in step with levels, so each array needs at
    /// least one entry per level.
    /// </summary>
    public Texture2D[] normalTexutre,levelSecelctor,backSecelctor;
    public int unlocked;

    public AudioClip button_click;

    private int counter;

	// Use this for initialization
	void Start () {

        // The time scale carries over from the previous scene, so it is reset to 1 here before the
        // menu runs.
        Time.timeScale = 1;

        // PlayerPrefs.GetInt returns 0 when the key is missing, so level 0 is always open on a
        // fresh install.
        unlocked = PlayerPrefs.GetInt("MissionClear");
        Debug.Log(unlocked);

        laoding.active = false;
	}
	
	// Update is called once per frame
    void Update()
    {

        lock_unlock();

        // GetKeyDown is true only on the frame the key goes down, so a press starts one load.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))

            StartCoroutine(level_to_load());

        if (Input.touchCount > 0)
        {

            for (int i = 0; i < Input.touches.Length; i++)
            {


                if (Input.touches[i].phase == TouchPhase.Began)
                {

                    for (int j = 0; j < levels.Length; j++)
                        if (levels[j].HitTest(Input.touches[i].position))
                        {


                            levels[j].texture = levelSecelctor[j];

                            if (PlayerPrefs.GetInt("Sound") == 0)
                                audio.PlayOneShot(button_click);

                        }

                    if (back.HitTest(Input.touches[i].position))
                    {

                        if (PlayerPrefs.GetInt("Sound") == 0)
                            audio.PlayOneShot(button_click);

                        back.texture = backSecelctor[1];
                    }

                }

                else if (Input.touches[i].phase == TouchPhase.Ended)
                {

                    for (int j = 0; j < levels.Length; j++)
                        if (levels[j].HitTest(Input.touches[i].position))
                        {
                            // The index is stored even for a locked level; only the load below is
                            // gated.
                            PlayerPrefs.SetInt("level", j);
                            // For example, with unlocked = 2, levels 0, 1 and 2 load the city
                            // scene and level 3 does nothing.
                            if (j <= unlocked)
                            {
                                Application.LoadLevel("TheCity");
                                laoding.active = true;

                            }


                        }

                    if (back.HitTest(Input.touches[i].position))
                    {

                        Application.LoadLevel("MainMenu");

                    }

                    for (int j = 0; j < levels.Length; j++)
                        levels[j].texture = normalTexutre[j];

                    back.texture = backSecelctor[0];
                }

            }
        }


    }

    /// <summary>
    /// Runs every frame and uses an inclusive bound: unlocked = 2 reveals indices 0, 1 and 2, so
    /// lockedImg and levels need more than unlocked entries.
    /// </summary>
    public virtual void lock_unlock()
    {
            for (int i = 0; i <= unlocked; i++)
            {
                lockedImg[i].active = false;
                levels[i].active = true;
            }

    }

	/// <summary>
	/// The 0.2 s delay passes before the main menu loads.
	/// </summary>
	IEnumerator level_to_load()
	{
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel("MainMenu");
	}
}
