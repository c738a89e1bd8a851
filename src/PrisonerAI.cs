using UnityEngine;

/// <summary>
/// The prisoner on Level9; the mission completes once its lock is broken.
/// </summary>
public class PrisonerAI : MonoBehaviour {

	public static bool lockBroken = false;
}
