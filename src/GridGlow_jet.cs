using UnityEngine;

public class GridGlow_jet : MonoBehaviour {
	public GameObject GridTextureGO;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Same as GridGlow: each enable flips the fill origin between 0 and 1.
	/// </summary>
	void OnEnable(){
		if(GridTextureGO.GetComponent<UnityEngine.UI.Image>().fillOrigin == 0)
		{
			GridTextureGO.GetComponent<UnityEngine.UI.Image>().fillOrigin = 1;
		}else if(GridTextureGO.GetComponent<UnityEngine.UI.Image>().fillOrigin == 1)
		{
			GridTextureGO.GetComponent<UnityEngine.UI.Image>().fillOrigin = 0;
		}
	}
}
