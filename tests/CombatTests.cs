/*
 * Checks combat by running the level scripts frame by frame. Each test starts a level with
 * Play.Start, then either brings on an enemy shot by enabling the HealthHandler and running
 * frames, or hits enemy parts with Play.Hit. It then reads bar scales, texts, tags and objects.
 * Timing matters throughout: shots land later, and destroyed objects stay until their frame ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static HealthHandler Handler()
	{
		return GameObject.Find("HealthHandler").GetComponent<HealthHandler>();
	}

	// An enemy shot enables the handler; the hit lands 0.2 s later and it is off again after 1 s.
	static void EnemyShot()
	{
		Handler().enabled = true;
		Host.Run(1.1f);
	}

	static GameObject Enemy(int index)
	{
		return GameObject.Find("Enemy" + index);
	}

	static GameObject Part(int index, string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag).First(part => part.transform.root.gameObject == Enemy(index));
	}

	[Fact]
	public void AnEnemyShotHitsArmourFirstThenHealth()
	{
		Play.Start();
		RectTransform armour = Play.Bar("ArmourBarFG"), health = Play.Bar("HealthBar");
		Handler().enabled = true;
		Host.Run(0.1f);
		// Nothing is taken yet, as the shot has not landed by 0.1 s.
		Assert.Equal(1, armour.localScale.x);
		Host.Run(1);
		Assert.False(Handler().enabled);
		// Tier 0 armour takes three shots, so one shot leaves 1 − 1/3 ≈ 0.667, and the text reads
		// 2.
		Assert.Equal(0.667f, armour.localScale.x, 3);
		Assert.Equal("2", Play.Text(GameObject.Find("ArmourHealthText")));
		EnemyShot();
		EnemyShot();
		Assert.Equal(0.001f, armour.localScale.x, 3);
		Assert.Equal("0", Play.Text(GameObject.Find("ArmourHealthText")));
		Assert.Equal(1, health.localScale.x);

		EnemyShot();
		Assert.Equal(0.917f, health.localScale.x, 3);
		Assert.True(GameObject.Find("OnScreenBloodEffect").activeSelf);
		Assert.Equal(0.35f, GameObject.Find("FPSmain").GetComponent<shakerJS>().shake);
		Assert.False(GameObject.Find("LowHealthSound").GetComponent<AudioSource>().enabled);

		// Forcing the bar down to 0.4 makes the next shot the one that turns on the low-health
		// sounds.
		health.localScale = new Vector3(0.4f, 1, 1);
		EnemyShot();
		Assert.True(GameObject.Find("LowHealthSound").GetComponent<AudioSource>().enabled);
		Assert.True(GameObject.Find("INeedMedicSound").GetComponent<AudioSource>().enabled);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(1, 4)]
	[InlineData(2, 5)]
	[InlineData(4, 6)]
	public void EachArmourTierAbsorbsItsHits(int tier, int hits)
	{
		Play.Start("Level1", () => PlayerPrefs.SetInt("ArmourEquipped", tier));
		int absorbed = 0;
		// Counts shots until the health bar drops, at most 10. The last shot counted is the one
		// that reached health, hence absorbed - 1: at tier 0 it takes four shots, and 4 - 1 = 3.
		for (; Play.Bar("HealthBar").localScale.x == 1 && absorbed < 10; absorbed++) EnemyShot();
		Assert.Equal(hits, absorbed - 1);
	}

	[Fact]
	public void ArmourIsNotReducedOnceNoEnemyIsLeft()
	{
		Play.Start();
		Handler().enabled = true;
		// All enemies die before the shot lands at 0.2 s, so the 0.3 s run passes it without
		// effect.
		Play.KillAll();
		Host.Run(0.3f);
		Assert.Equal(1, Play.Bar("ArmourBarFG").localScale.x);
		Assert.Equal(1, Play.Bar("HealthBar").localScale.x);
	}

	[Fact]
	public void OnLevel8TheDogsBiteEmptiesArmourThenHealth()
	{
		Play.Start("Level8");
		GameObject dog = new GameObject("Dog");
		dog.transform.position = new Vector3(0, 0, 10);
		Handler().dogGO = dog;
		Handler().enabled = true;
		Host.Frame();
		Assert.Equal(1, Play.Bar("ArmourBarFG").localScale.x);
		// At z 10 the dog does nothing; at z 4 one frame empties the armour and leaves health
		// whole.
		dog.transform.position = new Vector3(0, 0, 4);
		Host.Frame();
		Assert.Equal(0, Play.Bar("ArmourBarFG").localScale.x);
		Assert.Equal(1, Play.Bar("HealthBar").localScale.x);
		dog.transform.position = new Vector3(0, 0, 10);
		Host.Run(1.1f);
		Assert.Equal(0.917f, Play.Bar("HealthBar").localScale.x, 3);

		// With ArmourEquipped 5, a dog left where it was made takes health to 0 in one frame.
		Play.Start("Level8", () => PlayerPrefs.SetInt("ArmourEquipped", 5));
		Handler().dogGO = new GameObject("Dog");
		Handler().enabled = true;
		Host.Frame();
		Assert.Equal(0, Handler().healthBarWidth.localScale.x);
	}

	[Fact]
	public void BodyHitsKillByTheGunsCountTwoHitsApart()
	{
		Play.Start();
		GameObject body = Part(0, "Enemy");
		body.GetComponent<Hit_Body>().Sounds = new[] { new AudioClip() };
		body.transform.position = new Vector3(3, 1, 50);
		// One body hit takes HP from 100 to 50, and the one-shot audio appears at the body's x, 3.
		Play.Hit(body);
		Assert.Equal(50, Enemy(0).GetComponent<Status>().HP);
		Assert.Equal(3, GameObject.Find("One shot audio").transform.position.x);
		Host.Run(0.1f);
		Play.Hit(body);
		Host.Run(0.2f);
		Assert.True(Enemy(0));
		Play.Hit(body);
		// Still found: Host removes destroyed objects only at the end of the frame.
		Assert.True(Enemy(0));
		Host.Frame();
		Assert.Null(Enemy(0));
		Assert.False(body);
		GameObject dead = GameObject.FindGameObjectWithTag("DeadBody");
		// The dead body stands at the enemy root, (0, 0, 50), not at the part hit at x 3.
		Assert.Equal(0, dead.transform.position.x);
		Assert.Equal(50, dead.transform.position.z);

		Play.Start("Level1", () => PlayerPrefs.SetInt("GunEquipped", 4));
		Play.Hit(Part(1, "Enemy"));
		Host.Frame();
		Assert.Null(Enemy(1));
		Assert.Equal(1.2f, GameObject.FindGameObjectWithTag("DeadBody").transform.localScale.x);
	}

	[Fact]
	public void AHeadOrSingleHitPartKillsAtOnce()
	{
		Play.Start();
		Play.Hit(Part(0, "EnemyHead"));
		GameObject single = Part(1, "Enemy");
		// Retagged as EnemySingleHit, a body part kills with one hit too.
		single.tag = "EnemySingleHit";
		Play.Hit(single);
		Host.Frame();
		Assert.Null(Enemy(0));
		Assert.Null(Enemy(1));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("DeadBody").Length);
	}

	[Fact]
	public void TheDeathClipFollowsWhatTheEnemyWasDoing()
	{
		Play.Start();
		// Without the ActionCamera the clip follows the enemy's animation; with it, the last part
		// shows the index equals GameController.actionCameraAnimation.
		Object.Destroy(GameObject.Find("ActionCamera"));
		Host.Frame();
		RandomDeathAnims deathAnims = Enemy(0).GetComponent<Hit_Body>().deadBodyPrefab.GetComponent<RandomDeathAnims>();
		Enemy(0).GetComponent<Animation>().Play("SittingFireLoop", PlayMode.StopAll);
		Play.Hit(Part(0, "EnemyHead"));
		// SittingFireLoop gives clip 2, SittingDeath.
		Assert.Equal(2, deathAnims.AnimationofIndex);
		Host.Frame();
		Assert.True(GameObject.FindGameObjectWithTag("DeadBody").GetComponent<Animation>().IsPlaying("SittingDeath"));

		Enemy(1).GetComponent<Animation>().Play("StandingFireLoop", PlayMode.StopAll);
		Play.Hit(Part(1, "EnemyHead"));
		Assert.InRange(deathAnims.AnimationofIndex, 0, 1);
		Host.Frame();
		Enemy(2).GetComponent<Animation>().Play("StandingFireLoop", PlayMode.StopAll);
		Play.Hit(Part(2, "EnemyHead"));
		// The same animation on a later enemy gives clip 3, StandingDeath.
		Assert.Equal(3, deathAnims.AnimationofIndex);

		Play.Start();
		Play.Hit(Part(0, "EnemyHead"));
		deathAnims = Enemy(0).GetComponent<Hit_Body>().deadBodyPrefab.GetComponent<RandomDeathAnims>();
		Assert.Equal(GameController.actionCameraAnimation, deathAnims.AnimationofIndex);
	}

	[Fact]
	public void ADogDiesOnItsFirstHit()
	{
		Play.Start();
		GameObject dog = new GameObject("Dog", typeof(Hit_Body), typeof(Status));
		dog.tag = "EnemyRoot";
		dog.GetComponent<Hit_Body>().deadBodyPrefab = Enemy(0).GetComponent<Hit_Body>().deadBodyPrefab;
		GameObject dogBody = new GameObject("DogBody", typeof(Hit_Body));
		dogBody.tag = "Dog";
		dogBody.transform.parent = dog.transform;
		Host.Frame();
		Play.Hit(dogBody);
		Host.Frame();
		Assert.False(dog);
		Assert.NotNull(GameObject.FindGameObjectWithTag("DeadBody"));
	}

	[Fact]
	public void CivilianHitBlastAndHeliHitDoWhatTheirBodiesSay()
	{
		Play.Start();
		Time.fixedDeltaTime = 0.01f;
		Enemy(0).GetComponent<Hit_Body>().CivilianHit();
		Enemy(1).GetComponent<Hit_Body>().Blast();
		Enemy(2).GetComponent<Hit_Body>().HeliHit();
		Host.Frame();
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		// All three roots are gone but only two bodies remain, so one of these calls leaves no
		// dead body.
		Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyRoot"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("DeadBody").Length);
		Assert.Equal(GameObject.Find("Player").transform.position.z, GameObject.Find("One shot audio").transform.position.z);
	}
}
