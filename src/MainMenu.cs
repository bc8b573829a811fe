/*
 * Runs the main menu: a play button and music and sound toggles saved in PlayerPrefs, where 0
 * means on and 1 means off. Start applies the saved settings to the button textures and the
 * looping audio source. Update handles Escape and touch input. A touch that begins over a button
 * marks it pressed or flips its setting, and a touch that ends over play loads LevelSelection.
 * QuitGame, CloseExitPanel and OpenDeveloperPage are public so the exit panel's controls can call
 * them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour {

	public GUITexture play;
	public GUITexture music;
	public GUITexture sound;
	public Texture2D[] playSelectors;
	public Texture2D[] musicSelectors;
	public Texture2D[] soundSelectors;
	public bool quit=false;
	[System.NonSerialized]
	public static bool menu_back_press;
	public AudioClip button_click;
	public GameObject exitPanel;
	
	public void QuitGame(){
		Application.Quit();
	}
	public void CloseExitPanel(){
		exitPanel.SetActive(false);
	}
	public void OpenDeveloperPage(){
		// Opens the developer's store page in the platform's browser.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio&hl=en");
	}
	
	
	 	public IEnumerator Start (){
		quit = false;
		Time.timeScale = 1;
		// A missing key reads as 0, so the first run sets "first", plays music and keeps the sound
		// texture the inspector assigned.
		if(PlayerPrefs.GetInt("first")== 0){
			
			PlayerPrefs.SetInt("first",1);
			audio.Play();
			music.texture = musicSelectors[0];
		}else if(PlayerPrefs.GetInt("first")== 1){
			if(PlayerPrefs.GetInt("MusicON")== 0){
				audio.Play();
				music.texture = musicSelectors[0];
			}else if(PlayerPrefs.GetInt("MusicON")== 1){
				audio.Stop();
				music.texture = musicSelectors[1];
			}
			if(PlayerPrefs.GetInt("Sound")== 0){
				sound.texture = soundSelectors[0];
			}else if(PlayerPrefs.GetInt("Sound")== 1){
				sound.texture = soundSelectors[1];
			}
		}
		menu_back_press = false;
		Debug.Log(PlayerPrefs.GetInt("MusicON"));
		
		
		
		
     yield return new WaitForSeconds(1f);

	}
	
	 
	
	
	

	  public void Update (){
		// GetKeyDown is true only on the frame Escape goes down, so the ad shows once a press.
		if (Input.GetKeyDown(KeyCode.Escape)) {
				ShowAds.ShowStartApp();
				exitPanel.SetActive(true);
				}
				
			if (Application.platform == RuntimePlatform.Android) {
            // On Android a second Escape check also starts level_to_load, again once a press.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                exitPanel.SetActive(true);
                StartCoroutine(level_to_load());
            }
		}
				
		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches){
				if(touch.phase == TouchPhase.Began)
				{
					if(play.HitTest(touch.position))
					{
						// The play click respects the sound setting, like the other buttons.
						if(PlayerPrefs.GetInt("Sound")== 0){
							audio.PlayOneShot(button_click);
						}else if(PlayerPrefs.GetInt("MusicON")== 1){
							audio.Stop();
						}
						play.texture = playSelectors[1];
						
					} 
					else if(music.HitTest(touch.position))
					{
						audio.PlayOneShot(button_click);
						// Each press flips MusicON between 0 and 1 and starts or stops the audio
						// source to match.
						if(PlayerPrefs.GetInt("MusicON")== 0){
						PlayerPrefs.SetInt("MusicON",1);
						audio.Stop();
						music.texture = musicSelectors[1];
						} else if(PlayerPrefs.GetInt("MusicON")== 1){
						PlayerPrefs.SetInt("MusicON",0);
						audio.Play();
						music.texture = musicSelectors[0];
						}
					}
					else if(sound.HitTest(touch.position))
					{
						audio.PlayOneShot(button_click);
						// The sound toggle only saves the flag and swaps the texture; the click
						// checks here and in GameOver read it.
						if(PlayerPrefs.GetInt("Sound")== 0){
						PlayerPrefs.SetInt("Sound",1);
						sound.texture = soundSelectors[1];
						}else if(PlayerPrefs.GetInt("Sound")== 1){
						PlayerPrefs.SetInt("Sound",0);
						sound.texture = soundSelectors[0];
						}
					}
				}
				
				else if(touch.phase == TouchPhase.Ended)
				{
					if(play.HitTest(touch.position))
					{
						// Releasing elsewhere only restores the play texture.
						Application.LoadLevel("LevelSelection");
					}
					
					play.texture = playSelectors[0];				
				}
			}
		}
	}
	
	
	  public IEnumerator level_to_load (){
		yield return new WaitForSeconds(0.4f);
		// Start sets the time scale to 1, so these flags are set about 0.4 real seconds after
		// Escape.
		quit = true;
		menu_back_press= true;
	}
}
