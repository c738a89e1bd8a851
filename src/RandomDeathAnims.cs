using UnityEngine;

/// <summary>
/// On the dead-body prefab: plays the death clip that Hit_Body picked, when the dead body starts.
/// </summary>
public class RandomDeathAnims : MonoBehaviour {

	public int AnimationofIndex;
	public AnimationClip[] deathAnims;

	void Start () {
		GetComponent<Animation>().Play(deathAnims[AnimationofIndex].name, PlayMode.StopAll);
	}
}
