using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a level built by the example's builder, with the example's saved settings, and plays it.
/// </summary>
static class Play
{
	public static GameController Start(string level = "Level1", System.Action settings = null)
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Gun.gunIsZoomed = false;
		PrisonerAI.lockBroken = false;
		Level.Register();
		Level.PlayerSettings();
		settings?.Invoke();
		Host.Load(level);
		Host.Frame();
		return GameObject.Find("GameController").GetComponent<GameController>();
	}

	// Loads a scene of the few objects a script is wired to, as Unity's scene would give them.
	public static void Scene(System.Action build)
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Host.AddScene(0, "Scene", build);
		Host.Load("Scene");
	}

	// A head shot on each enemy, as a bullet delivers it.
	public static void KillAll()
	{
		foreach (GameObject head in GameObject.FindGameObjectsWithTag("EnemyHead")) Hit(head);
		Host.Frame();
	}

	public static void Hit(GameObject part)
	{
		AS_Bullet bullet = new GameObject("Bullet").AddComponent<AS_Bullet>();
		part.GetComponent<Hit_Body>().OnHit(new RaycastHit { point = part.transform.position }, bullet);
	}

	public static RectTransform Bar(string name)
	{
		return GameObject.Find(name).GetComponent<RectTransform>();
	}

	public static string Text(GameObject label)
	{
		return label.GetComponent<UnityEngine.UI.Text>().text;
	}
}
