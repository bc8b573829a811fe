/*
 * Acts as a checkpoint zone: an object tagged "Bus" has to stay inside until stayTime runs out.
 * Entering stops the child's animation. Each frame spent inside subtracts the frame time, and once
 * the timer reaches zero the static checkPoint count goes up by one and the zone destroys itself,
 * so it counts once. Leaving early resets the timer to 5 seconds.
 */
using UnityEngine;

[System.Serializable]
public class Trigger : MonoBehaviour {

    public GameObject child;

    public float stayTime = 3;


	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

        if (stayTime < 0)
        {
            stayTime = 0;
        }

	}

    public virtual void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Bus")
        {
            child.animation.Stop();

        }
    }

    public virtual void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Bus")
        {
            stayTime -= Time.deltaTime;
            if (stayTime <= 0)
            {
                GameManager.checkPoint += 1;

                Debug.Log("checkPoint =" + GameManager.checkPoint);

                Destroy(gameObject);
               
            }

        }
    }

    public virtual void OnTriggerExit(Collider col)
    {

        if (col.gameObject.tag == "Bus")
        {

            if (stayTime > 0)

                stayTime = 5;
        }


    }


}
