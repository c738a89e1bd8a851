using System;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for "Level1". Loads the level with a player's saved settings, plays
/// it (fires, zooms, takes an enemy shot, hits every enemy in the head as a bullet would), runs frames
/// until the mission-complete screen and prints it.
/// </summary>
static class Program
{
	static string Shown(GameObject text)
	{
		return text.GetComponent<UnityEngine.UI.Text>().text.Trim();
	}

	static void Main()
	{
		Level.Register();
		Level.PlayerSettings();
		PlayerPrefs.SetInt("TotalCash", 1000);
		Host.Load("Level1");
		Host.Frame();

		Host.PressFire();
		Host.Frame();
		GameObject.Find("Slider").GetComponent<UnityEngine.UI.Slider>().value = 4;
		GameObject.Find("Player").GetComponent<ImpFunctions>().sliderMoved();
		GameObject.Find("HealthHandler").GetComponent<HealthHandler>().enabled = true;
		Host.Run(1.5f);

		AS_Bullet bullet = new GameObject("Bullet").AddComponent<AS_Bullet>();
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("EnemyHead"))
		{
			enemy.GetComponent<Hit_Body>().OnHit(new RaycastHit { point = enemy.transform.position }, bullet);
			Host.Run(0.5f);
		}

		GameController controller = GameObject.Find("GameController").GetComponent<GameController>();
		for (int i = 0; i < 600 && !controller.MissionCompleteMenu.activeInHierarchy; i++) Host.Frame();

		Console.WriteLine("Mission complete");
		Console.WriteLine("kills: " + Shown(controller.MC_enemyKilledText));
		Console.WriteLine("score: " + Shown(controller.MC_scoreText));
		Console.WriteLine("coins: " + Shown(controller.MC_rewardedCoinsText));
		Console.WriteLine("bonus: " + Shown(controller.MC_bonusCoinsText));
		Console.WriteLine("total coins: " + Shown(controller.MC_totalCoinsText));
		Console.WriteLine("saved TotalCash: " + PlayerPrefs.GetInt("TotalCash") + " (was 1000)");
		Console.WriteLine("saved LevelLoadNow: " + PlayerPrefs.GetInt("LevelLoadNow"));
		Console.WriteLine("saved level1Clear: " + PlayerPrefs.GetString("level1Clear"));
	}
}
