/// <summary>
/// Global enums naming gun, menu object, power-up, store item and zombie kinds; members without
/// explicit values number from zero in declaration order.
/// </summary>
public enum GunType
{
    HandGun,
    SMG,
    Rifle,
    GranadLauncher,
    ShotGun,
	AutoShotGun
}
public enum MenuObjectType
{
    WEAPON,
    BARRICADE,
    POWERUP
}

public enum PowerUpType
{
    SMGAmmo,
    RifleAmmo,
    GranadeLauncherAmmo,
    SmallRepairBox,
    LargeRepairBox,
	Overkill,
	Zombicide
    
}

public enum PowerUps
{
    BarricadeFix = 0
}

public enum StoreItemType
{
    WEAPON,
    BARRICADE,
    POWERUP,
    COINS
}

public enum ZombieType
{
    Normal,
    Heavy,
    Sprinter,
    Radiant,
	Splitter,
	Shaheed,
	Evader	
}
