using UnityEngine;

/// <summary>
/// The player's input script on "Player": while enabled, a fire press is the player's shot. The
/// level's first shot sets firstFire and sends "FirstFireDone" to the Player's scripts.
/// </summary>
public class FPSInputController : MonoBehaviour {

	public static bool firstFire = false;

	void Start () {
		// Static, so a new level clears what the last one left.
		firstFire = false;
	}

	void Update () {
		if(Input.GetButtonDown("Fire1") && !firstFire)
		{
			firstFire = true;
			gameObject.SendMessage("FirstFireDone");
		}
	}
}
