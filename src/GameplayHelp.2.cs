/*
 * Shows the help panel one second after start and freezes time until sliderSwipe restores it; the
 * flight text then appears four seconds later.
 */
using UnityEngine;

public class GameplayHelp : MonoBehaviour {

    public GameObject gameHelpPanel;
    public GameObject helpHand;
    public GameObject FlightText;
    public GameObject breakBtn;
    public GameObject gamehelpHandFake;

	// Use this for initialization
	void Start () {
        Invoke("StartHelp", 1);
    }
	
	// Update is called once per frame
	void Update () {
	   // Once breakBtn is inactive, hides the help UI and stores HelpDelivered as True, on every
	   // frame from then on.
	   if(!breakBtn.activeInHierarchy)
        {
            FlightText.SetActive(false);
            gameHelpPanel.SetActive(false);
            PlayerPrefs.SetString("HelpDelivered", "True");
        }
	}

    void StartHelp()
    {
        gameHelpPanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void sliderSwipe()
    {
        Time.timeScale = 1;
        helpHand.SetActive(false);
        gamehelpHandFake.SetActive(false);
        Invoke("showFlightText", 4);
    }

    public void showFlightText()
    {
        FlightText.SetActive(true);
    }
}
