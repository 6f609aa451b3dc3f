/// <summary>
/// Board object kinds grouped by explicit value ranges: gems 0 to 4, bombs 10 to 14, OnObject kinds
/// 21 to 26, logs and boxes 35 to 40, chests 80 and 81, unmovables 100 and 101, Honey 120, and Null
/// -1.
/// </summary>
public enum GemObjects 
{
    Red = 0,
    Yellow = 1,
	Blue = 2,
	Pink = 3,
	Green = 4,
	Bomb1 = 10,
	Bomb2 = 11,
	Bomb3 = 12,
	Bomb4 = 13,
	Bomb5 = 14,
	OnObject1 = 21,
	OnObject_Ice_Green = 22,
	OnObject_Ice_Yellow = 23,
	OnObject_Ice_Blue = 24,
	OnObject_Ice_Red = 25,
	OnObject_Ice_Pink = 26,
	Log1 = 35,
	Log2 = 36,
	Log3 = 37,
	Box1 = 38,
	Box2 = 39,
	Box3 = 40,
	TreasureChest_Gems = 80,
	TreasureChest_Spins = 81,
	Unmovable1 = 100,
	Unmovable2 = 101,
	Honey = 120,
	Null=-1
}
