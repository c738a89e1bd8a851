using UnityEngine;

public class GameHelpSelectionLevel : MonoBehaviour {

	public GameObject arrowHelp;

	// Use this for initialization
	void Start () {

		// Sets the flag on the first launch only; the arrow then shows while it stays "True",
		// since this script never changes it.
		if (!PlayerPrefs.HasKey ("FirstTimeInstall")) {
			PlayerPrefs.SetString ("FirstTimeInstall","True");

		}
		if(PlayerPrefs.GetString ("FirstTimeInstall")=="True"){
			arrowHelp.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
