using UnityEngine;

/// <summary>
/// Makes the NavMeshAgent chase target every frame; target must be set.
/// </summary>
public class nav : MonoBehaviour {

    public GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(target.transform.position);


        // Only logs when within 2 units; it does not stop the agent.
        if (gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().remainingDistance <= 2)
        {
            Debug.Log("stop");
            
            
        }
	}
}
