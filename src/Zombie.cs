/*
 * Drives one zombie. Start scales its stats by Global.stage and plays the climb, then DoneClimbing
 * turns on navigation toward a random slot's barricade. Update walks it there, switches to
 * attacking within 7.5 units, and hits the barricade on a cooldown. Once that barricade is gone or
 * at zero health, the zombie walks on and after five seconds costs the player a life. TakeDamage
 * and CheckDeath handle hits, rewards and the ragdoll.
 */
using UnityEngine;

public class Zombie : MonoBehaviour
{
		
	public int health = 2;
	public int damage = 1;
	public int coins = 1;
	
	public Animation zombieAnimation;
	public Collider zombieCollider;
	public GameObject targetToAttack;
	public GameObject ragdoll;
	public GameObject deathEffect;
	public GameObject bloodPuddle;
	public Transform pivot;
	public bool isAttacking;
	[HideInInspector]
	public int maxHealth;
	
	private NavMeshAgent _navManager;
	public float attackSpeed = 1.1f;
	public float movementSpeed = 1.0f;
	private float _attackCooldown = 1.1f;
	private float _loseTimer = 5.0f;
	public bool isDying = false;
	private Vector3 _hitpos;
	private bool _doneFighting = false;
	
	public ZombieType type;
	private float _currentAnimationTime;
	private string _currentAnimation = "climb";
	private bool _doneClimbing = false;
	
	// Use this for initialization
	void Start()
	{
		// Health and damage grow by a tenth per stage, floored: a base of 2 stays 2 at stage 5 and
		// becomes 3 at stage 10.
		health = Mathf.FloorToInt((health) + (Global.stage * 0.1f));
		maxHealth = health;
		damage = Mathf.FloorToInt((damage) + (Global.stage * 0.1f));
		// The attack interval drops 0.015 seconds a stage and is clamped to 0.25 from stage 57.
		attackSpeed -= Global.stage * 0.015f;
		
		if (attackSpeed < 0.25f) {
				attackSpeed = 0.25f;
		}
		
		movementSpeed += Global.stage * 0.075f;
		
		coins = coins + Mathf.RoundToInt(Global.stage * 0.3f);
				
		zombieAnimation ["climb"].speed = Random.Range(1.75f, 2.0f) + (Global.stage * 0.06f);
		
		zombieAnimation.Play("climb");
		_navManager = GetComponent<NavMeshAgent>();
		_navManager.speed = movementSpeed;
		_navManager.enabled = false;
	}
	
	/// <summary>
	/// Restores the clip and time saved each Update, so a re-enabled zombie resumes where it
	/// stopped.
	/// </summary>
	void OnEnable()
	{
		zombieAnimation.CrossFade(_currentAnimation, 0);
		zombieAnimation[_currentAnimation].time = _currentAnimationTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!Global.isPaused)
		{
			_currentAnimationTime = zombieAnimation[_currentAnimation].time;
			
			if(!isAttacking)
			{
				if(!zombieAnimation.isPlaying)
				{
					_currentAnimation = "walk";
					zombieAnimation.CrossFade(_currentAnimation);
				}
				
				if(_navManager.enabled)
				{
					if(!_navManager.destination.Equals(targetToAttack.transform.position))
					{
						_navManager.destination = targetToAttack.transform.position;
					}
				}
				
				// Within 7.5 units it stops navigating and switches to the attack branch.
				if(targetToAttack != null && Vector3.Distance(transform.position, targetToAttack.transform.position) <= 7.5f)
				{
					isAttacking = true;
					_navManager.enabled = false;
				}
			}
			else //Is Attacking
			{
				if(targetToAttack != null && targetToAttack.GetComponent<Barricade>().health > 0)
				{
					//Play Animation Follow through for smoothness
					if(!zombieAnimation.isPlaying)
					{
						_currentAnimation = "idle1";
						zombieAnimation.CrossFade(_currentAnimation);
					}
				
					if(_attackCooldown > 0)
					{
						_attackCooldown -= Time.deltaTime;
					}
					else
					{
						
						//Execute attack
						_currentAnimation = "attack" + Random.Range(1, 3);
						zombieAnimation.CrossFade(_currentAnimation);
						targetToAttack.GetComponent<Barricade>().health -= damage;
						_attackCooldown = attackSpeed;
						
						Global.PlaySound("barricade_hit_0" + Random.Range(1, 7), transform.position);
					}
				}
				else
				{
					if(!zombieAnimation.isPlaying)
					{
						_currentAnimation = "walk";
						zombieAnimation.CrossFade(_currentAnimation);
					}
				
					// Moves forward a fixed step each frame, not scaled by frame time, while
					// _loseTimer counts five seconds before the escape costs a life.
					transform.Translate(Vector3.forward * movementSpeed * 0.025f, Space.Self);
				
					if(_loseTimer > 0)
					{
						_loseTimer -= Time.deltaTime;
					}
					else
					{
						GameManager.instance.playerLives --;
						LifeLabel.instance.SetLife(GameManager.instance.playerLives);
						NotificationUI.instance.SetNotification("ZOMBIE ESCAPED!");
						Destroy(this.gameObject);
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// Enables navigation and picks a random slot's barricade as the target.
	/// </summary>
	public void DoneClimbing()
	{
		_doneClimbing = true;
		
		zombieAnimation.CrossFade("walk");
		_currentAnimation = "walk";
		_navManager.enabled = true;
		targetToAttack = GameManager.instance.barricadeSlots[Random.Range(0, GameManager.instance.barricadeSlots.Length)].myBarricade.gameObject;
	}
	
	//This is for Take Damage
	public void TakeDamage(int dmg, Vector3 pos)
	{
		Global.PlaySound("zombie_hit_0" + Random.Range(1, 8), transform.position);
		
		health -= dmg;
		
		// Hit reactions are skipped during the climb. Otherwise a random gethit clip plays and
		// walking resumes after it.
		if(!zombieAnimation.IsPlaying("climb"))
		{
			zombieAnimation.CrossFade("gethit" + Random.Range(1, 4));
			zombieAnimation.CrossFadeQueued("walk");
		}
		
		_hitpos = pos;
		
		// isDying stops a second hit before destruction from paying the kill rewards again.
		if(!isDying)
		{
			CheckDeath(pos);
		}
	}
	
	//This is for Check Death
	public void CheckDeath(Vector3 pos)
	{
		if(health <= 0)
		{
			// The effect spawns 15 units above the pivot and, like the ragdoll, goes under the
			// zombie parent's parent. That way it outlives the zombie and stays out of
			// zombiesParent's children.
			Vector3 pos2 = pivot.transform.position;
			pos2.y += 15;
			GameObject deathAnim = Instantiate(deathEffect, pos2, Quaternion.identity) as GameObject;
			deathAnim.transform.parent = transform.parent.parent;
	      	
			ObjectiveHelper.AddZombieKill();
			Global.stageTotalKills ++;
			Global.currentPoints += coins;
			StoreData.Coins += coins;
			
			isDying = true;
			
			CreateRagdoll(pos);
			
			Destroy(this.gameObject);
		}		
	}
	
	//This is for create ragdoll after this guy died
	public void CreateRagdoll(Vector3 forcePosition)
	{
		if(ragdoll == null)
		{
			return;
		}
		
		GameObject newRagdoll = Instantiate(ragdoll, pivot.transform.position, pivot.transform.rotation) as GameObject;
		
		newRagdoll.transform.parent = transform.parent.parent;
		
		Global.ManageRagdolls(newRagdoll);

		Destroy(newRagdoll, 5.0f);
		
		// Bones are matched by order, so the pose copies over only when the ragdoll has the same
		// Bip01 hierarchy as the zombie graphics.
		Transform[] oldBones = transform.FindChild("ZombieGraphics").FindChild("Bip01").GetComponentsInChildren<Transform>();
		Transform[] newBones = newRagdoll.transform.FindChild("Bip01").GetComponentsInChildren<Transform>();
		
		for (int i = 0; i < oldBones.Length; i++)
		{
			newBones[i].position = oldBones[i].position;
			newBones[i].rotation = oldBones[i].rotation;
		}

		Rigidbody[] rigidbodies = newRagdoll.GetComponentsInChildren<Rigidbody>();
		Debug.Log(rigidbodies.Length);
		for (int i = 0; i < rigidbodies.Length; i++)
		{
			// An impulse pushes each body away from the hit point passed in, within 40 units.
			rigidbodies[i].AddExplosionForce(50.0f, forcePosition, 40.0f, 0.0f, ForceMode.Impulse);
		}
	}
}
