// The scenes Unity would load, built in code: the game's objects with their components and plain
// values. Art is blank: materials, sprites and clips are names with lengths.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Fifteen names in a fixed order: rife_fire, GranadeExplosion, barricade_hit_01 to 06, then
	/// zombie_hit_01 to 07. SoundManager's clips keep this order, so index 0 is rife_fire, 2 to 7
	/// are the barricade hits and 8 to 14 the zombie hits.
	/// </summary>
	static readonly string[] SoundNames = new[] { "rife_fire", "GranadeExplosion" }
		.Concat(Enumerable.Range(1, 6).Select(i => "barricade_hit_0" + i))
		.Concat(Enumerable.Range(1, 7).Select(i => "zombie_hit_0" + i)).ToArray();

	/// <summary>
	/// Engine.LoadLevel looks scenes up by these names, so this must run before any load, and a
	/// name not registered here throws there.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", MainMenuScene);
		Engine.RegisterScene("Store", StoreScene);
		Engine.RegisterScene("Game", GameScene);
	}

	/// <summary>
	/// The object is parented first and localPosition is set after, so x, y and z are offsets from
	/// the parent, or world coordinates when there is none.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// The footprint is square, width by width, and the centre is raised by centerY. For example,
	/// Box(go, 5, 4, 10) spans y 0 to 10 above the object and 2 to each side.
	/// </summary>
	static Collider Box(GameObject go, float centerY = 0, float width = 1, float height = 1)
	{
		Collider box = go.AddComponent<Collider>();
		box.center = new Vector3(0, centerY, 0);
		box.size = new Vector3(width, height, width);
		return box;
	}

	/// <summary>
	/// Each clip is registered under its own name, so animation["idle"] finds it; Animation.clip
	/// stays unset, and callers that want a clip to start by itself set it afterwards.
	/// </summary>
	static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach(AnimationClip clip in clips)
			animation.AddClip(clip, clip.name);
		return animation;
	}

	static AnimationClip Clip(string name, float length, bool loop = false) { return new AnimationClip(name, length, loop); }

	static GameObject Button<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject go = Obj(name, parent);
		Box(go);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// The GameObject is returned rather than the script, so callers can add more components, as
	/// the end-game counters add their tween.
	/// </summary>
	static GameObject Counter(string name, GameObject parent, string key, string prefix, bool commas, bool isTime)
	{
		LoadLabelFromPlayerPrefs counter = Label(name, parent).gameObject.AddComponent<LoadLabelFromPlayerPrefs>();
		counter.playerPrefIntValueName = key;
		counter.prefix = prefix;
		counter.shouldAddCommas = commas;
		counter.isTime = isTime;
		return counter.gameObject;
	}

	/// <summary>
	/// Each scene builds its own sound objects, because loading a level destroys every object of
	/// the one before.
	/// </summary>
	static SoundManager Sounds()
	{
		GameObject emitter = Engine.Prefab(Obj("SoundEmitter"));
		emitter.AddComponent<AudioSource>();
		emitter.AddComponent<SoundEmitter>();
		GameObject go = Obj("SoundManager");
		go.AddComponent<AudioSource>();
		SoundManager soundManager = go.AddComponent<SoundManager>();
		// Every effect clip is 0.5 s long, in SoundNames' order.
		soundManager.clips = SoundNames.Select(n => new AudioClip(n, 0.5f)).ToList();
		soundManager.soundEmitterPrefab = emitter;
		GameObject music = Obj("SoundAmbient");
		SoundAmbient ambient = music.AddComponent<SoundAmbient>();
		// Three music clips of 120 s, music_stage1 to music_stage3; the ambient source starts with
		// the first.
		ambient.musicLevels = Enumerable.Range(1, 3).Select(i => new AudioClip("music_stage" + i, 120)).ToArray();
		music.AddComponent<AudioSource>().clip = ambient.musicLevels[0];
		return soundManager;
	}

	static void MainMenuScene()
	{
		SoundManager soundManager = Sounds();
		GameObject menu = Obj("MainMenu");
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		mainMenu.soundManager = soundManager;
		// The menu zombie loops a 2 s idle and also has a 1.5 s death clip; idle is made its
		// default clip.
		Animation zombie = Anim(Obj("MenuZombie", menu), Clip("idle", 2, true), Clip("death", 1.5f));
		zombie.clip = zombie["idle"].clip;
		mainMenu.zombieAnimation = zombie;
		Box(Obj("Game", menu));
		Box(Obj("Store", menu));
		GameObject settings = Obj("Settings");
		foreach(string key in new[] { "GRAPHICS", "SHADOWS", "MUSIC", "SFX" })
		{
			// The object name is the key in title case: "SHADOWS" gives "S" + "hadows" =
			// "Shadows".
			GameObject toggle = Obj(key.Substring(0, 1) + key.Substring(1).ToLower(), settings);
			toggle.AddComponent<UISprite>();
			Box(toggle);
			Label("Label", toggle);
			ToggleSettingsButton button = toggle.AddComponent<ToggleSettingsButton>();
			button.settingsPlayerPrefBool = key;
			// Only the GRAPHICS and SHADOWS toggles are marked high/low; MUSIC and SFX are not.
			button.isHighLow = key == "GRAPHICS" || key == "SHADOWS";
			button.onSpriteName = "toggle_on";
			button.offSpriteName = "toggle_off";
		}
		GameObject stats = Obj("Stats");
		// Only the kill count gets commas, and only SURVIVAL_TIME_SECONDS is flagged as a time.
		Counter("Kills", stats, "ZOMBIE_KILLS", "ZOMBIES KILLED: ", true, false);
		Counter("BestTime", stats, "SURVIVAL_TIME_SECONDS", "BEST TIME: ", false, true);
		Counter("Built", stats, "BARRICADES_BUILT", "BARRICADES BUILT: ", false, false);
		Counter("Fixed", stats, "FIXED_BARRICADES", "BARRICADES FIXED: ", false, false);
	}

	static StoreItem Item(string name, StoreItemType type, int coinsAmount = 0, float coinsPrice = 0)
	{
		// The sprite name is the item name in lower case with spaces made underscores: "AUTO
		// SHOTGUN" gives "auto_shotgun", and all four coin packs share "coins".
		return new StoreItem { itemName = name, itemSpriteName = name.ToLower().Replace(' ', '_'), storeItemType = type, coinsAmount = coinsAmount, coinsPrice = coinsPrice };
	}

	static StoreItemScript Row(string name, int pips)
	{
		// The row is marked as a prefab, so it stays out of the scene and exists only to be
		// cloned.
		GameObject row = Engine.Prefab(Obj(name));
		StoreItemScript item = row.AddComponent<StoreItemScript>();
		row.AddComponent<UIDragObject>();
		item.itemBackgroundSprite = Sprite("Background", row, "left_buy_bt_OFF");
		item.itemSprite = Sprite("Icon", row);
		item.descriptionLabel = Label("Description", row);
		// This child must keep the name BuyButton, because the store scene finds it by that name
		// to add each row's buy script.
		GameObject button = Obj("BuyButton", row);
		Box(button);
		item.buyLabel = Label("BuyLabel", button, "BUY");
		item.nowLabel = Label("NowLabel", button, "NOW");
		item.currentTierPriceLabel = Label("PriceLabel", Obj("Price", row));
		// pips sets how many upgrade sprites the row has, each with an Ammo label child; 0 leaves
		// an empty array, as for the coin row.
		item.upgradeLevelSprites = Enumerable.Range(0, pips).Select(i => Sprite("Pip" + i, row, "ammo_icon1")).ToArray();
		foreach(UISprite pip in item.upgradeLevelSprites)
			Label("Ammo", pip.gameObject);
		return item;
	}

	static void StoreScene()
	{
		GameObject go = Obj("Store");
		Store store = go.AddComponent<Store>();
		store.isStoreActive = true;
		// The order is five weapons, five barricades, the repair kit, then four coin packs of
		// 1000, 2500, 7000 and 15000 coins priced 1, 2, 5 and 10.
		store.storeItems = new[]
		{
			Item("SMG", StoreItemType.WEAPON), Item("RIFLE", StoreItemType.WEAPON), Item("SHOTGUN", StoreItemType.WEAPON),
			Item("AUTO SHOTGUN", StoreItemType.WEAPON), Item("GRENADE LAUNCHER", StoreItemType.WEAPON),
			Item("WOODEN FENCE", StoreItemType.BARRICADE), Item("IRON FENCE", StoreItemType.BARRICADE), Item("SANDBAGS", StoreItemType.BARRICADE),
			Item("CONCRETE WALL", StoreItemType.BARRICADE), Item("STEEL GATE", StoreItemType.BARRICADE),
			Item("REPAIR KIT", StoreItemType.POWERUP),
			Item("COINS", StoreItemType.COINS, 1000, 1), Item("COINS", StoreItemType.COINS, 2500, 2),
			Item("COINS", StoreItemType.COINS, 7000, 5), Item("COINS", StoreItemType.COINS, 15000, 10)
		};
		store.storeItemParent = Obj("StoreItems", go);
		// Weapon rows get five pips, consumable rows one and coin rows none; each row's BuyButton
		// child gets the script for its kind.
		StoreItemScript weaponRow = Row("WeaponRow", 5);
		weaponRow.upgradeButtonScript = weaponRow.transform.FindChild("BuyButton").gameObject.AddComponent<UpgradeWeaponButton>();
		StoreItemScript consumableRow = Row("ConsumableRow", 1);
		consumableRow.buyBarricadeButton = consumableRow.transform.FindChild("BuyButton").gameObject.AddComponent<BuyBarricadeButton>();
		StoreItemScript coinRow = Row("CoinRow", 0);
		coinRow.buyCoinsButton = coinRow.transform.FindChild("BuyButton").gameObject.AddComponent<BuyCoinsButton>();
		store.storeItemPrefab = weaponRow.gameObject;
		store.consumableStoreItemPrefab = consumableRow.gameObject;
		store.storeCoinItemPrefab = coinRow.gameObject;
		store.coinsLabel = Label("Coins", go);
		Obj("GetMoreCoins", null, 0, -1000).AddComponent<GetMoreCoinsButton>();
		Button<BackToMenuButton>("Back", null);
	}

	static GameObject Bones(GameObject parent, bool ragdoll)
	{
		// Bip01 sits 4 above the parent, Spine 2 above it and Head 3 above that, so the head is 9
		// above the parent; the legs hang 2 below Bip01, one unit to each side.
		GameObject bip = Obj("Bip01", parent, 0, 4);
		GameObject spine = Obj("Spine", bip, 0, 2);
		GameObject[] bones = { bip, spine, Obj("Head", spine, 0, 3), Obj("LeftLeg", bip, -1, -2), Obj("RightLeg", bip, 1, -2) };
		if(ragdoll)
			foreach(GameObject bone in bones)
				bone.AddComponent<Rigidbody>();
		// Bip01 is returned, so the path Spine/Head below it reaches the head.
		return bip;
	}

	static GameObject ZombiePrefab(int index, AnimationClip[] clips, GameObject ragdoll, GameObject deathEffect)
	{
		GameObject go = Engine.Prefab(Obj("Zombie" + index));
		Zombie zombie = go.AddComponent<Zombie>();
		// Integer division steps the stats every five prefabs: indices 0 to 4 get health 2 and
		// coins 1, 5 to 9 get 3 and 2, and 10 to 14 get 4 and 3.
		zombie.health = 2 + index / 5;
		zombie.coins = 1 + index / 5;
		zombie.movementSpeed = 3;
		zombie.attackSpeed = 2.5f;
		// index % 7 gives the type values 0 to 6 in turn, so indices 0, 7 and 14 share one.
		zombie.type = (ZombieType)(index % 7);
		go.AddComponent<NavMeshAgent>();
		// The body box is 4 wide and 10 tall, from y 0 to 10, spanning x −2 to 2.
		zombie.zombieCollider = Box(go, 5, 4, 10);
		GameObject graphics = Obj("ZombieGraphics", go);
		zombie.zombieAnimation = Anim(graphics, clips);
		graphics.AddComponent<ZombieAnimator>();
		// ZombieGraphics sits at the zombie's origin, so the head bone is 4 + 2 + 3 = 9 up. Its 6
		// by 3 box then spans y 7.5 to 10.5 and x −3 to 3.
		GameObject head = Bones(graphics, false).transform.FindChild("Spine/Head").gameObject;
		// The head's box stands out of the body's, so a shot at the head meets it first.
		Box(head, 0, 6, 3);
		// Weapon.HitZombie uses this part's zombie field to find which Zombie a head shot belongs
		// to.
		head.AddComponent<ZombieCollider>();
		// The pivot is 5 up, the middle of the 10-tall body box.
		zombie.pivot = Obj("Pivot", go, 0, 5).transform;
		// All fifteen prefabs share one ragdoll prefab, one death effect and one array of clips.
		zombie.ragdoll = ragdoll;
		zombie.deathEffect = deathEffect;
		return go;
	}

	static GameObject BarricadePrefab(int index, int health, GameObject crashEffect)
	{
		GameObject go = Engine.Prefab(Obj("Barricade" + index));
		Barricade barricade = go.AddComponent<Barricade>();
		barricade.health = barricade.fullHealth = health;
		barricade.crashEffect = crashEffect;
		// There are seven clips: the looping healthy, damaged, broken and dead states, joined by
		// 0.5 s one-shot transitions. Healthy is the default.
		Animation animation = Anim(go, Clip("healthy", 1, true), Clip("healthytodamaged", 0.5f), Clip("damaged", 1, true),
			Clip("damagedtobroken", 0.5f), Clip("broken", 1, true), Clip("brokentodead", 0.5f), Clip("dead", 1, true));
		animation.clip = animation["healthy"].clip;
		return go;
	}

	static Weapon Gun(GameObject camera, GunType type, bool isAuto, int damage, int magazine, int pellets = 1)
	{
		Weapon weapon = Obj(type.ToString(), camera).AddComponent<Weapon>();
		// totalAmmo keeps WeaponData's -1, so the reserve is unlimited and Weapon.Reload always
		// refills the magazine in full. Every gun starts with a full magazine and 0.3 s between
		// shots.
		weapon.data = new WeaponData { weaponType = type, isAuto = isAuto, damage = damage, magazineCapacity = magazine, currentAmmo = magazine, pellets = pellets, timeBetweenShots = 0.3f };
		return weapon;
	}

	static GameObject MenuButton<T>(string name, GameObject menu) where T : Component, new()
	{
		GameObject go = Button<T>(name, menu);
		go.AddComponent<UISprite>();
		go.AddComponent<UIButtonColor>();
		Label("Ammo", go);
		return go;
	}

	static void GameScene()
	{
		// The returned SoundManager is not needed here; the sound objects still join the scene.
		Sounds();

		// The AR camera with its weapons: the handgun, then the store's weapons in the store's order.
		GameObject camera = Obj("ARCamera", null, 0, 40, -40);
		// The tag makes this camera Camera.main, whose position and facing Weapon.Fire uses for
		// every shot.
		camera.tag = "MainCamera";
		// From (0, 40, −40), forty steps of (0, −1, 1) reach (0, 0, 0), so the camera looks 45°
		// down at the origin.
		camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -1, 1));
		camera.AddComponent<Camera>().fieldOfView = 35;
		Shooter shooter = camera.AddComponent<Shooter>();
		shooter.lineMaterial = new Material("shot_line");
		// The grenade needs its Rigidbody because Weapon.ThrowGranade sets the copy's velocity;
		// radius 20 and damage 5 belong to the grenade, not to the launcher.
		GameObject granade = Engine.Prefab(Obj("Granade"));
		Granade granadeScript = granade.AddComponent<Granade>();
		granadeScript.radius = 20;
		granadeScript.damage = 5;
		granadeScript.explosionEffect = Engine.Prefab(Obj("Explosion"));
		granade.AddComponent<Rigidbody>();
		Box(granade);
		// The indices matter: 1 is the SMG and 5 the launcher below, and the change-weapon buttons
		// use the same indices. The shotguns fire five pellets from eight-round magazines. The
		// launcher's damage of 0 goes unused, since its shots only throw grenades.
		shooter.weapons = new[]
		{
			Gun(camera, GunType.HandGun, false, 1, 12), Gun(camera, GunType.SMG, true, 1, 30), Gun(camera, GunType.Rifle, false, 3, 5),
			Gun(camera, GunType.ShotGun, false, 1, 8, 5), Gun(camera, GunType.AutoShotGun, true, 1, 8, 5), Gun(camera, GunType.GranadLauncher, false, 0, 3)
		};
		// Weapon.Fire checks timeBetweenShots only for automatic guns, so only the SMG's 0.1 s and
		// the auto shotgun's 0.3 s take effect.
		shooter.weapons[1].data.timeBetweenShots = 0.1f;
		shooter.weapons[5].granadePrefab = granade;

		// The image target: tracking, the game manager and the field that dissolves in.
		GameObject target = Obj("ImageTarget");
		target.AddComponent<TrackableBehaviour>();
		FieldEventHandler fieldEventHandler = target.AddComponent<FieldEventHandler>();
		GameManager manager = target.AddComponent<GameManager>();
		GameObject field = Obj("Field", target);
		field.AddComponent<Renderer>().materials = new[] { new Material("field") };
		DissolveScript dissolve = field.AddComponent<DissolveScript>();
		dissolve.dissolveMaterials = new[] { new Material("field_dissolve") };
		// The 4 s opening clip is added but not set as the default clip.
		Anim(field, Clip("opening", 4));
		GameObject ground = Obj("Ground", field);
		ground.AddComponent<Renderer>();
		// The ground box is 200 by 200 and 2 thick, centred 1 down, so its top face lies level
		// with the ground object.
		Box(ground, -1, 200, 2);
		GameObject props = Obj("Props", field);
		props.AddComponent<Renderer>();
		dissolve.hiddenObjects = new[] { ground, props };
		fieldEventHandler.dissolveScript = dissolve;
		manager.scene = field;
		manager.zombiesParent = Obj("Zombies", field);
		GameObject slots = Obj("Slots", field);
		// Eight slots 4 apart along x, at −14, −10 and so on up to 14, centred on the field.
		manager.barricadeSlots = Enumerable.Range(0, 8).Select(i => Obj("Slot" + i, slots, -14 + 4 * i).AddComponent<BarricadeSlot>()).ToArray();
		GameObject spawns = Obj("SpawnPoints", field);
		// Six spawn points 5 apart, from x −12.5 to 12.5 and 15 along z, each turned to face −z,
		// toward the slots and the camera.
		manager.spawnPoints = Enumerable.Range(0, 6).Select(i => Obj("Spawn" + i, spawns, -12.5f + 5 * i, 0, 15).AddComponent<SpawnPointMarker>()).ToArray();
		foreach(SpawnPointMarker spawn in manager.spawnPoints)
			spawn.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
		manager.steamEffect = Obj("Steam", field).AddComponent<ParticleSystem>();
		manager.batsEffect = Obj("Bats", field).AddComponent<ParticleSystem>();
		GameObject crash = Engine.Prefab(Obj("CrashEffect"));
		// Five barricade prefabs with health 40, 80, 120, 160 and 200. The index i names them
		// Barricade0 to Barricade4 and is also the id the barricade buttons use.
		manager.barricadePrefabs = new[] { 40, 80, 120, 160, 200 }.Select((health, i) => BarricadePrefab(i, health, crash)).ToArray();
		GameObject ragdoll = Engine.Prefab(Obj("Ragdoll"));
		Bones(ragdoll, true);
		GameObject deathEffect = Engine.Prefab(Obj("DeathEffect"));
		AnimationClip climb = Clip("climb", 1.5f);
		// The event sits at 1.5 s, the very end of the clip. It goes to the object that holds the
		// Animation, ZombieGraphics, where ZombieAnimator is added.
		climb.AddEvent(new AnimationEvent { functionName = "DoAnimationEvent", time = 1.5f });
		AnimationClip[] zombieClips = new[] { climb, Clip("walk", 1, true), Clip("idle1", 1, true), Clip("attack1", 0.8f), Clip("attack2", 0.8f),
			Clip("gethit1", 0.4f), Clip("gethit2", 0.4f), Clip("gethit3", 0.4f) };
		// Fifteen prefabs, Zombie0 to Zombie14, so each health step and each type in ZombiePrefab
		// covers several of them.
		manager.zombiePrefabs = Enumerable.Range(0, 15).Select(i => ZombiePrefab(i, zombieClips, ragdoll, deathEffect)).ToArray();

		// The interface: the UI camera, off until the player chooses, and the HUD.
		GameObject ui = Obj("UI");
		GameObject uiCamera = Obj("UICamera", ui);
		// Both the Camera and the UICamera start disabled; the serial handler is given this Camera
		// at the end of the scene.
		uiCamera.AddComponent<Camera>().enabled = false;
		uiCamera.AddComponent<UICamera>().enabled = false;
		GameObject hudObject = Obj("HUD", ui);
		HUD hud = hudObject.AddComponent<HUD>();
		GameObject panel = hud.hudPanel = Obj("Panel", hudObject);
		Label("Lives", panel).gameObject.AddComponent<LifeLabel>();
		Label("Points", panel, "0").gameObject.AddComponent<CoinUI>();
		Label("Time", panel).gameObject.AddComponent<GameTimeUI>();
		UILabel notification = Label("Notification", panel);
		notification.enabled = false;
		notification.gameObject.AddComponent<NotificationUI>();
		UISprite zombieHealth = Sprite("ZombieHealth", panel, "health_bar");
		zombieHealth.enabled = false;
		zombieHealth.gameObject.AddComponent<ZombieHealthUI>();
		Sprite("AmmoBar", panel, "ammo_bar").gameObject.AddComponent<AmmoUI>();
		GameObject fire = Button<FireButton>("FireButton", panel);
		fire.GetComponent<FireButton>().fireSprite = Sprite("Flash", fire, "fire_flash");
		fire.GetComponent<FireButton>().fireSprite.enabled = false;
		GameObject special = Button<SpecialButton>("SpecialButton", panel);
		SpecialButton specialButton = special.GetComponent<SpecialButton>();
		GameObject graphics = Obj("WeaponGraphics", special);
		// One graphic per weapon, named as the weapon and in the weapons' order; all but the
		// first, the handgun's, start hidden.
		specialButton.weaponGraphics = shooter.weapons.Select(w => Obj(w.name, graphics)).ToArray();
		specialButton.weaponGraphics.Skip(1).ToList().ForEach(g => g.SetActive(false));
		specialButton.noAmmoSign = Obj("NoAmmo", special);
		specialButton.noAmmoSign.SetActive(false);
		GameObject menu = specialButton.menu = Obj("Menu", special);
		menu.SetActive(false);
		for(int i = 0; i < shooter.weapons.Length; i++)
		{
			ChangeWeaponButton button = MenuButton<ChangeWeaponButton>("Weapon" + i, menu).GetComponent<ChangeWeaponButton>();
			// weaponID is the index into shooter.weapons and matches the graphic at the same
			// index.
			button.weaponID = i;
			button.weaponName = shooter.weapons[i].name;
		}
		for(int i = 0; i < manager.barricadePrefabs.Length; i++)
			MenuButton<CreateBarricadeButton>("Barricade" + i, menu).GetComponent<CreateBarricadeButton>().barricadeId = i;
		MenuButton<ActivatePowerUpButton>("Repair", menu).GetComponent<ActivatePowerUpButton>().powerupId = (int)PowerUps.BarricadeFix;
		GameObject exitMenu = Obj("ExitMenu", panel);
		exitMenu.SetActive(false);
		// Back is given the hidden exit menu, whose Yes and No buttons are built next.
		Button<BackToMenuButtonInGame>("Back", panel).GetComponent<BackToMenuButtonInGame>().yesNoMenuObject = exitMenu;
		Button<BackToMenuButton>("Yes", exitMenu);
		Button<NoMenuButton>("No", exitMenu);
		GameObject endGame = hud.endGamePanel = Obj("EndGame", hudObject);
		endGame.SetActive(false);
		// The two end-game counters get opposite tween start values, −600 and 600.
		Counter("BestTime", endGame, "SURVIVAL_TIME_SECONDS", "BEST TIME: ", false, true).AddComponent<GameOverAnimationTweenItem>().start = -600;
		Counter("Kills", endGame, "ZOMBIE_KILLS", "ZOMBIES KILLED: ", true, false).AddComponent<GameOverAnimationTweenItem>().start = 600;
		Button<BackToMenuButton>("Menu", endGame);

		// The activation interface: the serial field, its error label and the basic game's button.
		GameObject activation = Obj("Activation");
		// Serial and Activation are separate root objects. The handler is given the activation
		// UIRoot, its two labels, the UI camera and the field event handler.
		GameObject serial = Obj("Serial");
		SerialSystemEventHandler handler = serial.AddComponent<SerialSystemEventHandler>();
		serial.AddComponent<SerialServerConnector>();
		handler.activationUI = activation.AddComponent<UIRoot>();
		handler.serialLabel = Label("SerialField", activation);
		handler.errorLabel = Label("ErrorLabel", activation);
		handler.zombieUICamera = uiCamera.GetComponent<Camera>();
		handler.fieldEventHandler = fieldEventHandler;
		Button<PlayBasicButton>("PlayBasic", activation);
	}
}
