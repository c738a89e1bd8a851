/*
 * Builds small scenes through Play.Scene that hold only the objects each help, menu, ad or helper
 * script is wired to, then checks timing, pausing and saved flags. Each builder runs as part of
 * the scene load, and Host.Run advances the clock the scripts' delays depend on. SelectionScene
 * serves two cases and changes only the PlayerPrefs written before the level-select script is
 * added.
 */
using System;
using System.IO;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheTimedTutorialPausesEachStepUntilItsTouch()
	{
		GamePlayHelp help = null;
		GameObject actionCamera = null;
		Play.Scene(() =>
		{
			new GameObject("Player", typeof(FPSInputController));
			actionCamera = new GameObject("ActionCamera");
			help = new GameObject("Help", typeof(GamePlayHelp)).GetComponent<GamePlayHelp>();
			help.actionCamera = actionCamera;
			help.helpBG = new GameObject("HelpBG");
			help.helpBG.SetActive(false);
			// Both left-hand hints share one texture, so the first draw check covers either.
			help.helpHandLeftLeft = help.helpHandLeftRight = new Texture();
			help.helpHandZoom = new Texture();
			help.helpHandAim = new Texture();
		});
		FPSInputController controls = GameObject.Find("Player").GetComponent<FPSInputController>();
		// At 2.1 seconds the first step freezes time, shows the background, hides the action
		// camera and turns off the controls, and three more seconds change nothing without a
		// touch.
		Host.Run(2.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(help.helpBG.activeSelf);
		Assert.False(actionCamera.activeSelf);
		Assert.False(controls.enabled);
		Assert.Contains(help.helpHandLeftLeft, Host.draws);
		Host.Run(3);
		Assert.Equal(0, Time.timeScale);
		// A touch at the first step's point resumes play, and each later step pauses again about
		// 1.1 seconds after the previous touch.
		Host.Touch(new Vector2(1190, 310));
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(help.helpBG.activeSelf);
		Assert.True(actionCamera.activeSelf);
		Assert.True(controls.enabled);

		Host.Run(1.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(help.helpHandZoom, Host.draws);
		Host.Touch(new Vector2(40, 360));
		Host.Run(1.1f);
		Assert.Contains(help.helpHandAim, Host.draws);
		Host.Touch(new Vector2(640, 360));
		Host.Run(1.1f);
		Assert.Equal(0, Time.timeScale);
		// FirstTimeInstall becomes False only after the last step's touch.
		Assert.NotEqual("False", PlayerPrefs.GetString("FirstTimeInstall"));
		Host.Touch(new Vector2(1100, 60));
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("False", PlayerPrefs.GetString("FirstTimeInstall"));
	}

	[Fact]
	public void ThePanelHelpPausesUntilTheSliderSwipe()
	{
		GameplayHelp help = null;
		Play.Scene(() =>
		{
			help = new GameObject("Help", typeof(GameplayHelp)).GetComponent<GameplayHelp>();
			help.gameHelpPanel = new GameObject("Panel");
			help.helpHand = new GameObject("Hand");
			help.FlightText = new GameObject("FlightText");
			help.breakBtn = new GameObject("BreakButton");
			help.gamehelpHandFake = new GameObject("FakeHand");
			help.gameHelpPanel.SetActive(false);
			help.FlightText.SetActive(false);
		});
		// The panel opens and freezes time within 1.1 seconds, and sliderSwipe resumes play and
		// hides both hands.
		Host.Run(1.1f);
		Assert.True(help.gameHelpPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		help.sliderSwipe();
		Assert.Equal(1, Time.timeScale);
		Assert.False(help.helpHand.activeSelf || help.gamehelpHandFake.activeSelf);
		// FlightText appears between 3.9 and 4.1 seconds after the swipe, while HelpDelivered
		// stays empty.
		Host.Run(3.9f);
		Assert.False(help.FlightText.activeSelf);
		Host.Run(0.2f);
		Assert.True(help.FlightText.activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("HelpDelivered"));

		// Deactivating the break button closes the help and saves HelpDelivered as True.
		help.breakBtn.SetActive(false);
		Host.Frame();
		Assert.False(help.FlightText.activeSelf || help.gameHelpPanel.activeSelf);
		Assert.Equal("True", PlayerPrefs.GetString("HelpDelivered"));
	}

	/// <summary>
	/// settings runs before the level-select script is added, and one frame lets the script set the
	/// arrow.
	/// </summary>
	static GameObject SelectionScene(Action settings)
	{
		GameObject arrow = null;
		Play.Scene(() =>
		{
			settings();
			arrow = new GameObject("Arrow");
			arrow.SetActive(false);
			new GameObject("Levels", typeof(GameHelpSelectionLevel)).GetComponent<GameHelpSelectionLevel>().arrowHelp = arrow;
		});
		Host.Frame();
		return arrow;
	}

	[Fact]
	public void TheLevelArrowShowsOnTheFirstInstallOnly()
	{
		// With no saved flag the arrow shows and FirstTimeInstall is written as True, while a
		// saved False keeps the arrow hidden.
		Assert.True(SelectionScene(() => { }).activeSelf);
		Assert.Equal("True", PlayerPrefs.GetString("FirstTimeInstall"));
		Assert.False(SelectionScene(() => PlayerPrefs.SetString("FirstTimeInstall", "False")).activeSelf);
	}

	[Fact]
	public void TheMenuHeroStandsUpOnceThenIdles()
	{
		// firstTimeInMenu is set only here, so the second build sees what the first left behind
		// and goes straight to Idle.
		HeroAnimationHandler.firstTimeInMenu = true;
		AnimationClip stand = new AnimationClip { name = "SitToStand", length = 2 };
		AnimationClip idle = new AnimationClip { name = "Idle" };
		Action build = () =>
		{
			HeroAnimationHandler hero = new GameObject("Menu", typeof(HeroAnimationHandler)).GetComponent<HeroAnimationHandler>();
			hero.HeroGO = new GameObject("Hero", typeof(Animation));
			hero.HeroFromSitToStandAnim = stand;
			hero.HeroIdleAnim = idle;
		};
		Play.Scene(build);
		Host.Frame();
		Animation animation = GameObject.Find("Hero").GetComponent<Animation>();
		Assert.True(animation.IsPlaying("SitToStand"));
		// The stand-up clip lasts two seconds: it is still playing at 1.9, and by 2.1 it has given
		// way to Idle at speed 0.6.
		Assert.Equal(0.6f, animation["Idle"].speed);
		Host.Run(1.9f);
		Assert.True(animation.IsPlaying("SitToStand"));
		Host.Run(0.2f);
		Assert.True(animation.IsPlaying("Idle"));

		// Re-enabling the menu object switches to Idle at once, even mid stand-up.
		animation.Play("SitToStand", PlayMode.StopAll);
		GameObject menu = GameObject.Find("Menu");
		menu.SetActive(false);
		menu.SetActive(true);
		Assert.True(animation.IsPlaying("Idle"));

		Play.Scene(build);
		Host.Frame();
		Assert.True(GameObject.Find("Hero").GetComponent<Animation>().IsPlaying("Idle"));
	}

	[Fact]
	public void ARewardedVideoPaysOnlyWhenWatchedToTheEnd()
	{
		Play.Scene(() => new GameObject("Store", typeof(HezapIncentivizedAD)));
		Host.Frame();
		HezapIncentivizedAD ads = GameObject.Find("Store").GetComponent<HezapIncentivizedAD>();
		// The gm reward pays 100 cash only when the ad closes as watched; a show without a new
		// Fetch pays nothing, and after Fetch bstr gives 2 boosts.
		ads.ShowMediationIncentivisedVideoAd("gm");
		Assert.Equal(0, PlayerPrefs.GetInt("cash"));
		HZIncentivizedAd.Close(true);
		Assert.Equal(100, PlayerPrefs.GetInt("cash"));

		ads.ShowMediationIncentivisedVideoAd("bstr");
		HZIncentivizedAd.Close(true);
		Assert.Equal(0, PlayerPrefs.GetInt("boosts"));

		HZIncentivizedAd.Fetch();
		ads.ShowMediationIncentivisedVideoAd("bstr");
		HZIncentivizedAd.Close(true);
		Assert.Equal(2, PlayerPrefs.GetInt("boosts"));

		HZIncentivizedAd.Fetch();
		ads.ShowMediationIncentivisedVideoAd("gm");
		HZIncentivizedAd.Close(false);
		Assert.Equal(100, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void GridGlowsFlipTheFillOriginOnEachEnable()
	{
		Image image = null;
		GameObject glow = null, jetGlow = null;
		Play.Scene(() =>
		{
			image = new GameObject("Grid", typeof(Image)).GetComponent<Image>();
			glow = new GameObject("Glow", typeof(GridGlow));
			glow.GetComponent<GridGlow>().GridTextureGO = image.gameObject;
			glow.SetActive(false);
			jetGlow = new GameObject("JetGlow", typeof(GridGlow_jet));
			jetGlow.GetComponent<GridGlow_jet>().GridTextureGO = image.gameObject;
			jetGlow.SetActive(false);
		});
		// Each enable flips the fill origin, first to 1 and then to 0, and GridGlow_jet does the
		// same on the shared image.
		glow.SetActive(true);
		Assert.Equal(1, image.fillOrigin);
		glow.SetActive(false);
		glow.SetActive(true);
		Assert.Equal(0, image.fillOrigin);
		jetGlow.SetActive(true);
		Assert.Equal(1, image.fillOrigin);
		jetGlow.SetActive(false);
		jetGlow.SetActive(true);
		Assert.Equal(0, image.fillOrigin);
	}

	[Fact]
	public void SmallScriptsHideDetachAndLog()
	{
		// Console output is captured only while the scene loads, so the GunActivator message has
		// to be written during start-up.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		GameObject child = null;
		Play.Scene(() =>
		{
			new GameObject("Timed", typeof(SetMeFalse)).GetComponent<SetMeFalse>().timer = 1;
			child = new GameObject("Enemy", typeof(ImpEnemyTasks));
			child.transform.parent = new GameObject("Spawner").transform;
			new GameObject("Guns", typeof(GunActivator));
		});
		Console.SetOut(console);
		Assert.Contains("Gun Active krwa di hai", log.ToString());
		// After one frame ImpEnemyTasks has detached its object from the spawner.
		Host.Frame();
		Assert.Null(child.transform.parent);

		GameObject timed = GameObject.Find("Timed");
		// A timer of 1 hides the object between 0.9 and 1.1 seconds, and re-activating it starts a
		// fresh second.
		Host.Run(0.9f);
		Assert.True(timed.activeSelf);
		Host.Run(0.2f);
		Assert.False(timed.activeSelf);
		timed.SetActive(true);
		Host.Run(1.1f);
		Assert.False(timed.activeSelf);
	}
}
