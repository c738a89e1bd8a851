/*
 * Runs one mission scene. Each frame it reads player health back from the health bar's horizontal
 * scale and counts the objects tagged EnemyRoot, then sets the static flags isGameOver,
 * isMissionComplete and isPause, which its own branches and other scripts read. When no enemies
 * remain, a delayed AllEnemiesDead sets isMissionComplete, and Update then calls MissionComplete:
 * it swaps canvases, credits coins once and records progress in PlayerPrefs. When health hits
 * zero, Update calls MissionFailed, which through timed Invoke calls shows a failure camera and
 * then the failed menu with its own coin credit. Start resets the static flags because statics
 * survive scene reloads.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using UnityEngine.UI;
using Heyzap;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Static, so its value outlives a scene reload; Start clears it for each new mission.
	/// </summary>
	public static bool isGameOver = false;
	public static bool isMissionComplete = false;
	public GameObject[] allGuns;
	public static int actionCameraAnimation = 3;
	public int indexOfCurrentGun = 1;
	/// <summary>
	/// Health is the bar's x-scale times 100, truncated; a scale of 0.456 gives 45.
	/// </summary>
	public static int PlayerHealth;
	GameObject healthBar;
	public GameObject DialogueCanvas;
	public GameObject GamePlayCanvas;
	public static bool isPause = false;
	public GameObject PauseMenu;
	public GameObject MissionCompleteMenu;
	public GameObject MissionFailedMenu;
	GameObject Sniper;
	FPSInputController controlsScript;
	GameObject ActionCameraGO;
	public GameObject[] envSoundsGO;

	GameObject enemyCounterGO;
	GameObject bulletsCounterGO;
	public GameObject PrisonerShowingCameraMC;
	/// <summary>
	/// Together with isMissionClearAds, this limits each ad call, and the LevelLoadNow update, to
	/// one per scene instance, although the menus are rebuilt on many frames.
	/// </summary>
	private bool isDeathAds = true;
	private bool isMissionClearAds= true;

	public AudioClip buttonClick;
	public GameObject  deathCamera;
	public static bool isMissionFailedUnKilled= false;
	public static bool isMissionFailedPrisonerKilled= false;

	public GameObject healthDecreaserGO;
	public GameObject heliShowingCamera;
	public GameObject PrisonerShowingCamera;
	public GameObject ArmourBarBG;
	public GameObject ArmourBarFG;
	public GameObject noOfKits;
	public GameObject healthIncreaserBtn;

	GameObject lowHealthGO;
	
	//calculations
	public int enemyKilled;
	public static int levelScore;
	public static int awardedCoins;

	public GameObject MC_enemyKilledText;
	public GameObject MC_scoreText;
	public GameObject MC_rewardedCoinsText;
	public GameObject MC_totalCoinsText;
	public GameObject MC_bonusCoinsText;
	/// <summary>
	/// Stops MC_Calculations from adding coins again when MissionComplete runs on later frames.
	/// </summary>
	private bool MC_calculationsCalled= false;

	public GameObject Mfailed_enemyKilledText;
	public GameObject Mfailed_scoreText;
	public GameObject Mfailed_rewardedCoinsText;
	public GameObject Mfailed_totalCoinsText;
	private bool Mfailed_calculationsCalled= false;
	/// <summary>
	/// Baseline enemy count taken in Start. Update derives enemyKilled as this baseline minus the
	/// enemies still present.
	/// </summary>
	private int enemyTotalInThisMission;

	public GameObject MC_lightsEffects = null;
	public GameObject cinematicSound;
	public GameObject Mfailed_spray;

	public GameObject PrisonerKilledText;
	public static bool prisonerDead = false;
	public GameObject breakLockText;

	/// <summary>
	/// Non-null once LoadALevel has started an async load; the replay, menu and next-mission
	/// buttons load nothing while it is set.
	/// </summary>
	AsyncOperation levelLoad;
	public GameObject LoadingCircle;
	public static bool FireActionCameraBullet = false;
	public GameObject healthHandlerGO;
	int totalEnemiesInLevel;

	/// <summary>
	/// Static and set in Start only for MiddleEastScene when LevelLoadNow is 1. While it is true,
	/// Update keeps FireActionCameraBullet true whatever the enemy count.
	/// </summary>
	public static bool firstLevelActionCameraFirstEnemy= false;
	public GameObject CanvasFailedReason;



	public string[] hintsLines;
	public Text hintText;
	public GameObject BGgamePlayMusic;

	void Awake(){
	

		totalEnemiesInLevel = GameObject.FindGameObjectsWithTag("EnemyRoot").Length;

		healthBar = GameObject.Find ("HealthBar");
		Sniper = GameObject.Find("Player");
		controlsScript = Sniper.GetComponent<FPSInputController>();
		ActionCameraGO = GameObject.Find("ActionCamera");
		// The preference is compared as the exact string "True"; any other value leaves the
		// environment sounds disabled.
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			for(int i=0;i<envSoundsGO.Length;i++)
			{
				envSoundsGO[i].GetComponent<AudioSource>().enabled = true;
			}			
		}
		
		// AudioListener.pause is global, so a pause set by PauseToggle before a reload would
		// otherwise carry into this scene.
		AudioListener.pause = false;
		
		enemyCounterGO=GameObject.Find("EnemiesCounter");
		bulletsCounterGO=GameObject.Find("BulletsCounter");

		//activate armourbar
		if(PlayerPrefs.GetInt("ArmourEquipped") == 0 || PlayerPrefs.GetInt("ArmourEquipped") == 1 || 
		   PlayerPrefs.GetInt("ArmourEquipped") == 2 || PlayerPrefs.GetInt("ArmourEquipped") == 3 || PlayerPrefs.GetInt("ArmourEquipped") == 4){
			// The bar shows for ArmourEquipped 0 to 4. PlayerPrefs.GetInt returns 0 for a missing
			// key, so a player with no stored value also sees it.
			ArmourBarBG.SetActive(true);
			ArmourBarFG.SetActive(true);

		}

		lowHealthGO = GameObject.Find("LowHealthSound");
		
	}
	
	// Use this for initialization
	void Start () {
		// Resets every static flag that Update and the menu methods test, because a previous run
		// of the scene may have left them set.
		isGameOver = false;
		isMissionComplete = false;

		isPause = false;

		isMissionFailedUnKilled = false;
		isMissionFailedPrisonerKilled = false;

		prisonerDead = false;

		//get enemyTotal
		enemyTotalInThisMission = GameObject.FindGameObjectsWithTag("EnemyRoot").Length;
		
		// Score and coins start at zero here; the coin totals are recomputed from enemyKilled when
		// a menu is shown.
		enemyKilled=0;
		levelScore = 0;
		awardedCoins = 0;
		
		MC_calculationsCalled= false;
		Mfailed_calculationsCalled=false;
		
		healthBar = GameObject.Find ("HealthBar");
		Sniper = GameObject.Find("Player");
		controlsScript = Sniper.GetComponent<FPSInputController>();
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			for(int i=0;i<envSoundsGO.Length;i++)
			{
				envSoundsGO[i].GetComponent<AudioSource>().enabled = true;
			}
			
		}
		
		AudioListener.pause = false;

		//enmy counter
		
		enemyCounterGO=GameObject.Find("EnemiesCounter");
		bulletsCounterGO=GameObject.Find("BulletsCounter");

		// Application.loadedLevelName is the active scene name; LevelLoadNow is the progress
		// counter that MissionComplete advances.
		if (Application.loadedLevelName == "MiddleEastScene" && PlayerPrefs.GetInt("LevelLoadNow")==1) {
			print("firstLevelActionCameraFirstEnemy");
			firstLevelActionCameraFirstEnemy = true;
		}

		//stop ads if ads int free prefrence ==false
		if(PlayerPrefs.GetString("AdsFree")=="False"){
			// Runs only when AdsFree is exactly "False"; it clears a banner or interstitial left
			// from the previous scene.
			AdsManager.SharedObject().HideBanner();
			AdsManager.SharedObject().HideAdmobInterstitial();
		}
		
		//health increase kits

		noOfKits.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("TotalHealthKits");
		// The heal button appears only when kits are stored; IncreaseHealthBtn later spends them.
		if(PlayerPrefs.GetInt("TotalHealthKits") > 0){
			healthIncreaserBtn.SetActive(true);
		}

		//player health
		PlayerHealth = (int)(healthBar.GetComponent<RectTransform>().localScale.x * 100f);

		// Time.timeScale is global, so a pause (timeScale 0) left over from the previous scene
		// would otherwise freeze this one.
		Time.timeScale = 1;

	}

	
	// Update is called once per frame
	void Update () {
		// Health is stored only in the bar's scale, so it is read back every frame rather than
		// kept in a field.
		PlayerHealth = (int)(healthBar.GetComponent<RectTransform>().localScale.x * 100f);
		
		// Nothing in Update clears isGameOver again, so the failure branch below runs on every
		// later frame.
		if(PlayerHealth <= 0)
		{
			isGameOver = true;

		}

		// With 8 enemies at start and 3 remaining, enemyKilled is 5.
		enemyKilled = enemyTotalInThisMission - GameObject.FindGameObjectsWithTag("EnemyRoot").Length;

		// This block runs on each frame the count stays at zero, so AllEnemiesDead is queued
		// repeatedly. Each call only sets the same flag and activates the lights.
		if(GameObject.FindGameObjectsWithTag("EnemyRoot").Length <= 0){

			if(GameObject.Find ("OnScreenBloodEffect")){
				GameObject.Find ("OnScreenBloodEffect").SetActive(false);
			}
			// In Level9 the mission also needs PrisonerAI.lockBroken before it can count as
			// complete.
			if(Application.loadedLevelName != "Level9" || PrisonerAI.lockBroken){
				Invoke("AllEnemiesDead",2f);
			}
			healthHandlerGO.SetActive(false);
		}



		// MissionComplete then runs on every frame the flag holds. It depends on its once-only
		// guards for coins and ads. Level9 is excluded because it completes through the delayed
		// prisoner-camera branch below.
		if(isMissionComplete == true && isPause == false && isGameOver == false && Application.loadedLevelName != "Level9" )
		{
			controlsScript.enabled = false;
			MissionComplete();
			
		}		
		
		// Requiring isMissionComplete to be false means a completed mission takes priority if
		// health drops to zero afterwards. allGuns needs at least ten entries because indices 3,
		// 4, 7, 8 and 9 are used.
		if(isGameOver == true && isPause == false && isMissionComplete == false)
		{
			allGuns[7].SetActive(false);
			allGuns[4].SetActive(false);
			allGuns[9].SetActive(false);
			allGuns[3].SetActive(false);
			allGuns[8].SetActive(false);

			controlsScript.enabled = false;
			MissionFailed();
			// After this Destroy, lowHealthGO compares as null in Unity, which is why HideGun
			// tests it before use.
			Destroy(GameObject.Find("LowHealthSound"));
		}
		
		// In Level9 with all enemies dead, the player is told to break the lock until
		// PrisonerAI.lockBroken turns true.
		if(Application.loadedLevelName == "Level9" && GameObject.FindGameObjectsWithTag("EnemyRoot").Length <= 0 && PrisonerAI.lockBroken == false){

			breakLockText.SetActive(true);
		}
		
		if(PrisonerAI.lockBroken == true && GameObject.FindGameObjectsWithTag("EnemyRoot").Length <= 0){

			if(GameObject.Find ("OnScreenBloodEffect")){
				GameObject.Find ("OnScreenBloodEffect").SetActive(false);
			}
			// isMissionComplete is set by AllEnemiesDead, queued above once the lock is broken.
			if(isMissionComplete == true && isPause == false && isGameOver == false){
				controlsScript.enabled = false;
				GamePlayCanvas.SetActive (false);
				Invoke("MissionComplete",2f);


				PrisonerShowingCameraMC.SetActive(true);
			}
			breakLockText.GetComponent<Text>().enabled  = false;
		}
		
		// The prisoner-killed message shows only in Level9.
		if(prisonerDead && Application.loadedLevelName == "Level9"){
			
			PrisonerKilledText.SetActive(true);
		}
		
		//action camera
		
		if(ActionCameraGO){
			// The gameplay HUD is hidden while the action camera renders and comes back only
			// during live play.
			if(ActionCameraGO.GetComponent<Camera>().enabled)
			{
				GamePlayCanvas.SetActive (false);
			}
			else if(ActionCameraGO.GetComponent<Camera>().enabled == false && isPause == false && isMissionComplete == false && isGameOver == false ){
				GamePlayCanvas.SetActive (true);
			}
		}
		
		// Escape, which is also the Android back button in Unity, toggles pause only when no
		// action-camera shot is playing.
		if (Input.GetKeyUp(KeyCode.Escape) && isMissionComplete == false && isGameOver == false)
		{
			if(ActionCameraGO){
				if(ActionCameraGO.GetComponent<Camera>().enabled == false){
					PauseToggle();
				}
			}
			else {
				PauseToggle();
			}
		}
		
		
		// The HUD counters are refreshed only during live play, so they keep their last values
		// while a menu is shown.
		if(isGameOver == false && isMissionComplete == false && isPause == false)
		{
			
			// enemy counter
			enemyCounterGO.GetComponent<Text>().text = "" + GameObject.FindGameObjectsWithTag("EnemyRoot").Length;
			
			// bullets counter
			bulletsCounterGO.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("TotalBullets");
		}

		// With 1 enemy left (or 0) this is true; with 2 or more it is false unless the first-level
		// flag is set.
		if(GameObject.FindGameObjectsWithTag("EnemyRoot").Length < 2 || firstLevelActionCameraFirstEnemy == true){
			FireActionCameraBullet = true;
		}
		else{
			FireActionCameraBullet = false;
		}
		
	}
	
	/// <summary>
	/// Time.timeScale is reset because this can be pressed from the pause menu while time is
	/// frozen.
	/// </summary>
	public void RestartButton(){
		
		Time.timeScale = 1;
		clickSound();
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	/// <summary>
	/// Loads the next build index directly, without the click sound or the levelLoad check.
	/// </summary>
	public void NextButton(){
		Application.LoadLevel(Application.loadedLevel + 1);
		
	}
	
	void OnGUI(){
	}
	
	/// <summary>
	/// Queued by Update 2 seconds after the last enemy is gone; the flag it sets is what starts the
	/// completion branch.
	/// </summary>
	void AllEnemiesDead(){
		isMissionComplete = true;	
		// lights effects & show cinematic firework
		MC_lightsEffects.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Flips the pause state and mirrors it onto the canvases, controls and camera. Setting
	/// timeScale to 0 freezes scaled time, which also delays any pending Invoke calls until the
	/// game resumes.
	/// </summary>
	public void PauseToggle()
	{
		isPause = !isPause;
		
		GamePlayCanvas.SetActive (!isPause);
		DialogueCanvas.SetActive (isPause);
		
		PauseMenu.SetActive(isPause);
		MissionFailedMenu.SetActive(!isPause);
		MissionCompleteMenu.SetActive(!isPause);
		
		controlsScript.enabled = !isPause;
		
		if(isPause)
		{
			Time.timeScale = 0;
		}
		else if(!isPause)
		{
			Time.timeScale = 1;
		}
		
		
		if(ActionCameraGO){
			ActionCameraGO.SetActive(!isPause);
		}

		if(isPause == true){

			// Random.Range with integers excludes the upper bound, so the index runs from 0 to
			// Length-1. An empty hintsLines throws here.
			hintText.text = hintsLines[Random.Range(0,hintsLines.Length)];
			
			clickSound();
			
			if(ActionCameraGO){
				ActionCameraGO.GetComponent<AudioListener>().enabled=false;
			}

			// AudioListener.pause mutes all audio globally until it is cleared on resume, in
			// MenuClicked, or at the next scene's Awake and Start.
			AudioListener.pause = true;
			Invoke("CallPauseAds",0f);
		}
		else{
			
			if(ActionCameraGO){
				ActionCameraGO.GetComponent<AudioListener>().enabled=true;
			}			
			
			AudioListener.pause = false;
			clickSound();
			
			if(PlayerPrefs.GetString("AdsFree")=="False"){
				AdsManager.SharedObject().HideBanner();
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Uses isMissionComplete as the switch for which canvas and menu are on, so it is only
	/// meaningful once that flag is true.
	/// </summary>
	public void MissionComplete()
	{
		GamePlayCanvas.SetActive (!isMissionComplete);
		DialogueCanvas.SetActive (isMissionComplete);
		
		MissionCompleteMenu.SetActive(isMissionComplete);
		MissionFailedMenu.SetActive(!isMissionComplete);
		PauseMenu.SetActive(!isMissionComplete);
		
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			cinematicSound.GetComponent<AudioSource>().enabled = true;
		}
		
		if(ActionCameraGO){
			ActionCameraGO.SetActive(!isMissionComplete);
		}
		
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			GameObject.Find("MissionCongratsLine").GetComponent<AudioSource>().enabled = true;
			Invoke("CompleteMusic",0f);
		}
		
		for(int i=0;i<envSoundsGO.Length;i++){
			envSoundsGO[i].GetComponent<AudioSource>().enabled = false;
		}
		
		// Credits coins once; the texts below are recomputed on each call from enemyKilled.
		MC_Calculations();
		MC_enemyKilledText.GetComponent<Text>().text = " " + enemyKilled;
		// Score is 50 per kill and coins are 30 per kill plus a flat 500 bonus; 5 kills show 250
		// score and 150 coins, and 650 is credited.
		MC_scoreText.GetComponent<Text>().text = " " + enemyKilled * 50;
		MC_rewardedCoinsText.GetComponent<Text>().text = " " + enemyKilled * 30;
		MC_bonusCoinsText.GetComponent<Text>().text = " " + 500;


		//Low health sound off
		GameObject.Find("LowHealthSound").GetComponent<AudioSource>().enabled = false;

		if(isMissionClearAds){
			// Until AllLevelsClear is set, LevelLoadNow goes up by one. After that it is a random
			// 1 to 5, because the upper bound is exclusive. Going from 4 to 5 gives 5 + 1 >= 6, so
			// AllLevelsClear becomes 1.
			if(PlayerPrefs.GetInt("AllLevelsClear")==0){
				PlayerPrefs.SetInt("LevelLoadNow",PlayerPrefs.GetInt("LevelLoadNow") +1);
			}
			else{
				PlayerPrefs.SetInt("LevelLoadNow", Random.Range(1,6));
			}
			PlayerPrefs.Save();
			isMissionClearAds=false;
			if(PlayerPrefs.GetInt("LevelLoadNow")+ 1 >=6){
				PlayerPrefs.SetInt("AllLevelsClear",1);
			}
			Invoke("CallCompleteAds",0.1f);			
		}
		
		// lights effects
		if(MC_lightsEffects){
			MC_lightsEffects.SetActive(true);
		}
		
		// Build indices 4 to 12 map to level1Clear to level9Clear, so index n sets
		// level(n-3)Clear.
		if(Application.loadedLevel == 4)
		{
			PlayerPrefs.SetString("level1Clear","true");
		}
		if(Application.loadedLevel == 5)
		{
			PlayerPrefs.SetString("level2Clear","true");
		}
		
		if(Application.loadedLevel == 6)
		{
			PlayerPrefs.SetString("level3Clear","true");
		}
		
		if(Application.loadedLevel == 7)
		{
			PlayerPrefs.SetString("level4Clear","true");
		}
		if(Application.loadedLevel == 8)
		{
			PlayerPrefs.SetString("level5Clear","true");
		}
		
		if(Application.loadedLevel == 9)
		{
			PlayerPrefs.SetString("level6Clear","true");
		}
		if(Application.loadedLevel == 10)
		{
			PlayerPrefs.SetString("level7Clear","true");
		}
		
		if(Application.loadedLevel == 11)
		{
			PlayerPrefs.SetString("level8Clear","true");
		}
		if(Application.loadedLevel == 12)
		{
			PlayerPrefs.SetString("level9Clear","true");
		}
	}

	/// <summary>
	/// Plays the short effect first, then the full completion sound 5 seconds later, and stops the
	/// background music.
	/// </summary>
	void CompleteMusic(){
		GameObject.Find("MissionCompleteSoundEffectSmall").GetComponent<AudioSource>().enabled = true;
		Invoke("MissionCompleteSound",5f);		
		BGgamePlayMusic.SetActive(false);
	}
	
	void MissionCompleteSound(){
		GameObject.Find("MissionCompleteSound").GetComponent<AudioSource>().enabled = true;
	}
	
	/// <summary>
	/// Called on every game-over frame, so a HideGun call is queued each time. The 0.35 s delay
	/// lets the guns disappear before the failure camera appears.
	/// </summary>
	public void MissionFailed()
	{
		MissionCompleteMenu.SetActive(!isGameOver);
		GamePlayCanvas.SetActive (!isGameOver);
		
		if(ActionCameraGO){
			ActionCameraGO.SetActive(!isGameOver);
		}
		
		// A static flag on FPSInputController, cleared here when the mission fails.
		FPSInputController.firstFire = false;
		
		Invoke ("HideGun",0.35f);
		
	}
	
	public void ReplayClicked()
	{
		clickSound();
		
		// Skipped while an async load from LoadALevel is in progress.
		if (levelLoad == null)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	public void MenuClicked()
	{
		AudioListener.pause = false;
		clickSound();
		
		if (levelLoad == null)
		{
			Application.LoadLevel("Store");
		}
	}
	
	public void NextMission()
	{
		clickSound();
		// One load only: the named level async, or the next index for any other level.
		if (levelLoad == null)
		{
			
			LoadingCircle.SetActive(true);
			// Level1 to Level8 advance by name through an async load; any other scene loads the
			// next build index synchronously.
			if(Application.loadedLevelName=="Level1")
			{
				LoadALevel("Level2");
			}
			else if(Application.loadedLevelName=="Level2")
			{
				LoadALevel("Level3");
			}
			else if(Application.loadedLevelName=="Level3")
			{
				LoadALevel("Level4");
			}
			else if(Application.loadedLevelName=="Level4")
			{
				LoadALevel("Level5");
			}
			else if(Application.loadedLevelName=="Level5")
			{
				LoadALevel("Level6");
			}
			else if(Application.loadedLevelName=="Level6")
			{
				LoadALevel("Level7");
			}
			else if(Application.loadedLevelName=="Level7")
			{
				LoadALevel("Level8");
			}
			else if(Application.loadedLevelName=="Level8")
			{
				LoadALevel("Level9");
			}
			else
			{
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}
	}
	
	
	/// <summary>
	/// Picks the failure camera. The death camera is the default, the heli camera is used when the
	/// mission failed with enemies left, and the prisoner camera when the prisoner was killed. The
	/// unkilled case is tested first, so it wins if both flags are set.
	/// </summary>
	public void HideGun(){
		
		if(Mfailed_spray){
			Mfailed_spray.SetActive(true);
		}
		
		if(GameObject.Find("M24_Gun")){
			GameObject.Find("M24_Gun").SetActive(false);
		}
		
		
		if(!isMissionFailedUnKilled && !isMissionFailedPrisonerKilled){
			deathCamera.SetActive (true);
		}
		else if(isMissionFailedUnKilled){
			print("Show heli camera");
			if(heliShowingCamera){
				heliShowingCamera.SetActive(true);
			}
		}
		else if(isMissionFailedPrisonerKilled){
			if(PrisonerShowingCamera){
				PrisonerShowingCamera.SetActive(true);
			}
		}

		// The failed menu follows 3.5 seconds after the failure camera starts.
		Invoke ("missionFailedGUI",3.5f);

		if(lowHealthGO){
			lowHealthGO.GetComponent<AudioSource>().enabled = false;
		}
	}
	
	
	public void clickSound()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			// PlayOneShot's second argument scales the click to twice the source volume.
			this.GetComponent<AudioSource>().PlayOneShot(buttonClick, 2F);
		}
	}
	/// <summary>
	/// CallPauseAds, CallOverAds and CallCompleteAds have the same body; each shows ads only when
	/// AdsFree is exactly "False".
	/// </summary>
	public void CallPauseAds(){
		if(PlayerPrefs.GetString("AdsFree")=="False"){
			AdsManager.SharedObject().ShowBanner();
			HZInterstitialAd.show();
		}
	}
	
	public void CallOverAds(){
		if(PlayerPrefs.GetString("AdsFree")=="False"){
			AdsManager.SharedObject().ShowBanner();
			HZInterstitialAd.show();
		}
	}
	public void CallCompleteAds(){
		if(PlayerPrefs.GetString("AdsFree")=="False"){
			AdsManager.SharedObject().ShowBanner();
			HZInterstitialAd.show();
		}
	}
	
	/// <summary>
	/// Shows the failed menu. The kill line reads kills over the mission total, such as " 3/8".
	/// </summary>
	public void missionFailedGUI(){
		
		CanvasFailedReason.SetActive(!isGameOver);
		
		DialogueCanvas.SetActive(isGameOver);
		MissionCompleteMenu.SetActive(!isGameOver);
		MissionFailedMenu.SetActive(isGameOver);
		PauseMenu.SetActive(!isGameOver);
		
		Mfailed_Calculations();
		
		Mfailed_enemyKilledText.GetComponent<Text>().text = " "+ enemyKilled + "/" + enemyTotalInThisMission ;
		Mfailed_scoreText.GetComponent<Text>().text = " " + enemyKilled * 50;
		Mfailed_rewardedCoinsText.GetComponent<Text>().text =  " " + enemyKilled * 30;
		
		// Deactivating the player object stops its scripts and input for the rest of the scene.
		Sniper.SetActive(false);
		
		if(isDeathAds){
			isDeathAds =false;
			Invoke("CallOverAds",0.1f);
		}

	}
	
	/// <summary>
	/// Adds 30 per kill plus 500 to TotalCash once. 5 kills add 650.
	/// </summary>
	void MC_Calculations(){
		if(MC_calculationsCalled==false){
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + (((enemyKilled * 30) + 500)));
			
			MC_totalCoinsText.GetComponent<Text>().text = " " + PlayerPrefs.GetInt("TotalCash");
			MC_calculationsCalled=true;
		}
	}
	/// <summary>
	/// A failure pays 30 per kill with no bonus; 3 kills add 90, once per scene instance.
	/// </summary>
	void Mfailed_Calculations(){
		if(Mfailed_calculationsCalled==false){
			
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash") + (enemyKilled * 30));
			
			Mfailed_totalCoinsText.GetComponent<Text>().text = " " + PlayerPrefs.GetInt("TotalCash");
			Mfailed_calculationsCalled=true;
		}
	}
	
	
	public void IncreaseHealthBtn(){
		// Healing is allowed only at a scale of 0.85 or less, so one +0.166 kit tops out near
		// 1.016. From 0.3 a kit gives 0.466.
		if(healthBar.GetComponent<RectTransform>().localScale.x <= 0.85f && PlayerPrefs.GetInt("TotalHealthKits") > 0){
			healthBar.GetComponent<RectTransform>().localScale = healthBar.GetComponent<RectTransform>().localScale + new Vector3(0.166f, 0, 0);
			PlayerPrefs.SetInt("TotalHealthKits",PlayerPrefs.GetInt("TotalHealthKits")-1);
			noOfKits.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("TotalHealthKits");
			
			// Above 0.38 the low-health loop is switched off; at 0.466 it stops.
			if(healthBar.GetComponent<RectTransform>().localScale.x > 0.38f ){
				lowHealthGO.GetComponent<AudioSource>().enabled = false;
			}

			// The button stops pulsing once health passes 0.5 or the last kit is used. At 0.466
			// with kits left it keeps pulsing.
			if(healthBar.GetComponent<RectTransform>().localScale.x > 0.5f || PlayerPrefs.GetInt("TotalHealthKits")<=0){
				healthIncreaserBtn.GetComponent<Animator>().enabled = false;
				healthIncreaserBtn.GetComponent<Image>().color = new Color(255,255,255,255);
			}		
		}
	}
	public void LoadALevel(string name)
	{
		// Storing the AsyncOperation is what makes later button handlers see levelLoad as non-null
		// and skip starting a second load.
		levelLoad = Application.LoadLevelAsync(name);
		Load();
	}
	
	IEnumerator Load()
	{
		
		yield return levelLoad;
	}

}
