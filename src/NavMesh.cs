using UnityEngine;

/// <summary>
/// Chases target every frame, walking while more than 8 units away and playing the firing animation
/// once closer.
/// </summary>
[System.Serializable]
public class NavMesh : MonoBehaviour {
	public GameObject target;
	

	  public void Start (){
	
	}
	
	public void Update () {
		UnityEngine.NavMeshAgent nav = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
		nav.SetDestination(target.transform.position);
		// remainingDistance can read 0 while a path is still pending, so a pending path walks.
		if(nav.pathPending || nav.remainingDistance>8){
			animation.Play("Walking");
		}else{
		animation.Play("Fire_standing");
		}
		
	}
}
