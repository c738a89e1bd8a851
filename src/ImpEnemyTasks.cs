using UnityEngine;

/// <summary>
/// Detaches from the parent at start so the object moves independently of it.
/// </summary>
public class ImpEnemyTasks : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
