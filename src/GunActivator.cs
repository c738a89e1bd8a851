using UnityEngine;

/// <summary>
/// Holds the gun objects. Awake only logs.
/// </summary>
public class GunActivator : MonoBehaviour
{
    public GameObject[] allGuns;
	// Use this for initialization
	void Awake ()
    {
        print("Gun Active krwa di hai");
	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
