/*
 * Plays whole levels through Play.Start and the Host clock, and checks how GameController reacts
 * to saved settings, kills, health, pause input and level buttons. Play.Start clears PlayerPrefs
 * and writes the defaults before calling the callback, so values written in the callback shape the
 * level start, while values written after Start act on a running level. Time moves only through
 * Host.Run and Host.Frame, so a pair of assertions on either side of a delay pins down when a step
 * fires. Several cases steer the level through static flags on GameController and PrisonerAI
 * rather than through play.
 */
using AssemblyCSharp;
using Heyzap;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelStartAppliesTheSettingsAndKeepsTheCountersLive()
	{
		// The banner is shown first so the next assertions can see that a default start hides it.
		AdsManager.SharedObject().ShowBanner();
		GameController game = Play.Start();

		Assert.All(game.envSoundsGO, sound => Assert.True(sound.GetComponent<AudioSource>().enabled));
		Assert.True(game.ArmourBarBG.activeSelf && game.ArmourBarFG.activeSelf);
		// The default settings give two kits, so the label reads 2 and the health button is
		// visible.
		Assert.Equal("2", Play.Text(game.noOfKits));
		Assert.True(game.healthIncreaserBtn.activeSelf);
		Assert.False(AdsManager.SharedObject().bannerShown);
		// Level1 opens with three enemies and thirty bullets, and one head shot drops the enemy
		// count to 2.
		Assert.Equal("3", Play.Text(GameObject.Find("EnemiesCounter")));
		Assert.Equal("30", Play.Text(GameObject.Find("BulletsCounter")));

		Play.Hit(GameObject.FindGameObjectsWithTag("EnemyHead")[0]);
		// The bullet counter follows TotalBullets in PlayerPrefs, so writing 29 is enough; 0.1
		// seconds lets both counters refresh.
		PlayerPrefs.SetInt("TotalBullets", 29);
		Host.Run(0.1f);
		Assert.Equal("2", Play.Text(GameObject.Find("EnemiesCounter")));
		Assert.Equal("29", Play.Text(GameObject.Find("BulletsCounter")));
	}

	[Fact]
	public void LevelStartLeavesWhatTheSettingsDoNotAskFor()
	{
		AdsManager.SharedObject().ShowBanner();
		GameController game = Play.Start("Level1", () =>
		{
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.SetString("AdsFree", "True");
			// Armour tier 5 leaves both armour bars hidden, and zero kits hide the health button.
			PlayerPrefs.SetInt("ArmourEquipped", 5);
			PlayerPrefs.SetInt("TotalHealthKits", 0);
		});

		Assert.All(game.envSoundsGO, sound => Assert.False(sound.GetComponent<AudioSource>().enabled));
		Assert.False(game.ArmourBarBG.activeSelf || game.ArmourBarFG.activeSelf);
		Assert.Equal("0", Play.Text(game.noOfKits));
		Assert.False(game.healthIncreaserBtn.activeSelf);
		Assert.True(AdsManager.SharedObject().bannerShown);
	}

	[Fact]
	public void MissionCompletesTwoSecondsAfterTheLastKillAndPaysOnce()
	{
		GameController game = Play.Start();
		// Cash is set after the start so the payout can be measured: 1000 + 90 reward + 500 bonus
		// = 1590.
		PlayerPrefs.SetInt("TotalCash", 1000);
		int interstitials = HZInterstitialAd.shown;
		Play.KillAll();
		// At 1.9 seconds after the last kill the menu is still hidden, and by 2.2 it is shown.
		Host.Run(1.9f);
		Assert.False(game.MissionCompleteMenu.activeInHierarchy);
		Host.Run(0.3f);

		Assert.True(game.MissionCompleteMenu.activeInHierarchy);
		// Three kills score 50 each for 150 and pay 30 coins each for 90.
		Assert.Equal(" 3", Play.Text(game.MC_enemyKilledText));
		Assert.Equal(" 150", Play.Text(game.MC_scoreText));
		Assert.Equal(" 90", Play.Text(game.MC_rewardedCoinsText));
		Assert.Equal(" 500", Play.Text(game.MC_bonusCoinsText));
		// Cash, level progress and exactly one interstitial arrive one second after the menu.
		Host.Run(1);
		Assert.Equal(1590, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelLoadNow"));
		Assert.Equal("true", PlayerPrefs.GetString("level1Clear"));
		Assert.Equal(interstitials + 1, HZInterstitialAd.shown);
		Assert.True(AdsManager.SharedObject().bannerShown);
	}

	[Fact]
	public void ClearingTheFifthLevelClearsAllAndLaterLevelsAreRandom()
	{
		// Starting from LevelLoadNow 4, clearing Level5 advances it to 5 and sets AllLevelsClear.
		Play.Start("Level5", () => PlayerPrefs.SetInt("LevelLoadNow", 4));
		Play.KillAll();
		Host.Run(2.5f);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelLoadNow"));
		Assert.Equal(1, PlayerPrefs.GetInt("AllLevelsClear"));
		Assert.Equal("true", PlayerPrefs.GetString("level5Clear"));

		int interstitials = HZInterstitialAd.shown;
		Play.Start("Level2", () =>
		{
			PlayerPrefs.SetInt("AllLevelsClear", 1);
			// Once all levels are clear, LevelLoadNow 9 is replaced by a value from 1 to 5, and
			// AdsFree keeps the interstitial count unchanged.
			PlayerPrefs.SetInt("LevelLoadNow", 9);
			PlayerPrefs.SetString("AdsFree", "True");
		});
		Play.KillAll();
		Host.Run(2.5f);
		Assert.InRange(PlayerPrefs.GetInt("LevelLoadNow"), 1, 5);
		Assert.Equal("true", PlayerPrefs.GetString("level2Clear"));
		Assert.Equal(interstitials, HZInterstitialAd.shown);
	}

	[Fact]
	public void MissionFailsWhenTheHealthBarIsEmpty()
	{
		GameController game = Play.Start();
		PlayerPrefs.SetInt("TotalCash", 1000);
		Play.Hit(GameObject.FindGameObjectsWithTag("EnemyHead")[0]);
		Host.Frame();
		// A health bar scaled to zero width is what counts as death here; no damage is dealt.
		Play.Bar("HealthBar").localScale = new Vector3(0, 1, 1);
		Host.Frame();
		// Right after death the death camera is still off; 0.4 seconds later it is on and gun 0 is
		// off.
		Assert.False(game.allGuns[7].activeSelf);
		Assert.False(game.deathCamera.activeSelf);
		Host.Run(0.4f);
		Assert.True(game.deathCamera.activeSelf);
		Assert.False(game.allGuns[0].activeSelf);
		// The failed menu is hidden at 3.7 seconds after death and shown by 4.0.
		Host.Run(3.3f);
		Assert.False(game.MissionFailedMenu.activeInHierarchy);
		Host.Run(0.3f);

		Assert.True(game.MissionFailedMenu.activeInHierarchy);
		// One kill gives 50 score and 30 coins with no bonus, so cash reaches 1000 + 30 = 1030.
		Assert.Equal(" 1/3", Play.Text(game.Mfailed_enemyKilledText));
		Assert.Equal(" 50", Play.Text(game.Mfailed_scoreText));
		Assert.Equal(" 30", Play.Text(game.Mfailed_rewardedCoinsText));
		Host.Run(1);
		Assert.Equal(1030, PlayerPrefs.GetInt("TotalCash"));
		Assert.Null(GameObject.Find("Player"));
	}

	[Fact]
	public void TheDeathViewFollowsTheCause()
	{
		GameController game = Play.Start();
		// A failure flag set before the bar empties swaps the death camera for the helicopter
		// view, or for the prisoner view.
		GameController.isMissionFailedUnKilled = true;
		Play.Bar("HealthBar").localScale = new Vector3(0, 1, 1);
		Host.Run(0.5f);
		Assert.True(game.heliShowingCamera.activeSelf);
		Assert.False(game.deathCamera.activeSelf);

		game = Play.Start();
		GameController.isMissionFailedPrisonerKilled = true;
		Play.Bar("HealthBar").localScale = new Vector3(0, 1, 1);
		Host.Run(0.5f);
		Assert.True(game.PrisonerShowingCamera.activeSelf);
		Assert.False(game.deathCamera.activeSelf);
	}

	[Fact]
	public void EscapeOrThePauseButtonPausesAndResumes()
	{
		GameController game = Play.Start();
		int interstitials = HZInterstitialAd.shown;
		// The pause follows the release of Escape, and the interstitial comes one frame after the
		// pause menu.
		Host.ReleaseKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(game.PauseMenu.activeInHierarchy);
		Assert.False(game.GamePlayCanvas.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(game.hintText.text, game.hintsLines);
		Assert.Equal(interstitials, HZInterstitialAd.shown);
		Host.Frame();
		Assert.Equal(interstitials + 1, HZInterstitialAd.shown);
		Assert.True(AdsManager.SharedObject().bannerShown);

		game.PauseToggle();
		Assert.False(game.PauseMenu.activeInHierarchy);
		Assert.True(game.GamePlayCanvas.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AdsManager.SharedObject().bannerShown);
	}

	[Fact]
	public void EscapeDoesNotPauseDuringAKillShotOrAfterTheMission()
	{
		GameController game = Play.Start();
		// An enabled ActionCamera blocks the pause, and so does a finished mission.
		GameObject.Find("ActionCamera").GetComponent<Camera>().enabled = true;
		Host.ReleaseKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(GameController.isPause);

		GameObject.Find("ActionCamera").GetComponent<Camera>().enabled = false;
		Play.KillAll();
		Host.Run(2.5f);
		Host.ReleaseKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(GameController.isPause);
		Assert.False(game.PauseMenu.activeInHierarchy);
	}

	[Fact]
	public void LevelButtonsLoadTheirLevels()
	{
		GameController game = Play.Start();
		game.PauseToggle();
		// RestartButton from the paused state puts timeScale back to 1, and the reload takes one
		// frame and makes a new GameController.
		game.RestartButton();
		Assert.Equal(1, Time.timeScale);
		Host.Frame();
		GameController reloaded = GameObject.Find("GameController").GetComponent<GameController>();
		Assert.NotSame(game, reloaded);
		Assert.Equal("Level1", Application.loadedLevelName);

		reloaded.ReplayClicked();
		Host.Frame();
		Assert.NotSame(reloaded, GameObject.Find("GameController").GetComponent<GameController>());
		Assert.Equal(4, Application.loadedLevel);

		Play.Start().MenuClicked();
		Host.Frame();
		Assert.Equal("Store", Application.loadedLevelName);

		Play.Start().NextButton();
		Host.Frame();
		Assert.Equal(5, Application.loadedLevel);

		game = Play.Start();
		int builds = 0;
		// Build index 5 is registered here as Level2 with a counting builder, so builds of 1 shows
		// that NextMission loads it once, after one frame.
		Host.AddScene(5, "Level2", () => { builds++; Level.Build(); });
		game.NextMission();
		Assert.True(game.LoadingCircle.activeSelf);
		Host.Frame();
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(1, builds);
	}

	[Fact]
	public void AHealthKitAddsHealthAtEightyFivePercentOrLess()
	{
		GameController game = Play.Start();
		RectTransform health = Play.Bar("HealthBar");
		// At 0.9 the kit does nothing; at 0.5 it adds about 0.166 and uses one of the two kits;
		// with no kits left the bar stays at 0.5.
		health.localScale = new Vector3(0.9f, 1, 1);
		game.IncreaseHealthBtn();
		Assert.Equal(0.9f, health.localScale.x);

		health.localScale = new Vector3(0.5f, 1, 1);
		game.IncreaseHealthBtn();
		Assert.Equal(0.666f, health.localScale.x, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalHealthKits"));
		Assert.Equal("1", Play.Text(game.noOfKits));

		PlayerPrefs.SetInt("TotalHealthKits", 0);
		health.localScale = new Vector3(0.5f, 1, 1);
		game.IncreaseHealthBtn();
		Assert.Equal(0.5f, health.localScale.x);
	}

	[Fact]
	public void Level9CompletesOnceTheLockIsBroken()
	{
		GameController game = Play.Start("Level9");
		Play.KillAll();
		// With all enemies dead and the lock intact, Level9 shows the break-lock hint and no menu.
		Host.Run(3);
		Assert.True(game.breakLockText.activeSelf);
		Assert.False(game.MissionCompleteMenu.activeInHierarchy);

		// A broken lock brings the prisoner camera within 2.2 seconds and the complete menu within
		// another 2.2.
		PrisonerAI.lockBroken = true;
		Host.Run(2.2f);
		Assert.True(game.PrisonerShowingCameraMC.activeSelf);
		Assert.False(game.GamePlayCanvas.activeSelf);
		Host.Run(2.2f);
		Assert.True(game.MissionCompleteMenu.activeInHierarchy);
		Assert.Equal("true", PlayerPrefs.GetString("level9Clear"));

		Play.Start("Level9");
		GameController.prisonerDead = true;
		Host.Frame();
		Assert.True(GameObject.Find("PrisonerKilledText").activeSelf);
	}

	[Fact]
	public void TheActionCameraHidesTheHudAndTakesTheLastEnemy()
	{
		GameController game = Play.Start();
		Camera actionCamera = GameObject.Find("ActionCamera").GetComponent<Camera>();
		actionCamera.enabled = true;
		Host.Frame();
		Assert.False(game.GamePlayCanvas.activeSelf);
		actionCamera.enabled = false;
		Host.Frame();
		Assert.True(game.GamePlayCanvas.activeSelf);

		Assert.False(GameController.FireActionCameraBullet);
		GameObject[] heads = GameObject.FindGameObjectsWithTag("EnemyHead");
		// Killing two of the three enemies leaves one, which raises FireActionCameraBullet within
		// 0.1 seconds.
		Play.Hit(heads[0]);
		Play.Hit(heads[1]);
		Host.Run(0.1f);
		Assert.True(GameController.FireActionCameraBullet);
	}
}
