/*
 * Plays each scene of the game end to end through the GameTest host, one test per feature a player
 * uses. A test first seeds saved or global state such as PlayerPrefs, StoreData and Global flags,
 * then loads a scene with Host.Start, then drives it with Run command strings and checks labels,
 * sprites, saved counters and the text in Log. The commands are taken in the order given. They
 * send a message, with an optional argument, to an object found by slash path, wait some seconds,
 * find or lose the tracked image, type into a field, aim at an object or press a key. Seeding must
 * come before Host.Start, because the asserts expect the loaded screens to show those values.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, started the way a player starts it.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Two StartLevel messages arrive before any wait, yet one shot sound plays and the first
	/// choice, Store, is the one loaded. The level is still MainMenu after one second and Store
	/// after two, so the shot and the death animation get time to play.
	/// </summary>
	[Fact]
	public void MainMenuPlaysTheShotAndDeathThenLoadsTheFirstChosenLevel()
	{
		Host.Start("MainMenu");
		Run("send MainMenu StartLevel Store", "send MainMenu StartLevel Game");
		Assert.Single(Regex.Matches(Log, "Sound: rife_fire"));
		Assert.True(Get<Animation>("MainMenu/MenuZombie").IsPlaying("death"));
		Run("wait 1");
		Assert.Equal("MainMenu", Engine.loadedLevel);
		Run("wait 1");
		Assert.Equal("Store", Engine.loadedLevel);
	}

	[Fact]
	public void SettingsShowTheSavedFlagsAndAClickFlipsAndSavesThem()
	{
		// Set before the scene starts, so the Sfx toggle opens OFF and StartLevel plays no shot
		// sound.
		Global.isMuted = true;
		Host.Start("MainMenu");
		Assert.Equal("OFF", Text("Settings/Sfx/Label"));
		Assert.Equal("toggle_off", Get<UISprite>("Settings/Sfx").spriteName);
		Assert.Equal("HIGH", Text("Settings/Graphics/Label"));
		Run("send MainMenu StartLevel Game");
		Assert.DoesNotContain("Sound: rife_fire", Log);
		Run("send Settings/Graphics OnClick");
		Assert.Equal("LOW", Text("Settings/Graphics/Label"));
		Assert.Equal("toggle_off", Get<UISprite>("Settings/Graphics").spriteName);
		Assert.True(Global.isGraphicsLow);
		// The four quality asserts trace the level as 2 for high graphics plus 1 for shadows on:
		// low with shadows gives 1, low without gives 0, high without gives 2 and high with gives
		// 3.
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Run("send Settings/Shadows OnClick");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Run("send Settings/Graphics OnClick");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Run("send Settings/Shadows OnClick");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		// Sfx unmutes sound, while Music drives the ambient source volume between 0 and 1 once a
		// short wait has passed.
		Run("send Settings/Sfx OnClick", "send Settings/Music OnClick", "wait 0.1");
		Assert.Equal("ON", Text("Settings/Sfx/Label"));
		Assert.False(Global.isMuted);
		Assert.Equal("OFF", Text("Settings/Music/Label"));
		Assert.Equal(0, Get<AudioSource>("SoundAmbient").volume);
		Run("send Settings/Music OnClick", "wait 0.1");
		Assert.Equal(1, Get<AudioSource>("SoundAmbient").volume);
	}

	/// <summary>
	/// 75 seconds shows as 1:15 and 12345 kills gain a comma, but 1234 barricades built stays
	/// plain; a counter never saved shows 0.
	/// </summary>
	[Fact]
	public void SavedCountersShowWithCommasAsTimeOrPlain()
	{
		PlayerPrefs.SetInt("ZOMBIE_KILLS", 12345);
		PlayerPrefs.SetInt("SURVIVAL_TIME_SECONDS", 75);
		PlayerPrefs.SetInt("BARRICADES_BUILT", 1234);
		Host.Start("MainMenu");
		Assert.Equal("ZOMBIES KILLED: 12,345", Text("Stats/Kills"));
		Assert.Equal("BEST TIME: 1:15", Text("Stats/BestTime"));
		Assert.Equal("BARRICADES BUILT: 1234", Text("Stats/Built"));
		Assert.Equal("BARRICADES FIXED: 0", Text("Stats/Fixed"));
	}

	/// <summary>
	/// Rows 0 to 4 follow GunLevels order. Barricade index i is on row 5 + i, so
	/// BarricadesAmounts[1] = 3 shows on row 6. Row 10 is a power-up and row 13 a coin pack.
	/// </summary>
	[Fact]
	public void StoreListsEveryRowFromTheSavedLevelsAndCounts()
	{
		StoreData.GunLevels = new[] { 2, 5, 0, 0, 0 };
		StoreData.BarricadesAmounts = new[] { 0, 3, 0, 0, 0 };
		Host.Start("Store");
		Assert.Equal("2,000", Text("Store/Coins"));
		Assert.Equal("UPGRADE SMG AMMO", Text("StoreItems/0/Description"));
		Assert.Equal("1,000", Text("StoreItems/0/Price/PriceLabel"));
		// Level 2 fills two of the five pips with ammo_icon2 and leaves three at ammo_icon1.
		Assert.Equal(new[] { "ammo_icon2", "ammo_icon2", "ammo_icon1", "ammo_icon1", "ammo_icon1" },
			Find("StoreItems/0").GetComponent<StoreItemScript>().upgradeLevelSprites.Select(s => s.spriteName));
		Assert.Equal("800", Text("StoreItems/0/Pip4/Ammo"));
		// The rifle at level 5 reads as maxed out and its buy button is hidden.
		Assert.Equal("RIFLE MAXED OUT", Text("StoreItems/1/Description"));
		Assert.False(Find("StoreItems/1/BuyButton").activeSelf);
		Assert.Equal("BUY A SHOTGUN", Text("StoreItems/2/Description"));
		Assert.Equal("BUY AN AUTO SHOTGUN", Text("StoreItems/3/Description"));
		Assert.Equal("1,400", Text("StoreItems/3/Price/PriceLabel"));
		Assert.Equal("BUY AN IRON FENCE", Text("StoreItems/6/Description"));
		Assert.Equal("3", Text("StoreItems/6/Pip0/Ammo"));
		Assert.Equal("ammo_icon2", Get<UISprite>("StoreItems/6/Pip0").spriteName);
		Assert.Equal("400", Text("StoreItems/6/Price/PriceLabel"));
		Assert.Equal("2,500", Text("StoreItems/10/Price/PriceLabel"));
		Assert.Equal("0", Text("StoreItems/10/Pip0/Ammo"));
		Assert.Equal("7,000", Text("StoreItems/13/BuyButton/BuyLabel"));
		Assert.Equal("$5", Text("StoreItems/13/Price/PriceLabel"));
		// Loading the store a second time leaves the 2000 coins as they were.
		Host.Start("Store");
		Assert.Equal(2000, StoreData.Coins);
	}

	/// <summary>
	/// Coins start at 2000 here. The SMG upgrade costs 60, leaving 1940, and row 7
	/// (BarricadesAmounts[2], sandbags) costs 600, leaving 1340. Row 10 costs 2,500, more than is
	/// left, so nothing is bought and the GetMoreCoins panel is expected at the origin after a
	/// second.
	/// </summary>
	[Fact]
	public void StorePurchaseSpendsCoinsOrPromptsForMore()
	{
		Host.Start("Store");
		Run("send StoreItems/0/BuyButton OnClick");
		Assert.Equal(1940, StoreData.Coins);
		Assert.Equal("1,940", Text("Store/Coins"));
		Assert.Equal(1, StoreData.GunLevels[0]);
		Assert.Equal("UPGRADE SMG AMMO", Text("StoreItems/0/Description"));
		// Row 0 now shows the next level's price.
		Assert.Equal("200", Text("StoreItems/0/Price/PriceLabel"));
		Assert.Contains("Analytics: Player Actions / Purchase / Upgraded SMG / 60", Log);
		Run("send StoreItems/7/BuyButton OnClick");
		Assert.Equal(1340, StoreData.Coins);
		Assert.Equal(1, StoreData.BarricadesAmounts[2]);
		Assert.Equal("1", Text("StoreItems/7/Pip0/Ammo"));
		Assert.Contains("Analytics: Player Actions / Purchase / Bought SANDBAGS / 600", Log);
		Run("send StoreItems/10/BuyButton OnClick", "wait 1");
		Assert.Equal(1340, StoreData.Coins);
		Assert.Equal(0, StoreData.PowerUpsAmounts[0]);
		Assert.Equal(Vector3.zero, Find("GetMoreCoins").transform.localPosition);
	}

	/// <summary>
	/// Rows 11 and 14 ask billing for the first and fourth coin pack; with no payment confirmed,
	/// the coins stay at 2000.
	/// </summary>
	[Fact]
	public void CoinPackAsksBillingForItsSkuAndCreditsNothingUnpaid()
	{
		Host.Start("Store");
		Run("send StoreItems/11/BuyButton OnClick", "send StoreItems/14/BuyButton OnClick");
		Assert.Contains("purchase of com.zennetra.zombiegame.coinspack1 asked", Log);
		Assert.Contains("purchase of com.zennetra.zombiegame.coinspack4 asked", Log);
		Assert.Equal(2000, StoreData.Coins);
	}

	/// <summary>
	/// The typed key is upper-cased and split into groups of four before posting, so
	/// abcd1234efgh5678 is sent as ABCD-1234-EFGH-5678 together with the product and device id. The
	/// server's refusal replaces the sending notice after 0.1 s.
	/// </summary>
	[Fact]
	public void SerialKeyIsPostedWithDashesAndTheRefusalShown()
	{
		Host.Start("Game");
		Run("type Activation/SerialField abcd1234efgh5678", "send Serial OnSubmitButtonPressed");
		Assert.Equal("[FFFFFF]Sending Request", Text("Activation/ErrorLabel"));
		Run("wait 0.1");
		Assert.Contains("key=ABCD-1234-EFGH-5678&productID=ZOMBIE_GAME&deviceUniqueID=" + SystemInfo.deviceUniqueIdentifier, Log);
		Assert.Equal("Error: " + LicenceServer.Refusal, Text("Activation/ErrorLabel"));
		// An eight-character key gives Invalid Key Structure, and the device stays unactivated
		// with the Activation panel still open.
		Run("type Activation/SerialField abcd1234", "send Serial OnSubmitButtonPressed", "wait 0.1");
		Assert.Equal("Invalid Key Structure", Text("Activation/ErrorLabel"));
		Assert.False(SerialServerConnector.IsDeviceActivated);
		Assert.True(Find("Activation").activeSelf);
	}

	/// <summary>
	/// Three tracked seconds before any choice leave the dissolve at 1. It moves only after
	/// PlayBasic, holds the same value while the target is lost, and completes once tracking
	/// resumes, which turns on the Props renderer.
	/// </summary>
	[Fact]
	public void BasicGameDissolvesTheFieldInOnlyAfterTheChoiceWhileTracked()
	{
		Host.Start("Game");
		DissolveScript dissolve = Get<DissolveScript>("ImageTarget/Field");
		Run("track found", "wait 3");
		Assert.Equal(1f, dissolve.currentDissolveTime);
		Run("send PlayBasic OnClick");
		// Choosing a game turns on the UI camera and its input and hides the Activation panel.
		Assert.True(Get<Camera>("UI/UICamera").enabled);
		Assert.True(Get<UICamera>("UI/UICamera").enabled);
		Assert.False(Find("Activation").activeSelf);
		Run("wait 1", "track lost");
		float stopped = dissolve.currentDissolveTime;
		Assert.InRange(stopped, 0.1f, 0.9f);
		Run("wait 2");
		Assert.Equal(stopped, dissolve.currentDissolveTime);
		Assert.False(GameManager.instance.isDissolveCompleted);
		Run("track found", "wait 2.5");
		Assert.True(GameManager.instance.isDissolveCompleted);
		Assert.True(Find("ImageTarget/Field/Props").renderer.enabled);
	}

	/// <summary>
	/// After 20 s the game is on stage 2 and the clock reads 0:1x or 0:2x. After 50 s more it has
	/// ended on stage 4, with 64 s saved as the best time and shown as 1:04, and GAME_ENDED is
	/// logged exactly once.
	/// </summary>
	[Fact]
	public void BasicGameRunsThreeWavesThenEnds()
	{
		StartBasicGame();
		Assert.Equal(8, Barricades().Length);
		Assert.Equal(2, Barricades().Count(b => b.fullHealth == 80));
		Assert.Contains("Particles: Steam play", Log);
		Assert.Contains("Particles: Bats play", Log);
		Assert.True(HUD.instance.isShowing);
		Assert.Equal("WAVE 1", Text(Panel + "Notification"));
		Assert.Equal("5", Text(Panel + "Lives"));
		// A GameTimeUI added to a fresh label fills it at once with 0:00.
		UILabel secondTime = new GameObject("SecondTime").AddComponent<UILabel>();
		secondTime.gameObject.AddComponent<GameTimeUI>();
		Assert.Equal("0:00", secondTime.text);
		Run("wait 20");
		Assert.Equal(2, Global.stage);
		Assert.Matches(@"^0:[12]\d$", Text(Panel + "Time"));
		Run("wait 50");
		Assert.True(Find("UI/HUD/EndGame").activeSelf);
		Assert.False(HUD.instance.isShowing);
		Assert.Equal(4, Global.stage);
		Assert.Equal(64, PlayerPrefs.GetInt("SURVIVAL_TIME_SECONDS"));
		Assert.Equal("BEST TIME: 1:04", Text("UI/HUD/EndGame/BestTime"));
		Assert.Single(Regex.Matches(Log, "GAME_ENDED"));
	}

	[Fact]
	public void ZombieClimbsAttacksABarricadeAndEscapesOnceItIsBroken()
	{
		StartBasicGame();
		Assert.True(WaitUntil(() => Zombies().Length > 0 && Zombies()[0].targetToAttack != null, 10));
		Zombie zombie = Zombies()[0];
		Barricade target = zombie.targetToAttack.GetComponent<Barricade>();
		Assert.True(WaitUntil(() => target.health < target.fullHealth, 20));
		Assert.True(zombie.isAttacking);
		// With the target at 1 health and a single life left, the next hit breaks the barricade,
		// and the zombie that gets through costs the last life and ends the game.
		target.health = 1;
		GameManager.instance.playerLives = 1;
		Assert.True(WaitUntil(() => target.animation.IsPlaying("dead"), 10));
		Assert.True(WaitUntil(() => Find("UI/HUD/EndGame").activeSelf, 8));
		Assert.Equal("ZOMBIE ESCAPED!", Text(Panel + "Notification"));
		Assert.Equal("0", Text(Panel + "Lives"));
	}

	[Fact]
	public void ShootingAZombieHurtsThenKillsIt()
	{
		StartBasicGame();
		Assert.True(WaitUntil(() => Zombies().Length > 0 && Zombies()[0].targetToAttack != null, 10));
		Zombie zombie = Zombies()[0];
		// One shot at the head bone takes the zombie to 1 health with its bar at half, and spends
		// one of twelve rounds, so the ammo bar shows 11/12.
		Run("aim ImageTarget/Field/Zombies/0/ZombieGraphics/Bip01/Spine/Head", "send UI/HUD/Panel/FireButton OnPress true", "send UI/HUD/Panel/FireButton OnPress false",
			"aim ImageTarget/Field/Zombies/0", "wait 0.05");
		Assert.Equal(1, zombie.health);
		Assert.True(Get<UISprite>(Panel + "ZombieHealth").enabled);
		Assert.Equal(0.5f, Get<UISprite>(Panel + "ZombieHealth").fillAmount);
		Assert.Equal(11f / 12, Get<UISprite>(Panel + "AmmoBar").fillAmount, 3);
		Assert.NotNull(Find("ImageTarget/line"));
		Run("send UI/HUD/Panel/FireButton OnPress true", "wait 0.05");
		// Relies on the stub's rule that a destroyed object equals null; the kill pays one coin
		// and one point and counts once in ZOMBIE_KILLS.
		Assert.True(zombie == null);
		Assert.Equal(1, StoreData.Coins);
		Assert.Equal("1", Text(Panel + "Points"));
		Assert.Equal(1, PlayerPrefs.GetInt("ZOMBIE_KILLS"));
		Assert.NotNull(Find("ImageTarget/Field/DeathEffect(Clone)"));
		Assert.NotNull(Find("ImageTarget/Field/Ragdoll(Clone)"));
		// After five seconds, the ragdoll clone and the line object are gone from the scene.
		Run("wait 5");
		Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "Ragdoll(Clone)" || g.name == "line");
		for(int i = 0; i < 10; i++)
			Run("send UI/HUD/Panel/FireButton OnPress true");
		Assert.Equal(12, Shooter.instance.weapons[0].data.currentAmmo);
	}

	[Fact]
	public void WeaponMenuSwitchesOwnedWeaponsAndTheGrenadeExplodes()
	{
		// Levels above 0 at indexes 1 and 4 make the rifle and the grenade selectable; the current
		// weapon's entry, Weapon1, shows red.
		StoreData.GunLevels = new[] { 0, 1, 0, 0, 1 };
		StartBasicGame();
		Run("send UI/HUD/Panel/SpecialButton OnClick", "wait 0.05");
		Assert.True(SpecialButton.instance.isMenuOpen);
		Assert.Equal(Color.red, Get<UISprite>(Menu + "Weapon1").color);
		Run("send " + Menu + "Weapon1 OnClick");
		Assert.Equal(0, Shooter.instance.currentWeapon);
		Assert.Equal("20", Text(Menu + "Weapon2/Ammo"));
		Run("send " + Menu + "Weapon2 OnClick", "wait 0.05");
		Assert.False(SpecialButton.instance.isMenuOpen);
		Assert.True(Find("UI/HUD/Panel/SpecialButton/WeaponGraphics/Rifle").activeSelf);
		Assert.False(Find("UI/HUD/Panel/SpecialButton/WeaponGraphics/HandGun").activeSelf);
		// Picking the rifle closes the menu, swaps the button graphic and sets the field of view
		// to 18; ChangeWeaponTo(0) switches back without the menu.
		Assert.Equal(18, Camera.main.fieldOfView);
		ChangeWeaponButton.ChangeWeaponTo(0);
		Assert.Equal(0, Shooter.instance.currentWeapon);
		Assert.True(Find("UI/HUD/Panel/SpecialButton/WeaponGraphics/HandGun").activeSelf);
		Run("send UI/HUD/Panel/SpecialButton OnClick", "send " + Menu + "Weapon5 OnClick", "wait 0.05");
		Assert.Equal(35, Camera.main.fieldOfView);
		Assert.True(WaitUntil(() => Zombies().Length > 0, 10));
		// One throw at the first zombie explodes within three seconds, kills it and leaves
		// weapons[5] with 2.
		Run("aim ImageTarget/Field/Zombies/0", "send UI/HUD/Panel/FireButton OnPress true", "wait 3");
		Assert.Contains("Sound: GranadeExplosion", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("ZOMBIE_KILLS"));
		Assert.Equal(2, Shooter.instance.weapons[5].data.currentAmmo);
	}

	[Fact]
	public void BarricadeButtonReplacesTheWeakestBarricade()
	{
		// One barricade of index 1 in stock. Barricade 5, dropped to 10 health, comes back at 80,
		// the stock falls to 0, BARRICADES_BUILT counts 1 and the button's collider is disabled.
		StoreData.BarricadesAmounts = new[] { 0, 1, 0, 0, 0 };
		StartBasicGame();
		Barricades()[5].health = 10;
		Run("send UI/HUD/Panel/SpecialButton OnClick", "wait 0.05", "send " + Menu + "Barricade1 OnClick", "wait 0.05");
		Assert.Equal(80, Barricades()[5].health);
		Assert.Equal(0, StoreData.BarricadesAmounts[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("BARRICADES_BUILT"));
		Assert.False(SpecialButton.instance.isMenuOpen);
		Assert.False(Find(Menu + "Barricade1").collider.enabled);
	}

	[Fact]
	public void RepairPowerUpIsUsedOnlyWhenSomethingIsRepaired()
	{
		StoreData.SetPowerUpAmount((int)PowerUps.BarricadeFix, 1);
		StartBasicGame();
		// With every barricade at full health, Repair keeps the power-up count at 1 but still
		// closes the menu.
		Run("send UI/HUD/Panel/SpecialButton OnClick", "wait 0.05", "send " + Menu + "Repair OnClick");
		Assert.Equal(1, StoreData.PowerUpsAmounts[0]);
		Assert.False(SpecialButton.instance.isMenuOpen);
		Barricades()[0].health = 20;
		Barricades()[4].health = 1;
		// After barricades 0 and 4 are damaged, the second Repair restores all of them, plays
		// healthy on the one that had 1 health, spends the power-up, counts in FIXED_BARRICADES
		// and disables the Repair collider.
		Run("wait 2", "send UI/HUD/Panel/SpecialButton OnClick", "send " + Menu + "Repair OnClick", "wait 0.05");
		Assert.All(Barricades(), b => Assert.Equal(b.fullHealth, b.health));
		Assert.True(Barricades()[4].animation.IsPlaying("healthy"));
		Assert.Equal(0, StoreData.PowerUpsAmounts[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("FIXED_BARRICADES"));
		Assert.False(Find(Menu + "Repair").collider.enabled);
	}

	[Fact]
	public void ExitMenuPausesNoResumesAndYesLoadsTheMenu()
	{
		StartBasicGame();
		Run("send UI/HUD/Panel/Back OnClick");
		Assert.True(Global.isPaused);
		Assert.True(HUD.instance.isExitMenuShowing);
		// While paused, a second of waiting leaves GameTime unchanged; No hides the exit menu and
		// time runs again.
		float time = GameManager.instance.GameTime;
		Run("wait 1");
		Assert.Equal(time, GameManager.instance.GameTime);
		Run("send UI/HUD/Panel/ExitMenu/No OnClick", "wait 1");
		Assert.False(Find(Panel + "ExitMenu").activeSelf);
		Assert.True(GameManager.instance.GameTime > time);
		Run("send UI/HUD/Panel/Back OnClick", "send UI/HUD/Panel/ExitMenu/Yes OnClick", "wait 0.1");
		Assert.Equal("MainMenu", Engine.loadedLevel);
		// A new game started after Yes must see its time advance, so no pause carries into the
		// reloaded scene.
		Run("send MainMenu StartLevel Game", "wait 2", "track found", "send PlayBasic OnClick", "wait 12");
		Assert.True(GameManager.instance.GameTime > 0);
	}

	[Fact]
	public void SoundsPlayByNameDelayedAndPositionedAndTheMusicFollowsTheStage()
	{
		Host.Start("Game");
		// A name with no sound logs Couldnt find sound. A 0.5 s delay holds a sound back until
		// that time has passed, and a positioned sound spawns a SoundEmitter clone under
		// ImageTarget that is gone within a second.
		Global.PlaySound("rife_fire");
		Global.PlaySound("nothing");
		Assert.Contains("Sound: rife_fire", Log);
		Assert.Contains("Couldnt find sound", Log);
		Global.PlaySound("zombie_hit_01", 0.5f);
		Global.PlaySound("zombie_hit_03", 0.5f);
		Assert.DoesNotContain("zombie_hit_01", Log);
		Run("wait 0.5");
		Assert.Contains("Sound: zombie_hit_01", Log);
		Assert.Contains("Sound: zombie_hit_03", Log);
		Global.PlaySound("zombie_hit_02", Vector3.one);
		Assert.Contains("Sound: zombie_hit_02", Log);
		Assert.NotNull(Find("ImageTarget/SoundEmitter(Clone)"));
		Run("wait 1");
		Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "SoundEmitter(Clone)");
		Global.isMuted = true;
		Global.PlaySound("GranadeExplosion");
		Assert.DoesNotContain("GranadeExplosion", Log);
		// Stage 10 is expected to switch the ambient music to music_stage2 once 11 s have passed;
		// muting music then sets its volume to 0.
		Global.stage = 10;
		Run("wait 11");
		Assert.Equal("music_stage2", Get<AudioSource>("SoundAmbient").clip.name);
		Global.isMusicMuted = true;
		Run("wait 0.1");
		Assert.Equal(0, Get<AudioSource>("SoundAmbient").volume);
	}

	[Fact]
	public void NoticeGrowsAndFadesThenResetsAndEndGameItemsSlideIn()
	{
		StartBasicGame(11);
		UILabel notice = Get<UILabel>(Panel + "Notification");
		NotificationUI.instance.SetNotification("HELLO");
		// Half way through its 1.05 s the notice is at about half alpha and 1.5 scale; by the end
		// it is hidden and its scale is back to one.
		Run("wait 0.5");
		Assert.True(notice.enabled);
		Assert.InRange(notice.alpha, 0.4f, 0.6f);
		Assert.InRange(notice.transform.localScale.x, 1.4f, 1.6f);
		Run("wait 0.55");
		Assert.False(notice.enabled);
		Assert.Equal(Vector3.one, notice.transform.localScale);
		// ShowEndGame puts BestTime 600 units to the left, and it slides to x = 0 in about a
		// second.
		HUD.instance.ShowEndGame();
		Assert.Equal(-600, Find("UI/HUD/EndGame/BestTime").transform.localPosition.x);
		Run("wait 1.05");
		Assert.Equal(0, Find("UI/HUD/EndGame/BestTime").transform.localPosition.x);
	}

	[Fact]
	public void CoinKeyAddsFiftyCoinsEachFrameItIsHeld()
	{
		Host.Start("Game");
		// Holding C for half a second is expected to give 500 coins, and the wait after release
		// checks that no more come.
		Run("key C down", "wait 0.5", "key C up", "wait 0.5");
		Assert.Equal(500, StoreData.Coins);
	}
}
