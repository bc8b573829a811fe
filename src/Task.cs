/*
 * On a left click over either button, whether replay or next, the current scene reloads. Input is
 * read from the mouse, not from touches.
 */
using UnityEngine;

[System.Serializable]
public class Task : MonoBehaviour {

    public GUITexture replay, next;

    public int pendingIndex;

	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
            if (replay.HitTest(Input.mousePosition))
                Application.LoadLevel(Application.loadedLevel);

        if (Input.GetMouseButtonDown(0))
            if (next.HitTest(Input.mousePosition))
                Application.LoadLevel(Application.loadedLevel);
	}
}
