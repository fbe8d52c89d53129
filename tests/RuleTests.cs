/*
 * Runs xUnit facts that drive the game's scenes through the GameTest helpers (StartBasicGame, Run
 * scripts of send, wait and key commands, Get and Find lookups, Log) and check rules in saved
 * data, spawning, barricades, weapons, the store and activation. Each fact sets its inputs,
 * advances the game with timed waits, then asserts on component state or log output. StoreData
 * arrays are set before StartBasicGame runs, while Global.stage is changed after a scene starts
 * and is read by objects created or updated later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void TimeIsShownAsMinutesAndTwoDigitSeconds()
	{
		// 65 splits into 1 minute and 5 seconds, shown as "1:05", and 609 gives "10:09", so
		// minutes are not padded but seconds always take two digits.
		Assert.Equal(new[] { "0:00", "0:05", "0:42", "1:00", "1:05", "1:15", "10:09" },
			new[] { 0, 5, 42, 60, 65, 75, 609 }.Select(GameTimeUI.GetTimeFromInt));
	}

	[Fact]
	public void PowerUpCountsArePaddedWithZerosAndNeverGoBelowZero()
	{
		// Writing index 3 grows the array to length four and fills the new slots with zero.
		StoreData.SetPowerUpAmount(3, 2);
		Assert.Equal(new[] { 0, 0, 0, 2 }, StoreData.PowerUpsAmounts);
		// Adding to index 5 extends the array to six entries and leaves index 4 at zero.
		StoreData.AddOneToPowerUp(5);
		Assert.Equal(new[] { 0, 0, 0, 2, 0, 1 }, StoreData.PowerUpsAmounts);
		// Removing from a zero count keeps it at zero, and removing past the end still pads the
		// array, here to length eight.
		StoreData.RemoveOneFromPowerUp(0);
		StoreData.RemoveOneFromPowerUp(7);
		Assert.Equal(new[] { 0, 0, 0, 2, 0, 1, 0, 0 }, StoreData.PowerUpsAmounts);
	}

	[Fact]
	public void BestSurvivalTimeKeepsWholeMinutesAndSecondsAndOnlyRises()
	{
		// 150 seconds stores 2 whole minutes, because the remainder of 150 / 60 is dropped, plus
		// the raw seconds. The later 100 is lower, so neither key changes.
		ObjectiveHelper.NotifyEndGameTime(150);
		ObjectiveHelper.NotifyEndGameTime(100);
		Assert.Equal(2, PlayerPrefs.GetInt("SURVIVAL_TIME"));
		Assert.Equal(150, PlayerPrefs.GetInt("SURVIVAL_TIME_SECONDS"));
	}

	[Fact]
	public void SpawnPointIsNeverAmongTheLastThreeUsed()
	{
		StartBasicGame(4);
		GameManager manager = GameManager.instance;
		// Forty calls give many chances to hit a recently used point. A call that creates no
		// zombie must leave spawnTimer at zero instead.
		for(int i = 0; i < 40; i++)
		{
			List<int> before = manager.lastSpawnPointsUsed.ToList();
			int zombies = manager.zombiesParent.transform.childCount;
			manager.ValidateSpawnPoint(0);
			if(manager.zombiesParent.transform.childCount == zombies)
			{
				Assert.Equal(0f, manager.spawnTimer);
				continue;
			}
			Vector3 spawned = manager.zombiesParent.transform.GetChild(zombies).position;
			// The spawn point is found by matching the new zombie's position within 0.01 units, so
			// the points must sit at distinct positions.
			int used = System.Array.FindIndex(manager.spawnPoints, s => Vector3.Distance(s.transform.position, spawned) < 0.01f);
			// The chosen index was not in the history before the call, is appended last, and the
			// history holds one to three entries.
			Assert.DoesNotContain(used, before);
			Assert.Equal(used, manager.lastSpawnPointsUsed.Last());
			Assert.InRange(manager.lastSpawnPointsUsed.Count, 1, 3);
		}
	}

	[Fact]
	public void WeakestBarricadeTiesToTheLowestIndex()
	{
		StartBasicGame(4);
		Barricade[] barricades = Barricades();
		// Barricades 2 and 6 both have health 3, and the lower index, 2, wins the tie.
		barricades[6].health = 3;
		barricades[2].health = 3;
		Assert.Equal(2, GameManager.instance.FindLowestHealthBarricade());
		// ReplaceBarricade(0) returns true and leaves slot 2 with 40 health. After index 6 is
		// raised to 50, the same call returns false.
		Assert.True(GameManager.instance.ReplaceBarricade(0));
		Assert.Equal(40, GameManager.instance.barricadeSlots[2].myBarricade.health);
		barricades[6].health = 50;
		Assert.False(GameManager.instance.ReplaceBarricade(0));
	}

	[Fact]
	public void ReplacingABarricadeKillsItsAttackersAndRetargetsItsApproachers()
	{
		// Only one unit of the fifth barricade type is owned, which is what the menu's Barricade4
		// button uses.
		StoreData.BarricadesAmounts = new[] { 0, 0, 0, 0, 1 };
		StartBasicGame();
		Assert.True(WaitUntil(() => Zombies().Any(z => z.isAttacking), 30));
		Zombie attacker = Zombies().First(z => z.isAttacking);
		GameObject old = attacker.targetToAttack;
		// Falls back to any other zombie if none is approaching, then forces it to approach the
		// same barricade.
		Zombie approacher = Zombies().FirstOrDefault(z => !z.isAttacking && z.targetToAttack != null) ?? Zombies().First(z => z != attacker);
		approacher.targetToAttack = old;
		approacher.isAttacking = false;
		old.GetComponent<Barricade>().health = 1;
		// Picking Barricade4 from the special menu destroys the attacker and the old barricade,
		// and the approacher retargets a new barricade with 200 health.
		Run("send UI/HUD/Panel/SpecialButton OnClick", "wait 0.05", "send " + Menu + "Barricade4 OnClick", "wait 0.05");
		Assert.True(attacker == null);
		Assert.True(old == null);
		Assert.Equal(200, approacher.targetToAttack.GetComponent<Barricade>().health);
	}

	[Fact]
	public void DelimitedNumbersGroupThousands()
	{
		Store store = new GameObject("Store").AddComponent<Store>();
		// 1234.4 loses its fraction before the digits are grouped.
		Assert.Equal("0", store.ConvertToDelimitedNumber(0));
		Assert.Equal("1,234,567", store.ConvertToDelimitedNumber(1234567));
		Assert.Equal("1,234", store.ConvertToDelimitedNumber(1234.4f));
	}

	[Fact]
	public void BarricadeLooksFollowItsHealthOneStageAtATime()
	{
		StartBasicGame(4);
		Barricade barricade = Barricades()[0];
		// 60% of full health plays "damaged", 30% plays "broken" and zero plays "dead".
		barricade.health = barricade.fullHealth * 6 / 10;
		Run("wait 1");
		Assert.True(barricade.animation.IsPlaying("damaged"));
		barricade.health = barricade.fullHealth * 3 / 10;
		Run("wait 1");
		Assert.True(barricade.animation.IsPlaying("broken"));
		barricade.health = 0;
		Run("wait 1");
		Assert.True(barricade.animation.IsPlaying("dead"));
		// A barricade dropped straight from full health to zero first plays "healthytodamaged", so
		// its looks move one stage at a time.
		Barricades()[1].health = 0;
		Run("wait 0.1");
		Assert.True(Barricades()[1].animation.IsPlaying("healthytodamaged"));
	}

	[Fact]
	public void SerialKeyFormsAreFixedOrRefused()
	{
		Host.Start("Game");
		UILabel error = Get<UILabel>("Activation/ErrorLabel");
		// A well-formed key is sent as a key= query parameter.
		SerialServerConnector.instance.ActivateSerial("ABCD-1234-EFGH-5678", "ZOMBIE_GAME");
		Run("wait 0.1");
		Assert.Contains("key=ABCD-1234-EFGH-5678&", Log);
		// Fifteen characters, an extra digit with dashes, and seventeen characters without dashes
		// all get the same error, and the device stays unactivated.
		foreach(string key in new[] { "ABCD1234EFGH567", "ABCD-1234-EFGH-56789", "ABCD1234EFGH56789" })
		{
			error.text = string.Empty;
			SerialServerConnector.instance.ActivateSerial(key, "ZOMBIE_GAME");
			Run("wait 0.1");
			Assert.Equal("Invalid Key Structure", error.text);
		}
		Assert.False(SerialServerConnector.IsDeviceActivated);
	}

	[Fact]
	public void ZombieStatsRiseWithTheStage()
	{
		Host.Start("Game");
		// A zombie created at stage 10 scales its stats, so health 2 becomes 3, while the prefab
		// keeps 2.
		Global.stage = 10;
		Zombie zombie = ((GameObject)Object.Instantiate(GameManager.instance.zombiePrefabs[0])).GetComponent<Zombie>();
		zombie.transform.parent = GameManager.instance.zombiesParent.transform;
		Run("wait 0.05");
		Assert.Equal(3, zombie.health);
		Assert.Equal(3, zombie.maxHealth);
		Assert.Equal(2, zombie.damage);
		Assert.Equal(4, zombie.coins);
		Assert.Equal(3.75f, zombie.movementSpeed, 3);
		Assert.Equal(2.35f, zombie.attackSpeed, 3);
		Assert.Equal(2, GameManager.instance.zombiePrefabs[0].GetComponent<Zombie>().health);
	}

	[Fact]
	public void GrenadeHurtsOnlyZombiesWithinItsRadius()
	{
		Host.Start("Game");
		// The zombies stand at z 5 and 25 around a grenade near the origin. The near one dies and
		// the far one keeps 2 health.
		GameObject[] zombies = new[] { 5f, 25f }.Select(z => (GameObject)Object.Instantiate(GameManager.instance.zombiePrefabs[0], new Vector3(0, 0, z), Quaternion.identity)).ToArray();
		foreach(GameObject zombie in zombies)
			zombie.transform.parent = GameManager.instance.zombiesParent.transform;
		GameObject granade = (GameObject)Object.Instantiate(Shooter.instance.weapons[5].granadePrefab, new Vector3(0, 0.5f, 0), Quaternion.identity);
		// With the shorter fuse the grenade still exists at 0.1 s and is gone by 0.4 s.
		granade.GetComponent<Granade>().timeForExplosion = 0.2f;
		Run("wait 0.1");
		Assert.True(granade != null);
		Run("wait 0.3");
		Assert.True(granade == null);
		Assert.True(zombies[0] == null);
		Assert.Equal(2, zombies[1].GetComponent<Zombie>().health);
	}

	[Fact]
	public void MusicTrackFollowsTheStage()
	{
		Host.Start("Game");
		// Stage 20 switches to music_stage3 within 6 seconds, and returning to stage 1 brings back
		// music_stage1 within 12 seconds.
		Global.stage = 20;
		Run("wait 6");
		Assert.Equal("music_stage3", Get<AudioSource>("SoundAmbient").clip.name);
		Global.stage = 1;
		Run("wait 12");
		Assert.Equal("music_stage1", Get<AudioSource>("SoundAmbient").clip.name);
	}

	[Fact]
	public void RagdollsAreKeptSixAtMostOldestFirst()
	{
		Host.Start("Game");
		GameObject[] ragdolls = Enumerable.Range(0, 8).Select(i => new GameObject("Ragdoll" + i)).ToArray();
		// Ragdoll 1 is destroyed beforehand. After all eight are passed in, only ragdolls 2 to 7
		// remain.
		Object.Destroy(ragdolls[1]);
		Run("wait 0.05");
		foreach(GameObject ragdoll in ragdolls)
			Global.ManageRagdolls(ragdoll);
		Run("wait 0.05");
		Assert.Equal(new[] { false, false, true, true, true, true, true, true }, ragdolls.Select(r => r != null));
	}

	[Fact]
	public void CoinPackPriceMapsToItsSkuAndOtherPricesBuyNothing()
	{
		Host.Start("Store");
		// Prices 2 and 5 request coinspack2 and coinspack3, while 3 requests nothing, so exactly
		// two "asked" lines appear.
		foreach(float price in new[] { 2f, 5f, 3f })
		{
			Get<BuyCoinsButton>("StoreItems/11/BuyButton").itemPriceInDollars = price;
			Run("send StoreItems/11/BuyButton OnClick");
		}
		Assert.Contains("coinspack2 asked", Log);
		Assert.Contains("coinspack3 asked", Log);
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Log, "asked").Count);
	}

	[Fact]
	public void AutoWeaponFiresWhileHeldAndAnEmptiedWeaponIsDisabled()
	{
		// Only gun 1 has a level, so the Weapon1 menu button selects it.
		StoreData.GunLevels = new[] { 1, 0, 0, 0, 0 };
		StartBasicGame();
		// Holding Space for a second fires repeatedly and leaves 20 to 25 rounds.
		Run("send UI/HUD/Panel/SpecialButton OnClick", "wait 0.05", "send " + Menu + "Weapon1 OnClick", "key Space down", "wait 1", "key Space up", "wait 0.5");
		WeaponData smg = Shooter.instance.weapons[1].data;
		Assert.InRange(smg.currentAmmo, 20, 25);
		Assert.Equal(30, smg.totalAmmo);
		string[] burst = { "send UI/HUD/Panel/FireButton OnPress true", "wait 0.05", "send UI/HUD/Panel/FireButton OnPress false", "wait 0.2" };
		// Firing the last round reloads 30 from the reserve, leaving 0 in reserve. Firing the last
		// round again, with nothing in reserve, empties the weapon.
		smg.currentAmmo = 1;
		Run(burst);
		Assert.Equal(30, smg.currentAmmo);
		Assert.Equal(0, smg.totalAmmo);
		smg.currentAmmo = 1;
		Run(burst);
		Assert.Equal(0, smg.currentAmmo);
		// The empty weapon shows an empty bar with no green. Pressing fire then shows NoAmmo and
		// disables the collider of the menu button.
		Assert.Equal(0, Get<UISprite>(Panel + "AmmoBar").fillAmount);
		Assert.Equal(0, Get<UISprite>(Panel + "AmmoBar").color.g);
		Assert.False(Find("UI/HUD/Panel/SpecialButton/NoAmmo").activeSelf);
		Run("send UI/HUD/Panel/FireButton OnPress true");
		Assert.True(Find("UI/HUD/Panel/SpecialButton/NoAmmo").activeSelf);
		Assert.False(Find(Menu + "Weapon1").collider.enabled);
	}
}
