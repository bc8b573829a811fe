/*
 * Runs one timed mission chosen by the saved "level" value from 0 to 4. Start hides every mission
 * and instruction text, then enables the chosen mission and sets its time limit. It shows that
 * mission's instruction for 5 seconds and then clears instrution, which lets Update run, and shows
 * the tap prompt. Update starts the countdown at the first click and shows the time. It ends the
 * game with failure at zero, or with success when the static checkPoint reaches the mission's
 * count (2, 3, 5, 6 or 7). Other scripts share checkPoint, is_game_over and screenTapped through
 * these static fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameManager : MonoBehaviour {
	[System.NonSerialized]
	public static int checkPoint;
	public float completionTime = 90;
	public GameObject taskComp;
	public GameObject taskFail;
	public GameObject[] missions;
	public GUIText timer;
	[System.NonSerialized]
	public static int missionIndex;
	private int mission_Status;
	public bool instrution=true;
	[System.NonSerialized]
	public static bool is_game_over;
	public GUIText[] Inst;
	public GUITexture tapTexture;
	[System.NonSerialized]
	public static bool screenTapped;
	bool hasTimeLeft;
	
	
	 	public IEnumerator Start () {
	 		hasTimeLeft =true;
		is_game_over = false;
		screenTapped= false;
		Debug.Log("LEVELSELECET"+PlayerPrefs.GetInt("level"));
		checkPoint = 0;
		for(int i=0;i<missions.Length;i++){
			missions[i].active = false;
		}
		for(int j=0;j<Inst.Length;j++){
			Inst[j].active = false;
		}
		Time.timeScale = 1;
		taskFail.active = false;
		taskComp.active = false;
		// A level outside 0–4 enables no mission and leaves instrution at its inspector value.
		mission_Status = PlayerPrefs.GetInt("level");
		Debug.Log(mission_Status);
		if ( mission_Status == 0)
		{
			
			missions[0].active = true;
			completionTime = 150;
			Inst[0].active=true;
			// While this wait runs, instrution is still true, so Update returns early and the
			// clock is frozen.
			yield return new WaitForSeconds(5);
			Inst[0].active=false;
			instrution=false;
		}
		
		else if ( mission_Status == 1)
		{
			missions[1].active = true;
			completionTime = 160;
			Inst[1].active=true;
			yield return new WaitForSeconds(5);
			Inst[1].active=false;
			instrution=false;
		}
		
		else if ( mission_Status == 2)
		{
			missions[2].active = true;
			completionTime = 200;
			Inst[2].active=true;
			yield return new WaitForSeconds(5);
			Inst[2].active=false;
			instrution=false;
		}
		
		else if ( mission_Status == 3)
		{
			missions[3].active = true;
			completionTime = 220;
			Inst[3].active=true;
			yield return new WaitForSeconds(5);
			Inst[3].active=false;
			instrution=false;
		}
		else if ( mission_Status == 4)
		{
			missions[4].active = true;
			completionTime = 225;
			Inst[4].active=true;
			yield return new WaitForSeconds(5);
			Inst[4].active=false;
			instrution=false;
		}
		
		tapTexture.active=true;
		
		
			
	}

	  public void Update (){
		if(instrution)
			return;
		// The first click hides the prompt and starts the countdown; later clicks change nothing.
		if(Input.GetMouseButtonDown(0))
				{tapTexture.active=false;screenTapped= true;}
		if(!is_game_over && screenTapped)
		completionTime -= Time.deltaTime;
		// Example: 125.4 seconds gives 125.4 / 60 → 2 and 125.4 % 60 → 5, shown as "TIME  02 :
		// 05".
		timer.text ="TIME  " + System.String.Format("{0:00} : {1:00}", (UnityScript.Lang.UnityBuiltins.parseInt(completionTime/60)), (UnityScript.Lang.UnityBuiltins.parseInt(completionTime%60)));
		// hasTimeLeft makes the failure, slowdown and ad happen only once.
		if (completionTime <= 0 && hasTimeLeft){
			taskFail.active = true;
			// A scale of 0.01 slows the game almost to a stop, and Time.deltaTime shrinks with it.
			Time.timeScale = .01f;
			// Clamping to 0 keeps every success check, which needs completionTime > 0, from
			// passing afterward.
			completionTime = 0;
			is_game_over = true;
			screenTapped= false;
			hasTimeLeft=false;
			ShowAds.ShowHeyzapp();
		}
		if ( mission_Status == 0)
		{
			// The count must equal exactly 2 on some frame; the time test rejects a finish in the
			// same frame as the timeout.
			if (checkPoint == 2 && completionTime >0)		
				{
					taskComp.active = true; //mission completed...
					PlayerPrefs.SetInt("MissionClear", 1);
					// Resetting the count keeps this block from running again on the next frame.
					checkPoint = 0;
					Time.timeScale = .01f;
					is_game_over = true;
					screenTapped= false;
					ShowAds.ShowUnityadd();
				}
		}
		
		else if ( mission_Status == 1)
		{
			if (checkPoint == 3 && completionTime >0)		
			{
				taskComp.active = true;
				PlayerPrefs.SetInt("MissionClear", 2);
				checkPoint = 0;
				Time.timeScale = .01f;
				is_game_over = true;
				screenTapped= false;
				ShowAds.ShowUnityadd();
			}
		}
		
		else if ( mission_Status == 2)
		{
			if (checkPoint == 5 && completionTime >0)		
			{
				taskComp.active = true;
				PlayerPrefs.SetInt("MissionClear", 3);
				checkPoint = 0;
				Time.timeScale = .01f;
				is_game_over = true;
				screenTapped= false;
				ShowAds.ShowUnityadd();
			}
		}
		
		else if ( mission_Status == 3)
		{
			if (checkPoint == 6 && completionTime >0)	
			{
				taskComp.active = true;
				PlayerPrefs.SetInt("MissionClear", 4);
				checkPoint = 0;
				Time.timeScale = .01f;
				is_game_over = true;
				screenTapped= false;
				ShowAds.ShowUnityadd();
			}
		}
		else if ( mission_Status == 4)
		{
			if (checkPoint == 7 && completionTime >0)	
			{
				taskComp.active = true;
				PlayerPrefs.SetInt("MissionClear", 4);
				checkPoint = 0;
				Time.timeScale = .01f;
				is_game_over = true;
				screenTapped= false;
				ShowAds.ShowUnityadd();
			}
	}
	
	
	}
}
