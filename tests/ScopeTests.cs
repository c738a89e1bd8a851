/*
 * Drives the scope slider and HUD text of a started level, checking zoom state, zoom labels,
 * health and armour text, and how the first shot stops the vehicles. StartLevel sets the static
 * slider, so Slide works only after it. Slide calls sliderMoved and runs a frame, and that call is
 * how a new slider value reaches the gun.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScopeTests
{
	static Slider slider;

	static void Slide(float value)
	{
		slider.value = value;
		GameObject.Find("Player").GetComponent<ImpFunctions>().sliderMoved();
		Host.Frame();
	}

	static void StartLevel(int gun = 0)
	{
		Play.Start("Level1", () => PlayerPrefs.SetInt("GunEquipped", gun));
		slider = GameObject.Find("Slider").GetComponent<Slider>();
	}

	static string Zoom()
	{
		return Play.Text(GameObject.Find("ZoomValueText"));
	}

	[Fact]
	public void TheSliderZoomsInOnceAndOutOnce()
	{
		StartLevel();
		Gun gun = GameObject.FindGameObjectWithTag("gun").GetComponent<Gun>();
		Slide(4);
		Assert.True(Gun.gunIsZoomed);
		// While zoomed, the arrow and glow objects are inactive, so Find returns null; sliding
		// back to 0 brings them back.
		Assert.Null(GameObject.Find("LeftArrow"));
		Assert.Null(GameObject.Find("RightGlow"));
		Slide(8);
		Assert.True(Gun.gunIsZoomed);
		Assert.Equal(8, gun.IndexZoom);
		Assert.Equal("2x", Zoom());
		Slide(0);
		Assert.False(Gun.gunIsZoomed);
		Assert.NotNull(GameObject.Find("LeftArrow"));
		Assert.NotNull(GameObject.Find("RightGlow"));

		// Releasing W also applies the slider, but a later value change followed only by a frame
		// leaves the step at 3.
		slider.value = 3;
		Host.ReleaseKey(KeyCode.W);
		Host.Frame();
		Assert.True(Gun.gunIsZoomed);
		Assert.Equal(3, gun.IndexZoom);
		slider.value = 12;
		Host.Frame();
		Assert.Equal(3, gun.IndexZoom);
	}

	[Fact]
	public void GunFourReadsAThirdAndReachesStepTwelve()
	{
		StartLevel(4);
		Slide(8);
		// Step 8 reads 2x on gun 0 and 2.7x on gun 4.
		Assert.Equal("2.7x", Zoom());
		Slide(12);
		Assert.Equal(12, GameObject.FindGameObjectWithTag("gun").GetComponent<Gun>().IndexZoom);
	}

	[Fact]
	public void TheHealthTextFollowsTheHealthBar()
	{
		StartLevel();
		Assert.Equal("100%", Play.Text(GameObject.Find("HealthText")));
		// A bar at 0.917 shows 91%, so the percentage is not rounded up.
		Play.Bar("HealthBar").localScale = new Vector3(1 - 0.083f, 1, 1);
		Host.Frame();
		Assert.Equal("91%", Play.Text(GameObject.Find("HealthText")));
	}

	[Theory]
	[InlineData(0, "3")]
	[InlineData(1, "4")]
	[InlineData(2, "5")]
	[InlineData(4, "6")]
	public void TheArmourTextStartsAtTheTiersHits(int tier, string shown)
	{
		Play.Start("Level1", () => PlayerPrefs.SetInt("ArmourEquipped", tier));
		Assert.Equal(shown, Play.Text(GameObject.Find("ArmourHealthText")));
	}

	[Fact]
	public void TheScopeClosesWhenTheMissionEnds()
	{
		StartLevel();
		Slide(6);
		Play.KillAll();
		Host.Run(2.5f);
		Assert.False(Gun.gunIsZoomed);
		Assert.Equal(0, slider.value);
	}

	[Fact]
	public void VehiclesStopOneAndAHalfSecondsAfterTheFirstShot()
	{
		Play.Start();
		GameObject jeep = GameObject.FindGameObjectWithTag("HoMover");
		hoMove mover = jeep.GetComponent<hoMove>();
		// The first shot leaves the jeep moving for 1.4 seconds; by 1.6 its hoMove is destroyed
		// and the driving soldier is gone, and a second shot does not repeat this.
		Host.PressFire();
		Host.Run(1.4f);
		Assert.True(FPSInputController.firstFire);
		Assert.True(jeep.transform.position.z > 0);
		Assert.True(mover);
		Assert.NotNull(GameObject.Find("DrivingSoldier"));
		Host.Run(0.2f);
		Assert.Equal(0, mover.speed);
		Assert.False(mover);
		Assert.Null(GameObject.Find("DrivingSoldier"));

		jeep.AddComponent<hoMove>();
		Host.PressFire();
		Host.Run(2);
		Assert.True(jeep.GetComponent<hoMove>());
	}

	[Fact]
	public void ALevelStartsWithNoShotAndTakesNoneWhileTheControlsAreOff()
	{
		GameController game = Play.Start("Level1", () => FPSInputController.firstFire = true);
		// Level start clears firstFire even when the settings set it, and a shot fired while
		// paused does not set it.
		Assert.False(FPSInputController.firstFire);
		game.PauseToggle();
		Host.PressFire();
		Host.Frame();
		game.PauseToggle();
		Host.Run(2);
		Assert.False(FPSInputController.firstFire);
		Assert.True(GameObject.FindGameObjectWithTag("HoMover").GetComponent<hoMove>());
	}
}
