/*
 * Registers the level scenes with Host and builds a level's objects in code. Register files Store
 * at build index 2 with an empty builder and Level1 to Level9 at 4 to 12, each built by Build,
 * while PlayerSettings writes a new player's save. Build makes the HUD, menus, guns, player,
 * sounds, health handler, a dead-body prefab and the enemies, then hands most of them to one
 * GameController through its fields. Host.Refresh returns early while Host.Load runs a builder, so
 * no Awake or OnEnable sees a field before Build has set it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for a level: builds its objects in code, by the names, tags and components the
/// scripts look up, as the level scene holds them. Levels 1 to 9 sit at build indices 4 to 12.
/// </summary>
public static class Level
{
	/// <summary>
	/// Number of enemies Build makes, named Enemy0 to Enemy2.
	/// </summary>
	public const int Enemies = 3;

	public static void Register()
	{
		// Store builds nothing but must be listed, since a load by index looks its name up here
		// and an unknown index throws a KeyNotFoundException.
		Host.AddScene(2, "Store", () => { });
		// The index is i + 3, so Level1 sits at 4 and Level9 at 12, and Host.Load sets
		// Application.loadedLevel to it.
		for (int i = 1; i <= 9; i++) Host.AddScene(i + 3, "Level" + i, Build);
	}

	// The saved settings a player has: nothing bought, the first level next.
	public static void PlayerSettings()
	{
		// Flags are stored as the strings "True" and "False", as PlayerPrefs has no bool type.
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.SetString("MusicOn", "True");
		PlayerPrefs.SetString("AdsFree", "False");
		PlayerPrefs.SetInt("GunEquipped", 0);
		PlayerPrefs.SetInt("ArmourEquipped", 0);
		PlayerPrefs.SetInt("LevelLoadNow", 1);
		PlayerPrefs.SetInt("TotalHealthKits", 2);
		PlayerPrefs.SetInt("TotalBullets", 30);
	}

	/// <summary>
	/// With no parent the object is a root, and active false builds it hidden.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] components)
	{
		GameObject made = new GameObject(name, components);
		if (parent != null) made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}

	static GameObject Label(string name, GameObject parent, bool active = true)
	{
		return Make(name, parent, active, typeof(RectTransform), typeof(Text));
	}

	static GameObject Sound(string name, bool enabled = false)
	{
		// Sounds start disabled, so LowHealthSound stays silent until a script enables it; only
		// BGgamePlayMusic is built enabled.
		GameObject sound = Make(name, null, true, typeof(AudioSource));
		sound.GetComponent<AudioSource>().enabled = enabled;
		return sound;
	}

	static AnimationClip Clip(string name)
	{
		return new AnimationClip { name = name, length = 1 };
	}

	public static void Build()
	{
		// One clip shared by every enemy as its only voice.
		AudioClip voice = new AudioClip { name = "voice" };

		GameObject actionCamera = Make("ActionCamera", null, true, typeof(Camera), typeof(AudioListener), typeof(smoothlookAtCS));
		actionCamera.tag = "myActionCam";
		// The Camera component is off while its object stays active, so tag lookups still find it.
		actionCamera.GetComponent<Camera>().enabled = false;

		GameObject gamePlayCanvas = Make("GamePlayCanvas");
		GameObject healthBar = Make("HealthBar", gamePlayCanvas, true, typeof(RectTransform));
		Label("HealthText", gamePlayCanvas);
		GameObject armourBarBG = Make("ArmourBarBG", gamePlayCanvas, false);
		GameObject armourBarFG = Make("ArmourBarFG", gamePlayCanvas, false, typeof(RectTransform));
		GameObject armourText = Label("ArmourHealthText", gamePlayCanvas);
		Label("EnemiesCounter", gamePlayCanvas);
		Label("BulletsCounter", gamePlayCanvas);
		GameObject kits = Label("NoOfKits", gamePlayCanvas);
		GameObject kitButton = Make("HealthIncreaserBtn", gamePlayCanvas, false, typeof(Animator), typeof(Image));
		Make("Slider", gamePlayCanvas, true, typeof(Slider));
		Label("ZoomValueText", gamePlayCanvas);
		foreach (string name in new[] { "LeftGlow", "RightGlow", "LeftArrow", "RightArrow" }) Make(name, gamePlayCanvas);
		GameObject blood = Make("OnScreenBloodEffect", gamePlayCanvas, false);
		GameObject breakLock = Label("BreakLockText", gamePlayCanvas, false);
		GameObject prisonerKilled = Label("PrisonerKilledText", gamePlayCanvas, false);

		// The canvas and each menu under it start inactive, so a menu is active in hierarchy only
		// once both are shown; the example waits on MissionCompleteMenu.activeInHierarchy.
		GameObject dialogueCanvas = Make("DialogueCanvas", null, false);
		GameObject pauseMenu = Make("PauseMenu", dialogueCanvas, false);
		GameObject hint = Label("HintText", pauseMenu);
		GameObject completeMenu = Make("MissionCompleteMenu", dialogueCanvas, false);
		GameObject failedMenu = Make("MissionFailedMenu", dialogueCanvas, false);
		GameObject loadingCircle = Make("LoadingCircle", dialogueCanvas, false);
		GameObject failedReason = Make("CanvasFailedReason", null, false);

		GameObject[] guns = new GameObject[10];
		// Slot 0 is M24_Gun and 1 to 9 are Gun1 to Gun9; only slot 0 gets the gun tag and a Gun
		// component.
		for (int i = 0; i < guns.Length; i++) guns[i] = Make(i == 0 ? "M24_Gun" : "Gun" + i);
		guns[0].tag = "gun";
		guns[0].AddComponent<Gun>();

		GameObject player = Make("Player", null, true, typeof(FPSInputController), typeof(GunHanddle), typeof(ImpFunctions));
		// ArmourHealthText goes to ImpFunctions as an object and, below, to HealthHandler as its
		// Text.
		player.GetComponent<ImpFunctions>().armourHealthText = armourText;
		Make("FPSmain", null, true, typeof(shakerJS));

		GameObject lowHealth = Sound("LowHealthSound");
		GameObject medic = Sound("INeedMedicSound");
		Sound("MissionCongratsLine");
		Sound("MissionCompleteSoundEffectSmall");
		Sound("MissionCompleteSound");

		GameObject handler = Make("HealthHandler", null, true, typeof(HealthHandler), typeof(AudioSource));
		HealthHandler health = handler.GetComponent<HealthHandler>();
		// Disabled at the start; the example and the tests enable it to bring on an enemy shot.
		health.enabled = false;
		health.bloodTextureGO = blood;
		health.healthBarWidth = healthBar.GetComponent<RectTransform>();
		health.ArmourBarWidth = armourBarFG.GetComponent<RectTransform>();
		health.armourHealthText = armourText.GetComponent<Text>();
		health.increaseHealthBtn = kitButton;
		health.lowHealthSound = lowHealth;
		health.iNeedMedicSound = medic;
		health.player = player;

		Make("Jeep", null, true, typeof(hoMove)).tag = "HoMover";
		Make("DrivingSoldier");

		GameObject deadBody = Make("DeadBody", null, true, typeof(RandomDeathAnims), typeof(Animation));
		deadBody.tag = "DeadBody";
		deadBody.GetComponent<RandomDeathAnims>().deathAnims = new[] { Clip("Death0"), Clip("Death1"), Clip("SittingDeath"), Clip("StandingDeath") };
		// MakePrefab takes the dead body out of the scene, so searches miss it and its
		// RandomDeathAnims does not start; SittingDeath is clip 2 and StandingDeath clip 3.
		Host.MakePrefab(deadBody);
		for (int i = 0; i < Enemies; i++)
		{
			GameObject enemy = Make("Enemy" + i, null, true, typeof(Hit_Body), typeof(Status), typeof(Animation));
			enemy.tag = "EnemyRoot";
			// Enemies stand 10 units apart along x at z 50: Enemy0 at (0, 0, 50), Enemy2 at (20,
			// 0, 50).
			enemy.transform.position = new Vector3(10 * i, 0, 50);
			enemy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			enemy.GetComponent<Hit_Body>().deadBodyPrefab = deadBody;
			enemy.GetComponent<Hit_Body>().VPs = new[] { voice };
			// Body and head parts carry their own Hit_Body and are told apart by the tags Enemy
			// and EnemyHead, with the Enemy object as their root.
			Make("Body", enemy, true, typeof(Hit_Body)).tag = "Enemy";
			Make("Head", enemy, true, typeof(Hit_Body)).tag = "EnemyHead";
		}

		GameController controller = Make("GameController", null, true, typeof(GameController), typeof(AudioSource)).GetComponent<GameController>();
		controller.allGuns = guns;
		controller.DialogueCanvas = dialogueCanvas;
		controller.GamePlayCanvas = gamePlayCanvas;
		controller.PauseMenu = pauseMenu;
		controller.MissionCompleteMenu = completeMenu;
		controller.MissionFailedMenu = failedMenu;
		// Wind and Birds are built disabled.
		controller.envSoundsGO = new[] { Sound("Wind"), Sound("Birds") };
		controller.buttonClick = new AudioClip { name = "click" };
		controller.deathCamera = Make("DeathCamera", null, false);
		controller.heliShowingCamera = Make("HeliShowingCamera", null, false);
		controller.PrisonerShowingCamera = Make("PrisonerShowingCamera", null, false);
		controller.PrisonerShowingCameraMC = Make("PrisonerShowingCameraMC", null, false);
		controller.ArmourBarBG = armourBarBG;
		controller.ArmourBarFG = armourBarFG;
		controller.noOfKits = kits;
		controller.healthIncreaserBtn = kitButton;
		controller.MC_enemyKilledText = Label("MC_EnemyKilled", completeMenu);
		controller.MC_scoreText = Label("MC_Score", completeMenu);
		controller.MC_rewardedCoinsText = Label("MC_RewardedCoins", completeMenu);
		controller.MC_totalCoinsText = Label("MC_TotalCoins", completeMenu);
		controller.MC_bonusCoinsText = Label("MC_BonusCoins", completeMenu);
		controller.Mfailed_enemyKilledText = Label("Mfailed_EnemyKilled", failedMenu);
		controller.Mfailed_scoreText = Label("Mfailed_Score", failedMenu);
		controller.Mfailed_rewardedCoinsText = Label("Mfailed_RewardedCoins", failedMenu);
		controller.Mfailed_totalCoinsText = Label("Mfailed_TotalCoins", failedMenu);
		controller.MC_lightsEffects = Make("LightsEffects", null, false);
		controller.cinematicSound = Sound("CinematicSound");
		controller.Mfailed_spray = Make("BloodSpray", null, false);
		controller.PrisonerKilledText = prisonerKilled;
		controller.breakLockText = breakLock;
		controller.LoadingCircle = loadingCircle;
		controller.healthHandlerGO = handler;
		controller.CanvasFailedReason = failedReason;
		controller.hintsLines = new[] { "Aim for the head.", "Health kits restore health." };
		controller.hintText = hint.GetComponent<Text>();
		controller.BGgamePlayMusic = Sound("BGgamePlayMusic", true);
	}
}
