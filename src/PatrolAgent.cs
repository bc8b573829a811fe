using UnityEngine;

/// <summary>
/// Walks a NavMeshAgent through targets in order, moving on within 6 units of each.
/// </summary>
[System.Serializable]
public class PatrolAgent : MonoBehaviour {
	public Transform currentTarget;
	public Transform[] targets;
	private UnityEngine.NavMeshAgent navigation;
	private int i ;
	public bool loop=true;
	
	  public void Start (){
		navigation = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
		// targets must be non-empty, since i starts at 0.
		navigation.SetDestination(targets[i].transform.position);
	}
	public void Update () {
		if(i < targets.Length)
			patrol();
		else{
			if(loop)i = 0;
		}
	}
	
	  public void patrol (){

		float dist = Vector3.Distance(targets[i].position, transform.position);
		currentTarget = targets[i];
		navigation.SetDestination(targets[i].transform.position);
		// Past the last target i reaches targets.Length, and Update starts over where loop is set.
		if(dist < 6 && i< targets.Length	)
			i++;
	}
}
