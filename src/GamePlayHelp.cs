/*
 * Runs a four-step touch tutorial (turn left/right, zoom, aim, fire) drawn with immediate-mode
 * GUI. Update adds scaled frame time to myTimer, and OnGUI opens each step in its own two-second
 * window, but only once every earlier step is done. Each step calls gameStop, which sets
 * Time.timeScale to 0. Time.deltaTime then becomes 0, so myTimer freezes inside the window until
 * the player touches that step's target. The touch handler marks the step done, moves myTimer past
 * the window and calls gameResume, which restores time, audio, controls and the action camera.
 */
using UnityEngine;

public class GamePlayHelp : MonoBehaviour
{
    public GameObject actionCamera;
    /// <summary>
    /// Start records whether actionCamera was active, so gameResume reactivates it only in that
    /// case, even though gameStop switches it off.
    /// </summary>
    private bool activeActionCameraAtEnd = false;
    /// <summary>
    /// Counts seconds of scaled game time. Steps open at 2–4, 6–8, 10–12 and 14–16, and the touch
    /// handlers jump it to 5, 9 and 13 so the next step opens one second after resuming.
    /// </summary>
    private float myTimer = 0;
    private bool leftRightDone = false;
    private bool zoomDone = false;
    private bool aimDone = false;
    private bool fireDone = false;

    private bool drawBlackBG = false;

    public Texture helpHandLeftRight;
    public Texture helpHandLeftLeft;
    public Texture helpHandZoom;
    public Texture helpHandAim;
    public Texture helpHandFire;
    public Texture blackBG;
    public Texture arrow;

    private float alterTimer;
    private bool alterTexture;

    private Rect rightRect;
    private Rect leftRect;
    private Rect zoomRect;
    private Rect fireRect;
    private Rect AimRect;

    public Texture fireBtnTexture;

    public GameObject helpBG;
    private GameObject Sniper;
    private FPSInputController controlsScript;

    /// <summary>
    /// Start positions of the hand graphics, as fractions of the screen size read when the
    /// component is constructed. The animate methods move the zoom and aim hands on each GUI call.
    /// </summary>
    Vector2 LeftRightHandRight = new Vector2((Screen.width) * (0.86f), (Screen.height) * (0.485f));
    Vector2 LeftRightHandLeft = new Vector2(Screen.width * 0.09f, (Screen.height) * (0.485f));

    Vector2 zoomHand = new Vector2(Screen.width * 0.015f, (Screen.height) * (0.72f));

    Vector2 aimHand = new Vector2((Screen.width) * (0.33f), (Screen.height) * (0.4f));


    Vector2 fireHand = new Vector2((Screen.width) * (0.81f), (Screen.height) * (0.77f));

    private bool goUp = true;
    private bool goRight = true;

	void Start ()
    {
        if (actionCamera.activeInHierarchy)
        {
            activeActionCameraAtEnd = true;
        }
        // Touch targets for each step, as fractions of the screen size. The left and right boxes
        // use the screen width for both sides, so they stay square.
        rightRect = new Rect((Screen.width) * (0.92f), (Screen.height) * (0.42f), (Screen.width) * (0.065f) , (Screen.width) * (0.07f));
        leftRect = new Rect((Screen.width) * (0.085f), (Screen.height) * (0.42f), (Screen.width) * (0.065f), (Screen.width) * (0.07f));
        zoomRect = new Rect((Screen.width) * (0.0f), (Screen.height) * (0.2f), (Screen.width) * (0.07f), (Screen.height) * (0.6f));
        AimRect = new Rect((Screen.width) * (0.15f), 0.0f, (Screen.width) / 1.5f, (Screen.height));
        fireRect = new Rect((Screen.width) * (0.85f), (Screen.height) * (0.05f), (Screen.width) / 8, (Screen.width) / 8);
        leftRightDone = false;
        zoomDone = false;
        aimDone = false;
        fireDone = false;
        // Keeps the FPSInputController of the object named Player; gameStop and gameResume disable
        // and re-enable it when it is present.
        Sniper = GameObject.Find("Player");
        controlsScript = Sniper.GetComponent<FPSInputController>();
    }

    void Update ()
    {
        myTimer = myTimer + Time.deltaTime;
    }

    void OnGUI()
    {
        // Each condition needs the previous step's flag, so the steps run in order, and a finished
        // step never reopens even if myTimer falls back into its window.
        if(myTimer>2 && myTimer < 4 && !leftRightDone)
        { ForLeftRightClicks(); }

        if (myTimer > 6 && myTimer < 8 && leftRightDone && !zoomDone)
        { ForZoomPointer(); }

        if (myTimer > 10 && myTimer < 12 && leftRightDone && zoomDone && !aimDone)
        { ForAimPurpose(); }

        if (myTimer > 14 && myTimer < 16 && leftRightDone && zoomDone && aimDone && !fireDone)
        { ForFirePointer(); }
    }

    /// <summary>
    /// Runs on every GUI call while a step is open, so it also redraws the fire button texture each
    /// time unless the game is paused.
    /// </summary>
    void gameStop()
    {
        if (actionCamera.activeInHierarchy)
        {
            actionCamera.SetActive(false);
            Time.timeScale = 0.0f;
        }
        else
        { Time.timeScale = 0.0f; }


        if (controlsScript)
        {
            controlsScript.enabled = false;
        }

        if (!GameController.isPause)
        {
            GUI.DrawTexture(new Rect((Screen.width) * (0.865f), (Screen.height) * (0.79f), (Screen.width) * (0.1f), (Screen.width) * (0.1f)), fireBtnTexture);
        }
    }

    /// <summary>
    /// Clears AudioListener.pause here because each step sets it before calling gameStop; it also
    /// hides helpBG.
    /// </summary>
    void gameResume()
    {
        if (activeActionCameraAtEnd)
        {
            actionCamera.SetActive(true);
        }
        AudioListener.pause = false;
        Time.timeScale = 1.0f;

        if (controlsScript)
        {
            controlsScript.enabled = true;
        }

        helpBG.SetActive(false);
    }


    void ForLeftRightClicks()
    {
        AudioListener.pause=true;
        gameStop();
        helpBG.SetActive(true);

        if (alterTexture)
        {
            if (!GameController.isPause)
            {
                GUI.DrawTexture(new Rect(LeftRightHandRight.x, LeftRightHandRight.y, (Screen.width) * (0.12f) * (0.85f), (Screen.width) * (0.12f)), helpHandLeftRight);
            }
        }
        else
        {
            if (!GameController.isPause)
            {
                GUI.DrawTexture(new Rect(LeftRightHandLeft.x, LeftRightHandLeft.y, (Screen.width) * (0.12f) * (0.85f), (Screen.width) * (0.12f)), helpHandLeftLeft);
            }
        }

        // While the clock's second is even, the flag flips on each call, so the two hand textures
        // swap back and forth; during odd seconds the last texture stays.
        if (System.DateTime.Now.Second % 2 == 0)
        { alterTexture = !alterTexture; }

        for (int i=0; i < Input.touchCount; i++)
        {
            if (rightRect.Contains(Input.GetTouch(i).position) && Input.touchCount>0)
            {
                leftRightDone = true;
                // 5 falls after the 2–4 window and before the 6–8 zoom window, so the zoom step
                // opens about one second after time resumes.
                myTimer = 5.00f;
                gameResume();
            }
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (leftRect.Contains(Input.GetTouch(i).position) && Input.touchCount>0)
            {
                leftRightDone = true;
                myTimer = 5.00f;
                gameResume();
            }
        }
    }

    void ForZoomPointer()
    {
        AudioListener.pause = true;
        gameStop();
        helpBG.SetActive(true);

        if (!zoomDone)
        {
            if (!GameController.isPause)
            {
                GUI.DrawTexture(new Rect(zoomHand.x, zoomHand.y, (Screen.width) * (0.12f) * (0.85f), (Screen.width) * (0.12f)), helpHandZoom);
            }
        }
        AnimateZoomHand();
    }

    void ForAimPurpose()
    {
        helpBG.SetActive(true);
        AudioListener.pause = true;
        gameStop();

        if (!aimDone)
        {
            if (!GameController.isPause)
            {
                GUI.DrawTexture(new Rect(aimHand.x, aimHand.y, (Screen.width) * (0.12f) * (0.85f), (Screen.width) * (0.12f)), helpHandAim);
            }
        }
        AnimateAimHand();
        
    }

    /// <summary>
    /// The fire hand is only drawn during even clock seconds, so it blinks.
    /// </summary>
    void ForFirePointer()
    {
        AudioListener.pause = true;
        gameStop();

        if (!fireDone)
        {
            if (!GameController.isPause)
            {
                if (System.DateTime.Now.Second % 2 == 0)
                {
                    GUI.DrawTexture(new Rect(fireHand.x, fireHand.y, (Screen.width) * (0.135f) * (0.85f), (Screen.width) * (0.135f)), helpHandFire);
                }
            }
        }


        for (int i = 0; i < Input.touchCount; i++)
        {

            if (fireRect.Contains(Input.GetTouch(i).position) && Input.touchCount > 0)
            {
                // No new timer value is set here; fireDone alone closes the last condition in
                // OnGUI, and FirstTimeInstall is stored as False.
                fireDone = true;
                PlayerPrefs.SetString("FirstTimeInstall", "False");
                gameResume();

            }

        }
    }

    void AnimateLeftToRight()
    {
        LeftRightHandRight.x = LeftRightHandRight.x + (Screen.width) * (0.002f);
        LeftRightHandRight.y = LeftRightHandRight.y - (Screen.height) * (0.002f);

        if (LeftRightHandRight.x > (Screen.width) * (0.87f) && LeftRightHandRight.y < (Screen.height) * (0.45f))
        {
            LeftRightHandRight.x = (Screen.width) * (0.85f);
            LeftRightHandRight.y = (Screen.height) * (0.5f);
        }

    }

    /// <summary>
    /// Moves the zoom hand by 1% of the screen height per call and reverses when y goes below 20%
    /// or above 72% of the height; at 720 px high it bounces between 144 and 518.4. A touch in
    /// zoomRect ends the step and sets myTimer to 9, just before the aim window.
    /// </summary>
    void AnimateZoomHand()
    {

        if (goUp)
        {
            zoomHand.y = zoomHand.y - (Screen.height) * (0.01f);
        }
        else
        {
            zoomHand.y = zoomHand.y + (Screen.height) * (0.01f);
        }

        if (zoomHand.y < (Screen.height) * (0.2f))
        {
            goUp = false;
        }

        if (zoomHand.y > (Screen.height) * (0.72f))
        {
            goUp = true;
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (zoomRect.Contains(Input.GetTouch(i).position) && Input.touchCount > 0)
            {
                zoomDone = true;
                myTimer = 9.00f;
                gameResume();
            }
        }
    }


    /// <summary>
    /// Moves the aim hand by 2% of the screen width per call and reverses below 20% and above 65%
    /// of the width. A touch anywhere in AimRect, which starts at 15% of the width and spans two
    /// thirds of it, sets myTimer to 13, just before the fire window.
    /// </summary>
    void AnimateAimHand()
    {
        if (goRight)
        {
            aimHand.x = aimHand.x + (Screen.width) * (0.02f);
        }
        else
        {
            aimHand.x = aimHand.x - (Screen.width) * (0.02f);
        }

        if (aimHand.x < (Screen.width) * (0.2f))
        {
            goRight = true;
        }

        if (aimHand.x > (Screen.width) * (0.65f))
        {
            goRight = false;
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (AimRect.Contains(Input.GetTouch(i).position) && Input.touchCount > 0)
            {
                aimDone = true;
                myTimer = 13.00f;
                gameResume();
            }
        }

    }

}
