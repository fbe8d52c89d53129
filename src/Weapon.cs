/*
 * Holds each gun's ammo and firing settings and fires it. Fire checks pause, ammo and, for
 * automatic guns, the shot interval, then spends a round. It then throws a grenade, casts several
 * spread rays or casts one ray from the main camera's centre, damages any zombie hit and has the
 * Shooter instance draw the shot. An emptied magazine is refilled from the reserve at once, and
 * AmmoUI's instance is given the fraction left.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One weapon's kind and ammo. totalAmmo is the reserve; -1 is unlimited.
/// </summary>
[System.Serializable]
public class WeaponData
{
	public GunType weaponType;
	public bool isAuto;
	public int damage = 1;
	public int magazineCapacity = 10;
	public int currentAmmo = 10;
	public int totalAmmo = -1;
	public float timeBetweenShots = 0.1f;
	public int pellets = 1;
	public float spread = 0.05f;
}

/// <summary>
/// Fires one round through the centre of the main camera, refilling the magazine from the reserve
/// once it is empty.
/// </summary>
public class Weapon : MonoBehaviour
{
	public WeaponData data = new WeaponData();
	public GameObject granadePrefab;
	public float throwSpeed = 40f;
	public float range = 500f;

	private float _lastShotTime = -1000f;

	public void Fire()
	{
		// Fire stops only when both the magazine and the reserve are empty; with totalAmmo at -1
		// the second test never holds.
		if(Global.isPaused || (data.currentAmmo <= 0 && data.totalAmmo == 0))
		{
			return;
		}

		// Only automatic guns are held to timeBetweenShots; other guns fire on every call.
		if(data.isAuto && Time.time - _lastShotTime < data.timeBetweenShots)
		{
			return;
		}

		_lastShotTime = Time.time;
		data.currentAmmo--;

		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		if(data.weaponType == GunType.GranadLauncher)
		{
			ThrowGranade(ray);
		}
		else if(data.weaponType == GunType.ShotGun || data.weaponType == GunType.AutoShotGun)
		{
			ShootSpread(ray);
		}
		else
		{
			Shoot(ray);
		}

		if(data.currentAmmo <= 0)
		{
			Reload();
		}

		// For example, 3 rounds left of 12 gives 0.25.
		AmmoUI.instance.SetAmmoPercentage((float)data.currentAmmo / data.magazineCapacity);
	}

	void Reload()
	{
		if(data.totalAmmo == -1)
		{
			data.currentAmmo = data.magazineCapacity;
		}
		else
		{
			// For example, capacity 8, current 0 and reserve 5 load 5 rounds and leave the reserve
			// at 0.
			int rounds = Mathf.Min(data.magazineCapacity - data.currentAmmo, data.totalAmmo);
			data.currentAmmo += rounds;
			data.totalAmmo -= rounds;
		}
	}

	void Shoot(Ray ray)
	{
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			HitZombie(hit);
			Shooter.instance.DrawShootingRay(hit.point);
		}
		else
		{
			Shooter.instance.DrawShootingRay(ray.GetPoint(range));
		}
	}

	void ShootSpread(Ray ray)
	{
		List<RaycastHit> hits = new List<RaycastHit>();
		for(int i = 0; i < data.pellets; i++)
		{
			Vector3 offset = new Vector3(Random.Range(-data.spread, data.spread), Random.Range(-data.spread, data.spread), Random.Range(-data.spread, data.spread));
			RaycastHit hit;
			if(Physics.Raycast(new Ray(ray.origin, ray.direction + offset), out hit))
			{
				HitZombie(hit);
				hits.Add(hit);
			}
		}

		// A pellet that misses adds no point, unlike Shoot, which draws a miss out to range.
		Shooter.instance.DrawShootingRay(hits.ToArray());
	}

	void HitZombie(RaycastHit hit)
	{
		Zombie zombie = hit.transform.GetComponent<Zombie>();
		ZombieCollider part = hit.transform.GetComponent<ZombieCollider>();
		// A ray may meet the zombie's own collider or a ZombieCollider part, which leads to its
		// Zombie through the zombie field.
		if(zombie == null && part != null)
		{
			zombie = part.zombie;
		}

		if(zombie != null)
		{
			zombie.TakeDamage(data.damage, hit.point);
		}
	}

	void ThrowGranade(Ray ray)
	{
		GameObject granade = Instantiate(granadePrefab, ray.origin, Quaternion.LookRotation(ray.direction)) as GameObject;
		granade.transform.parent = Shooter.instance.fieldHandler.transform;
		granade.rigidbody.velocity = ray.direction * throwSpeed;
	}
}
