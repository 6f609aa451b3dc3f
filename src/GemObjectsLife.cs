/// <summary>
/// Life values keyed by GemObjects names; several names share the value 3, so a number alone
/// doesn't single out one name.
/// </summary>
public enum GemObjectsLife 
{
	OnObject1 = 3,
	OnObject_Ice_Green = 3,
	OnObject_Ice_Yellow = 3,
	OnObject_Ice_Blue = 3,
	OnObject_Ice_Red = 3,
	OnObject_Ice_Pink = 3,
	Box1 = 1,
	Box2 = 2,
	Box3 = 3,
	Log1 = 1,
	Log2 = 2,
	Log3 = 3,
	Unmovable1 = 1000,
	Unmovable2 = 1000,
	Honey = 1000
}
