/// <summary>
/// Wallet currencies; the names are the wallet ids (CurrencyEnum.GoldCoins.ToString()).
/// </summary>
public enum CurrencyEnum
{
	GoldCoins,
	NormalCoins
}

/// <summary>
/// Boosts. NOPE (0) is an empty slot, and BoostData reads an unset slot as 0. LOCK marks a locked
/// slot, NONE a level without a boost reward (MenuController).
/// </summary>
public enum BoostEnum
{
	NOPE = 0,
	NONE,
	LOCK,
	INFINITE_BULLETS,
	NO_RELOAD,
	ARMOR_PIERCING_BULLET,
	POWER_UP,
	FIRE_RATE_UP,
	DOUBLE_CASH,
	DOUBLE_EXPERIENCE,
	DOUBLE_FATAL
}

/// <summary>
/// Slot machine prizes, in the order of SlotController's textures.
/// </summary>
public enum ItemEnum
{
	CASH,
	GOLD,
	GRANADE,
	MEDKIT,
	INFINITE_BULLETS,
	NO_RELOAD,
	ARMOR_PIERCING_BULLET,
	POWER_UP,
	FIRE_RATE_UP,
	DOUBLE_CASH,
	DOUBLE_EXPERIENCE,
	DOUBLE_FATAL
}

/// <summary>
/// Turrets; the value is the index into MercenaryController.mercenarys.
/// </summary>
public enum MercenaryEnum
{
	MERCENARY1 = 0,
	MERCENARY2 = 1,
	MERCENARY3 = 2,
	MERCENARY4 = 3,
	MERCENARY5 = 4
}

/// <summary>
/// A turret's skill (Mercenary.mercenaryenumskill); no file names a value.
/// </summary>
public enum MercenaryEnumSkill
{
}

/// <summary>
/// Shop lists; the value indexes ShopScrollBar.items.
/// </summary>
public enum ShopEnum
{
	BANK,
	BOOSTS,
	ITEMS
}

public enum WeaponsPaneEnum
{
	Weapons,
	Bombs,
	Armors
}

public enum WeaponEnum
{
	Primary,
	Secondary
}

public enum GameModeEnum
{
	KillMode,
	SurviveMode,
	KillBoss
}

public enum GameDifficultyEnum
{
	Easy,
	Medium,
	Hard
}

/// <summary>
/// Daily login reward; Day1..Day5 are DailyRewardController.GetRewardNo() 0..4 (GameController
/// casts it), Nope is no reward claimed.
/// </summary>
public enum DailyRewardEnum
{
	Day1 = 0,
	Day2 = 1,
	Day3 = 2,
	Day4 = 3,
	Day5 = 4,
	Nope
}

public enum IntroOutroEnum
{
	NOPE,
	INTRO,
	OUTRO
}

public enum LastGame
{
	NONE,
	WIN,
	LOST
}

/// <summary>
/// Normal enemy type: EnemysData reads row type*6+1+colour, so the value picks a 6-row block of
/// the ENEMIES table; no file names a value.
/// </summary>
public enum EnemysNormalType
{
}

/// <summary>
/// Enemy colour: the row (0..5) inside its type's block of the ENEMIES table; no file names a value.
/// </summary>
public enum EnemyColorEnum
{
}

/// <summary>
/// The scene a SoundOnScene clip belongs to; no file names a value.
/// </summary>
public enum ScenesEnum
{
}

/// <summary>
/// Enemy behaviour; GameController sets Stop when a mission ends, Walk is the state before.
/// </summary>
public enum EnemyAI
{
	Walk,
	Stop
}
