/*
 * Handles bullet hits on enemy body parts and turns them into deaths. OnHit retargets the action
 * camera, damages the root's Status and plays the impact, then uses the collider's tag to pick a
 * death path on the root's Hit_Body. Each death path spawns a corpse from deadBodyPrefab at the
 * root's pose and scale, then destroys the whole root hierarchy. Normal enemies need hitCounter
 * hits, which Start sets from the equipped gun, while head and single-hit colliders kill at once.
 */
using UnityEngine;

public class Hit_Body: AS_BulletHiter
{
	public GameObject deadBodyPrefab;
	private GameObject deadBody;
	public GameObject bloodPrefab;
	public GameObject bloodEffect;
	public string hitOrgan;
	public Vector3 hitPoint=new Vector3(0,0,0);
	public AnimationClip[] deathAnims;
	/// <summary>
	/// Each hit after the first needs a 0.2 s gap, so rapid repeat hits in one burst count once.
	/// </summary>
	int RandomStaticAnim;
	/// <summary>
	/// Set just before Destroy, which Unity defers to the end of the frame, so a second hit in the
	/// same frame is ignored.
	/// </summary>
	bool thisOneDead;
	/// <summary>
	/// The root's scale, captured in Start and copied onto the corpse so it matches the living
	/// model.
	/// </summary>
	private Vector3 myScale;
	/// <summary>
	/// Hits left before ApplyDamage kills. Gun 4 gives 1 and guns 0 to 3 give 2. Any other value
	/// leaves it at 0, so the first hit kills (0 - 1 = -1 ≤ 0).
	/// </summary>
	int hitCounter;
	public GameObject HeadShotCanvas;
	public GameObject bloodProjector;
	bool allowHit=true;
	public AudioClip[] VPs;
	bool ActionCameraFound;
	/// <summary>
	/// The dispatch calls the root's Hit_Body, so a child collider routes every death through one
	/// component. Tags that match no branch only take Status damage and sound.
	/// </summary>
	public override void OnHit(RaycastHit hit ,AS_Bullet bullet)
	{
		if(GameObject.FindGameObjectWithTag("myActionCam"))
		{
			GameObject.FindGameObjectWithTag("myActionCam").GetComponent<smoothlookAtCS>().target=gameObject.transform.root;
		}
		if(RootObject.GetComponent<Status>())
		{
			// The impulse is the bullet's direction times HitForce. The last argument is 0 or 1,
			// because the integer Random.Range excludes its upper bound.
			RootObject.GetComponent<Status>().ApplyDamage(bullet.Damage ,bullet.transform.forward *bullet.HitForce,Random.Range(0,2));
		}
		AddAudio(hit.point);
		base.OnHit(hit,bullet);
		print(gameObject.tag);
		if(gameObject.tag=="EnemyHead") 
		{
			gameObject.transform.root.gameObject.GetComponent<Hit_Body>().HeadShot();
		}
		else if(gameObject.tag=="EnemySingleHit")
		{
			gameObject.transform.root.gameObject.GetComponent<Hit_Body>().SingleHitDeath();
		}
		else if(gameObject.tag=="ActionCamCollider")
		{
			gameObject.transform.root.gameObject.GetComponent<Hit_Body>().SingleHitDeath();
		}
		else if(gameObject.tag=="Enemy")
		{
			gameObject.transform.root.gameObject.GetComponent<Hit_Body>().ApplyDamage();
		}
		else if(gameObject.tag=="Dog")
		{
			gameObject.transform.root.gameObject.GetComponent<Hit_Body>().ApplyDamage();
		}
		
	}
	void Start()
	{
		myScale=gameObject.transform.root.gameObject.transform.localScale;
		if(PlayerPrefs.GetInt("GunEquipped")==0)
		{
			hitCounter=2;
		}
		if(PlayerPrefs.GetInt("GunEquipped")==1 || PlayerPrefs.GetInt("GunEquipped")==2 || PlayerPrefs.GetInt("GunEquipped")==3)
		{
			hitCounter=2;
		}
		if(PlayerPrefs.GetInt("GunEquipped")==4)
		{
			hitCounter=1;
		}
	}
	public void ApplyDamage()
	{
		print("InSide body hit of : "+gameObject.name);
		// The Dog branch ignores hitCounter and dies on the first body hit.
		if(!gameObject.GetComponent<Hit_Body>().thisOneDead)
		{
			if(gameObject.name=="Dog")
			{
				deadBody=(GameObject)(Instantiate(deadBodyPrefab,gameObject.transform.root.transform.position,gameObject.transform.root.transform.rotation));
				deadBody.transform.localScale=myScale;
				gameObject.GetComponent<Hit_Body>().thisOneDead=true;
				print("camera active hona chahye!");
				Destroy(transform.root.gameObject);
			}
			else
			{
				if(allowHit)
				{
					allowHit=false;
					hitCounter-=1;
					// Reopens allowHit through allowHitTrue by name. Example with hitCounter 2:
					// the first hit drops it to 1, a second hit within 0.2 s changes nothing, and
					// the next hit after that reaches 0 and kills.
					Invoke("allowHitTrue",0.2f);
					GetComponent<Animation>().Play("HitFromFront",PlayMode.StopAll);
				}
				// Checked even when the hit was gated, so a counter already at 0 or below kills on
				// any later hit.
				if(hitCounter<=0)
				{
					// The voice line plays only with sound on and player health above 20, at the
					// Player's position.
					if(PlayerPrefs.GetString("SoundOn")=="True" && GameController.PlayerHealth>20)
					{
						AudioSource.PlayClipAtPoint(VPs[Random.Range(0,VPs.Length)],GameObject.Find("Player").transform.position);
					}
					if(GameObject.Find("ActionCamera"))
					{
						ActionCameraFound=true;
					}
					// Picks the corpse's death animation by setting it on the prefab before
					// Instantiate copies it. The order of priority is sitting fire (2), then
					// standing fire with fewer than two EnemyRoot objects (3), then the action
					// camera's choice, then a random 0 or 1.
					if(deadBodyPrefab.GetComponent<RandomDeathAnims>())
					{
						if(GetComponent<Animation>().IsPlaying("SittingFireLoop"))
						{
							deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=2;
						}
						else if(GetComponent<Animation>().IsPlaying("StandingFireLoop") && (GameObject.FindGameObjectsWithTag("EnemyRoot").Length <2))
						{
							deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=3;
						}
						else if(ActionCameraFound)
						{
							deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=GameController.actionCameraAnimation;
						}
						else
						{
							deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=Random.Range(0,2);
						}
					}
					deadBody=(GameObject)(Instantiate(deadBodyPrefab,gameObject.transform.root.transform.position,gameObject.transform.root.transform.rotation));
					deadBody.transform.localScale=myScale;
					gameObject.GetComponent<Hit_Body>().thisOneDead=true;
					print("camera active hona chahye!");
					Destroy(transform.root.gameObject);
				}
			}
			}
	}

	public void HeadShot()
	{
		if(gameObject.GetComponent<Hit_Body>().thisOneDead)
		{
			return;
		}
		if(GameObject.Find("ActionCamera"))
		{
			ActionCameraFound=true;
		}
		if(PlayerPrefs.GetString("SoundOn")=="True" && GameController.PlayerHealth>20)
		{
			AudioSource.PlayClipAtPoint(VPs[Random.Range(0,VPs.Length)],GameObject.Find("Player").transform.position);
		}
		if(deadBodyPrefab.GetComponent<RandomDeathAnims>())
		{
			if(GetComponent<Animation>().IsPlaying("SittingFireLoop"))
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=2;
			}
			else if(GetComponent<Animation>().IsPlaying("StandingFireLoop") && (GameObject.FindGameObjectsWithTag("EnemyRoot").Length <2))
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=3;
			}
			else if(ActionCameraFound)
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=GameController.actionCameraAnimation;
			}
			else
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=Random.Range(0,2);
			}
		}
		deadBody=(GameObject)(Instantiate(deadBodyPrefab,gameObject.transform.root.transform.position,gameObject.transform.root.transform.rotation));
		deadBody.transform.localScale=myScale;
		if(HeadShotCanvas)
		{
			Instantiate(HeadShotCanvas,HeadShotCanvas.transform.position,HeadShotCanvas.transform.rotation);
		}
		gameObject.GetComponent<Hit_Body>().thisOneDead=true;
		// Restores normal game speed at death.
		Time.timeScale=1;
		Destroy(transform.root.gameObject);
	}

	public void SingleHitDeath()
	{
		if(gameObject.GetComponent<Hit_Body>().thisOneDead)
		{
			return;
		}
		if(PlayerPrefs.GetString("SoundOn")=="True" && GameController.PlayerHealth>20)
		{
			AudioSource.PlayClipAtPoint(VPs[Random.Range(0,VPs.Length)],GameObject.Find("Player").transform.position);
		}
		if(GameObject.Find("ActionCamera"))
		{
			ActionCameraFound=true;
		}
		if(deadBodyPrefab.GetComponent<RandomDeathAnims>())
		{
			if(GetComponent<Animation>().IsPlaying("SittingFireLoop"))
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=2;
			}
			else if(GetComponent<Animation>().IsPlaying("StandingFireLoop") && (GameObject.FindGameObjectsWithTag("EnemyRoot").Length <2))
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=3;
			}
			else if(ActionCameraFound)
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=GameController.actionCameraAnimation;
			}
			else
			{
				deadBodyPrefab.GetComponent<RandomDeathAnims>().AnimationofIndex=Random.Range(0,2);
			}
		}
		deadBody=(GameObject)(Instantiate(deadBodyPrefab,gameObject.transform.root.transform.position,gameObject.transform.root.transform.rotation));
		deadBody.transform.localScale=myScale;
		gameObject.GetComponent<Hit_Body>().thisOneDead=true;
		Time.timeScale=1;
		Destroy(transform.root.gameObject);
	}
	
	  /// <summary>
	  /// Has no dead-flag guard and resets the physics step to 0.02 s instead of the time scale.
	  /// </summary>
	  public void CivilianHit()
	{
		deadBody=(GameObject)(Instantiate(deadBodyPrefab,gameObject.transform.root.transform.position,gameObject.transform.root.transform.rotation));
		deadBody.transform.localScale=myScale;
		gameObject.GetComponent<Hit_Body>().thisOneDead=true;
		Time.fixedDeltaTime = 0.02F;
		Destroy(transform.root.gameObject);
	}
	/// <summary>
	/// Removes the enemy without spawning a corpse.
	/// </summary>
	public void Blast()
	{
		Destroy(transform.root.gameObject);
	}
	/// <summary>
	/// Uses a higher health threshold (30) for the voice line and skips both the dead flag and the
	/// death-animation choice.
	/// </summary>
	public void HeliHit()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True" && GameController.PlayerHealth>30)
		{
			AudioSource.PlayClipAtPoint(VPs[Random.Range(0,VPs.Length)],GameObject.Find("Player").transform.position);
		}
		deadBody=(GameObject)(Instantiate(deadBodyPrefab,gameObject.transform.root.transform.position,gameObject.transform.root.transform.rotation));
		deadBody.transform.localScale=myScale;
		Destroy(transform.root.gameObject);
	}
	void allowHitTrue()
	{
		allowHit=true;
	}
}
