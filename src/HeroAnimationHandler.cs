/*
 * Plays the hero's sit-to-stand animation the first time a menu with this component starts, then
 * switches to the slowed idle loop, which later starts and re-enables play directly.
 */
using UnityEngine;

public class HeroAnimationHandler : MonoBehaviour {

    public GameObject       HeroGO;
    public AnimationClip    HeroFromSitToStandAnim;
    public AnimationClip    HeroIdleAnim;

    /// <summary>
    /// Because the field is static, it stays false across scene loads for the rest of the run.
    /// </summary>
    public static bool firstTimeInMenu = true;


    void Start ()
    {
        HeroGO.GetComponent<Animation>()[HeroIdleAnim.name].speed = 0.6f;

        if(!firstTimeInMenu)
        {
            StartIdleAnim();
        }
        else
        {
            HeroGO.GetComponent<Animation>().Play(HeroFromSitToStandAnim.name, PlayMode.StopAll);
            Invoke("StartIdleAnim", HeroFromSitToStandAnim.length);
            firstTimeInMenu = false;
        }
	}

    void OnEnable()
    {
        if (!firstTimeInMenu)
        {
            StartIdleAnim();
        }
    }


    void StartIdleAnim()
    {
        HeroGO.GetComponent<Animation>().Play(HeroIdleAnim.name, PlayMode.StopAll);
    }

    void Update ()
    {

    }
}
