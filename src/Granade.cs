/*
 * Runs a grenade that explodes after timeForExplosion seconds, or on its first collision with
 * anything but another grenade when that value is zero or less. The explosion damages every zombie
 * within radius, leaves an effect, plays a sound and removes the grenade.
 */
using UnityEngine;

public class Granade : MonoBehaviour 
{
	public GameObject explosionEffect;
	public float timeForExplosion;
	private float _currentTimeForExplosion;
	private bool _exploded;
	public int damage = 10;
	public int radius = 100;
	
	// Use this for initialization
	void Start () 
	{
		if(timeForExplosion > 0)
		{
			_currentTimeForExplosion = timeForExplosion;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The check runs before the countdown, so the explosion comes on the frame after the timer
		// reaches zero.
		if(timeForExplosion > 0 && _currentTimeForExplosion <= 0)
		{
			Explode();
		}
		
		if(_currentTimeForExplosion > 0)
		{
			_currentTimeForExplosion -= Time.deltaTime;
		}
		
		transform.rotation =  Quaternion.LookRotation(rigidbody.velocity); 
	}
	
	void OnCollisionEnter(Collision c)
	{
		// Touching several colliders in one step explodes it once.
		if(timeForExplosion <= 0 && !_exploded && c.gameObject.GetComponent<Granade>() == null)
		{
			Explode();
		}
	}
	
	public void Explode()
	{
		_exploded = true;
		for(int i=0; i < GameManager.instance.zombiesParent.transform.childCount; i ++)
		{
			if(Vector3.Distance(GameManager.instance.zombiesParent.transform.GetChild(i).position, transform.position) <= radius)
			{
				GameManager.instance.zombiesParent.transform.GetChild(i).GetComponent<Zombie>().TakeDamage(damage, transform.position);
			}
		}
		
		//EXPLODE EFFECT HERE
		if(explosionEffect != null)
		{
			GameObject explosion = Instantiate(explosionEffect, transform.position, Quaternion.identity) as GameObject;
			// Parenting the effect to the grenade's parent keeps it alive after the grenade is
			// destroyed.
			explosion.transform.parent = transform.parent;
		}
		
		Global.PlaySound("GranadeExplosion");
		
		Destroy(this.gameObject);
	}
}
