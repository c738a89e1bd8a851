// Stand-ins for the outside scripts the level scripts build on (the shooting kit's bullet, hit
// receiver and enemy status, the gun and its zoom, the vehicle mover, the camera shaker and the
// look-at camera), with only the members the level scripts call, doing that work.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
	public int Damage = 50;
	public float HitForce = 100;
}

// Base of the scripts on the parts a bullet can hit.
public class AS_BulletHiter : MonoBehaviour
{
	GameObject rootObject;
	public AudioClip[] Sounds;

	// The object that takes the damage: the hit object's root unless set.
	public GameObject RootObject
	{
		get { return rootObject ? rootObject : transform.root.gameObject; }
		set { rootObject = value; }
	}

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }

	public void AddAudio(Vector3 point)
	{
		if (Sounds != null && Sounds.Length > 0)
		{
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], point);
		}
	}
}

public class Status : MonoBehaviour
{
	public int HP = 100;

	public void ApplyDamage(int damage, Vector3 force, int suffix)
	{
		HP -= damage;
	}
}

public class Gun : MonoBehaviour
{
	public static bool gunIsZoomed;
	public int IndexZoom;
}

public class GunHanddle : MonoBehaviour
{
	public void Zoom()
	{
		Gun.gunIsZoomed = !Gun.gunIsZoomed;
	}
}

// Moves its object forward at its speed.
public class hoMove : MonoBehaviour
{
	public float speed = 5;

	public void ChangeSpeed(float value)
	{
		speed = value;
	}

	void Update()
	{
		transform.position = transform.position + transform.forward * (speed * Time.deltaTime);
	}
}

public class shakerJS : MonoBehaviour
{
	public float shake;
}

public class smoothlookAtCS : MonoBehaviour
{
	public Transform target;
}
