/*
 * Applies one enemy hit each time the component is enabled. 0.2 s later the hit shrinks the armour
 * bar while armour hits remain, and the health bar otherwise. After 1 s the component disables
 * itself, so the next enable counts as a new hit. Each bar is a RectTransform whose x scale is the
 * remaining fraction. Start picks the health loss per hit from the current level and the armour
 * tier from stored preferences, and in Level8 a nearby dog empties the bars directly.
 */
using UnityEngine;

public class HealthHandler : MonoBehaviour {

	public GameObject				bloodTextureGO;
    public RectTransform healthBarWidth;
    public RectTransform ArmourBarWidth;
    public float HealthSubtractFactor = 0.166f;
    public float ArmourSubtractFactor;
    public UnityEngine.UI.Text armourHealthText;
    private bool IhaveArmour;
    private int armourHitsRemaining;

    public AudioClip vestGetHit;
    public GameObject increaseHealthBtn;

    public AudioClip playerGetHit;

    public GameObject lowHealthSound;
    public GameObject iNeedMedicSound;

    public GameObject dogGO;
    public GameObject player;

    // Use this for initialization
    void Start () {
        // Levels outside 1–5 keep the inspector value of HealthSubtractFactor.
        if (PlayerPrefs.GetInt("LevelLoadNow")  == 1)
        {
            HealthSubtractFactor = 0.083f;
        }
        else if (PlayerPrefs.GetInt("LevelLoadNow") == 2)
        {
            HealthSubtractFactor = 0.100f;
        }
        else if (PlayerPrefs.GetInt("LevelLoadNow") == 3)
        {
            HealthSubtractFactor = 0.07142f;
        }
        else if (PlayerPrefs.GetInt("LevelLoadNow") == 4)
        {
            HealthSubtractFactor = 0.083f;
        }
        else if (PlayerPrefs.GetInt("LevelLoadNow") == 5)
        {
            HealthSubtractFactor = 0.083f;
        }
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no stored value the first tier
        // applies. Values above 4 leave IhaveArmour false, and every hit then goes to health.
        if (PlayerPrefs.GetInt("ArmourEquipped") == 0)
        {
            IhaveArmour = true;
            armourHitsRemaining = 2;
            ArmourSubtractFactor = 0.333f;
        }
        else if (PlayerPrefs.GetInt("ArmourEquipped") == 1)
        {
            IhaveArmour = true;
            armourHitsRemaining = 3;
            ArmourSubtractFactor = 0.25f;
        }
        else if (PlayerPrefs.GetInt("ArmourEquipped") == 2 || PlayerPrefs.GetInt("ArmourEquipped") == 3)
        {
            IhaveArmour = true;
            armourHitsRemaining = 4;
            ArmourSubtractFactor = 0.2f;
        }
        else if (PlayerPrefs.GetInt("ArmourEquipped") == 4)
        {
            IhaveArmour = true;
            armourHitsRemaining = 5;
            ArmourSubtractFactor = 0.166f;
        }

    }

    void OnEnable()
    {
        Invoke("HitArmour", 0.2f);
        Invoke("DisableMe", 1);
    }

    void HitArmour()
    {
        // This branch still runs when 0 hits remain, so tier 0 absorbs three hits: the counter
        // goes 2, 1, 0, -1, and the fourth hit reaches HitPlayer. The text shows the count before
        // it is decremented.
        if(armourHitsRemaining>=0 && IhaveArmour)
        {
            if (ArmourBarWidth.localScale.x > 0.05f && GameObject.FindGameObjectsWithTag("EnemyRoot").Length > 0)
            {
                ArmourBarWidth.localScale = new Vector3(ArmourBarWidth.localScale.x - (ArmourSubtractFactor), ArmourBarWidth.localScale.y, ArmourBarWidth.localScale.z);
                armourHealthText.text = "" + armourHitsRemaining;
                armourHitsRemaining = armourHitsRemaining - 1;

                if(ArmourBarWidth.localScale.x>0.1f && PlayerPrefs.GetString("SoundOn") == "True")
                {
                    GetComponent<AudioSource>().PlayOneShot(vestGetHit,2);
                }
            }
        }
        else
        if (armourHitsRemaining <= 0 || !IhaveArmour )
        {
            HitPlayer();
        }
    }

    void HitPlayer()
    {
        // Reads health before this hit's reduction, and starts the health kit button's animation
        // when health is below 0.57 and kits remain.
        if(healthBarWidth.localScale.x<0.57f && PlayerPrefs.GetInt("TotalHealthKits")>0)
        {
            increaseHealthBtn.GetComponent<Animator>().enabled = true;
            print("animation chalao!");
        }
        bloodTextureGO.SetActive(true);
        // A bar at or below 0.05 is not reduced further. With factor 0.083, a bar at scale 1
        // reaches 0.004 on the twelfth hit, because 0.087 after eleven hits is still above 0.05.
        if (healthBarWidth.localScale.x > 0.05f)
        {
            GameObject.Find("FPSmain").GetComponent<shakerJS>().shake = 0.35f;
            if (healthBarWidth.localScale.x > 0.00f && PlayerPrefs.GetString("SoundOn") == "True")
            {

                GetComponent<AudioSource>().PlayOneShot(playerGetHit, 2);
            }
            healthBarWidth.localScale = new Vector3(healthBarWidth.localScale.x - (HealthSubtractFactor), healthBarWidth.localScale.y, healthBarWidth.localScale.z);
            
        }

        // Uses the reduced scale; the alarm sources stay enabled only while health is under 0.35,
        // enemies remain and sound is on.
        if (healthBarWidth.localScale.x < 0.35f && lowHealthSound && PlayerPrefs.GetString("SoundOn") == "True" && GameObject.FindGameObjectsWithTag("EnemyRoot").Length > 0)
        {
            lowHealthSound.GetComponent<AudioSource>().enabled = true;
            iNeedMedicSound.GetComponent<AudioSource>().enabled = true;
        }
        else if (lowHealthSound)
        {
            lowHealthSound.GetComponent<AudioSource>().enabled = false;
            iNeedMedicSound.GetComponent<AudioSource>().enabled = false;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (Application.loadedLevelName == "Level8")
        {
            print(Vector3.Distance(dogGO.transform.position, player.transform.position));

            // On the first frame within 4.4 units, the armour bar is zeroed and the counter is set
            // to -1. From the next frame in range, the armour test fails and the health bar is
            // zeroed instead.
            if (Vector3.Distance(dogGO.transform.position, player.transform.position) < 4.4f)
            {
                if(armourHitsRemaining>=0 && IhaveArmour)
                {
                    ArmourBarWidth.localScale = new Vector3(ArmourBarWidth.localScale.x - (ArmourBarWidth.localScale.x), ArmourBarWidth.localScale.y, ArmourBarWidth.localScale.z);
                    armourHitsRemaining = -1;
                }
                else
                {
                    healthBarWidth.localScale = new Vector3(healthBarWidth.localScale.x - (healthBarWidth.localScale.x) , healthBarWidth.localScale.y, healthBarWidth.localScale.z);
                }
            }
        }
	}

    /// <summary>
    /// Disabling lets a later enable run OnEnable again, giving one hit per enable.
    /// </summary>
    void DisableMe()
    {
        this.enabled = false;
    }
}
