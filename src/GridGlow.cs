using UnityEngine;

public class GridGlow : MonoBehaviour {
	public GameObject GridTextureGO;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each time this object is enabled the fill origin flips between 0 and 1, so the fill
	/// direction alternates. Other origins are left alone.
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
