/*
 * Runs a round through one shared instance. Once isDissolveCompleted is set, it spawns barricades
 * into the slots and keeps the scene's "opening" animation going until the end of the clip. After
 * that, Update advances waves on stageTimer and stageDelay, spawns zombies from tiered prefab
 * ranges on spawnTimer, and ends the game when playerLives reaches zero. Barricades are placed by
 * clicking empty slots, repaired, or swapped, and a swap also retargets or kills the zombies held
 * under zombiesParent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public bool isGameRunning;
	public bool isSpawningBarricade;
	public bool isDissolveCompleted;
	public BarricadeSlot[] barricadeSlots;
	public GameObject[] barricadePrefabs;
	public GameObject scene;
	public GameObject zombiesParent;
	public ParticleSystem steamEffect;
	public ParticleSystem batsEffect;
	public SpawnPointMarker[] spawnPoints;
	public GameObject[] zombiePrefabs;
	public static GameManager instance;
	[HideInInspector]
	public float GameTime;
	
	public int playerLives = 5;
	
	/// <summary>
	/// Recent spawn-point indexes. ValidateSpawnPoint rejects any index listed here and trims the
	/// list back to three.
	/// </summary>
	public List<int> lastSpawnPointsUsed = new List<int>();
	public float spawnTimer = 4.0f;
	private bool _hasOpenAnimationPlayed = false;
	private RaycastHit _hit;
	private float _openAnimationTime;
	
	public float stageTimer = 15.0f;
	public float stageDelay = 3.0f;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}

	void Start () 
	{
		Global.isPaused = false;
		Global.stageTotalKills = 0;
		Global.currentPoints = 0;
		Global.stage = 1;
		LifeLabel.instance.SetLife(playerLives);
	}

	public void InitReferences()
	{
		barricadeSlots = new BarricadeSlot[0];
		spawnPoints = new SpawnPointMarker[0];
		barricadeSlots = FindObjectsOfType(typeof(BarricadeSlot)) as BarricadeSlot[];
		spawnPoints = FindObjectsOfType(typeof(SpawnPointMarker)) as SpawnPointMarker[];
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(Input.GetKey(KeyCode.C))
			Global.AddFuckingCoins();
		
		if(!Global.isPaused)
		{
			if(!_hasOpenAnimationPlayed && isDissolveCompleted)
			{
				_hasOpenAnimationPlayed = true;
				SpawnBarricades(0.15f);
				steamEffect.Play();
				batsEffect.Play();
			}
			
			if(scene.animation.IsPlaying("opening"))
			{
				// Stores the clip time plus its normalizedSpeed so the opening can be resumed from
				// here if it stops short. Reaching the clip length also unlocks zombie spawning
				// below.
				_openAnimationTime = scene.animation["opening"].time + scene.animation["opening"].normalizedSpeed;
			}
			else if(_openAnimationTime < scene.animation["opening"].length && _hasOpenAnimationPlayed)
			{
				scene.animation["opening"].time = _openAnimationTime;
				scene.animation.clip = scene.animation["opening"].clip;
				scene.animation.Play();
			}
			
			if(_hasOpenAnimationPlayed && HUD.instance.isShowing)
			{
				GameTime += Time.deltaTime;
				GameTimeUI.instance.SetTime(Mathf.RoundToInt(GameTime));
				
				if(stageTimer > 0.0f)
				{
					stageTimer -= Time.deltaTime;
				}
				else
				{
					// After the wave timer runs out, stageDelay counts down 3 seconds before the
					// stage goes up and both timers reset.
					if(stageDelay <= 0.0f)
					{
						Global.stage += 1;
		
						// When this object has a FieldEventHandler and the serial device is not
						// activated, reaching stage 4 sets lives to zero, which ends the game in
						// the check below.
						if(GetComponent<FieldEventHandler>() != null && !SerialServerConnector.IsDeviceActivated)
						if(Global.stage > 3)
						{
							playerLives = 0;
						}
						
						NotificationUI.instance.SetNotification("WAVE " + Global.stage);
						stageTimer = 20.0f;
						stageDelay = 3.0f;
					}
					else
					{
						stageDelay -= Time.deltaTime;
					}
				}
			}

			// Pausing here stops this whole block on later frames, so the end event and end screen
			// fire once.
			if(playerLives <= 0)
			{
				isGameRunning = false;
				EasyAnalytics.Instance.sendEventWith("GAME_ACTIONS","GAME_ENDED", GameTime.ToString(),0);
				HUD.instance.ShowEndGame();
				
				Global.isPaused = true;
			}
			
			if(_openAnimationTime >= scene.animation["opening"].length && playerLives > 0)
			{
				if(!isGameRunning)
				{
					isGameRunning = true;
				}
				
				if(spawnPoints.Length <= 0)
				{
					spawnPoints = FindObjectsOfType(typeof(SpawnPointMarker)) as SpawnPointMarker[];
				}
			
				//WAVE MANAGER
				if(spawnTimer > 0.0f) 
				{
					spawnTimer -= Time.deltaTime;
				}
				else
				{
					// Zombies spawn only while stageDelay holds exactly 3.0, its reset value, so
					// none appear during the pause between waves.
					if(stageDelay == 3.0f)
					{
						// The interval shrinks by 0.08 seconds a stage: 2.92 at stage 1 and 2.2 at
						// stage 10. From stage 38 it is not positive, so an attempt runs every
						// frame.
						spawnTimer = 3.0f - Global.stage * 0.08f;
						
						int myZombieIndex = 0;
						
						// Random.Range excludes its upper bound, so with 15 prefabs stage 3 picks
						// 0 to 9 and stage 21 picks any of them. Stages 1 and 2 always use index
						// 0.
						if(Global.stage > 20)
						{
							//SPawn All
							myZombieIndex = Random.Range(0, zombiePrefabs.Length);
						}
						else if(Global.stage > 16)
						{
							//Spawn 1 -> 14
							myZombieIndex = Random.Range(0, zombiePrefabs.Length - 1);
						}
						else if(Global.stage > 12)
						{
							myZombieIndex = Random.Range(0, zombiePrefabs.Length - 2);
							//Spawn 1 -> 13
						}
						else if(Global.stage > 8)
						{
							myZombieIndex = Random.Range(0, zombiePrefabs.Length - 3);
							//Spawn 1 -> 12
						}
						else if(Global.stage > 5)
						{
							myZombieIndex = Random.Range(0, zombiePrefabs.Length - 4);
							//Spawn 1 -> 11
						}
						else if(Global.stage > 2)
						{
							myZombieIndex = Random.Range(0, zombiePrefabs.Length - 5);
							
							//Spawn 1 -> 10
						}
						else
						{
							myZombieIndex = 0;
							//Singular zobie
						}

						ValidateSpawnPoint(myZombieIndex);
					}
				}
			}
			if(barricadeSlots.Length <= 0 && !scene.animation.isPlaying && isDissolveCompleted && _hasOpenAnimationPlayed)
			{
				barricadeSlots = FindObjectsOfType(typeof(BarricadeSlot)) as BarricadeSlot[];
				SpawnBarricades(0.15f);
			}
			if(isSpawningBarricade)
			{
				 if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out _hit))
				 {
					// Only a slot with no children can take a barricade, which keeps a filled slot
					// from getting a second one. Clicks always place prefab 0.
					if(_hit.transform.gameObject.GetComponent<BarricadeSlot>() != null && _hit.transform.childCount <= 0)
					{
						SpawnBarricade(_hit.transform.gameObject, 0);
					}
				 }
			}
		}
	}
	
	/// <summary>
	/// Picks a random spawn point and spawns there unless that point was recently used. A repeat
	/// sets spawnTimer to 0 so Update retries on the next frame instead of waiting a full interval.
	/// </summary>
	public void ValidateSpawnPoint(int zombieIndex)
	{
		int myRandomIndex = Random.Range(0, spawnPoints.Length);
		
		if(lastSpawnPointsUsed.Contains(myRandomIndex))
		{
			spawnTimer = 0.0f;
		}
		else
		{
			if(lastSpawnPointsUsed.Count < 3)
			{
				lastSpawnPointsUsed.Add(myRandomIndex);
				SpawnZombie(zombieIndex, myRandomIndex);
			}
			else
			{
				lastSpawnPointsUsed.Add(myRandomIndex);
				SpawnZombie(zombieIndex, myRandomIndex);
				lastSpawnPointsUsed.RemoveAt(0);
			}
		}
	}
	
	public void SpawnZombie(int zombieIndex, int spawnPointIndex)
	{
		GameObject zombie = Instantiate(zombiePrefabs[zombieIndex], spawnPoints[spawnPointIndex].transform.position, spawnPoints[spawnPointIndex].transform.rotation) as GameObject;
		zombie.transform.parent = zombiesParent.transform;
	}
	
	/// <summary>
	/// Linear scan that returns the first slot with the lowest barricade health. Ties keep the
	/// earlier index, and index 0 is returned when there is only one slot.
	/// </summary>
	public int FindLowestHealthBarricade()
	{
		int lowestIndex = 0;

		for(int i = 1; i < barricadeSlots.Length; i ++)
		{
			if(barricadeSlots[i].myBarricade.health < barricadeSlots[lowestIndex].myBarricade.health)
			{
				lowestIndex = i;
			}
		}
		
		return lowestIndex;
	}
	
	public bool RepairAllBarricades()
	{
		bool hasFixed = false;
		for(int i = 0; i < barricadeSlots.Length; i ++)
		{
			if(barricadeSlots[i].myBarricade.health != barricadeSlots[i].myBarricade.fullHealth)
			{
				barricadeSlots[i].myBarricade.health = barricadeSlots[i].myBarricade.fullHealth;
				// Snapping to "healthy" with no fade lets Barricade.Update run its damage
				// transitions again.
				barricadeSlots[i].myBarricade.animation.CrossFade("healthy", 0);
				hasFixed = true;
			}
		}
		
		return hasFixed;
	}
		
	/// <summary>
	/// Both overloads parent the new barricade under its slot, name it, and store its component in
	/// the slot, where zombies and the repair methods look for it.
	/// </summary>
	public void SpawnBarricade(int slot, int index)
	{
		GameObject barricade = Instantiate(barricadePrefabs[index], barricadeSlots[slot].transform.position, barricadeSlots[slot].transform.rotation) as GameObject;
		barricade.transform.parent = barricadeSlots[slot].transform;
		barricade.name = "Barricade";
		barricadeSlots[slot].myBarricade = barricade.GetComponent<Barricade>();
	}
	
	public void SpawnBarricade(GameObject slot, int index)
	{
		GameObject barricade = Instantiate(barricadePrefabs[index], slot.transform.position, slot.transform.rotation) as GameObject;
		barricade.transform.parent = slot.transform;
		barricade.name = "Barricade";	
		slot.GetComponent<BarricadeSlot>().myBarricade = barricade.GetComponent<Barricade>();
	}
			
	/// <summary>
	/// Swaps the weakest barricade for prefab index only if that prefab starts with more health: 50
	/// against a barricade at 20 replaces it, while 50 against 50 returns false. Zombies targeting
	/// the old barricade are collected before it is destroyed. Walking ones are retargeted to the
	/// new barricade, and those already attacking take damage equal to their health.
	/// </summary>
	public bool ReplaceBarricade(int index)
	{
		int lowestHealthBarricadeIndex = FindLowestHealthBarricade();
		if(barricadePrefabs[index].GetComponent<Barricade>().health > barricadeSlots[lowestHealthBarricadeIndex].myBarricade.health)
		{
			List<Zombie> oldZombies = new List<Zombie>();
			List<Zombie> currentZombies = new List<Zombie>();
			
			//Identify zombies that is attacking destroyed barricade replace it with  a new barricade
			for(int i = 0; i < zombiesParent.transform.childCount; i ++)
			{
				if(zombiesParent.transform.GetChild(i) != null)
				if(zombiesParent.transform.GetChild(i).GetComponent<Zombie>() != null)
				if(zombiesParent.transform.GetChild(i).GetComponent<Zombie>().targetToAttack != null)
				if(barricadeSlots[lowestHealthBarricadeIndex].myBarricade != null)
				if(zombiesParent.transform.GetChild(i).GetComponent<Zombie>().targetToAttack.GetHashCode() == barricadeSlots[lowestHealthBarricadeIndex].myBarricade.gameObject.GetHashCode())
				{
					if(zombiesParent.transform.GetChild(i).GetComponent<Zombie>().isAttacking)
					{
						currentZombies.Add(zombiesParent.transform.GetChild(i).GetComponent<Zombie>());
					}
					else
					{
						oldZombies.Add(zombiesParent.transform.GetChild(i).GetComponent<Zombie>());
					}
				}
			}
			
			//Destroy Barricade and Spawn & Create new Barricade
			Destroy(barricadeSlots[lowestHealthBarricadeIndex].myBarricade.gameObject);
			SpawnBarricade(lowestHealthBarricadeIndex, index);
			
			//Send pre-attacking zombies to the new Barricade
			for(int i = 0; i < oldZombies.Count; i ++)
			{
				if(oldZombies[i] != null)
				{
					oldZombies[i].targetToAttack = barricadeSlots[lowestHealthBarricadeIndex].myBarricade.gameObject;
				}
			}
			
			//Apply massive damage to the already in-attacking mode zombies
			for(int i = 0; i < currentZombies.Count; i ++)
			{
				if(currentZombies[i] != null)
				{
					currentZombies[i].TakeDamage(currentZombies[i].health, currentZombies[i].transform.position);
				}
			}
			
			return true;
		}
		else
		{
			return false;
		}
	}
	  
	public void SpawnBarricades(float delay) 
	{
        StartCoroutine("SpawnBarricadesCo", delay);
    }
 
    /// <summary>
    /// Chooses two different slots among 0 to 7 for prefab 1 and fills the rest with prefab 0,
    /// placing one slot per delay. RemoveAt works by value here because each value matches its
    /// index: picking 3 removes 3, so the second pick cannot repeat it.
    /// </summary>
    private IEnumerator SpawnBarricadesCo(float delay) 
	{
		List<int> indexes = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 };
		int sendMe1 = indexes[Random.Range(0, indexes.Count)];
		indexes.RemoveAt(sendMe1);
		int sendMe2 = indexes[Random.Range(0, indexes.Count)];
		
       for (int i = 0; i < barricadeSlots.Length; i ++) {
		if(i == sendMe1 || i == sendMe2)
			SpawnBarricade(i, 1);
		else
			SpawnBarricade(i, 0);
        yield return new WaitForSeconds(delay);
        }
		
		// Showing the HUD after six seconds starts game time and waves in Update.
		yield return new WaitForSeconds(6);
		
		if(!HUD.instance.isShowing)
		{
			HUD.instance.Show(true);
			NotificationUI.instance.SetNotification("WAVE " + Global.stage);
		}
    }
	
	/// <summary>
	/// Linear search that returns true on the first match and false for an empty array.
	/// </summary>
	public bool FindNumberInArrary(int[] arr, int num)
	{
		for(int i = 0; i < arr.Length; i ++)
		{
			if(arr[i] == num)
			{
				//Num Found
				return true;
			}
		}
		
		return false;
	}
}
