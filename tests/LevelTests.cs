using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void MissionCompletesTwoSecondsAfterTheLastKillAndPaysOnce()
	{
		GameController game = Play.Start();
		PlayerPrefs.SetInt("TotalCash", 1000);
		Play.KillAll();
		Host.Run(1.9f);
		Assert.False(game.MissionCompleteMenu.activeInHierarchy);
		Host.Run(0.3f);

		Assert.True(game.MissionCompleteMenu.activeInHierarchy);
		Assert.Equal(" 3", Play.Text(game.MC_enemyKilledText));
		Assert.Equal(" 150", Play.Text(game.MC_scoreText));
		Assert.Equal(" 90", Play.Text(game.MC_rewardedCoinsText));
		Assert.Equal(" 500", Play.Text(game.MC_bonusCoinsText));
		Host.Run(1);
		Assert.Equal(1590, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelLoadNow"));
		Assert.Equal("true", PlayerPrefs.GetString("level1Clear"));
	}
}
