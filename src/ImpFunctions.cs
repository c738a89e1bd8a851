/*
 * Links the zoom slider to the gun and keeps the HUD text current. Start finds the gun, slider,
 * player, labels, bars and arrow objects by name or tag, and sets the zoom divisor and armour text
 * from stored choices. Update maps the slider value to the gun's zoom index and rewrites the
 * health and zoom labels every frame. sliderMoved toggles the gun's zoom once when the slider
 * leaves zero or returns to it.
 */
using UnityEngine;

public class ImpFunctions : MonoBehaviour {

    GameObject[] HoMovers;
	public Gun				gunScript;
	public GameObject		gunActive;
	public UnityEngine.UI.Slider		zoomSlider;
	public int				prevSliderValue;
	private int nextSliderValue;
	private GunHanddle		gunHanddle;
	private bool			isZoomOut;
	private bool			isZoomIn = true;
	private bool justAlock;
	private GameObject ZoomLevel;
	private GameObject healthText;
	private GameObject healthBar;
	private float zoomDivisor;

	private GameObject leftGlow;
	private GameObject RightGlow;

	private GameObject leftArrow;
	private GameObject RightArrow;

	public GameObject armourHealthText;
	int deleteme;
	void Start ()
    {
        HoMovers = GameObject.FindGameObjectsWithTag("HoMover");
		gunActive		=	GameObject.FindGameObjectWithTag("gun");
		gunScript		=	gunActive.GetComponent<Gun>();
		zoomSlider			=	GameObject.Find("Slider").GetComponent<UnityEngine.UI.Slider>();
		prevSliderValue	=	(int)zoomSlider.value;
		gunHanddle		=	GameObject.Find("Player").GetComponent<GunHanddle>();
		justAlock = false;
		ZoomLevel = GameObject.Find("ZoomValueText");
		// For guns 0–3 the zoom label shows slider/4; for gun 4 it shows slider/3.
		if(PlayerPrefs.GetInt("GunEquipped")==0 ||
			PlayerPrefs.GetInt ("GunEquipped") == 1 ||
			PlayerPrefs.GetInt ("GunEquipped") == 2 ||
			PlayerPrefs.GetInt ("GunEquipped") == 3)
		{
			zoomDivisor = 4;
		}
		if(PlayerPrefs.GetInt("GunEquipped")==4)
		{
			zoomDivisor = 3;
		}
		healthBar = GameObject.Find("HealthBar");
		healthText = GameObject.Find("HealthText");
		// The scale is rounded to one decimal before multiplying, so 0.83 shows 80% here, while
		// Update later shows the truncated 83%.
		healthText.GetComponent<UnityEngine.UI.Text>().text = "" + Round((healthBar.GetComponent<RectTransform>().localScale.x),1)*100 + "%";

		if(PlayerPrefs.GetInt("ArmourEquipped")==0)
		{
			armourHealthText.GetComponent<UnityEngine.UI.Text>().text = "3";
		}
		else if(PlayerPrefs.GetInt("ArmourEquipped")==1)
		{
			armourHealthText.GetComponent<UnityEngine.UI.Text>().text = "4";
		}
		else if(PlayerPrefs.GetInt("ArmourEquipped") == 2 || PlayerPrefs.GetInt("ArmourEquipped")==3)
		{
			armourHealthText.GetComponent<UnityEngine.UI.Text>().text = "5";
		}
		else if(PlayerPrefs.GetInt("ArmourEquipped") == 4)
		{
			armourHealthText.GetComponent<UnityEngine.UI.Text>().text = "6";
		}

		leftGlow = GameObject.Find("LeftGlow");
		RightGlow = GameObject.Find("RightGlow");

		leftArrow = GameObject.Find("LeftArrow");
		RightArrow = GameObject.Find("RightArrow");
	}
	
	// Update is called once per frame
	void Update ()
    {
		// When the mission ends with the gun zoomed, calls Zoom and drops the slider to 0.
		if(GameController.isMissionComplete || GameController.isGameOver)
		{
			if(Gun.gunIsZoomed)
			{
				gunHanddle.Zoom();
				zoomSlider.value = 0;
			}
		}
		// The W key runs the same handler as the slider.
		if(Input.GetKeyUp(KeyCode.W))
		{sliderMoved();}

		healthText.GetComponent<UnityEngine.UI.Text>().text = "" + (int)((healthBar.GetComponent<RectTransform>().localScale.x)*100) + "%";

		// A slider value in [n, n+1) gives IndexZoom n for n from 1 to 11, so 7.4 gives 7. Values
		// below 1 leave the index unchanged, and 12 is mapped only for gun 4.
		if(zoomSlider.value >= 1.0f && zoomSlider.value < 2.0f)
		{
			gunScript.IndexZoom = 1;
		}
		if(zoomSlider.value >= 2.0f && zoomSlider.value < 3.0f)
		{
			gunScript.IndexZoom = 2;
		}
		if(zoomSlider.value >= 3.0f && zoomSlider.value < 4.0f)
		{
			gunScript.IndexZoom = 3;
		}
		if(zoomSlider.value >= 4.0f && zoomSlider.value < 5.0f)
		{
			gunScript.IndexZoom = 4;
		}
		if(zoomSlider.value >= 5.0f && zoomSlider.value < 6.0f)
		{
			gunScript.IndexZoom = 5;
		}
		if (zoomSlider.value >= 6.0f && zoomSlider.value < 7.0f)
		{
			gunScript.IndexZoom = 6;
		}
		if (zoomSlider.value >= 7.0f && zoomSlider.value < 8.0f)
		{
			gunScript.IndexZoom = 7;
		}
		if (zoomSlider.value >= 8.0f && zoomSlider.value < 9.0f)
		{
			gunScript.IndexZoom = 8;
		}
		if (zoomSlider.value >= 9.0f && zoomSlider.value < 10.0f)
		{
			gunScript.IndexZoom = 9;
		}
		if (zoomSlider.value >= 10.0f && zoomSlider.value < 11.0f)
		{
			gunScript.IndexZoom = 10;
		}
		if (zoomSlider.value >= 11.0f && zoomSlider.value < 12.0f)
		{
			gunScript.IndexZoom = 11;
		}
		if (PlayerPrefs.GetInt ("GunEquipped") == 4 && zoomSlider.value == 12.0f)
		{
			gunScript.IndexZoom = 12;
		}

		// For example, slider 6 with divisor 4 shows "1.5x", and slider 12 on gun 4 shows "4x".
		ZoomLevel.GetComponent<UnityEngine.UI.Text>().text =  "" + Round((zoomSlider.value/zoomDivisor),1) + "x";

	}


	void FirstFireDone()
	{
        Invoke("StopTheVehicles", 1.5f);

    }

    /// <summary>
    /// Stops and removes the hoMove component on each object found with the HoMover tag at Start,
    /// then destroys the object named DrivingSoldier.
    /// </summary>
    void StopTheVehicles()
    {
        foreach (GameObject moveHo in HoMovers)
        {
            if (moveHo.GetComponent<hoMove>())
            {
                moveHo.GetComponent<hoMove>().ChangeSpeed(0);
                Destroy(moveHo.GetComponent<hoMove>());
            }
        }
        Destroy(GameObject.Find("DrivingSoldier"));
    }

	/// <summary>
	/// isZoomIn and isZoomOut make this act only on crossings. The first nonzero value zooms in and
	/// hides the turn arrows and glows; a return to 0 zooms back and shows them. Repeated calls in
	/// the same state do nothing.
	/// </summary>
	public void sliderMoved()
	{
		if(zoomSlider.value > 0.0f && isZoomIn)
		{
			// ZoomIN krdo
			gunHanddle.Zoom();
			isZoomIn = false;
			isZoomOut = true;

			leftArrow.SetActive(false);
			leftGlow.SetActive(false);

			RightArrow.SetActive(false);
			RightGlow.SetActive(false);
		}
		else if(zoomSlider.value == 0.0f && isZoomOut)
		{

			// Wapis Atao
			gunHanddle.Zoom();
			isZoomOut = false;
			isZoomIn = true;

			leftArrow.SetActive(true);
			leftGlow.SetActive(true);

			RightArrow.SetActive(true);
			RightGlow.SetActive(true);
		}
	}

	void OnGUI()
	{

	}
	/// <summary>
	/// Rounds to the given number of decimal places. For Round(0.83, 1), 8.3 rounds to 8, giving
	/// 0.8.
	/// </summary>
	public static float Round(float value, int digits)
	{
		float mult = Mathf.Pow(10.0f, digits);
		return Mathf.Round(value * mult) / mult;
	}
}
