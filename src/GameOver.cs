/*
 * Handles the end screen's replay and quit buttons. Start plays or stops the audio source based on
 * the saved "Sound" flag. Touches are ignored until GameManager.is_game_over is set. A touch that
 * begins over a button shows its pressed texture, and a touch that ends over it loads a level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameOver : MonoBehaviour {

	public GUITexture rePlay;
	public GUITexture quit;
	public Texture2D[] rePlaySelectors;
	public Texture2D[] quitSelectors;
	public AudioClip button_click;
	
	
		 public IEnumerator Start (){
		if(PlayerPrefs.GetInt("Sound")== 0){
			audio.Play();
		}else if(PlayerPrefs.GetInt("Sound")== 1){
			audio.Stop();
		}
		
		// WaitForSeconds follows scaled time, so at a slowed time scale this takes longer in real
		// time.
		yield return new WaitForSeconds(2.5f);
			Time.timeScale=.001f;
	}

	 public void Update (){
		if(GameManager.is_game_over==false)
			return;
		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches){
				if(touch.phase == TouchPhase.Began)
				{
					if(rePlay.HitTest(touch.position))
					{
						if(PlayerPrefs.GetInt("Sound")== 0){
							audio.PlayOneShot(button_click);
						}
						rePlay.texture = rePlaySelectors[1];
						
					}
					else if(quit.HitTest(touch.position))
					{
						if(PlayerPrefs.GetInt("Sound")== 0){
							audio.PlayOneShot(button_click);
						}
						quit.texture = quitSelectors[1];
					}
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					if(rePlay.HitTest(touch.position))
					{
						// Time.timeScale is global and stays set across level loads, so it is
						// restored first.
						Time.timeScale=1;
						Application.LoadLevel(Application.loadedLevel);
					}
					else if(quit.HitTest(touch.position))
					{
						Time.timeScale=1;
						Application.LoadLevel("LevelSelection");
						
					}
					rePlay.texture = rePlaySelectors[0];
					quit.texture = quitSelectors[0];					
				}
			}
		}
	}
}
