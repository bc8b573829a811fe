using UnityEngine;

[System.Serializable]
public class Sound : MonoBehaviour {


	// Use this for initialization
	void Start () {

        // 0 plays and 1 stops; any other value leaves the source as it was set up. A missing key
        // reads as 0.
        if(PlayerPrefs.GetInt("Sound") == 0)
        {
            audio.Play();
            Debug.Log("SCENE" + PlayerPrefs.GetInt("Sound"));
        }
        else if(PlayerPrefs.GetInt("Sound") == 1)
        {
            audio.Stop();
            Debug.Log("SCENE" + PlayerPrefs.GetInt("Sound"));
        }


	}
	
	// Update is called once per frame
	void Update () {

        
	
	}
}
